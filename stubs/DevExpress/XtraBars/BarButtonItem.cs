// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A button: plain, a check button that toggles Down, or a drop-down showing its container.</summary>
    public class BarButtonItem : BarItem
    {
        private bool m_down;

        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle { get; set; }

        public bool ActAsDropDown { get; set; }

        public PopupControlContainer DropDownControl { get; set; }

        public bool Down
        {
            get => m_down;
            set
            {
                if (m_down == value)
                {
                    return;
                }
                m_down = value;
                UpdateLinks();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this));
            }
        }

        protected override void OnClick(ToolStripItem link)
        {
            // This stub ignores ActAsDropDown: a DropDown button with a container always opens it
            // and raises no ItemClick, unlike DevExpress, where the button part raises ItemClick
            // unless ActAsDropDown is set.
            if (ButtonStyle == BarButtonStyle.DropDown && DropDownControl != null)
            {
                Rectangle bounds = link.Bounds;
                DropDownControl.ShowPopup(link.Owner.PointToScreen(new Point(bounds.Left, bounds.Bottom)));
                return;
            }
            if (ButtonStyle == BarButtonStyle.Check)
            {
                Down = !Down;
            }
            RaiseItemClick();
        }

        protected override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (link is ToolStripButton button)
            {
                button.Checked = m_down;
            }
        }
    }
}
