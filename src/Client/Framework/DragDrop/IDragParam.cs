namespace PELDEBEX.Client.Framework.DragDrop
{
    /// <summary>
    /// Where a drop goes, when not to the list's own entity.
    /// </summary>
    public interface IDragParam
    {
    }
}
