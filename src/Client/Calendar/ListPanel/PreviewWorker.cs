/*
 * Opens a calendar item for preview by reading it through the server's calendar proxy and
 * returning the TempLoc of the result, with optional progress relayed to the base worker. The
 * proxy is not injected; each Download takes it from ServerProvider.Server and keeps it in a
 * field. CancelDownload acts on the proxy stored by the latest Download, so Download must run
 * first.
 */
using System;
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Access.Proxy;

namespace PELDEBEX.Client.Calendar.ListPanel {
    /// <summary>
    /// Implement action logic of calendar Preview action
    /// </summary>
    public class PreviewWorker : DownloadWorker<NewCalendarEventArgs> {
        private ICalendarDB m_itemDB;

        /// <summary>
        /// Constructor of PreviewWorker
        /// </summary>
        /// <param name="treeList">TreeListView to show Calendars</param>
        public PreviewWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList) {
            m_treeList = treeList;
            m_itemType = ItemType.NewCalendar;
        }

        /// <summary>
        /// Implement abstract method of base
        /// </summary>
        protected override string Download(NewCalendarEventArgs args, bool ifRaiseProgress) {
            // The proxy is stored in a field so the unsubscribe and CancelDownload reach the same
            // instance.
            m_itemDB = ServerProvider.Server.CalendarDB;
            if (ifRaiseProgress) {
                m_itemDB.OnProgress += new EventHandler<FileTransferEventArgs>(m_itemDB_OnProgress);
            }
            try {
                return m_itemDB.Read(args.ItemId, true).TempLoc;
            }
            finally {
                // The handler is always detached, even when Read fails, so a later download does
                // not report twice.
                if (ifRaiseProgress) {
                    m_itemDB.OnProgress -= new EventHandler<FileTransferEventArgs>(m_itemDB_OnProgress);
                }
            }
        }

        /// <summary>
        /// Implement abstract method of base
        /// </summary>
        protected override void CancelDownload() {
           m_itemDB.CancelFileUpload();
        }

        void m_itemDB_OnProgress(object sender, FileTransferEventArgs e) {
            // Transfer figures are passed unchanged to the base progress reporting.
            base.OnWorkerProgress(e.BytesTransferred, e.BytesTotal, e.Message);
        }
    }
}
