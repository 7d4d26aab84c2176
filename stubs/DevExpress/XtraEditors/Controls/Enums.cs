// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        NoBorder
    }

    public enum PictureSizeMode
    {
        Clip
    }
}
