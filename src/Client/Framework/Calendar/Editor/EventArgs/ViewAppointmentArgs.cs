namespace PELDEBEX.Client.Framework.Calendar.Editor.EventArgs
{
    /// <summary>
    /// A calendar to view, with the file of its body.
    /// </summary>
    public class ViewAppointmentArgs : System.EventArgs
    {
        public ViewAppointmentArgs(ServerCluster.Calendar.Calendar calendar, string path)
        {
            Calendar = calendar;
            Path = path;
        }

        public ServerCluster.Calendar.Calendar Calendar { get; }

        public string Path { get; }
    }
}
