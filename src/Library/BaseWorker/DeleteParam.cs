using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseWorker
{
    /// <summary>
    /// The items to delete and the level of the list they were chosen in.
    /// </summary>
    public class DeleteParam<T>
    {
        public IList<T> Args { get; set; }

        public EntityLevel EntityLevel { get; set; }
    }
}
