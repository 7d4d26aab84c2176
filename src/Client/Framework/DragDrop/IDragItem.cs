namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// What the drag-and-drop facade reads of a dragged or copied object.
    /// </summary>
    public interface IDragItem
    {
        DragDropAction DragDropAction { get; }

        int Count { get; }
    }
}
