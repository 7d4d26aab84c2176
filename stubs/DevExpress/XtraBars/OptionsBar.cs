// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraBars
{
    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }

        public bool UseWholeRow { get; set; }
    }
}
