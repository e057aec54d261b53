// Stand-in (written from the project's callers) for the DevExpress controls: the appearance
// (colours, font, image, text placement) of a control or of a part of one. The owner listens to
// Changed and applies the settings whose Use* option is on; setting a value turns its option on.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Color m_backColor = Color.Empty;
        private Color m_backColor2 = Color.Empty;
        private Color m_borderColor = Color.Empty;
        private Color m_foreColor = Color.Empty;
        private Font m_font;
        private Image m_image;
        private LinearGradientMode m_gradientMode = LinearGradientMode.Horizontal;
        private readonly AppearanceOptions m_options;
        private readonly TextOptions m_textOptions;

        public AppearanceObject()
            : this(new AppearanceOptions())
        {
        }

        internal AppearanceObject(AppearanceOptions options)
        {
            m_options = options;
            m_options.Changed += delegate { OnChanged(); };
            m_textOptions = new TextOptions();
            m_textOptions.Changed += delegate
            {
                m_options.SetUse(ref m_options.m_useTextOptions);
            };
        }

        public AppearanceOptions Options
        {
            get { return m_options; }
        }

        public TextOptions TextOptions
        {
            get { return m_textOptions; }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; m_options.SetUse(ref m_options.m_useBackColor); }
        }

        /// <summary>
        /// Second colour of a gradient background (from BackColor to BackColor2).
        /// </summary>
        public Color BackColor2
        {
            get { return m_backColor2; }
            set { m_backColor2 = value; m_options.SetUse(ref m_options.m_useBackColor); }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; m_options.SetUse(ref m_options.m_useBorderColor); }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; m_options.SetUse(ref m_options.m_useForeColor); }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; m_options.SetUse(ref m_options.m_useFont); }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; m_options.SetUse(ref m_options.m_useImage); }
        }

        public LinearGradientMode GradientMode
        {
            get { return m_gradientMode; }
            set { m_gradientMode = value; OnChanged(); }
        }

        /// <summary>
        /// Raised whenever a value or an option changes.
        /// </summary>
        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        #region values in force, for owners that draw or apply the appearance

        internal Color GetBackColor(Color fallback)
        {
            return m_options.UseBackColor && !m_backColor.IsEmpty ? m_backColor : fallback;
        }

        internal Color GetForeColor(Color fallback)
        {
            return m_options.UseForeColor && !m_foreColor.IsEmpty ? m_foreColor : fallback;
        }

        internal Color GetBorderColor(Color fallback)
        {
            return m_options.UseBorderColor && !m_borderColor.IsEmpty ? m_borderColor : fallback;
        }

        internal Font GetFont(Font fallback)
        {
            return m_options.UseFont && m_font != null ? m_font : fallback;
        }

        internal Image GetImage()
        {
            return m_options.UseImage ? m_image : null;
        }

        /// <summary>
        /// Horizontal placement in force; Default gives the fallback.
        /// </summary>
        internal HorzAlignment GetHAlignment(HorzAlignment fallback)
        {
            HorzAlignment h = m_options.UseTextOptions ? m_textOptions.HAlignment : HorzAlignment.Default;
            return h == HorzAlignment.Default ? fallback : h;
        }

        internal VertAlignment GetVAlignment(VertAlignment fallback)
        {
            VertAlignment v = m_options.UseTextOptions ? m_textOptions.VAlignment : VertAlignment.Default;
            return v == VertAlignment.Default ? fallback : v;
        }

        /// <summary>
        /// The text placement as a ContentAlignment (left/top when nothing is set).
        /// </summary>
        internal ContentAlignment GetContentAlignment(HorzAlignment hDefault, VertAlignment vDefault)
        {
            HorzAlignment h = GetHAlignment(hDefault);
            VertAlignment v = GetVAlignment(vDefault);
            int row = v == VertAlignment.Center ? 16 : (v == VertAlignment.Bottom ? 256 : 1);
            int col = h == HorzAlignment.Center ? 2 : (h == HorzAlignment.Far ? 4 : 1);
            return (ContentAlignment)(row * col);
        }

        /// <summary>
        /// A StringFormat for drawing text with this appearance.
        /// </summary>
        internal StringFormat GetStringFormat(HorzAlignment hDefault, VertAlignment vDefault)
        {
            StringFormat sf = new StringFormat();
            HorzAlignment h = GetHAlignment(hDefault);
            VertAlignment v = GetVAlignment(vDefault);
            sf.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : (h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near);
            sf.LineAlignment = v == VertAlignment.Center ? StringAlignment.Center : (v == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near);
            if (!(m_options.UseTextOptions && m_textOptions.WordWrap == WordWrap.Wrap)) sf.FormatFlags |= StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            return sf;
        }

        /// <summary>
        /// Fills a rectangle with the back colour (or its gradient to BackColor2) in force.
        /// </summary>
        internal void FillBackground(Graphics g, Rectangle r, Color fallback)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            Color c1 = GetBackColor(fallback);
            if (c1.IsEmpty || c1 == Color.Transparent) return;
            if (m_options.UseBackColor && !m_backColor2.IsEmpty)
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, c1, m_backColor2, m_gradientMode)) g.FillRectangle(b, r);
            }
            else
            {
                using (SolidBrush b = new SolidBrush(c1)) g.FillRectangle(b, r);
            }
        }

        /// <summary>
        /// Sets font and colours in force onto a WinForms control (fallbacks are the control's
        /// ambient values from before the appearance was applied).
        /// </summary>
        internal void ApplyTo(Control c, Font fontFallback, Color foreFallback, Color backFallback)
        {
            Font f = GetFont(fontFallback);
            if (f != null && !f.Equals(c.Font)) c.Font = f;
            Color fc = GetForeColor(foreFallback);
            if (fc != c.ForeColor) c.ForeColor = fc;
            Color bc = GetBackColor(backFallback);
            if (bc != c.BackColor) c.BackColor = bc;
        }

        #endregion
    }

    /// <summary>
    /// Appearance of column-like parts, whose options are AppearanceOptionsEx.
    /// </summary>
    public class AppearanceObjectEx : AppearanceObject
    {
        public AppearanceObjectEx()
            : base(new AppearanceOptionsEx())
        {
        }

        public new AppearanceOptionsEx Options
        {
            get { return (AppearanceOptionsEx)base.Options; }
        }
    }

    /// <summary>
    /// Which values of an AppearanceObject are in force.
    /// </summary>
    public class AppearanceOptions
    {
        internal bool m_useBackColor;
        internal bool m_useBorderColor;
        internal bool m_useFont;
        internal bool m_useForeColor;
        internal bool m_useImage;
        internal bool m_useTextOptions;

        public bool UseBackColor { get { return m_useBackColor; } set { Set(ref m_useBackColor, value); } }
        public bool UseBorderColor { get { return m_useBorderColor; } set { Set(ref m_useBorderColor, value); } }
        public bool UseFont { get { return m_useFont; } set { Set(ref m_useFont, value); } }
        public bool UseForeColor { get { return m_useForeColor; } set { Set(ref m_useForeColor, value); } }
        public bool UseImage { get { return m_useImage; } set { Set(ref m_useImage, value); } }
        public bool UseTextOptions { get { return m_useTextOptions; } set { Set(ref m_useTextOptions, value); } }

        internal event EventHandler Changed;

        private void Set(ref bool field, bool value)
        {
            field = value;
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        internal void SetUse(ref bool field)
        {
            Set(ref field, true);
        }
    }

    public class AppearanceOptionsEx : AppearanceOptions
    {
    }

    /// <summary>
    /// Text placement and wrapping.
    /// </summary>
    public class TextOptions
    {
        private HorzAlignment m_hAlignment = HorzAlignment.Default;
        private VertAlignment m_vAlignment = VertAlignment.Default;
        private WordWrap m_wordWrap = WordWrap.Default;

        public HorzAlignment HAlignment
        {
            get { return m_hAlignment; }
            set { m_hAlignment = value; OnChanged(); }
        }

        public VertAlignment VAlignment
        {
            get { return m_vAlignment; }
            set { m_vAlignment = value; OnChanged(); }
        }

        public WordWrap WordWrap
        {
            get { return m_wordWrap; }
            set { m_wordWrap = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
