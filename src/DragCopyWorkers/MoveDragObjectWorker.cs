/*
 * Reuses the calendar CopyWorker's download, cancel and progress steps but tags its drag payload
 * DragDropAction.Drag instead of Copy. The payload is stored under the same DragItem type, so the
 * same drop targets can read it and tell the two apart by the action.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Calendar.ListPanel;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.Client.Language;

namespace DragCopyWorkers {
    internal class MoveDragObjectWorker : CopyWorker {
        /// <summary>
        /// All three arguments go to the base unchanged; fromEntity becomes m_fromEntity, which
        /// GetDragObj puts into the payload.
        /// </summary>
        public MoveDragObjectWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList, ICalendarDB itemDB, Entity fromEntity)
            : base(treeList, itemDB, fromEntity) {
        }

        /// <summary>
        /// Generate DragObject for the selected calendars
        /// </summary>
        /// <param name="args">Selected calendar list</param>
        /// <returns>DragObject</returns>
        protected override DataObject GetDragObj(IList<NewCalendarEventArgs> args) {
            // Only the action differs from the base payload: Drag instead of Copy.
            DragItem<NewCalendarEventArgs> dragItem = new DragItem<NewCalendarEventArgs>(args, m_fromEntity,
                DragDropAction.Drag, ItemType.NewCalendar);
            DataObject dataObject = new DataObject();
            dataObject.SetData(typeof(DragItem<NewCalendarEventArgs>), dragItem);
            return dataObject;
        }
    }
}
