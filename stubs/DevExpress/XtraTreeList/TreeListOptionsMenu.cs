// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraTreeList
{
    /// <summary>Settings stored as set.</summary>
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }

        public bool EnableFooterMenu { get; set; }
    }
}
