// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Calendar
{
    public class CalendarCategory
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
