namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>How dragged or copied items are to be dropped: Copy links them, Move (cut or drag) moves them.</summary>
    public enum DragDropAction
    {
        Copy,
        Drag,
        Move
    }
}
