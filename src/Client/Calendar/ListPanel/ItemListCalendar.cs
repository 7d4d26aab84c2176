/*
 * Collects the table and column names of the calendar list as constants. Code that builds the
 * table and code that reads it both refer to one spelling, and a value changed here changes it for
 * both sides.
 */
namespace PELDEBEX.Client.Calendar.ListPanel
{
    /// <summary>Names of the calendar list's table and columns.</summary>
    public static class ItemListCalendar
    {
        public const string CalendarDataBaseTable = "Calendar";
        public const string ColumnUID = "UID";
        public const string ColumnParent = "ParentID";
        public const string ColumnImage = "ImageIndex";
        public const string ColumnIcon = "Icon";
        public const string ColumnSubject = "Subject";
        public const string ColumnTimeStart = "StartTime";
        public const string ColumnTimeEnd = "EndTime";
        public const string ColumnLocation = "Location";
        public const string ColumnVisualLabel = "VisualLabel";
    }
}
