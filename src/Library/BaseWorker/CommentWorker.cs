using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// Asks for a comment on each item and has the server store it; the item gets its CommentId, and
    /// ItemUpdated (ImageIndex) is raised on the default module. Items whose dialog is cancelled are left.
    /// </summary>
    public abstract class CommentWorker<T> : Worker<IList<T>, T> where T : ItemEventArgs
    {
        /// <summary>Replacement args for the commented item; null keeps them.</summary>
        protected abstract T Update(T args, ItemNew itemNew);

        protected override IList<T> _Run(IList<T> param)
        {
            List<T> commented = new List<T>();
            foreach (T args in param)
            {
                string text = CommentDialog.Ask(m_owner);
                if (text == null)
                {
                    continue;
                }
                ItemNew itemNew = m_server.AddComment(m_itemType, args.ItemId, text);
                args.CommentId = itemNew.Id;
                commented.Add(Update(args, itemNew) ?? args);
            }
            return commented;
        }

        protected override IList<T> _RunAfter(IList<T> ret)
        {
            if (ret.Any())
            {
                ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(ModuleEvent.ItemUpdated, this,
                    new ItemUpdatedEventArgs<T>(ret, ItemUpdatedType.ImageIndex));
            }
            return ret;
        }
    }
}
