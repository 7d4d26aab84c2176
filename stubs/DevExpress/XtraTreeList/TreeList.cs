// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Shows a DataTable's rows in a grid: one column per field but the key and parent fields, sorted by the
    /// columns whose SortOrder is set. The grid's key, mouse and drag events are raised as the TreeList's own.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly Grid m_grid = new Grid();
        private DataTable m_dataSource;
        private DataView m_view;
        private TreeListNode m_focusedNode;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public event EventHandler SelectionChanged;

        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public TreeList()
        {
            Selection = new TreeListSelection(m_grid);
            m_grid.Dock = DockStyle.Fill;
            m_grid.AutoGenerateColumns = false;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.AllowUserToResizeRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_grid.BackgroundColor = Color.White;
            m_grid.SelectionChanged += (o, e) => SelectionChanged?.Invoke(this, e);
            m_grid.CurrentCellChanged += (o, e) => OnFocusChange();
            m_grid.CellPainting += Grid_CellPainting;
            m_grid.CellFormatting += Grid_CellFormatting;
            m_grid.KeyDown += (o, e) => OnKeyDown(e);
            m_grid.MouseDown += (o, e) => OnMouseDown(e);
            m_grid.MouseMove += (o, e) => OnMouseMove(e);
            m_grid.MouseUp += (o, e) => OnMouseUp(e);
            m_grid.DragEnter += (o, e) => OnDragEnter(e);
            m_grid.DragOver += (o, e) => OnDragOver(e);
            m_grid.DragDrop += (o, e) => OnDragDrop(e);
            m_grid.DragLeave += (o, e) => OnDragLeave(e);
            Controls.Add(m_grid);
        }

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();

        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();

        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();

        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();

        /// <summary>MultiSelect takes effect at EndInit.</summary>
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();

        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        /// <summary>
        /// Stored only; the grid keeps its own border, unlike DevExpress, which draws the chosen
        /// style.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();

        public TreeListSelection Selection { get; }

        public int SortedColumnCount => Columns.Count(c => c.SortOrder != SortOrder.None);

        public override bool AllowDrop
        {
            get => base.AllowDrop;
            set
            {
                base.AllowDrop = value;
                m_grid.AllowDrop = value;
            }
        }

        /// <summary>The DataTable shown; setting it makes the columns anew.</summary>
        public DataTable DataSource
        {
            get => m_dataSource;
            // Only a DataTable is taken, and its rows show flat. ParentFieldName just hides its
            // column, whereas DevExpress nests each row under its parent. A null value throws at
            // value.Columns.
            set
            {
                m_dataSource = value;
                m_grid.DataSource = null;
                m_grid.Columns.Clear();
                Columns.Clear();
                m_view = new DataView(value);
                foreach (DataColumn column in value.Columns)
                {
                    DataGridViewColumn gridColumn = column.DataType == typeof(Image)
                        ? (DataGridViewColumn) new DataGridViewImageColumn()
                        : new DataGridViewTextBoxColumn();
                    gridColumn.DataPropertyName = column.ColumnName;
                    gridColumn.HeaderText = column.ColumnName;
                    gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    gridColumn.Visible = column.ColumnName != KeyFieldName && column.ColumnName != ParentFieldName;
                    m_grid.Columns.Add(gridColumn);
                    Columns.Add(new TreeListColumn(this, column.ColumnName, gridColumn));
                }
                m_grid.DataSource = m_view;
            }
        }

        public TreeListNode FocusedNode
        {
            get => RowNode(m_grid.CurrentRow);
            set
            {
                DataGridViewRow row = FindGridRow(m_grid, value);
                DataGridViewCell cell = row?.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                m_grid.CurrentCell = cell;
                if (row != null)
                {
                    row.Selected = true;
                }
            }
        }

        /// <summary>
        /// Each call wraps the row in a new TreeListNode, as the FocusedNode getter also does, so
        /// nodes match only by Row. DevExpress keeps one node per row.
        /// </summary>
        public TreeListNode FindNodeByKeyID(object keyID)
        {
            DataRow row = m_dataSource?.Rows.Cast<DataRow>().FirstOrDefault(
                r => r.RowState != DataRowState.Deleted && Equals(r[KeyFieldName], keyID));
            return row == null ? null : new TreeListNode(row);
        }

        /// <summary>
        /// Empty here; DevExpress defers initialization until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            m_grid.MultiSelect = OptionsSelection.MultiSelect;
        }

        internal void ApplySort()
        {
            foreach (TreeListColumn column in Columns)
            {
                column.GridColumn.HeaderCell.SortGlyphDirection = column.SortOrder;
            }
            if (m_view != null)
            {
                // Sort keys follow the columns' order in Columns, whereas DevExpress orders them
                // by each column's SortIndex.
                m_view.Sort = string.Join(", ", Columns.Where(c => c.SortOrder != SortOrder.None)
                    .Select(c => "[" + c.FieldName + "]" + (c.SortOrder == SortOrder.Descending ? " DESC" : " ASC")));
            }
        }

        internal static DataGridViewRow FindGridRow(DataGridView grid, TreeListNode node)
        {
            return node == null
                ? null
                : grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((DataRowView) r.DataBoundItem).Row == node.Row);
        }

        private static TreeListNode RowNode(DataGridViewRow row)
        {
            return row?.DataBoundItem is DataRowView view ? new TreeListNode(view.Row) : null;
        }

        private void OnFocusChange()
        {
            TreeListNode node = FocusedNode;
            if (node?.Row == m_focusedNode?.Row)
            {
                return;
            }
            m_focusedNode = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs());
        }

        private TreeListColumn ColumnAt(int index)
        {
            return index < 0 ? null : Columns.Find(c => c.GridColumn.Index == index);
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                return;
            }
            CustomDrawColumnHeaderEventArgs args = new CustomDrawColumnHeaderEventArgs(ColumnAt(e.ColumnIndex), e);
            CustomDrawColumnHeader?.Invoke(this, args);
            e.Handled = args.Handled;
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            if (column?.Format.FormatType == FormatType.DateTime && e.Value is DateTime value)
            {
                e.Value = value.ToString(column.Format.FormatString);
                e.FormattingApplied = true;
            }
        }

        /// <summary>The grid, with Enter raised as a key event instead of moving to the next row.</summary>
        private class Grid : DataGridView
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if ((keyData & Keys.KeyCode) == Keys.Enter)
                {
                    OnKeyDown(new KeyEventArgs(keyData));
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }
        }
    }
}
