// Replaces the PELDEBEX server: its object model.
using System;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Relation
{
    /// <summary>A link of an item to an entity; UserId Guid.Empty is shared, else personal to that user.</summary>
    [Serializable]
    public class ItemRelation
    {
        public ItemRelation(EntityType leftType, Guid leftId, ItemType rightType, Guid rightId, ItemDirection direction)
        {
            LeftType = leftType;
            LeftId = leftId;
            RightType = rightType;
            RightId = rightId;
            Direction = direction;
        }

        public EntityType LeftType { get; }

        public Guid LeftId { get; }

        public ItemType RightType { get; }

        public Guid RightId { get; }

        public ItemDirection Direction { get; }

        public Guid UserId { get; set; }
    }
}
