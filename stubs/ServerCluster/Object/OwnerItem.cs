// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    public class OwnerItem : IOwnerItem
    {
        public OwnerItem(ItemType itemType, Guid ownerId)
        {
            ItemType = itemType;
            OwnerId = ownerId;
        }

        public ItemType ItemType { get; }

        public Guid OwnerId { get; }
    }
}
