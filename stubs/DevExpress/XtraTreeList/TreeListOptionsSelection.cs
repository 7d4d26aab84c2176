// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }

        public bool MultiSelect { get; set; }
    }
}
