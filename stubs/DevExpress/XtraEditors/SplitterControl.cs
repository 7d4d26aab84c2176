// Stand-in for the DevExpress WinForms controls (not served by any registry), built on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitterControl : Splitter
    {
    }
}
