using System;
using System.Text;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Base.ListPanel;
using PELDEBEX.Library.ClientLibrary;
using PELDEBEX.Library.BaseWorker;

namespace PELDEBEX.Client.Calendar.ListPanel {
    /// <summary>
    /// Implement MoveWorker.
    /// </summary>
    public class MoveWorker : BaseMoveWorker<DragItem<NewCalendarEventArgs>, NewCalendarEventArgs> {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="treeList"></param>
        public MoveWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList)
            : base(treeList) {
        }
        
        /// <summary>
        /// Get Tooltip string to popup in case of Duplicate calendar Name
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override string GetDuplicateString(NewCalendarEventArgs args) {
            // The "there_exists_df" text is filled in this order: the lower-cased "name" label,
            // the calendar subject, the destination entity type name, and the destination name.
            return LanguageService.GetString("there_exists_df",
                    new object[] {
                        LanguageService.GetString("name").ToLower(),
                        args.Calendar.Subject,
                        PELDEBEX.Library.ClientLibrary.Entity.GetEntityName(m_associateArgs.MoveToEntity.EntityType, true, false),
                        m_associateArgs.MoveToEntity.Name
                    });
        }

        /// <summary>
        /// Get Question string to show in case of moving into another entity
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override string GetConfirmMoveString(NewCalendarEventArgs args) {
            // This takes the same four arguments in the same order as the duplicate message, so
            // both texts name the same calendar and destination.
            return LanguageService.GetString("confirm_move_are", new object[] { 
                LanguageService.GetString("name").ToLower(),
                args.Calendar.Subject,
                PELDEBEX.Library.ClientLibrary.Entity.GetEntityName(m_associateArgs.MoveToEntity.EntityType, true, false),
                m_associateArgs.MoveToEntity.Name
            });
        }

        /// <summary>
        /// Get Item Relations in case of move calendar items into a server side entity
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override ItemRelation[] GetRelations(NewCalendarEventArgs args) {
            // A process parent gets a relation for both the old and the new parent.
            if (m_associateArgs.Parent != null &&
                m_associateArgs.Parent.EntityType == EntityType.Process) {
                // Index 0 is the old process parent and index 1 is the destination. Both keep the
                // calendar's own ItemDirection.
                ItemRelation[] relations = new ItemRelation[2];
                // Old Parent (Process)
                relations[0] = new ItemRelation(
                    m_associateArgs.Parent.EntityType, m_associateArgs.Parent.Id, ItemType.NewCalendar, args.Calendar.Id, args.ItemDirection);
                // New Parent
                relations[1] = new ItemRelation(
                    m_associateArgs.MoveToEntity.EntityType, m_associateArgs.MoveToEntity.Id, ItemType.NewCalendar, args.Calendar.Id, args.ItemDirection);
                return relations;
            }

            // Normal condition - Use standard Item Relations.
            ItemRelation[] relations2 = new ItemRelation[1];
            // The Calendar's new parent - where the calendar is going.
            relations2[0] = new ItemRelation(
                    m_associateArgs.MoveToEntity.EntityType, m_associateArgs.MoveToEntity.Id, ItemType.NewCalendar, args.Calendar.Id, args.ItemDirection);
            // Without a process parent, only the destination relation is returned. No relation to
            // the old parent is kept.
            return relations2;
        }

        /// <summary>
        /// Implement abstract method of base
        /// </summary>
        protected override TreeListHandler<NewCalendarEventArgs> TreeListHandler {
            get {
                // The handler is created on first access and then reused. m_treeList must already
                // be set at that point, because a later change is not picked up.
                if (m_treeListHandler == null) {
                    m_treeListHandler = new TreeListHandler<NewCalendarEventArgs>(m_treeList);
                }
                return m_treeListHandler;
            }
        }

        #endregion
    }
}
