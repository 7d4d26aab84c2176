using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// The server's links of items to entities.
    /// </summary>
    public interface IItemRelationDB
    {
        /// <summary>All links of an item.</summary>
        IList<ItemRelation> ListAll(ItemType itemType, Guid itemId);

        /// <summary>The links of an item that are personal to the user.</summary>
        IList<ItemRelation> ListAll(Guid userId, ItemType itemType, Guid itemId);

        /// <summary>The shared links of an item.</summary>
        IList<ItemRelation> ListAllShared(Guid userId, ItemType itemType, Guid itemId);

        void Add(ItemRelation relation);

        void Delete(EntityType leftType, Guid leftId, ItemType rightType, Guid rightId);
    }
}
