// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>A comment the server created on an item.</summary>
    public class ItemNew
    {
        public Guid Id { get; set; }

        public Guid ItemId { get; set; }

        public string Text { get; set; }
    }
}
