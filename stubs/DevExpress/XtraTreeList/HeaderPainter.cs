// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    /// <summary>Paints a column header's background and border.</summary>
    public class HeaderPainter
    {
        public void DrawObject(DataGridViewCellPaintingEventArgs args)
        {
            args.PaintBackground(args.ClipBounds, false);
        }
    }
}
