/*
 * Adds the drop action and the typed item list to the untyped drop arguments; the base Data keeps
 * the drag item itself, and MoveToEntity only reads back the base Entity.
 */
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Items of a drag item to move to an entity.
    /// </summary>
    public class MoveEventArgs<TData, T> : MoveEventArgs
    {
        public MoveEventArgs(DragDropAction action, TData data, IList<T> items, IEntityItem moveToEntity,
            IEntityItem parent)
            : base(data, moveToEntity, parent)
        {
            Action = action;
            Items = items;
        }

        public DragDropAction Action { get; }

        public IList<T> Items { get; }

        public IEntityItem MoveToEntity => Entity;
    }
}
