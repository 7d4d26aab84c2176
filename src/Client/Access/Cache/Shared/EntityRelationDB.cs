/*
 * Passes the question of which entities relate to a given entity, by its type, id and relation
 * type, straight to the server held by ServerProvider; nothing is cached here.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Access.Cache.Shared
{
    /// <summary>
    /// The relations between entities.
    /// </summary>
    public static class EntityRelationDB
    {
        public static IList<Entity> ListAllEntities(EntityType entityType, Guid id, EntityRelationType relationType)
        {
            return ServerProvider.Server.ListAssociatedEntities(entityType, id, relationType);
        }
    }
}
