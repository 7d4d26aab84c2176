using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Access.Cache.Shared
{
    /// <summary>
    /// The entities known to the server.
    /// </summary>
    public static class CommonDB
    {
        /// <summary>The entity with its name, or null when the server does not know it.</summary>
        public static IEntityItem GetEntityItem(ServerCluster.Object.Entity entity)
        {
            return ServerProvider.Server.GetEntityItem(entity);
        }
    }
}
