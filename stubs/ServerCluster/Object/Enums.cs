// Replaces the PELDEBEX server: its object model.
namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>The server's item types; CALENDAR and NewCalendar are other names of Calendar.</summary>
    public enum ItemType
    {
        Calendar = 1,
        CALENDAR = Calendar,
        NewCalendar = Calendar
    }

    public enum EntityType
    {
        PUBLIC,
        Contact,
        Company,
        Project,
        Process
    }

    public enum EntityLevel
    {
        OwnerCalendar,
        ProjectCalendar
    }

    public enum AccessRight
    {
        Save,
        Create,
        Delete,
        Comment
    }

    public enum ConnectionStatus
    {
        Disconnected,
        Authenticated
    }
}
