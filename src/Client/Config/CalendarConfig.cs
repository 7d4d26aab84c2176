/*
 * Holds the calendar list's chosen date range, its preview flag and which panel entity types show
 * project-level calendars. Only the types in ProjectLevelTypes get ProjectCalendar; every other
 * type, and every type when the list is empty, gets OwnerCalendar.
 */
using System.Collections.Generic;
using PELDEBEX.Client.Framework.Default.Types;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Config
{
    /// <summary>
    /// The calendar list's settings.
    /// </summary>
    public class CalendarConfig
    {
        public DateRange DateValue { get; set; } = new DateRange();

        public bool ShowPreview { get; set; }

        /// <summary>The panel entity types whose list shows the ProjectCalendar level.</summary>
        public List<EntityType> ProjectLevelTypes { get; set; } = new List<EntityType>();

        public EntityLevel GetEntityLevel(EntityType panelEntityType)
        {
            return ProjectLevelTypes.Contains(panelEntityType) ? EntityLevel.ProjectCalendar : EntityLevel.OwnerCalendar;
        }

        public void SetEntityLevel(EntityType panelEntityType, EntityLevel level)
        {
            // Removing before adding keeps a type in the list at most once. Any level other than
            // ProjectCalendar leaves the type out, so it reads back as OwnerCalendar.
            ProjectLevelTypes.Remove(panelEntityType);
            if (level == EntityLevel.ProjectCalendar)
            {
                ProjectLevelTypes.Add(panelEntityType);
            }
        }
    }
}
