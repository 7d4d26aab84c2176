using System;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.License;

namespace PELDEBEX.Client.Global
{
    /// <summary>
    /// What the whole client shares: its main form and the login user.
    /// </summary>
    public static class Global
    {
        public static Form FrmMain { get; set; }

        public static Guid LoginUserId { get; set; }

        /// <summary>Whether the licence enables the feature.</summary>
        public static bool IsEnabled(ClientFeatureType feature)
        {
            return ServerProvider.Server.IsEnabled(feature);
        }
    }
}
