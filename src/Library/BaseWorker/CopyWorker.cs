using System.Collections.Generic;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Default.EventArgs;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// Downloads the items and puts their drag object onto the clipboard.
    /// </summary>
    public abstract class CopyWorker<T> : DownloadWorker<T> where T : ItemEventArgs
    {
        protected abstract DataObject GetDragObj(IList<T> args);

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            Clipboard.SetDataObject(GetDragObj(ret), true);
            return base._RunAfter(ret);
        }
    }
}
