/*
 * Supplies the calendar-specific steps a generic copy worker needs: downloading an item through
 * the calendar proxy, cancelling that transfer, and packing selected calendars into a
 * drag-and-drop payload. Download can subscribe to the proxy's progress event for the length of
 * one call and pass byte counts on to the base worker. The source entity given to the constructor
 * is stored so that the payload records where the calendars came from.
 */
using System;
using System.Collections.Generic;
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
using PELDEBEX.Library.BaseWorker;

namespace PELDEBEX.Client.Calendar.ListPanel {
    /// <summary>
    /// Implement action logic of copying a calendar to an entity
    /// </summary>
    public class CopyWorker : CopyWorker<NewCalendarEventArgs> {
        private readonly ICalendarDB m_itemDB;

        // This field holds the calendar's parent entity.
        protected Entity m_fromEntity;

        /// <summary>
        ///  Constructor of CopyWorker
        /// </summary>
        /// <param name="treeList">TreeList to show the calendars</param>
        /// <param name="itemDB">Proxy to serve Copy action</param>
        public CopyWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList, ICalendarDB itemDB, Entity fromEntity) {
            m_treeList = treeList;
            m_itemDB = itemDB;
            m_itemType = ItemType.NewCalendar;
            m_fromEntity = fromEntity;
        }

        #region Implement abstract method of base

       protected override string Download(NewCalendarEventArgs args, bool ifRaiseProgress) {
           if (ifRaiseProgress) {
               // Subscribe only when the caller wants progress, so silent downloads raise no
               // worker progress.
               m_itemDB.OnProgress += new EventHandler<FileTransferEventArgs>(DownloadWorker_OnProgress);
           }
           try {
               // The string the proxy returns for this item id is handed back to the base worker
               // unchanged.
               return m_itemDB.Download(args.ItemId);
           }
           finally {
               // The finally block unsubscribes even if Download throws, so this handler does not
               // stay attached to the proxy and report later transfers; removing a new delegate
               // works because delegates compare by target and method.
               if (ifRaiseProgress) {
                   m_itemDB.OnProgress -= new EventHandler<FileTransferEventArgs>(DownloadWorker_OnProgress);
               }
           }
       }

        void DownloadWorker_OnProgress(object sender, FileTransferEventArgs e) {
            // Byte counts and message are relayed as they are to the base progress reporting.
            base.OnWorkerProgress(e.BytesTransferred, e.BytesTotal, e.Message);
        }

        protected override void CancelDownload() {
            m_itemDB.CancelFileUpload();
        }

        /// <summary>
        /// Generate DragObject for the selected calendars
        /// </summary>
        /// <param name="args">Selected calendar list</param>
        /// <returns>DragObject</returns>
        protected override DataObject GetDragObj(IList<NewCalendarEventArgs> args) {
            // The payload is tagged DragDropAction.Copy and carries the origin entity together
            // with the selected items.
            DragItem<NewCalendarEventArgs> dragItem = new DragItem<NewCalendarEventArgs>(args, m_fromEntity, DragDropAction.Copy, ItemType.NewCalendar);
            DataObject dt = new DataObject();
            // The payload is stored under the DragItem's generic type, so a drop target must ask
            // for that same type to get it back.
            dt.SetData(typeof(DragItem<NewCalendarEventArgs>), dragItem);
            return dt;
        }

        #endregion
    }
}
