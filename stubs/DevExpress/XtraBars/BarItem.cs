// Stand-in (written from the project's callers) for the DevExpress bars: an item of a bar manager.
// Each link of the item in a bar, sub-menu or popup menu is shown as a ToolStrip item (its
// "view"); setting a property updates every view at once. A click raises ItemClick on the item
// and then on its manager.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        private string m_caption = string.Empty;
        private string m_hint;
        private bool m_enabled = true;
        private int m_imageIndex = -1;
        private int m_largeImageIndex = -1;
        private BarItemVisibility m_visibility = BarItemVisibility.Always;
        private BarItemPaintStyle m_paintStyle = BarItemPaintStyle.Standard;
        private BarItemLinkAlignment m_alignment = BarItemLinkAlignment.Default;
        internal BarManager m_manager;
        private readonly List<ToolStripItem> m_views = new List<ToolStripItem>();

        public BarItem()
        {
        }

        /// <summary>
        /// An item made in code for a manager: it joins the manager's items at once.
        /// </summary>
        protected BarItem(BarManager manager, string caption)
        {
            m_caption = caption ?? string.Empty;
            if (manager != null)
            {
                manager.Items.Add(this);
            }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; UpdateViews(); }
        }

        /// <summary>
        /// Free text kept with the item (the menu code keeps a command in it); it is not shown.
        /// </summary>
        public string Description { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; UpdateViews(); }
        }

        /// <summary>
        /// The tool tip of the item's views.
        /// </summary>
        public string Hint
        {
            get { return m_hint; }
            set { m_hint = value; UpdateViews(); }
        }

        public int Id { get; set; }

        /// <summary>
        /// Index of the glyph in the manager's Images.
        /// </summary>
        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; UpdateViews(); }
        }

        /// <summary>
        /// Index of the glyph in the manager's LargeImages (large buttons on a tool bar).
        /// </summary>
        public int LargeImageIndex
        {
            get { return m_largeImageIndex; }
            set { m_largeImageIndex = value; UpdateViews(); }
        }

        public BarManager Manager
        {
            get { return m_manager; }
        }

        public string Name { get; set; }

        public BarItemPaintStyle PaintStyle
        {
            get { return m_paintStyle; }
            set { m_paintStyle = value; UpdateViews(); }
        }

        public object Tag { get; set; }

        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; UpdateViews(); }
        }

        /// <summary>
        /// Right moves this link and the ones after it to the far end of a bar.
        /// </summary>
        public BarItemLinkAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>
        /// Acts as a click on the item.
        /// </summary>
        public void PerformClick()
        {
            OnClick();
        }

        internal virtual void OnClick()
        {
            ItemClickEventArgs e = new ItemClickEventArgs(this);
            if (ItemClick != null)
            {
                ItemClick(this, e);
            }
            if (m_manager != null)
            {
                m_manager.RaiseItemClick(e);
            }
        }

        #region views

        /// <summary>
        /// Makes the view of one link; inMenu tells a menu (menu bar or drop-down) from a tool bar.
        /// </summary>
        internal ToolStripItem CreateView(LinkPersistInfo link, bool inMenu)
        {
            ToolStripItem view = NewView(link, inMenu);
            view.Tag = link;
            m_views.Add(view);
            UpdateView(view);
            return view;
        }

        /// <summary>
        /// The view of an item that only shows its caption (and glyph).
        /// </summary>
        internal virtual ToolStripItem NewView(LinkPersistInfo link, bool inMenu)
        {
            return new ToolStripLabel();
        }

        internal ToolStripItem[] Views
        {
            get { return m_views.ToArray(); }
        }

        internal void DropView(ToolStripItem view)
        {
            m_views.Remove(view);
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem view in m_views.ToArray())
            {
                UpdateView(view);
            }
        }

        internal virtual void UpdateView(ToolStripItem view)
        {
            LinkPersistInfo link = view.Tag as LinkPersistInfo;
            view.Enabled = m_enabled;
            view.ToolTipText = m_hint;
            if (!(view is ToolStripControlHost))
            {
                ShowCaptionAndGlyph(view);
            }
            bool available = m_visibility == BarItemVisibility.Always && (link == null || link.Visible);
            if (view.Available != available)
            {
                view.Available = available;
                BarBuilder.FixSeparators(view.Owner);
            }
            BarDockControl.Relayout(view.Owner);
        }

        private void ShowCaptionAndGlyph(ToolStripItem view)
        {
            bool menu = view is ToolStripMenuItem;
            bool large = !menu && this is BarLargeButtonItem;
            Image glyph = null;
            if (m_manager != null)
            {
                glyph = large ? m_manager.GetImage(true, m_largeImageIndex) : null;
                if (glyph == null)
                {
                    glyph = m_manager.GetImage(false, m_imageIndex);
                }
            }
            view.Text = m_caption;
            view.Image = glyph;
            if (menu || large || m_paintStyle == BarItemPaintStyle.CaptionGlyph)
            {
                view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else if (m_paintStyle == BarItemPaintStyle.Caption || glyph == null)
            {
                view.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            else
            {
                view.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
            if (large)
            {
                view.TextImageRelation = TextImageRelation.ImageAboveText;
                view.ImageScaling = ToolStripItemImageScaling.None;
            }
        }

        #endregion
    }

    public class BarButtonItem : BarItem
    {
        private BarButtonStyle m_buttonStyle = BarButtonStyle.Default;
        private bool m_down;

        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
            : base(manager, caption)
        {
        }

        public BarButtonStyle ButtonStyle
        {
            get { return m_buttonStyle; }
            set { m_buttonStyle = value; }
        }

        /// <summary>
        /// The pressed state of a check button, shown as a checked view.
        /// </summary>
        public bool Down
        {
            get { return m_down; }
            set { m_down = value; UpdateViews(); }
        }

        internal override ToolStripItem NewView(LinkPersistInfo link, bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += delegate { OnClick(); };
            return view;
        }

        internal override void OnClick()
        {
            if (m_buttonStyle == BarButtonStyle.Check)
            {
                Down = !m_down;
            }
            base.OnClick();
        }

        internal override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripButton)
            {
                ((ToolStripButton)view).Checked = m_down;
            }
            else if (view is ToolStripMenuItem)
            {
                ((ToolStripMenuItem)view).Checked = m_down;
            }
        }
    }

    /// <summary>
    /// A button that a tool bar shows with its large glyph above its caption.
    /// </summary>
    public class BarLargeButtonItem : BarButtonItem
    {
    }

    /// <summary>
    /// A sub-menu: its links open below it (a drop-down on a tool bar).
    /// </summary>
    public class BarSubItem : BarItem
    {
        private readonly LinksInfo m_links;

        public BarSubItem()
        {
            m_links = new LinksInfo(OnLinksChanged);
        }

        public BarSubItem(BarManager manager, string caption)
            : base(manager, caption)
        {
            m_links = new LinksInfo(OnLinksChanged);
        }

        public LinksInfo LinksPersistInfo
        {
            get { return m_links; }
        }

        internal override ToolStripItem NewView(LinkPersistInfo link, bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            BarBuilder.Fill(view.DropDown, m_links, true);
            return view;
        }

        /// <summary>
        /// Links added or removed after the bars are built show at once, unless the manager is
        /// between BeginInit and EndInit (EndInit then rebuilds every bar).
        /// </summary>
        private void OnLinksChanged()
        {
            if (m_manager != null && m_manager.IsInitializing)
            {
                return;
            }
            foreach (ToolStripItem view in Views)
            {
                BarBuilder.Fill(((ToolStripDropDownItem)view).DropDown, m_links, true);
            }
        }
    }

    /// <summary>
    /// Shown by its caption, as the project uses it (a label before an edit item).
    /// </summary>
    public class BarListItem : BarItem
    {
    }
}
