namespace PELDEBEX.Client.Framework.Synchronization.EventArgs
{
    /// <summary>
    /// Raised with ModuleEvent.SyncItems when synchronization changed an item.
    /// </summary>
    public class SyncEventArgs : System.EventArgs
    {
        public SyncEventArgs(ItemSyncRecord itemSyncRecord)
        {
            ItemSyncRecord = itemSyncRecord;
        }

        public ItemSyncRecord ItemSyncRecord { get; }
    }
}
