using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// A drop onto an entity under a parent (may be null).
    /// </summary>
    public class CopyItemParam : IDragParam
    {
        public CopyItemParam(IEntityItem destEntity, IEntityItem parentEntity)
        {
            DestEntity = destEntity;
            ParentEntity = parentEntity;
        }

        public IEntityItem DestEntity { get; }

        public IEntityItem ParentEntity { get; }
    }
}
