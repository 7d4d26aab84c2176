// Stand-in for the DevExpress WinForms controls (not served by any registry), built on System.Windows.Forms.
namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime
    }
}
