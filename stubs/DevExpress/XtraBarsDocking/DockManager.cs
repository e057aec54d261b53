// Stand-in (written from the project's callers) for the DevExpress controls: dock panels. The
// dock manager puts its root panels on its form, docked inside the bar dock controls named in
// TopZIndexControls; a dock panel shows a caption bar (Text) above its control container and can
// be resized by dragging its inner edge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        Fill = 5
    }

    public class DockManager : Component, ISupportInitialize
    {
        private readonly ReadOnlyPanelCollection m_rootPanels;
        private readonly StringCollection m_topZIndexControls = new StringCollection();
        private Control m_form;
        private int m_initCount;

        public DockManager()
        {
            m_rootPanels = new ReadOnlyPanelCollection(this);
        }

        public DockManager(IContainer container)
            : this()
        {
            if (container != null) container.Add(this);
        }

        /// <summary>
        /// The form (or container) the root panels are docked on.
        /// </summary>
        public Control Form
        {
            get { return m_form; }
            set
            {
                m_form = value;
                PlacePanels();
            }
        }

        public ReadOnlyPanelCollection RootPanels
        {
            get { return m_rootPanels; }
        }

        /// <summary>
        /// Full type names of controls that stay docked outside the panels (bar dock controls).
        /// </summary>
        public StringCollection TopZIndexControls
        {
            get { return m_topZIndexControls; }
        }

        internal void PlacePanels()
        {
            if (m_form == null || m_initCount > 0) return;
            foreach (DockPanel panel in m_rootPanels)
            {
                if (panel.Parent != m_form) m_form.Controls.Add(panel);
                int index = m_form.Controls.Count - 1;
                foreach (Control c in m_form.Controls)
                {
                    if (c != panel && m_topZIndexControls.Contains(c.GetType().FullName)) index = Math.Min(index, m_form.Controls.GetChildIndex(c));
                }
                m_form.Controls.SetChildIndex(panel, index);
            }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            PlacePanels();
        }
    }

    public class ReadOnlyPanelCollection : IEnumerable<DockPanel>
    {
        private readonly DockManager m_manager;
        private readonly List<DockPanel> m_panels = new List<DockPanel>();

        internal ReadOnlyPanelCollection(DockManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(DockPanel[] panels)
        {
            foreach (DockPanel p in panels)
            {
                if (!m_panels.Contains(p)) m_panels.Add(p);
            }
            m_manager.PlacePanels();
        }

        public IEnumerator<DockPanel> GetEnumerator()
        {
            return m_panels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_panels.GetEnumerator();
        }
    }

    public class DockPanelOptions
    {
        private readonly DockPanel m_owner;
        private bool m_showCloseButton = true;

        internal DockPanelOptions(DockPanel owner)
        {
            m_owner = owner;
        }

        public bool ShowCloseButton
        {
            get { return m_showCloseButton; }
            set
            {
                m_showCloseButton = value;
                m_owner.Invalidate();
            }
        }
    }

    /// <summary>
    /// The area of a dock panel that holds its controls.
    /// </summary>
    [ToolboxItem(false)]
    public class ControlContainer : Panel
    {
    }

    public class DockPanel : Control
    {
        private const int EdgeWidth = 4;
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private readonly DockPanelOptions m_options;
        private DockingStyle m_dock = DockingStyle.Float;
        private Size m_originalSize;
        private int m_dragStart = -1;
        private Size m_dragSize;

        public DockPanel()
        {
            m_options = new DockPanelOptions(this);
            m_appearance.Changed += delegate
            {
                if (m_appearance.Options.UseBackColor) BackColor = m_appearance.BackColor;
                Invalidate();
            };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        public DockPanelOptions Options
        {
            get { return m_options; }
        }

        public Guid ID { get; set; }

        /// <summary>
        /// Size the panel takes when it floats.
        /// </summary>
        public Size OriginalSize
        {
            get { return m_originalSize; }
            set { m_originalSize = value; }
        }

        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                switch (value)
                {
                    case DockingStyle.Top: base.Dock = DockStyle.Top; break;
                    case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
                    case DockingStyle.Left: base.Dock = DockStyle.Left; break;
                    case DockingStyle.Right: base.Dock = DockStyle.Right; break;
                    case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
                    default:
                        base.Dock = DockStyle.None;
                        if (!m_originalSize.IsEmpty) Size = m_originalSize;
                        break;
                }
                PerformLayout();
                Invalidate();
            }
        }

        private int CaptionHeight
        {
            get { return Font.Height + 8; }
        }

        private Rectangle CloseButtonBounds
        {
            get
            {
                int h = CaptionHeight;
                return m_options.ShowCloseButton ? new Rectangle(Width - h - 2, 2, h - 4, h - 4) : Rectangle.Empty;
            }
        }

        /// <summary>
        /// The inner edge that resizes the panel (the side away from the form border).
        /// </summary>
        private Rectangle ResizeEdge
        {
            get
            {
                switch (m_dock)
                {
                    case DockingStyle.Left: return new Rectangle(Width - EdgeWidth, 0, EdgeWidth, Height);
                    case DockingStyle.Right: return new Rectangle(0, 0, EdgeWidth, Height);
                    case DockingStyle.Top: return new Rectangle(0, Height - EdgeWidth, Width, EdgeWidth);
                    case DockingStyle.Bottom: return new Rectangle(0, 0, Width, EdgeWidth);
                    default: return Rectangle.Empty;
                }
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                int c = CaptionHeight;
                Rectangle r = new Rectangle(1, c + 1, Math.Max(0, Width - 2), Math.Max(0, Height - c - 2));
                switch (m_dock)
                {
                    case DockingStyle.Left: r.Width = Math.Max(0, r.Width - EdgeWidth); break;
                    case DockingStyle.Right: r.X += EdgeWidth; r.Width = Math.Max(0, r.Width - EdgeWidth); break;
                    case DockingStyle.Top: r.Height = Math.Max(0, r.Height - EdgeWidth); break;
                    case DockingStyle.Bottom: r.Y += EdgeWidth; r.Height = Math.Max(0, r.Height - EdgeWidth); break;
                }
                return r;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer) e.Control.Dock = DockStyle.Fill;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            m_appearance.FillBackground(g, ClientRectangle, BackColor);
            Rectangle cap = new Rectangle(0, 0, Width, CaptionHeight);
            g.FillRectangle(SystemBrushes.ActiveCaption, cap);
            TextRenderer.DrawText(g, Text, Font, new Rectangle(4, 0, Math.Max(0, Width - 8 - CloseButtonBounds.Width), cap.Height), SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            Rectangle close = CloseButtonBounds;
            if (!close.IsEmpty)
            {
                using (Pen p = new Pen(SystemColors.ActiveCaptionText, 2))
                {
                    g.DrawLine(p, close.Left + 3, close.Top + 3, close.Right - 3, close.Bottom - 3);
                    g.DrawLine(p, close.Left + 3, close.Bottom - 3, close.Right - 3, close.Top + 3);
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            if (CloseButtonBounds.Contains(e.Location))
            {
                Visible = false;
                return;
            }
            if (ResizeEdge.Contains(e.Location))
            {
                m_dragStart = m_dock == DockingStyle.Left || m_dock == DockingStyle.Right ? PointToScreen(e.Location).X : PointToScreen(e.Location).Y;
                m_dragSize = Size;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point s = PointToScreen(e.Location);
            if (m_dragStart >= 0)
            {
                switch (m_dock)
                {
                    case DockingStyle.Left: Width = Math.Max(20, m_dragSize.Width + s.X - m_dragStart); break;
                    case DockingStyle.Right: Width = Math.Max(20, m_dragSize.Width - s.X + m_dragStart); break;
                    case DockingStyle.Top: Height = Math.Max(20, m_dragSize.Height + s.Y - m_dragStart); break;
                    case DockingStyle.Bottom: Height = Math.Max(20, m_dragSize.Height - s.Y + m_dragStart); break;
                }
            }
            bool onEdge = m_dragStart >= 0 || ResizeEdge.Contains(e.Location);
            Cursor = !onEdge ? Cursors.Default : (m_dock == DockingStyle.Left || m_dock == DockingStyle.Right ? Cursors.VSplit : Cursors.HSplit);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragStart = -1;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
