/*
 * Names the client's strings. LanguageService.GetString turns a member into its name with ToString
 * and uses that name as the key in the language file, so renaming a member changes the key that is
 * read.
 */
namespace PELDEBEX.Client.Language
{
    /// <summary>Numbered strings; each is looked up under its own name.</summary>
    public enum ResourceNo
    {
        /// <summary>
        /// A member with no line in the file comes back as its own name; for example, an unlisted
        /// OpenMenuItemText is shown as "OpenMenuItemText".
        /// </summary>
        WorkerExceptionCanNotDo,
        EntityDisplayName,
        EntityCommentList,
        ErrorMessageBoxText,
        ConfirmationBeforeDelete,
        ConfirmationMessageBoxText,
        PasteMenuItemTextEmpty,
        EntityGroupType,
        EntityGroupTypeHint,
        EntityOwnerCalendarHint,
        EntityGroupProject,
        EntityProjectCalendarHint,
        DateTimeRange,
        DateTimeRangeHint,
        OpenMenuItemText,
        OpenToolTip,
        DeleteMenuItemText,
        DeleteToolTip,
        SetReadMenuItemText,
        SetReadToolTip,
        PreviewText,
        PreviewHint,
        CopyMenuItemText,
        CopyToolTip,
        CutMenuItemText,
        CutToolTip,
        ColumnHeaderSubjectText,
        ColumnHeaderStartTimeText,
        ColumnHeaderEndTimeText,
        ColumnHeaderLocationText
    }
}
