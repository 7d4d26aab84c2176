namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// Hands the client the server it talks to; set by the program's start.
    /// </summary>
    public static class ServerProvider
    {
        public static IClientImpl Server { get; set; }
    }
}
