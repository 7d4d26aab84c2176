// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum
    {
        Default,
        ShowOnlyInEditor
    }

    public enum DrawFocusRectStyle
    {
        None,
        RowFocus,
        CellFocus
    }
}
