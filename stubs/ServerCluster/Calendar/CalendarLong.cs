// Replaces the PELDEBEX server: its object model.
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Calendar
{
    /// <summary>A calendar with its relations and, when read with its file, the temp file of its body.</summary>
    [Serializable]
    public class CalendarLong : Calendar
    {
        public IList<ItemRelation> ItemRelations { get; set; }

        public string TempLoc { get; set; }
    }
}
