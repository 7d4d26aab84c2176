/*
 * Pairs a calendar item from an event with the calendar as read from the server; CtrlCalendar
 * reads it without its file.
 */
using PELDEBEX.ServerCluster.Calendar;

namespace PELDEBEX.Client.Framework.Calendar.Action.EventArgs
{
    /// <summary>
    /// A calendar that changed, with its relations.
    /// </summary>
    public class UpdateCalendarArgs : System.EventArgs
    {
        public UpdateCalendarArgs(NewCalendarEventArgs args, CalendarLong calendarLong)
        {
            Args = args;
            CalendarLong = calendarLong;
        }

        public NewCalendarEventArgs Args { get; }

        public CalendarLong CalendarLong { get; }
    }
}
