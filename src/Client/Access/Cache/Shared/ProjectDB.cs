/*
 * Looks up a project by its id by passing the call straight to the server held by ServerProvider.
 */
using System;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Access.Cache.Shared
{
    /// <summary>
    /// The projects.
    /// </summary>
    public static class ProjectDB
    {
        public static Project ProjectFromProjectId(Guid projectId)
        {
            return ServerProvider.Server.GetProject(projectId);
        }
    }
}
