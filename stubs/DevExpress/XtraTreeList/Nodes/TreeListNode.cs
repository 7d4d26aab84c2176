// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Data;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>One row of a TreeList.</summary>
    public class TreeListNode
    {
        internal TreeListNode(DataRow row)
        {
            Row = row;
        }

        internal DataRow Row { get; }

        public object GetValue(string fieldName)
        {
            return Row[fieldName];
        }
    }
}
