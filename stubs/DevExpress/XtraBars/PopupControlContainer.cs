// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    /// <summary>A hidden panel that a drop-down button shows under itself.</summary>
    public class PopupControlContainer : Control, ISupportInitialize
    {
        public BorderStyles BorderStyle { get; set; }

        public BarManager Manager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void ShowPopup(Point screenPoint)
        {
            if (Parent != null)
            {
                Location = Parent.PointToClient(screenPoint);
            }
            Visible = true;
            BringToFront();
        }

        public void HidePopup()
        {
            Visible = false;
        }
    }
}
