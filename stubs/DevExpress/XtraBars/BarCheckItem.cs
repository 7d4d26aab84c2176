// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>An item with a check mark that a click toggles before ItemClick.</summary>
    public class BarCheckItem : BarItem
    {
        private bool m_checked;

        public bool Checked
        {
            get => m_checked;
            set
            {
                m_checked = value;
                UpdateLinks();
            }
        }

        protected override void OnClick(ToolStripItem link)
        {
            Checked = !Checked;
            RaiseItemClick();
        }

        protected override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (link is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = m_checked;
            }
            else if (link is ToolStripButton button)
            {
                button.Checked = m_checked;
            }
        }
    }
}
