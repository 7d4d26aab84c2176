namespace PELDEBEX.Client.Framework
{
    /// <summary>Names of the modules.</summary>
    public static class ModuleName
    {
        /// <summary>
        /// These strings are the keys used to look modules up by name, so they must match the
        /// registered module names.
        /// </summary>
        public const string ModuleNameCalendar = "PELDEBEX.Client.Calendar.CtrlCalendar";
        public const string ModuleNameCalendarPreview = "PELDEBEX.Client.Calendar.Item.CtrlCalendarPreview";
        /// <summary>
        /// DeleteWorker looks up this module to ask for the current user and to report deleted
        /// calendars.
        /// </summary>
        public const string TODOLIST_MODULE_NAME = "PELDEBEX.Client.Workspace";
    }

    /// <summary>Actions of the workspace module.</summary>
    public static class ModuleAction
    {
        /// <summary>
        /// These values must match the action names the workspace module handles in PerformAction.
        /// </summary>
        public const string WORKSPACE_GET_CURRENT_USER = "workspace/get-current-user";
        public const string WORKSPACE_CALENDAR_DELETED = "workspace/calendar-deleted";
    }

    /// <summary>Actions of the calendar preview.</summary>
    public static class ActionName
    {
        public const string VIEW_APPOINTMENT = "appointment/view";
    }

    /// <summary>Events raised on the default module.</summary>
    public static class ModuleEvent
    {
        public const string ItemUpdated = "item/updated";
        public const string SyncItems = "item/sync";
    }
}
