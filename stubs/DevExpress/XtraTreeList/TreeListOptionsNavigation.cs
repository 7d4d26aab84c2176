// Stand-in for the DevExpress WinForms controls (not served by any registry), built on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; }

        public bool MoveOnEdit { get; set; }
    }
}
