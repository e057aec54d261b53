// Stand-in (written from the project's callers) for the DevExpress bars: the bar manager of a
// form. It turns its bars into the form's menu, tool and status bars (ToolStrips hosted by its
// dock controls) when its EndInit runs or its Form is set, and again when bars are added; an
// item click is raised on the item and then on the manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        private readonly Bars m_bars;
        private readonly BarDockControls m_dockControls = new BarDockControls();
        private readonly BarManagerItems m_items;
        private readonly RepositoryItemCollection m_repositoryItems = new RepositoryItemCollection();
        private Control m_form;
        private object m_images;
        private object m_largeImages;
        private Bar m_mainMenu;
        private Bar m_statusBar;
        private int m_initCount;

        public BarManager()
        {
            m_bars = new Bars(this);
            m_items = new BarManagerItems(this);
        }

        public BarManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public Bars Bars
        {
            get { return m_bars; }
        }

        public BarDockControls DockControls
        {
            get { return m_dockControls; }
        }

        /// <summary>
        /// Held only.
        /// </summary>
        public DockManager DockManager { get; set; }

        /// <summary>
        /// The form (or control) whose edges get the bars.
        /// </summary>
        public Control Form
        {
            get { return m_form; }
            set { m_form = value; Rebuild(); }
        }

        /// <summary>
        /// ImageList of the items' glyphs (ImageIndex).
        /// </summary>
        public object Images
        {
            get { return m_images; }
            set { m_images = value; UpdateItems(); }
        }

        /// <summary>
        /// ImageList of the large buttons' glyphs (LargeImageIndex).
        /// </summary>
        public object LargeImages
        {
            get { return m_largeImages; }
            set { m_largeImages = value; UpdateItems(); }
        }

        public BarManagerItems Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// The bar shown as the form's menu bar.
        /// </summary>
        public Bar MainMenu
        {
            get { return m_mainMenu; }
            set { m_mainMenu = value; Rebuild(); }
        }

        /// <summary>
        /// The bar shown as the form's status bar.
        /// </summary>
        public Bar StatusBar
        {
            get { return m_statusBar; }
            set { m_statusBar = value; Rebuild(); }
        }

        /// <summary>
        /// The Id the next new item gets (GetNewItemId hands it out and counts on).
        /// </summary>
        public int MaxItemId { get; set; }

        public RepositoryItemCollection RepositoryItems
        {
            get { return m_repositoryItems; }
        }

        public int GetNewItemId()
        {
            return MaxItemId++;
        }

        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            if (ItemClick != null)
            {
                ItemClick(this, e);
            }
        }

        internal Image GetImage(bool large, int index)
        {
            ImageList list = (large ? m_largeImages : m_images) as ImageList;
            if (list == null || index < 0 || index >= list.Images.Count)
            {
                return null;
            }
            return list.Images[index];
        }

        private void UpdateItems()
        {
            foreach (BarItem item in m_items)
            {
                item.UpdateViews();
            }
        }

        #region building

        internal bool IsInitializing
        {
            get { return m_initCount > 0; }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        /// <summary>
        /// The last EndInit builds the bars with every change made since BeginInit.
        /// </summary>
        public void EndInit()
        {
            if (m_initCount > 0)
            {
                m_initCount--;
            }
            Rebuild();
        }

        internal void Rebuild()
        {
            if (m_form == null || m_initCount > 0)
            {
                return;
            }
            List<Bar> bars = new List<Bar>(m_bars);
            foreach (Bar bar in bars)
            {
                if (bar.m_strip != null)
                {
                    BarDockControl oldDock = bar.m_strip.Parent as BarDockControl;
                    if (oldDock != null)
                    {
                        oldDock.Controls.Remove(bar.m_strip);
                    }
                    BarBuilder.Clear(bar.m_strip);
                    bar.m_strip.Dispose();
                    bar.m_strip = null;
                }
            }
            // Stable sort: rows first, then the order within a row, then the order of Bars.
            List<Bar> ordered = new List<Bar>();
            foreach (Bar bar in bars)
            {
                int at = ordered.Count;
                while (at > 0 && (ordered[at - 1].DockRow > bar.DockRow
                    || (ordered[at - 1].DockRow == bar.DockRow && ordered[at - 1].DockCol > bar.DockCol)))
                {
                    at--;
                }
                ordered.Insert(at, bar);
            }
            foreach (Bar bar in ordered)
            {
                ToolStrip strip = bar.CreateStrip(bar == m_mainMenu, bar == m_statusBar);
                GetDockControl(bar.DockStyle).AddStrip(strip);
            }
        }

        /// <summary>
        /// The dock control at the given edge; one is made and added to the form when missing.
        /// </summary>
        private BarDockControl GetDockControl(BarDockStyle style)
        {
            DockStyle dock;
            switch (style)
            {
                case BarDockStyle.Left:
                    dock = DockStyle.Left;
                    break;
                case BarDockStyle.Right:
                    dock = DockStyle.Right;
                    break;
                case BarDockStyle.Bottom:
                    dock = DockStyle.Bottom;
                    break;
                default:
                    dock = DockStyle.Top;
                    break;
            }
            foreach (BarDockControl control in m_dockControls)
            {
                if (control.Dock == dock)
                {
                    return control;
                }
            }
            BarDockControl made = new BarDockControl();
            made.Dock = dock;
            m_dockControls.Add(made);
            m_form.Controls.Add(made);
            return made;
        }

        #endregion
    }

    /// <summary>
    /// The items of a manager; adding an item makes the manager its own.
    /// </summary>
    public class BarManagerItems : IEnumerable<BarItem>
    {
        private readonly List<BarItem> m_items = new List<BarItem>();
        private readonly BarManager m_manager;

        internal BarManagerItems(BarManager manager)
        {
            m_manager = manager;
        }

        public void Add(BarItem item)
        {
            if (!m_items.Contains(item))
            {
                m_items.Add(item);
            }
            item.m_manager = m_manager;
            item.UpdateViews();
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }

        public IEnumerator<BarItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// An edge of the form holding the bars docked there, one row (column at the sides) per bar;
    /// it sizes its bars to their items and itself to its bars (0 when it holds none).
    /// </summary>
    [ToolboxItem(false)]
    public class BarDockControl : Control
    {
        private const int MinimumBar = 22;

        private bool Side
        {
            get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
        }

        internal void AddStrip(ToolStrip strip)
        {
            strip.Dock = Dock == DockStyle.None || Dock == DockStyle.Fill ? DockStyle.Top : Dock;
            if (Side)
            {
                strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            }
            // The strip does not grow with tall items (large buttons) by itself, so this control
            // sizes it.
            strip.AutoSize = false;
            Controls.Add(strip);
            // Docking goes from the last child to the first, so the newest row goes first in the
            // list to lie inside the rows added before it.
            Controls.SetChildIndex(strip, 0);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int extent = 0;
            foreach (Control control in Controls)
            {
                ToolStrip strip = control as ToolStrip;
                if (strip != null)
                {
                    // (the strip's own preferred size follows its current size, so it is not used)
                    Size size = new Size(MinimumBar, MinimumBar);
                    foreach (ToolStripItem item in strip.Items)
                    {
                        if (item.Available)
                        {
                            Size itemSize = item.GetPreferredSize(Size.Empty);
                            size.Width = Math.Max(size.Width, itemSize.Width + item.Margin.Horizontal + strip.Padding.Horizontal);
                            size.Height = Math.Max(size.Height, itemSize.Height + item.Margin.Vertical + strip.Padding.Vertical);
                        }
                    }
                    if (Side)
                    {
                        strip.Width = size.Width;
                    }
                    else
                    {
                        strip.Height = size.Height;
                    }
                }
                extent += Side ? control.Width : control.Height;
            }
            base.OnLayout(levent);
            if (Side && Width != extent)
            {
                Width = extent;
            }
            else if (!Side && Dock != DockStyle.Fill && Height != extent)
            {
                Height = extent;
            }
        }

        /// <summary>
        /// Sizes again the bars of the dock control that holds this strip, if one does.
        /// </summary>
        internal static void Relayout(ToolStrip strip)
        {
            if (strip != null && strip.Parent is BarDockControl)
            {
                strip.Parent.PerformLayout();
            }
        }
    }

    /// <summary>
    /// The dock controls of a manager.
    /// </summary>
    public class BarDockControls : IEnumerable<BarDockControl>
    {
        private readonly List<BarDockControl> m_controls = new List<BarDockControl>();

        public void Add(BarDockControl c)
        {
            if (!m_controls.Contains(c))
            {
                m_controls.Add(c);
            }
        }

        public IEnumerator<BarDockControl> GetEnumerator()
        {
            return m_controls.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Fills a strip or drop-down with the views of a list of links.
    /// </summary>
    internal static class BarBuilder
    {
        /// <summary>
        /// Replaces the strip's items by a view per link, in link order: a begin-group link gets a
        /// separator before it; on a bar, a right-aligned link and the links after it go to the
        /// far end.
        /// </summary>
        internal static void Fill(ToolStrip strip, LinksInfo links, bool inMenu)
        {
            strip.SuspendLayout();
            Clear(strip);
            List<ToolStripItem> right = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in links)
            {
                if (link == null || link.Item == null)
                {
                    continue;
                }
                ToolStripItem view = link.Item.CreateView(link, inMenu);
                ToolStripSeparator separator = null;
                if (link.BeginGroup)
                {
                    separator = new ToolStripSeparator();
                    separator.Tag = view;
                }
                if (right.Count > 0 || (!inMenu && link.Item.Alignment == BarItemLinkAlignment.Right))
                {
                    if (separator != null)
                    {
                        right.Add(separator);
                    }
                    right.Add(view);
                }
                else
                {
                    if (separator != null)
                    {
                        strip.Items.Add(separator);
                    }
                    strip.Items.Add(view);
                }
            }
            // Right-aligned items are laid out from the far end in list order, so they go in
            // reversed to keep the links' order on screen.
            for (int i = right.Count - 1; i >= 0; i--)
            {
                right[i].Alignment = ToolStripItemAlignment.Right;
                strip.Items.Add(right[i]);
            }
            FixSeparators(strip);
            strip.ResumeLayout();
            BarDockControl.Relayout(strip);
        }

        /// <summary>
        /// Removes the strip's items, letting their items forget them.
        /// </summary>
        internal static void Clear(ToolStrip strip)
        {
            ToolStripItem[] views = new ToolStripItem[strip.Items.Count];
            strip.Items.CopyTo(views, 0);
            strip.Items.Clear();
            foreach (ToolStripItem view in views)
            {
                Forget(view);
                view.Dispose();
            }
        }

        private static void Forget(ToolStripItem view)
        {
            LinkPersistInfo link = view.Tag as LinkPersistInfo;
            if (link != null && link.Item != null)
            {
                link.Item.DropView(view);
            }
            ToolStripDropDownItem menu = view as ToolStripDropDownItem;
            if (menu != null && menu.HasDropDownItems)
            {
                foreach (ToolStripItem sub in menu.DropDownItems)
                {
                    Forget(sub);
                }
            }
        }

        /// <summary>
        /// A group separator shows when its item shows and some item before it shows.
        /// </summary>
        internal static void FixSeparators(ToolStrip strip)
        {
            if (strip == null)
            {
                return;
            }
            bool shown = false;
            foreach (ToolStripItem item in strip.Items)
            {
                ToolStripSeparator separator = item as ToolStripSeparator;
                if (separator != null)
                {
                    ToolStripItem view = separator.Tag as ToolStripItem;
                    separator.Available = shown && view != null && view.Available;
                }
                else if (item.Available)
                {
                    shown = true;
                }
            }
        }
    }
}
