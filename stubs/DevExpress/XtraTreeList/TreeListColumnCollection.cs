// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList
{
    public class TreeListColumnCollection : List<TreeListColumn>
    {
        public TreeListColumn this[string fieldName] => Find(c => c.FieldName == fieldName);
    }
}
