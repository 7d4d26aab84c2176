/*
 * Shows a modal box with a multiline text area and OK and Cancel buttons whose texts come from
 * LanguageService; Ask creates, shows and disposes one dialog for each call.
 */
using System.Windows.Forms;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// A plain dialog that asks for a comment's text.
    /// </summary>
    public class CommentDialog : Form
    {
        private readonly TextBox m_text = new TextBox { Dock = DockStyle.Fill, Multiline = true };

        private CommentDialog()
        {
            Text = LanguageService.GetString("comment_prompt");
            Size = new System.Drawing.Size(360, 200);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = LanguageService.GetString("ok"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = LanguageService.GetString("cancel"), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34
            };
            // With right-to-left flow, the first control added sits rightmost, so Cancel is at the
            // right edge and OK is to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(m_text);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The text entered, or null when cancelled.</summary>
        public static string Ask(IWin32Window owner)
        {
            using (CommentDialog dialog = new CommentDialog())
            {
                // The text is read before the using block disposes the dialog; an empty entry
                // confirmed with OK comes back as an empty string, not null.
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.m_text.Text : null;
            }
        }
    }
}
