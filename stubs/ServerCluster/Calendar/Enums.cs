// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
namespace PELDEBEX.ServerCluster.Calendar
{
    public enum CalendarType
    {
        Appointment,
        Meeting
    }

    public enum RecurrenceType
    {
        None,
        RecurrenceMaster,
        RecurrencePatternException
    }
}
