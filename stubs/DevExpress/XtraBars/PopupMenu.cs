// Stand-in (written from the project's callers) for the DevExpress bars: a context menu made of
// bar items. ShowPopup shows its links as a ContextMenuStrip at a screen point; a click raises
// ItemClick on the item and on its manager.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly LinksInfo m_links;
        private ContextMenuStrip m_menu;

        public PopupMenu()
        {
            m_links = new LinksInfo(delegate { });
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public LinksInfo LinksPersistInfo
        {
            get { return m_links; }
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Shows the menu at a point in screen coordinates, built from the links as they are now.
        /// </summary>
        public void ShowPopup(Point p)
        {
            if (m_menu == null)
            {
                m_menu = new ContextMenuStrip();
            }
            BarBuilder.Fill(m_menu, m_links, true);
            m_menu.Show(p);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_menu != null)
            {
                BarBuilder.Clear(m_menu);
                m_menu.Dispose();
                m_menu = null;
            }
            base.Dispose(disposing);
        }
    }
}
