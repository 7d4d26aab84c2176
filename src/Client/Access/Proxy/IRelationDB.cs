using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// Unlinks items from one entity.
    /// </summary>
    public interface IRelationDB
    {
        void Delete(Entity entity, ItemType itemType, IList<Guid> itemIds);
    }
}
