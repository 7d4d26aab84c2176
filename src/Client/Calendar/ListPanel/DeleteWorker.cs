/*
 * Deletes calendar items from the calendar list panel and then cleans up after each deletion. The
 * base delete step runs first and returns the affected items. Each item is then either unlinked
 * from a public entity, or loses its relations and its server record and triggers a workspace
 * notice and a LogChange event. The constructor fills the inherited tree list, request and item
 * type fields before any run.
 */
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Default.EventArgs;
using System.Collections.Generic;
using System;
namespace PELDEBEX.Client.Calendar.ListPanel
{
    public class DeleteWorker : DeleteWorker<NewCalendarEventArgs>
    {
        public DeleteWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList, MultiEntityArgs lastRequest)
        {
            m_treeList = treeList;
            m_lastRequest = lastRequest;
            m_itemType = ServerCluster.Object.ItemType.CALENDAR;
        }
        /// <summary>
        /// Raises LogChange with a new args object that copies only the calendar, the known and
        /// read flags and the direction, so listeners never get the original instance.
        /// </summary>
        protected override void DeleteFormLog(NewCalendarEventArgs args)
        {
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent("LogChange", this,
                new NewCalendarEventArgs()
                {
                    Calendar = args.Calendar,
                    IsKnown = args.IsKnown,
                    IsRead = args.IsRead,
                    ItemDirection = args.ItemDirection
                });
        }
        protected override IList<NewCalendarEventArgs> _Run(DeleteParam<NewCalendarEventArgs> param)
        {
            // Follow-up work runs only on the items the base delete returns, so an empty list
            // means no relation, server or event calls.
            IList<NewCalendarEventArgs> list = base._Run(param);
            for (int i = 0; i < list.Count; i++)
            {
                NewCalendarEventArgs args = list[i];
                // Only the first entity of the last request picks the branch, so Entities must
                // hold at least one element. A public entity only has the item unlinked, which
                // skips the calendar delete, the workspace notice and LogChange.
                if (LastRequest.Entities[0].EntityType == ServerCluster.Object.EntityType.PUBLIC)
                {
                    m_server.RelationDB.Delete(LastRequest.Entities[0].Entity,
                        ServerCluster.Object.ItemType.CALENDAR,
                        new List<Guid>() { args.ItemId });
                    continue;
                }
                IList<ServerCluster.Relation.ItemRelation> allShared = m_server.ItemRelationDB.ListAllShared(Global.Global.LoginUserId,
                    ServerCluster.Object.ItemType.CALENDAR, args.Calendar.Id);

                // A null result from either relation lookup counts as nothing to remove.
                if (allShared != null)
                {
                    foreach (ServerCluster.Relation.ItemRelation ir in allShared)
                    {
                        m_server.ItemRelationDB.Delete(ir.LeftType, ir.LeftId, ir.RightType, ir.RightId);
                    }
                }
                //从Personal中删除的，还没有删除相关关系，要探测
                allShared = m_server.ItemRelationDB.ListAll(Global.Global.LoginUserId,
                    ServerCluster.Object.ItemType.CALENDAR, args.Calendar.Id);
                if (allShared != null)
                {
                    foreach (ServerCluster.Relation.ItemRelation ir in allShared)
                    {
                        m_server.ItemRelationDB.Delete(ir.LeftType, ir.LeftId, ir.RightType, ir.RightId);
                    }
                }

                // The calendar record is removed only after both of its relation sets are gone.
                Access.Proxy.ServerProvider.Server.CalendarDB.Delete(args.Calendar.Id);
                IModule currentView = ModuleInfoCollection.InstanceOf()[ModuleName.TODOLIST_MODULE_NAME].PrimaryModule;
                Guid currentUser = ((ParameterEventArgs<Guid>)currentView.PerformAction(ModuleAction.WORKSPACE_GET_CURRENT_USER, this, null)).Value;
                // Only a workspace that shows the signed-in user's own items is told about the
                // deletion.
                if (currentUser == Global.Global.LoginUserId)
                {
                    currentView.PerformAction(ModuleAction.WORKSPACE_CALENDAR_DELETED, this, new ParameterEventArgs<Guid>(args.Calendar.Id));
                }

                ModuleInfoCollection.DefaultModule.RaiseSupportedEvent("LogChange", this,
                    new NewCalendarEventArgs()
                    {
                        Calendar = args.Calendar,
                        IsKnown = args.IsKnown,
                        IsRead = args.IsRead,
                        ItemDirection = args.ItemDirection
                    });
            }
            return list;
        }
    }
}
