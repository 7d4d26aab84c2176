using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Cache.Shared
{
    /// <summary>
    /// The login user's rights on items.
    /// </summary>
    public static class PermissionDB
    {
        /// <summary>True when the login user has the right on every one of the items.</summary>
        public static bool IsAuthorized(IOwnerItem[] items, AccessRight right)
        {
            return items.All(item => IsAuthorized(item, right));
        }

        public static bool IsAuthorized(IOwnerItem item, AccessRight right)
        {
            return ServerProvider.Server.IsAuthorized(Global.Global.LoginUserId, item, right);
        }
    }
}
