// Replaces the PELDEBEX server: its object model.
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
