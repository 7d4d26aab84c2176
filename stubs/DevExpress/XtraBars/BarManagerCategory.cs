// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;

namespace DevExpress.XtraBars
{
    public class BarManagerCategory
    {
        public BarManagerCategory(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; }

        public Guid Guid { get; }
    }
}
