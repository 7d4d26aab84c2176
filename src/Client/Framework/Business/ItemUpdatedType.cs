namespace PELDEBEX.Client.Framework.Business
{
    /// <summary>What changed on updated items.</summary>
    public enum ItemUpdatedType
    {
        ImageIndex,
        BinaryFilePath,
        IsKnown,
        IsRead
    }
}
