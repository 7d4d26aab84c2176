using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.Client.Calendar.Item;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Framework.DragDrop;
using System.Windows.Forms;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Client.Calendar.ListPanel {
    /// <summary>
    /// Implement action logic of commenting a calendar to an entity
    /// </summary>
    public class CommentWorker : CommentWorker<NewCalendarEventArgs> {
        // Proxy instance to serve worker action
        private readonly ICalendarDB m_itemDB;

        /// <summary>
        /// Constructor of CommentWorker
        /// </summary>
        /// <param name="treeList">TreeList to show the Calendars</param>
        /// <param name="itemDB">Calendar Proxy to serve Copy action</param>
        public CommentWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList, ICalendarDB itemDB) {
            // m_treeList and m_itemType come from the base worker. Set them here so the base works
            // on this list and tags the items as NewCalendar.
            m_treeList = treeList;
            m_itemDB = itemDB;
            m_itemType = ItemType.NewCalendar;
        }

        #region Implement abstract method of base

        protected override NewCalendarEventArgs Update(
            NewCalendarEventArgs args, ItemNew itemNew)
        {
            return null;
        }

        #endregion
    }
}
