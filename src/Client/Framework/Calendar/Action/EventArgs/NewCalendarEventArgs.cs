/*
 * Wraps a server calendar as a list item, copying its id, comment id and known flag into the base
 * item fields and taking the owner from the calendar.
 */
using System;
using PELDEBEX.Client.Framework.Default.EventArgs;

namespace PELDEBEX.Client.Framework.Calendar.Action.EventArgs
{
    /// <summary>
    /// A calendar shown in a list.
    /// </summary>
    [Serializable]
    public class NewCalendarEventArgs : ItemEventArgs
    {
        private ServerCluster.Calendar.Calendar m_calendar;

        public NewCalendarEventArgs()
        {
        }

        public NewCalendarEventArgs(ServerCluster.Calendar.Calendar calendar, bool isKnown)
        {
            Calendar = calendar;
            CommentId = calendar.CommentId;
            IsKnown = isKnown;
        }

        public ServerCluster.Calendar.Calendar Calendar
        {
            get => m_calendar;
            // Setting the calendar also sets ItemId, so the row key UID follows the calendar's id.
            set
            {
                m_calendar = value;
                ItemId = value.Id;
            }
        }

        public override Guid OwnerId => m_calendar.OwnerId;
    }
}
