using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// The workers' base: _Run does the work, _RunAfter then updates the list on its thread. ifShowProgress
    /// asks for a progress display, which this client does not have.
    /// </summary>
    public abstract class Worker<TParam, T> where T : ItemEventArgs
    {
        protected CtrlBaseTreeList<T> m_treeList;
        protected ItemType m_itemType;
        protected IClientImpl m_server = ServerProvider.Server;
        protected bool m_ifRaiseProgress;
        protected Form m_owner;

        /// <summary>Raised when the work is done, with a List of the items, or unsuccessful with null.</summary>
        public event Action<object, bool, IList<T>> WorkerCompleted;

        /// <summary>Raised when BeginRun's work failed, before WorkerCompleted.</summary>
        public event Action<object, Exception> WorkerException;

        public event Action<object, long, long, string> WorkerProgress;

        public TParam Param { get; private set; }

        /// <summary>Works on the caller's thread; exceptions reach the caller.</summary>
        public IList<T> Run(TParam param, bool ifRaiseProgress, bool ifShowProgress, Form owner)
        {
            // Param is set before the work starts, so _Run and the handlers see this call's
            // parameter; a later run replaces it.
            Start(param, ifRaiseProgress, owner);
            List<T> ret = ToList(_RunAfter(_Run(param)));
            // Raised on the caller's thread. Run never raises WorkerException.
            WorkerCompleted?.Invoke(this, true, ret);
            return ret;
        }

        /// <summary>Works on a background thread; cancelled work completes unsuccessfully without an exception.</summary>
        public virtual void BeginRun(TParam param, bool ifRaiseProgress, bool ifShowProgress, Form owner)
        {
            Start(param, ifRaiseProgress, owner);
            Task.Run(() =>
            {
                List<T> ret;
                try
                {
                    // _Run runs on a pool thread and must not touch the list; only _RunAfter runs
                    // on the list's thread.
                    IList<T> result = _Run(param);
                    ret = OnListThread(() => ToList(_RunAfter(result)));
                }
                catch (Exception ex)
                {
                    // Any OperationCanceledException, TaskCanceledException included, skips
                    // WorkerException. Failures in _RunAfter also land here, since Invoke rethrows
                    // them on this thread.
                    if (!(ex is OperationCanceledException))
                    {
                        OnListThread(() => WorkerException?.Invoke(this, ex));
                    }
                    OnListThread(() => WorkerCompleted?.Invoke(this, false, null));
                    return;
                }
                // This is outside the try, so an exception from a completion handler raises
                // neither WorkerException nor a second WorkerCompleted.
                OnListThread(() => WorkerCompleted?.Invoke(this, true, ret));
            });
        }

        protected abstract IList<T> _Run(TParam param);

        protected virtual IList<T> _RunAfter(IList<T> ret)
        {
            return ret;
        }

        protected void OnWorkerProgress(long current, long total, string message)
        {
            // Raised on whichever thread calls this; it is not moved to the list's thread.
            WorkerProgress?.Invoke(this, current, total, message);
        }

        private void Start(TParam param, bool ifRaiseProgress, Form owner)
        {
            Param = param;
            m_ifRaiseProgress = ifRaiseProgress;
            m_owner = owner;
        }

        private TResult OnListThread<TResult>(Func<TResult> func)
        {
            // Without a list, handlers run on the pool thread. Invoke waits until func has
            // finished on the list's thread.
            return m_treeList != null && m_treeList.InvokeRequired ? (TResult) m_treeList.Invoke(func) : func();
        }

        private void OnListThread(Action action)
        {
            OnListThread(() =>
            {
                action();
                return 0;
            });
        }

        private static List<T> ToList(IList<T> list)
        {
            // A List<T> is passed on as is, not copied; other lists are copied, and null stays
            // null.
            return list == null ? null : list as List<T> ?? new List<T>(list);
        }
    }
}
