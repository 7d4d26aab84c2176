using System;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// What a list queries: the items of an entity, under a parent (may be null), at a level, in a time range.
    /// </summary>
    public class QueryParam
    {
        public QueryParam(Entity entity, Entity parentEntity, EntityLevel entityLevel, DateTime start, DateTime end)
        {
            Entity = entity;
            ParentEntity = parentEntity;
            EntityLevel = entityLevel;
            Start = start;
            End = end;
        }

        public Entity Entity { get; }

        public Entity ParentEntity { get; }

        public EntityLevel EntityLevel { get; }

        public DateTime Start { get; }

        public DateTime End { get; }
    }
}
