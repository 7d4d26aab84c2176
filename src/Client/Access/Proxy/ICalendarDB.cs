/*
 * Calendar operations the client calls on the server: listing calendars for an entity, its parent,
 * a level and a time window, reading one with or without its file, downloading, and deleting.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// The server's calendars.
    /// </summary>
    public interface ICalendarDB
    {
        /// <summary>Raised while a calendar's file is transferred.</summary>
        event EventHandler<FileTransferEventArgs> OnProgress;

        IList<ServerCluster.Calendar.Calendar> ReadAll(Entity entity, Entity parentEntity, EntityLevel level, DateTime start, DateTime end);

        CalendarLong Read(Guid id, bool withFile);

        string Download(Guid id);

        void CancelFileUpload();

        void Delete(Guid id);
    }
}
