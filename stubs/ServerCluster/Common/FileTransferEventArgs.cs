// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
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
