// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraBars
{
    public enum BarLinkUserDefines
    {
        PaintStyle
    }

    public enum BarItemPaintStyle
    {
        Standard,
        CaptionGlyph
    }

    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public enum BarButtonStyle
    {
        Default,
        Check,
        DropDown
    }

    public enum BarCanDockStyle
    {
        Top
    }

    /// <summary>
    /// Only Top; DevExpress also has Left, Right, Bottom.
    /// </summary>
    public enum BarDockStyle
    {
        Top
    }
}
