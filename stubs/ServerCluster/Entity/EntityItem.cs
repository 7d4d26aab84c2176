// Replaces the PELDEBEX server: its object model.
using System;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Entity
{
    [Serializable]
    public class EntityItem : IEntityItem
    {
        public EntityItem(EntityType entityType, Guid id, string name, Guid systemId)
        {
            Entity = new Object.Entity(entityType, id);
            Name = name;
            SystemId = systemId;
        }

        public Object.Entity Entity { get; }

        public EntityType EntityType => Entity.EntityType;

        public Guid Id => Entity.Id;

        public string Name { get; }

        public bool IfSystem => SystemId != Guid.Empty;

        public Guid SystemId { get; }
    }
}
