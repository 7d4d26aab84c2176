// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>The selected nodes, kept by the grid's selected rows.</summary>
    public class TreeListSelection : IEnumerable<TreeListNode>
    {
        private readonly DataGridView m_grid;

        internal TreeListSelection(DataGridView grid)
        {
            m_grid = grid;
        }

        public int Count => m_grid.SelectedRows.Count;

        public void Clear()
        {
            m_grid.ClearSelection();
        }

        public void Add(TreeListNode node)
        {
            DataGridViewRow row = TreeList.FindGridRow(m_grid, node);
            if (row != null)
            {
                row.Selected = true;
            }
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            // Each enumeration builds new TreeListNode objects from the rows, in row order;
            // DevExpress yields the tree list's own node objects.
            return m_grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
                .Select(r => new TreeListNode(((DataRowView) r.DataBoundItem).Row)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
