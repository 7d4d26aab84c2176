/*
 * Carries a batch of items together with the one property that changed on them; Args holds the
 * list passed in, not a copy.
 */
using System.Collections.Generic;

namespace PELDEBEX.Client.Framework.Business
{
    /// <summary>
    /// Items of which one thing changed.
    /// </summary>
    public class ItemUpdatedEventArgs<T> : System.EventArgs
    {
        public ItemUpdatedEventArgs(IList<T> args, ItemUpdatedType type)
        {
            Args = args;
            Type = type;
        }

        public IList<T> Args { get; }

        public ItemUpdatedType Type { get; }
    }
}
