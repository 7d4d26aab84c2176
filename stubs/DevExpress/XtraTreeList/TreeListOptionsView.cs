// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsView
    {
        public bool AutoCalcPreviewLineCount { get; set; }

        public bool EnableAppearanceEvenRow { get; set; }

        public bool EnableAppearanceOddRow { get; set; }

        public bool ShowButtons { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public bool ShowIndicator { get; set; }

        public bool ShowPreview { get; set; }

        public bool ShowRoot { get; set; }

        public bool ShowVertLines { get; set; }
    }
}
