// Replaces the PELDEBEX server: its object model.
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
