// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        DateTime
    }
}
