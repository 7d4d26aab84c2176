using System;
using System.IO;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Event;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Main
{
    /// <summary>
    /// The program's start: loads the server from the data file given (default: the sample beside the program)
    /// and runs the main form.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData.xml"));
            Application.EnableVisualStyles();
            Application.Run(new FrmMain());
        }

        /// <summary>Connects the client to the server loaded from the data file, as the login user.</summary>
        public static void Start(string dataFile)
        {
            MemoryServer server = MemoryServer.Load(dataFile);
            ServerProvider.Server = server;
            Global.Global.LoginUserId = server.LoginUserId;
            ClientEvent.Instance.IfConnected = ConnectionStatus.Authenticated;
        }
    }
}
