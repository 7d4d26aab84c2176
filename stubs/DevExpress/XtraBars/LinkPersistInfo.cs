// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
namespace DevExpress.XtraBars
{
    /// <summary>One link of a bar or menu to an item.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup,
            bool visible, bool mostRecentlyUsed, int width, object keyTip, BarItemPaintStyle paintStyle)
            : this(item)
        {
            // Only the values named by userDefines override the item's own.
            if (userDefines == BarLinkUserDefines.PaintStyle)
            {
                item.PaintStyle = paintStyle;
            }
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }
    }
}
