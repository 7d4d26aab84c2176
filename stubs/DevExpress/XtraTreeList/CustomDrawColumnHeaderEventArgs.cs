// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    /// <summary>Raised while a column header paints; Handled skips the default painting.</summary>
    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        internal CustomDrawColumnHeaderEventArgs(TreeListColumn column, DataGridViewCellPaintingEventArgs paint)
        {
            Column = column;
            ObjectArgs = paint;
        }

        public TreeListColumn Column { get; }

        public Graphics Graphics => ObjectArgs.Graphics;

        public Rectangle CaptionRect => Rectangle.Inflate(ObjectArgs.CellBounds, -2, -2);

        public HeaderPainter Painter { get; } = new HeaderPainter();

        public DataGridViewCellPaintingEventArgs ObjectArgs { get; }

        public bool Handled { get; set; }
    }
}
