// Stand-in (written from the project's callers) for the DevExpress controls: a label drawn with
// its Appearance (font, colours, text placement, image), optionally framed or followed by a
// line, and sized to its text as AutoSizeMode says.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class LabelControl : BaseControl
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private LabelAutoSizeMode m_autoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles m_borderStyle = BorderStyles.Default;
        private bool m_lineVisible;

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            TabStop = false;
            BackColor = Color.Transparent;
            m_appearance.Changed += delegate
            {
                UpdateAutoSize();
                Invalidate();
            };
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        [DefaultValue(LabelAutoSizeMode.Default)]
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set
            {
                m_autoSizeMode = value;
                UpdateAutoSize();
                Invalidate();
            }
        }

        [DefaultValue(BorderStyles.Default)]
        public BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                m_borderStyle = value;
                UpdateAutoSize();
                Invalidate();
            }
        }

        /// <summary>
        /// True: a line runs from the end of the text to the right edge (a section heading).
        /// </summary>
        [DefaultValue(false)]
        public bool LineVisible
        {
            get { return m_lineVisible; }
            set
            {
                m_lineVisible = value;
                Invalidate();
            }
        }

        private Font ActiveFont
        {
            get { return m_appearance.GetFont(Font); }
        }

        private int FrameWidth
        {
            get { return m_borderStyle == BorderStyles.Default || m_borderStyle == BorderStyles.NoBorder ? 0 : 1; }
        }

        private bool WrapsText
        {
            get { return m_autoSizeMode == LabelAutoSizeMode.Vertical || (m_appearance.Options.UseTextOptions && m_appearance.TextOptions.WordWrap == WordWrap.Wrap); }
        }

        private TextFormatFlags GetTextFlags()
        {
            TextFormatFlags f = TextFormatFlags.NoPrefix;
            switch (m_appearance.GetHAlignment(HorzAlignment.Near))
            {
                case HorzAlignment.Center: f |= TextFormatFlags.HorizontalCenter; break;
                case HorzAlignment.Far: f |= TextFormatFlags.Right; break;
            }
            switch (m_appearance.GetVAlignment(VertAlignment.Top))
            {
                case VertAlignment.Center: f |= TextFormatFlags.VerticalCenter; break;
                case VertAlignment.Bottom: f |= TextFormatFlags.Bottom; break;
            }
            f |= WrapsText ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
            return f;
        }

        /// <summary>
        /// Size the label takes in its AutoSizeMode (Default and Horizontal: the text's size;
        /// Vertical: the height of the text wrapped at the current width). A label without text
        /// keeps the size it is given (a bar drawn by a subclass).
        /// </summary>
        private Size GetAutoSize(int width)
        {
            int frame = 2 * FrameWidth;
            Image img = m_appearance.GetImage();
            string text = Text;
            Size s;
            if (m_autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                s = TextRenderer.MeasureText(text, ActiveFont, new Size(Math.Max(1, width - frame), int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                return new Size(width, s.Height + frame);
            }
            s = TextRenderer.MeasureText(text, ActiveFont, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            if (img != null) s = new Size(s.Width + img.Width + 2, Math.Max(s.Height, img.Height));
            return new Size(s.Width + frame, s.Height + frame);
        }

        private bool m_sizing;

        private void UpdateAutoSize()
        {
            if (m_sizing || m_autoSizeMode == LabelAutoSizeMode.None || KeepsWidth || Text.Length == 0) return;
            m_sizing = true;
            try
            {
                Size s = GetAutoSize(Width);
                if (m_autoSizeMode == LabelAutoSizeMode.Vertical) Height = s.Height;
                else Size = s;
            }
            finally
            {
                m_sizing = false;
            }
        }

        /// <summary>
        /// A label with LineVisible keeps the width it is given (the line fills it).
        /// </summary>
        private bool KeepsWidth
        {
            get { return m_lineVisible && m_autoSizeMode != LabelAutoSizeMode.Vertical; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateAutoSize();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateAutoSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_autoSizeMode == LabelAutoSizeMode.Vertical) UpdateAutoSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            m_appearance.FillBackground(g, r, Color.Empty);
            int frame = FrameWidth;
            if (frame > 0)
            {
                using (Pen p = new Pen(m_appearance.GetBorderColor(SystemColors.ControlDark))) g.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
                r.Inflate(-frame, -frame);
            }
            Color fore = Enabled ? m_appearance.GetForeColor(ForeColor) : SystemColors.GrayText;
            Image img = m_appearance.GetImage();
            if (img != null)
            {
                g.DrawImage(img, r.X, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                r = new Rectangle(r.X + img.Width + 2, r.Y, Math.Max(0, r.Width - img.Width - 2), r.Height);
            }
            TextFormatFlags flags = GetTextFlags();
            TextRenderer.DrawText(g, Text, m_appearance.GetFont(Font), r, fore, flags);
            if (m_lineVisible)
            {
                Size ts = TextRenderer.MeasureText(g, Text, m_appearance.GetFont(Font), r.Size, flags);
                int x = r.X + (Text.Length == 0 ? 0 : ts.Width + 4);
                int y = r.Y + r.Height / 2;
                if (x < r.Right)
                {
                    using (Pen p = new Pen(SystemColors.ControlDark)) g.DrawLine(p, x, y, r.Right, y);
                    using (Pen p = new Pen(SystemColors.ControlLightLight)) g.DrawLine(p, x, y + 1, r.Right, y + 1);
                }
            }
            base.OnPaint(e);
        }
    }
}
