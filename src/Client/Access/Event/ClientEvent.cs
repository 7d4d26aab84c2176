using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Event
{
    /// <summary>
    /// The client's connection to the server.
    /// </summary>
    public class ClientEvent
    {
        public static ClientEvent Instance { get; } = new ClientEvent();

        public ConnectionStatus IfConnected { get; set; }
    }
}
