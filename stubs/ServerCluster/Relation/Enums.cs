// Replaces the PELDEBEX server: its object model.
namespace PELDEBEX.ServerCluster.Relation
{
    public enum ItemDirection
    {
        None,
        Incoming,
        Outgoing
    }

    public enum EntityRelationType
    {
        Association
    }
}
