// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitterControl : Splitter
    {
    }
}
