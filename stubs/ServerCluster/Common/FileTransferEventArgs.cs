// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Common
{
    public class FileTransferEventArgs : EventArgs
    {
        public FileTransferEventArgs(long bytesTransferred, long bytesTotal, string message)
        {
            BytesTransferred = bytesTransferred;
            BytesTotal = bytesTotal;
            Message = message;
        }

        public long BytesTransferred { get; }

        public long BytesTotal { get; }

        public string Message { get; }
    }
}
