namespace PELDEBEX.Client.Framework.DateBrowser.EventArgs
{
    /// <summary>
    /// Loads the date browser; with ifRange it offers date ranges.
    /// </summary>
    public class DateLoadEventArgs : System.EventArgs
    {
        public DateLoadEventArgs(bool ifRange)
        {
            IfRange = ifRange;
        }

        public bool IfRange { get; }
    }
}
