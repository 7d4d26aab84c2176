// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; }

        public bool ResizeNodes { get; set; }
    }
}
