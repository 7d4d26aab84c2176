using System.Collections.Generic;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>
    /// Keeps a list right after its items moved.
    /// </summary>
    public class TreeListHandler<T> where T : ItemEventArgs
    {
        private readonly CtrlBaseTreeList<T> m_treeList;

        public TreeListHandler(CtrlBaseTreeList<T> treeList)
        {
            m_treeList = treeList;
        }

        /// <summary>The moved items leave the list, unless it shows the destination, where they are added.</summary>
        public void AfterMove(IList<T> items, IEntityItem destination)
        {
            bool showsDestination = destination.Entity.Equals(m_treeList.LoadingEntity?.Entity);
            foreach (T args in items)
            {
                T shown = m_treeList.FindArgs(args.UID);
                if (showsDestination && shown == null)
                {
                    m_treeList.AddArgs(args);
                }
                else if (!showsDestination && shown != null)
                {
                    m_treeList.RemoveArgs(shown);
                }
            }
        }
    }
}
