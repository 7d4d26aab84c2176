// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom
    }
}
