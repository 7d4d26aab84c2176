using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Framework.Synchronization.EventArgs
{
    /// <summary>
    /// An item that synchronization changed, with its relations.
    /// </summary>
    public class ItemSyncRecord
    {
        public ItemType ItemType { get; set; }

        public IList<ItemRelation> ItemRelations { get; set; }
    }
}
