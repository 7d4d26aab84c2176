// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseBorderColor { get; set; }

        public bool UseForeColor { get; set; }
    }
}
