/*
 * Carries the calendars to link and the entity, with its type, that they go to. The parent is
 * optional, with a nullable type. CtrlCalendar's batch action reads Items, EntityType and
 * Entity.Id to add each missing link.
 */
using System.Collections.Generic;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Calendars to link to an entity under a parent (may be null).
    /// </summary>
    public class AssociateEventArgs : System.EventArgs
    {
        public AssociateEventArgs(DragDropAction action, IList<NewCalendarEventArgs> items, EntityType entityType,
            IEntityItem entity, EntityType? parentType, IEntityItem parent)
        {
            Action = action;
            Items = items;
            EntityType = entityType;
            Entity = entity;
            ParentType = parentType;
            Parent = parent;
        }

        public DragDropAction Action { get; }

        public IList<NewCalendarEventArgs> Items { get; }

        public EntityType EntityType { get; }

        public IEntityItem Entity { get; }

        /// <summary>
        /// Null when no parent is given, alongside a null Parent.
        /// </summary>
        public EntityType? ParentType { get; }

        public IEntityItem Parent { get; }
    }
}
