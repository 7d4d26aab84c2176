using System.Collections.Generic;
using PELDEBEX.Client.Framework.Default.EventArgs;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// Queries the items of a list; on success they replace the list's rows.
    /// </summary>
    public abstract class QueryWorker<T> : Worker<QueryParam, T> where T : ItemEventArgs
    {
        protected abstract IList<T> QueryDB(QueryParam param);

        protected override IList<T> _Run(QueryParam param)
        {
            return QueryDB(param);
        }

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            m_treeList.ResetAll();
            foreach (T args in ret)
            {
                m_treeList.AddArgs(args);
            }
            return ret;
        }
    }
}
