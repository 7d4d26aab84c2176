// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A context menu of links; BeforePopup is raised before it shows.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip m_menu;

        public event EventHandler BeforePopup;

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void ShowPopup(Point screenPoint)
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
            // Links are built on the first show only, so later changes to LinksPersistInfo never
            // appear, unlike DevExpress.
            if (m_menu == null)
            {
                m_menu = new ContextMenuStrip();
                BarManager.AddLinks(Manager, m_menu.Items, LinksPersistInfo, true);
            }
            m_menu.Show(screenPoint);
        }
    }
}
