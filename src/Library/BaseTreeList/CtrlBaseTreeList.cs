/*
 * Keeps each row's args in a dictionary keyed by UID next to a DataTable that serves as the tree's
 * data source, and lets a host decide which args become rows and how those rows are filled.
 * LoadData must run first, because it sets the host and table that AddArgs, UpdateArgs and
 * RemoveArgs use. Selection and focus changes are raised again later through the message queue,
 * and a left press followed by a move beyond the system drag size starts a drag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>
    /// A TreeList of items, one row each, filled by its host. Enter and Delete raise KeyOpen and KeyDelete when
    /// EnableKeyEvents; dragging selected rows drags them as a DragItem with DragDropAction.Move.
    /// </summary>
    public class CtrlBaseTreeList<T> : TreeList where T : ItemEventArgs
    {
        private readonly Dictionary<string, T> m_args = new Dictionary<string, T>();
        private ITreeListHost<T> m_host;
        private DataTable m_table;
        /// <summary>
        /// Empty means no drag can start; it is set by a left-button press and cleared once a drag
        /// starts or the button is released.
        /// </summary>
        private Rectangle m_dragBox = Rectangle.Empty;

        /// <summary>Raised after the selection changed, through BeginInvoke.</summary>
        public event EventHandler AsyncSelectionChanged;

        /// <summary>Raised after the focused row changed, through BeginInvoke.</summary>
        public event FocusedNodeChangedEventHandler AsyncFocusedNodeChanged;

        public event Action<object, IList<T>, KeyEventArgs> KeyOpen;

        public event Action<object, IList<T>, KeyEventArgs> KeyDelete;

        public CtrlBaseTreeList()
        {
            SelectionChanged += (o, e) => Later(() => AsyncSelectionChanged?.Invoke(this, e));
            FocusedNodeChanged += (o, e) => Later(() => AsyncFocusedNodeChanged?.Invoke(this, e));
        }

        /// <summary>The entity whose items the list shows.</summary>
        public IEntityItem LoadingEntity { get; set; }

        public ItemType CurrentItemType { get; set; }

        public bool EnableKeyEvents { get; set; }

        /// <summary>
        /// Reads each selected row's key cell and maps it to its args; a row whose key has no
        /// stored args gives a null entry.
        /// </summary>
        public IList<T> SelectionArgs => Selection.Select(n => FindArgs((string) n.GetValue(KeyFieldName))).ToList();

        public T FocusedArgs => FocusedNode == null ? null : FindArgs((string) FocusedNode.GetValue(KeyFieldName));

        public void LoadData(ITreeListHost<T> host)
        {
            m_host = host;
            host.InitArgs();
            m_table = host.GetDataTable();
            // Column 0 becomes the key and column 1 the parent key, so a row nests under the row
            // whose key equals its second column; column 2 is bound but hidden below.
            KeyFieldName = m_table.Columns[0].ColumnName;
            ParentFieldName = m_table.Columns[1].ColumnName;
            DataSource = m_table;
            Columns[m_table.Columns[2].ColumnName].Visible = false;
            host.CustomizeColumns();
            host.AfterInit();
        }

        public void AddArgs(T args)
        {
            DataRow row = m_table.NewRow();
            // Args that the host hides or cannot fill are neither added as a row nor remembered,
            // so FindArgs returns null for them.
            if (m_host.IsArgsVisible(args) && m_host.GetDataRow(args, row))
            {
                m_table.Rows.Add(row);
                m_args[args.UID] = args;
            }
        }

        /// <summary>Keeps the new args for the item; with either flag its row is filled again.</summary>
        public void UpdateArgs(T args, bool ifRefreshState, bool ifRefreshImage)
        {
            // The args are stored even when no row exists, so FindArgs can return args that have
            // no visible row.
            m_args[args.UID] = args;
            // DataRowCollection.Find searches by primary key, so the host's table needs one
            // declared on the key column.
            DataRow row = m_table.Rows.Find(args.UID);
            if (row != null && (ifRefreshState || ifRefreshImage))
            {
                m_host.GetDataRow(args, row);
            }
        }

        public void RemoveArgs(T args)
        {
            m_args.Remove(args.UID);
            DataRow row = m_table.Rows.Find(args.UID);
            if (row != null)
            {
                m_table.Rows.Remove(row);
            }
        }

        public T FindArgs(string uid)
        {
            return uid != null && m_args.TryGetValue(uid, out T args) ? args : null;
        }

        public void ResetAll()
        {
            m_args.Clear();
            m_table?.Rows.Clear();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnableKeyEvents && e.KeyCode == Keys.Enter)
            {
                KeyOpen?.Invoke(this, SelectionArgs, e);
            }
            else if (EnableKeyEvents && e.KeyCode == Keys.Delete)
            {
                KeyDelete?.Invoke(this, SelectionArgs, e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Size size = SystemInformation.DragSize;
            // The box is centred on the press point and sized to SystemInformation.DragSize; for
            // example, with a 4 by 4 size, a press at (100, 50) gives a box from (98, 48) to (102,
            // 54), and only a move leaving that box starts a drag.
            m_dragBox = e.Button == MouseButtons.Left
                ? new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height)
                : Rectangle.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragBox == Rectangle.Empty || m_dragBox.Contains(e.Location) || Selection.Count == 0)
            {
                return;
            }
            // Cleared before DoDragDrop, which blocks until the drop ends, so later moves do not
            // start a second drag.
            m_dragBox = Rectangle.Empty;
            DataObject data = new DataObject();
            data.SetData(typeof(DragItem<T>),
                new DragItem<T>(SelectionArgs, LoadingEntity?.Entity, DragDropAction.Move, CurrentItemType));
            // The data is keyed by DragItem<T>, so a drop target has to ask for that exact closed
            // type, as FrmMain does for calendar args.
            DoDragDrop(data, DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Copy);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_dragBox = Rectangle.Empty;
            base.OnMouseUp(e);
        }

        private void Later(Action action)
        {
            // BeginInvoke throws before the control has a handle, so until then the event is
            // raised at once on the calling thread.
            if (IsHandleCreated)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
