// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; }

        public bool AllowFocus { get; set; }

        public bool AllowMove { get; set; }

        public bool AllowMoveToCustomizationForm { get; set; }

        public bool AllowSize { get; set; }

        public bool AllowSort { get; set; }

        public bool FixedWidth { get; set; }

        public bool ReadOnly { get; set; }

        public bool ShowInCustomizationForm { get; set; }
    }
}
