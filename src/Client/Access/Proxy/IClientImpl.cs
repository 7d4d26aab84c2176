using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// The server as the client sees it: its stores and what the client caches read from it.
    /// </summary>
    public interface IClientImpl
    {
        /// <summary>
        /// Calendar store; the list panel's workers download calendars through it.
        /// </summary>
        ICalendarDB CalendarDB { get; }

        ICalendarCategoryDB CalendarCategoryDB { get; }

        IItemRelationDB ItemRelationDB { get; }

        IRelationDB RelationDB { get; }

        IList<IEntityItem> ListEntities();

        IEntityItem GetEntityItem(Entity entity);

        /// <summary>
        /// Entities linked to the one given by type and id through the given relation kind.
        /// </summary>
        IList<Entity> ListAssociatedEntities(EntityType entityType, Guid id, EntityRelationType relationType);

        Project GetProject(Guid projectId);

        /// <summary>
        /// Checks a single item and right for the given user.
        /// </summary>
        bool IsAuthorized(Guid userId, IOwnerItem item, AccessRight right);

        /// <summary>The licence server's answer for a feature.</summary>
        bool IsEnabled(ClientFeatureType feature);

        /// <summary>
        /// Attaches the text as a comment to the item named by type and id, and returns the
        /// resulting ItemNew.
        /// </summary>
        ItemNew AddComment(ItemType itemType, Guid itemId, string text);
    }
}
