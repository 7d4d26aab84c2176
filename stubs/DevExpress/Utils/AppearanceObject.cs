// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Colours of one part of a control; stored only.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public Color ForeColor { get; set; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}
