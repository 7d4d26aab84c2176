// Stand-in for the DevExpress WinForms controls (not served by any registry), built on System.Windows.Forms.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseBorderColor { get; set; }

        public bool UseForeColor { get; set; }
    }
}
