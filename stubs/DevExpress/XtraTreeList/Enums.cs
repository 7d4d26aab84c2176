// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum
    {
        ShowOnlyInEditor
    }

    public enum DrawFocusRectStyle
    {
        None
    }
}
