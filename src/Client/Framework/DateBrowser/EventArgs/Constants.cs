namespace PELDEBEX.Client.Framework.DateBrowser.EventArgs
{
    /// <summary>Actions and events of the date browser.</summary>
    public static class DateActionType
    {
        public const string DateBrowserLoad = "date-browser/load";
        public const string DateBrowserUnload = "date-browser/unload";
    }

    /// <summary>Events of the date browser.</summary>
    public static class DateEvent
    {
        public const string DateChanged = "date/changed";
    }
}
