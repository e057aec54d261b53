// Stand-in (written from the project's callers) for the DevExpress controls: panels - a plain
// framed panel, a group box with a caption bar, a two-panel split container, a splitter - and the
// scroll event data of the panels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private readonly UserLookAndFeel m_lookAndFeel;
        private BorderStyles m_borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            m_lookAndFeel = new UserLookAndFeel(this);
            m_lookAndFeel.StyleChanged += delegate { Invalidate(); };
            m_appearance.Changed += delegate
            {
                ApplyAppearance();
                Invalidate();
            };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }

        [DefaultValue(BorderStyles.Default)]
        public new BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                m_borderStyle = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Width of the frame (none for NoBorder).
        /// </summary>
        protected int FrameWidth
        {
            get
            {
                switch (m_borderStyle)
                {
                    case BorderStyles.NoBorder: return 0;
                    case BorderStyles.Simple:
                    case BorderStyles.UltraFlat: return 1;
                    default: return 2;
                }
            }
        }

        /// <summary>
        /// Children sit inside the frame.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                int f = FrameWidth;
                return new Rectangle(r.X + f, r.Y + f, Math.Max(0, r.Width - 2 * f), Math.Max(0, r.Height - 2 * f));
            }
        }

        private void ApplyAppearance()
        {
            if (m_appearance.Options.UseBackColor) BackColor = m_appearance.BackColor;
            if (m_appearance.Options.UseForeColor) ForeColor = m_appearance.ForeColor;
            if (m_appearance.Options.UseFont && m_appearance.Font != null) Font = m_appearance.Font;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            m_appearance.FillBackground(g, ClientRectangle, BackColor);
            DrawFrame(g, ClientRectangle);
            base.OnPaint(e);
        }

        protected void DrawFrame(Graphics g, Rectangle r)
        {
            switch (m_borderStyle)
            {
                case BorderStyles.NoBorder:
                    break;
                case BorderStyles.Simple:
                case BorderStyles.UltraFlat:
                    using (Pen p = new Pen(m_appearance.GetBorderColor(SystemColors.ControlDark))) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                    break;
                default:
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched);
                    break;
            }
        }

        public virtual void BeginInit()
        {
            SuspendLayout();
        }

        public virtual void EndInit()
        {
            ResumeLayout(true);
        }
    }

    /// <summary>
    /// A panel with a caption bar (Text, CaptionImage) at the top.
    /// </summary>
    public class GroupControl : PanelControl
    {
        private Image m_captionImage;
        private GroupElementLocation m_captionImageLocation = GroupElementLocation.Default;
        private Locations m_captionLocation = Locations.Default;

        public GroupControl()
        {
            BorderStyle = BorderStyles.Simple;
        }

        public Image CaptionImage
        {
            get { return m_captionImage; }
            set
            {
                m_captionImage = value;
                PerformLayout();
                Invalidate();
            }
        }

        public GroupElementLocation CaptionImageLocation
        {
            get { return m_captionImageLocation; }
            set { m_captionImageLocation = value; Invalidate(); }
        }

        /// <summary>
        /// Side of the caption bar; it is drawn at the top whatever the side.
        /// </summary>
        public Locations CaptionLocation
        {
            get { return m_captionLocation; }
            set { m_captionLocation = value; Invalidate(); }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected virtual bool ShowCaption
        {
            get { return true; }
        }

        protected int CaptionHeight
        {
            get
            {
                if (!ShowCaption) return 0;
                int h = Appearance.GetFont(Font).Height + 8;
                if (m_captionImage != null) h = Math.Max(h, m_captionImage.Height + 4);
                return h;
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                int c = CaptionHeight;
                return new Rectangle(r.X, r.Y + c, r.Width, Math.Max(0, r.Height - c));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowCaption) return;
            Graphics g = e.Graphics;
            int f = FrameWidth;
            Rectangle cap = new Rectangle(f, f, Math.Max(0, Width - 2 * f), CaptionHeight);
            Color face = LookAndFeel.GetFaceColor();
            using (SolidBrush b = new SolidBrush(face)) g.FillRectangle(b, cap);
            using (Pen p = new Pen(SystemColors.ControlDark)) g.DrawLine(p, cap.Left, cap.Bottom - 1, cap.Right, cap.Bottom - 1);
            Rectangle tr = Rectangle.Inflate(cap, -4, 0);
            if (m_captionImage != null)
            {
                int iy = cap.Y + (cap.Height - m_captionImage.Height) / 2;
                if (m_captionImageLocation == GroupElementLocation.AfterText)
                {
                    int tw = TextRenderer.MeasureText(Text, Font).Width;
                    g.DrawImage(m_captionImage, Math.Min(tr.X + tw + 2, cap.Right - m_captionImage.Width), iy, m_captionImage.Width, m_captionImage.Height);
                }
                else
                {
                    g.DrawImage(m_captionImage, tr.X, iy, m_captionImage.Width, m_captionImage.Height);
                    tr = new Rectangle(tr.X + m_captionImage.Width + 2, tr.Y, Math.Max(0, tr.Width - m_captionImage.Width - 2), tr.Height);
                }
            }
            TextRenderer.DrawText(g, Text, Font, tr, Enabled ? LookAndFeel.GetFaceTextColor() : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    /// <summary>
    /// One of the two panels of a SplitContainerControl.
    /// </summary>
    [ToolboxItem(false)]
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = BorderStyles.NoBorder;
        }
    }

    /// <summary>
    /// Two panels side by side (Panel1 left, Panel2 right); dragging the bar between them moves
    /// SplitterPosition (Panel1's width).
    /// </summary>
    public class SplitContainerControl : GroupControl
    {
        private const int SplitterWidth = 5;
        private readonly SplitGroupPanel m_panel1 = new SplitGroupPanel();
        private readonly SplitGroupPanel m_panel2 = new SplitGroupPanel();
        private int m_splitterPosition = 100;
        private int m_dragOffset = -1;

        public SplitContainerControl()
        {
            BorderStyle = BorderStyles.NoBorder;
            m_panel1.Name = "Panel1";
            m_panel2.Name = "Panel2";
            Controls.Add(m_panel1);
            Controls.Add(m_panel2);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SplitGroupPanel Panel1
        {
            get { return m_panel1; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SplitGroupPanel Panel2
        {
            get { return m_panel2; }
        }

        public int SplitterPosition
        {
            get { return m_splitterPosition; }
            set
            {
                m_splitterPosition = Math.Max(0, value);
                LayoutPanels();
                Invalidate();
            }
        }

        protected override bool ShowCaption
        {
            get { return false; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutPanels();
        }

        /// <summary>
        /// Also run at once on a new size or splitter position, while the designer code holds the
        /// layout, so the panels have their size before their anchored children are placed.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            LayoutPanels();
            base.OnSizeChanged(e);
        }

        private void LayoutPanels()
        {
            Rectangle r = DisplayRectangle;
            int pos = Math.Min(m_splitterPosition, Math.Max(0, r.Width - SplitterWidth));
            m_panel1.Bounds = new Rectangle(r.X, r.Y, pos, r.Height);
            m_panel2.Bounds = new Rectangle(r.X + pos + SplitterWidth, r.Y, Math.Max(0, r.Width - pos - SplitterWidth), r.Height);
        }

        private Rectangle SplitterBounds
        {
            get
            {
                Rectangle r = DisplayRectangle;
                return new Rectangle(m_panel1.Right, r.Y, SplitterWidth, r.Height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && SplitterBounds.Contains(e.Location)) m_dragOffset = e.X - m_panel1.Right;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_dragOffset >= 0)
            {
                SplitterPosition = Math.Max(0, e.X - m_dragOffset - DisplayRectangle.X);
            }
            Cursor = m_dragOffset >= 0 || SplitterBounds.Contains(e.Location) ? Cursors.VSplit : Cursors.Default;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_dragOffset = -1;
            base.OnMouseUp(e);
        }
    }

    /// <summary>
    /// A splitter bar between docked controls.
    /// </summary>
    public class SplitterControl : Splitter
    {
    }

    /// <summary>
    /// Scroll event data of the panels.
    /// </summary>
    public class XtraScrollEventArgs : EventArgs
    {
    }
}
