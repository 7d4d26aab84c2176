// Replaces the PELDEBEX server: its object model.
namespace PELDEBEX.ServerCluster.Entity
{
    /// <summary>A project; ShareItems tells whether its members' items are shared with it.</summary>
    public class Project
    {
        public bool ShareItems { get; set; }
    }
}
