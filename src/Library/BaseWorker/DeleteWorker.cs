using System.Collections.Generic;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// Deletes items of the list shown for the last request; afterwards their rows leave the list.
    /// </summary>
    public abstract class DeleteWorker<T> : Worker<DeleteParam<T>, T> where T : ItemEventArgs
    {
        protected MultiEntityArgs m_lastRequest;

        public MultiEntityArgs LastRequest => m_lastRequest;

        /// <summary>Logs that the item was deleted.</summary>
        protected abstract void DeleteFormLog(T args);

        /// <summary>The items to delete.</summary>
        protected override IList<T> _Run(DeleteParam<T> param)
        {
            return param.Args;
        }

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            foreach (T args in ret)
            {
                m_treeList.RemoveArgs(args);
            }
            return ret;
        }
    }
}
