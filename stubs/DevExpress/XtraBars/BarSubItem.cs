// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>An item that drops down its own links.</summary>
    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        protected override ToolStripItem NewLink(BarManager manager, bool inMenu)
        {
            ToolStripDropDownItem link = inMenu
                ? (ToolStripDropDownItem) new ToolStripMenuItem()
                : new ToolStripDropDownButton();
            BarManager.AddLinks(manager, link.DropDownItems, LinksPersistInfo, true);
            return link;
        }
    }
}
