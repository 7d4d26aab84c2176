using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Dragged data dropped onto an entity under a parent (may be null).
    /// </summary>
    public class MoveEventArgs : System.EventArgs
    {
        public MoveEventArgs(object data, IEntityItem entity, IEntityItem parent)
        {
            Data = data;
            Entity = entity;
            Parent = parent;
        }

        public object Data { get; }

        public IEntityItem Entity { get; }

        public IEntityItem Parent { get; }
    }
}
