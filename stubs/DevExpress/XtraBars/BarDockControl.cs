// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }
}
