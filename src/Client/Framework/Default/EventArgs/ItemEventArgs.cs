using System;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    /// <summary>
    /// An item shown in a list: its id, its row key (UID) and what the list shows of it.
    /// </summary>
    [Serializable]
    public abstract class ItemEventArgs : System.EventArgs, IOwnerItem
    {
        /// <summary>
        /// ItemId also fixes UID as "Array_" followed by the Guid's 36-character form, so two items
        /// with one id share one row key.
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>The key of the item's row.</summary>
        public string UID => "Array_" + ItemId;

        public string ParentID { get; set; }

        public int ImageIndex { get; set; }

        public Guid CommentId { get; set; }

        /// <summary>The downloaded file of the item.</summary>
        public string BinaryFilePath { get; set; }

        public bool IsKnown { get; set; }

        public bool IsRead { get; set; }

        public ItemDirection ItemDirection { get; set; }

        public abstract Guid OwnerId { get; }
    }
}
