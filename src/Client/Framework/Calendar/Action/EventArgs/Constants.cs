namespace PELDEBEX.Client.Framework.Calendar.Action.EventArgs
{
    /// <summary>Actions on calendar lists and the calendar module.</summary>
    public static class ActionAppoitment
    {
        public const string PerformAppoitment = "appointment/perform";
        public const string PerformAppoitmentBatch = "appointment/perform-batch";
    }

    /// <summary>Calendar events raised on the default module.</summary>
    public static class CalendarEvent
    {
        public const string EventCalendarNew = "calendar/new";
        public const string EventCalendarUpdate = "calendar/update";
        public const string EventCalendarRemove = "calendar/remove";
    }
}
