// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList
{
    /// <summary>One column of a TreeList, shown by a grid column.</summary>
    public class TreeListColumn
    {
        private readonly TreeList m_treeList;
        private SortOrder m_sortOrder;

        internal TreeListColumn(TreeList treeList, string fieldName, DataGridViewColumn gridColumn)
        {
            m_treeList = treeList;
            FieldName = fieldName;
            GridColumn = gridColumn;
        }

        internal DataGridViewColumn GridColumn { get; }

        public string FieldName { get; }

        public string Caption
        {
            get => GridColumn.HeaderText;
            set
            {
                GridColumn.HeaderText = value;
                GridColumn.DataGridView?.Invalidate();
            }
        }

        public int Width
        {
            get => GridColumn.Width;
            set => GridColumn.Width = value;
        }

        public bool Visible
        {
            get => GridColumn.Visible;
            set => GridColumn.Visible = value;
        }

        public FormatInfo Format { get; } = new FormatInfo();

        public RepositoryItemPictureEdit ColumnEdit { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

        public SortOrder SortOrder
        {
            get => m_sortOrder;
            set
            {
                m_sortOrder = value;
                m_treeList.ApplySort();
            }
        }
    }
}
