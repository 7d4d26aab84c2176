using System.Collections.Generic;
using PELDEBEX.ServerCluster.Calendar;

namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// The server's calendar categories (visual labels).
    /// </summary>
    public interface ICalendarCategoryDB
    {
        IList<CalendarCategory> ReadAll();
    }
}
