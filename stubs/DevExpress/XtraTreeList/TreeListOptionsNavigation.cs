// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; }

        public bool MoveOnEdit { get; set; }
    }
}
