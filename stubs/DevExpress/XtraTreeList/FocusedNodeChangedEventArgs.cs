// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
    }
}
