// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>A reference to an entity by type and id; equal by value.</summary>
    [Serializable]
    public class Entity
    {
        public Entity(EntityType entityType, Guid id)
        {
            EntityType = entityType;
            Id = id;
        }

        public EntityType EntityType { get; }

        public Guid Id { get; }

        public override bool Equals(object obj)
        {
            return obj is Entity other && other.EntityType == EntityType && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ (int) EntityType;
        }
    }
}
