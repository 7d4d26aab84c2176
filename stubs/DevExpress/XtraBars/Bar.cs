// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
    /// <summary>A toolbar: at the manager's EndInit a bar docked Top becomes a ToolStrip.</summary>
    public class Bar
    {
        public string BarName { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public OptionsBar OptionsBar { get; } = new OptionsBar();

        public string Text { get; set; }
    }
}
