// Replaces the PELDEBEX server: its object model.
using System;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Entity
{
    /// <summary>An entity with its name; a system entity stands for the entity SystemId.</summary>
    public interface IEntityItem
    {
        Object.Entity Entity { get; }

        EntityType EntityType { get; }

        Guid Id { get; }

        string Name { get; }

        bool IfSystem { get; }

        Guid SystemId { get; }
    }
}
