// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }
    }
}
