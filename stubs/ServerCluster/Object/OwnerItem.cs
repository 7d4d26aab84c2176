// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    public class OwnerItem : IOwnerItem
    {
        public OwnerItem(ItemType itemType, Guid ownerId)
        {
            OwnerId = ownerId;
        }

        public Guid OwnerId { get; }
    }
}
