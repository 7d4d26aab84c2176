/*
 * Downloads a batch of items one by one in the run step, storing the local path that Download
 * returns on each item, then tells the default module that those items' file paths changed. A
 * shared counter is raised around each single download, so a new BeginRun can see that a download
 * is still in progress and cancel it before the next batch starts.
 */
using System.Collections.Generic;
using System.Threading;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Default.EventArgs;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// Downloads each item's file into its BinaryFilePath, then raises ItemUpdated (BinaryFilePath) on the
    /// default module. A BeginRun while a download is under way cancels it.
    /// </summary>
    public abstract class DownloadWorker<T> : Worker<IList<T>, T> where T : ItemEventArgs
    {
        /// <summary>
        /// Counts the Download calls now running. It is changed only with Interlocked and read with
        /// Volatile.Read, so BeginRun sees a current value.
        /// </summary>
        private int m_downloading;

        protected abstract string Download(T args, bool ifRaiseProgress);

        protected abstract void CancelDownload();

        public override void BeginRun(IList<T> param, bool ifRaiseProgress, bool ifShowProgress,
            System.Windows.Forms.Form owner)
        {
            if (Volatile.Read(ref m_downloading) > 0)
            {
                CancelDownload();
            }
            base.BeginRun(param, ifRaiseProgress, ifShowProgress, owner);
        }

        protected override IList<T> _Run(IList<T> param)
        {
            foreach (T args in param)
            {
                Interlocked.Increment(ref m_downloading);
                // The finally lowers the counter even when Download throws, so a failed item never
                // leaves the count above zero.
                try
                {
                    args.BinaryFilePath = Download(args, m_ifRaiseProgress);
                }
                finally
                {
                    Interlocked.Decrement(ref m_downloading);
                }
            }
            return param;
        }

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(ModuleEvent.ItemUpdated, this,
                new ItemUpdatedEventArgs<T>(ret, ItemUpdatedType.BinaryFilePath));
            return ret;
        }
    }
}
