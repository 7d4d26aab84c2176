// Replaces the PELDEBEX server (not to be had): object model of the in-memory server, written from its callers.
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
