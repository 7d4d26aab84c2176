// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>An item of some type owned by a user: what permissions are asked for.</summary>
    public interface IOwnerItem
    {
        Guid OwnerId { get; }
    }
}
