/*
 * Runs a move as a worker. _Run walks the dropped items, checks each against the destination's
 * links and asks the user, then swaps the source link for the subclass's relations. _RunAfter
 * hands the moved items to the tree-list handler. Subclasses supply the message texts, the
 * relations and that handler. The arguments are kept in m_associateArgs between the two steps, so
 * _RunAfter relies on _Run having run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Base.ListPanel
{
    /// <summary>
    /// Moves dragged items from their entity to another. An item already linked to the destination is
    /// skipped with a message; for each other one the user is asked, and on Yes its link to the source entity
    /// goes and the links of GetRelations are added where missing. The list is then kept right.
    /// </summary>
    public abstract class BaseMoveWorker<TData, T> : Worker<MoveEventArgs<TData, T>, T>
        where TData : DragItem<T> where T : ItemEventArgs
    {
        /// <summary>
        /// Set by _Run and read by _RunAfter for the destination entity.
        /// </summary>
        protected MoveEventArgs<TData, T> m_associateArgs;
        protected TreeListHandler<T> m_treeListHandler;

        protected BaseMoveWorker(CtrlBaseTreeList<T> treeList)
        {
            m_treeList = treeList;
        }

        protected abstract TreeListHandler<T> TreeListHandler { get; }

        protected abstract string GetDuplicateString(T args);

        protected abstract string GetConfirmMoveString(T args);

        protected abstract ItemRelation[] GetRelations(T args);

        protected override IList<T> _Run(MoveEventArgs<TData, T> param)
        {
            m_associateArgs = param;
            // The cast to TData throws if Data is of another type; the item type taken here is
            // used by every server call below.
            DragItem<T> drag = (TData) param.Data;
            m_itemType = drag.ItemType;
            Entity to = param.MoveToEntity.Entity;
            string caption = LanguageService.GetString(ResourceNo.ConfirmationMessageBoxText);
            List<T> moved = new List<T>();
            foreach (T args in param.Items)
            {
                // Only the left side of each link, its entity type and id, is compared, so a link
                // in any direction counts as a duplicate.
                if (m_server.ItemRelationDB.ListAll(m_itemType, args.ItemId)
                    .Any(r => r.LeftType == to.EntityType && r.LeftId == to.Id))
                {
                    PELDEBEXMessageBox.Show(m_owner, GetDuplicateString(args), caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    continue;
                }
                if (PELDEBEXMessageBox.Show(m_owner, GetConfirmMoveString(args), caption, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    continue;
                }
                // With no source entity nothing is unlinked, and the item only gains links.
                if (drag.FromEntity != null)
                {
                    m_server.ItemRelationDB.Delete(drag.FromEntity.EntityType, drag.FromEntity.Id, m_itemType, args.ItemId);
                }
                // Links are read after the delete, so a relation naming the source entity is added
                // back if GetRelations returns it.
                IList<ItemRelation> links = m_server.ItemRelationDB.ListAll(m_itemType, args.ItemId);
                foreach (ItemRelation relation in GetRelations(args))
                {
                    // Matching on entity type and id only means GetRelations cannot give an entity
                    // a second link to the same item.
                    if (!links.Any(r => r.LeftType == relation.LeftType && r.LeftId == relation.LeftId))
                    {
                        m_server.ItemRelationDB.Add(relation);
                    }
                }
                // Only confirmed items reach the result, so skipped and declined ones are left out
                // of the list refresh.
                moved.Add(args);
            }
            return moved;
        }

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            TreeListHandler.AfterMove(ret, m_associateArgs.MoveToEntity);
            return ret;
        }
    }
}
