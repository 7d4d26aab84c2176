// Replaces the PELDEBEX server: its object model.
namespace PELDEBEX.ServerCluster.License
{
    public enum ClientFeatureType
    {
        CalendarCommenting
    }
}
