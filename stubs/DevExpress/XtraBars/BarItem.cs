// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A command shown by every link to it: a toolbar button or a menu item.</summary>
    public class BarItem
    {
        private readonly List<ToolStripItem> m_links = new List<ToolStripItem>();
        private BarManager m_manager;
        private string m_caption;
        private string m_hint;
        private int m_imageIndex = -1;
        private BarItemVisibility m_visibility;

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get => m_caption;
            set
            {
                m_caption = value;
                UpdateLinks();
            }
        }

        public string Hint
        {
            get => m_hint;
            set
            {
                m_hint = value;
                UpdateLinks();
            }
        }

        public int ImageIndex
        {
            get => m_imageIndex;
            set
            {
                m_imageIndex = value;
                UpdateLinks();
            }
        }

        public BarItemVisibility Visibility
        {
            get => m_visibility;
            set
            {
                m_visibility = value;
                UpdateLinks();
            }
        }

        public BarItemPaintStyle PaintStyle { get; set; }

        public Guid CategoryGuid { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        internal ToolStripItem CreateLink(BarManager manager, bool inMenu)
        {
            m_manager = manager;
            ToolStripItem link = NewLink(manager, inMenu);
            link.Click += (o, e) => OnClick(link);
            m_links.Add(link);
            UpdateLink(link);
            return link;
        }

        protected virtual ToolStripItem NewLink(BarManager manager, bool inMenu)
        {
            return inMenu ? (ToolStripItem) new ToolStripMenuItem() : new ToolStripButton();
        }

        protected virtual void OnClick(ToolStripItem link)
        {
            RaiseItemClick();
        }

        protected void RaiseItemClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        internal void UpdateLinks()
        {
            foreach (ToolStripItem link in m_links)
            {
                UpdateLink(link);
            }
        }

        protected virtual void UpdateLink(ToolStripItem link)
        {
            link.Text = m_caption;
            link.ToolTipText = m_hint;
            // Only Always shows a link in this stub, so OnlyInRuntime hides it too, unlike
            // DevExpress, which shows OnlyInRuntime items at run time.
            link.Visible = m_visibility == BarItemVisibility.Always;
            ImageList images = m_manager?.Images;
            link.Image = images != null && m_imageIndex >= 0 && m_imageIndex < images.Images.Count
                ? images.Images[m_imageIndex]
                : null;
        }
    }
}
