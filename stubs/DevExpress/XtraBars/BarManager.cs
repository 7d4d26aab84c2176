// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Owns the bars and items; at EndInit each bar docked Top becomes a ToolStrip in the Top dock control.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private ImageList m_images;

        public ImageList Images
        {
            get => m_images;
            set
            {
                m_images = value;
                foreach (BarItem item in Items)
                {
                    item.UpdateLinks();
                }
            }
        }

        public Control Form { get; set; }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            BarDockControl top = DockControls.Find(d => d.Dock == DockStyle.Top);
            foreach (Bar bar in Bars)
            {
                // Only bars docked Top get a ToolStrip in this stub, and none do when no dock
                // control is docked Top, unlike DevExpress, which also shows bars docked Bottom,
                // Left and Right.
                if (bar.DockStyle != BarDockStyle.Top || top == null)
                {
                    continue;
                }
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                AddLinks(this, strip.Items, bar.LinksPersistInfo, false);
                top.Controls.Add(strip);
            }
        }

        public void BeginUpdate()
        {
            Form?.SuspendLayout();
        }

        public void EndUpdate()
        {
            Form?.ResumeLayout();
        }

        /// <summary>A right-click on the control raises the menu's BeforePopup, then shows its links.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            menu.Manager = menu.Manager ?? this;
            control.MouseUp += (o, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    menu.ShowPopup(control.PointToScreen(e.Location));
                }
            };
        }

        internal static void AddLinks(BarManager manager, ToolStripItemCollection target,
            IEnumerable<LinkPersistInfo> links, bool inMenu)
        {
            foreach (LinkPersistInfo info in links)
            {
                if (info.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                target.Add(info.Item.CreateLink(manager, inMenu));
            }
        }
    }
}
