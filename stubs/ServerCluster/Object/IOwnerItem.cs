// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>An item of some type owned by a user: what permissions are asked for.</summary>
    public interface IOwnerItem
    {
        ItemType ItemType { get; }

        Guid OwnerId { get; }
    }
}
