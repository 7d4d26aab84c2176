using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Items dragged, copied or cut from an entity's list; it goes onto the clipboard, so it is serializable.
    /// </summary>
    [Serializable]
    public class DragItem<T> : IDragItem
    {
        public DragItem(IList<T> listViews, Entity fromEntity, DragDropAction dragDropAction, ItemType itemType)
        {
            ListViews = new List<T>(listViews);
            FromEntity = fromEntity;
            DragDropAction = dragDropAction;
            ItemType = itemType;
        }

        public IList<T> ListViews { get; }

        public Entity FromEntity { get; }

        public DragDropAction DragDropAction { get; }

        public ItemType ItemType { get; }

        public int Count => ListViews.Count;
    }
}
