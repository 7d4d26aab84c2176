// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
using System;

namespace PELDEBEX.ServerCluster.Calendar
{
    public class CalendarCategory
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
