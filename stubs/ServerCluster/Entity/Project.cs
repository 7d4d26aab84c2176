// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
using System;

namespace PELDEBEX.ServerCluster.Entity
{
    /// <summary>A project; ShareItems tells whether its members' items are shared with it.</summary>
    public class Project
    {
        public Guid Id { get; set; }

        public bool ShareItems { get; set; }
    }
}
