// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }

        public TreeListNode Node { get; }
    }
}
