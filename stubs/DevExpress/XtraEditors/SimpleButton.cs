// Stand-in (written from the project's callers) for the DevExpress controls: push buttons drawn
// with their Appearance and look-and-feel face colour. A SimpleButton works as a form's accept or
// cancel button (IButtonControl: DialogResult, PerformClick).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseButton : BaseControl
    {
        public BaseButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            TabStop = true;
        }

        /// <summary>
        /// Each press is a press: Mono sends a quick second press as a double-click, which raises
        /// no Click without StandardDoubleClick; it goes on as a plain button-down.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0203) m.Msg = 0x0201;
            base.WndProc(ref m);
        }
    }

    public class SimpleButton : BaseButton, IButtonControl
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private DialogResult m_dialogResult = DialogResult.None;
        private Image m_image;
        private ImageLocation m_imageLocation = ImageLocation.Default;
        private bool m_isDefault;
        private bool m_mouseDown;
        private bool m_mouseOver;
        private bool m_keyDown;

        public SimpleButton()
        {
            m_appearance.Changed += delegate { Invalidate(); };
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; Invalidate(); }
        }

        [DefaultValue(ImageLocation.Default)]
        public ImageLocation ImageLocation
        {
            get { return m_imageLocation; }
            set { m_imageLocation = value; Invalidate(); }
        }

        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult
        {
            get { return m_dialogResult; }
            set { m_dialogResult = value; }
        }

        void IButtonControl.NotifyDefault(bool value)
        {
            m_isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (CanSelect || (Visible && Enabled)) OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Drawn pushed (a pressed button).
        /// </summary>
        private bool IsPushed
        {
            get { return (m_mouseDown && m_mouseOver) || m_keyDown; }
        }

        protected override void OnClick(EventArgs e)
        {
            Form f = FindForm();
            if (f != null && m_dialogResult != DialogResult.None) f.DialogResult = m_dialogResult;
            base.OnClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (CanFocus && AllowFocus) Focus();
                m_mouseDown = true;
                m_mouseOver = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool over = ClientRectangle.Contains(e.Location);
            if (over != m_mouseOver)
            {
                m_mouseOver = over;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_mouseDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                m_keyDown = true;
                Invalidate();
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && m_keyDown)
            {
                m_keyDown = false;
                Invalidate();
                PerformClick();
            }
            base.OnKeyUp(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && e.KeyChar == '\r')
            {
                PerformClick();
                e.Handled = true;
            }
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            if (CanSelect && IsMnemonic(charCode, Text))
            {
                PerformClick();
                return true;
            }
            return base.ProcessMnemonic(charCode);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); m_keyDown = false; Invalidate(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            bool pushed = IsPushed;
            Color face = LookAndFeel.GetFaceColor();
            if (m_mouseOver && !pushed && Enabled) face = ControlPaint.Light(face, 0.5f);
            m_appearance.FillBackground(g, r, pushed ? ControlPaint.Dark(face, 0.05f) : face);
            ControlPaint.DrawBorder3D(g, r, pushed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
            if (m_isDefault) g.DrawRectangle(SystemPens.WindowFrame, 0, 0, r.Width - 1, r.Height - 1);

            Rectangle content = Rectangle.Inflate(r, -4, -3);
            if (pushed) content.Offset(1, 1);
            Image img = m_image ?? m_appearance.GetImage();
            if (img != null)
            {
                Rectangle ir;
                if (Text.Length == 0 || m_imageLocation == ImageLocation.MiddleCenter)
                {
                    ir = new Rectangle(content.X + (content.Width - img.Width) / 2, content.Y + (content.Height - img.Height) / 2, img.Width, img.Height);
                }
                else if (m_imageLocation == ImageLocation.TopCenter)
                {
                    ir = new Rectangle(content.X + (content.Width - img.Width) / 2, content.Y, img.Width, img.Height);
                    content = new Rectangle(content.X, ir.Bottom, content.Width, Math.Max(0, content.Bottom - ir.Bottom));
                }
                else
                {
                    ir = new Rectangle(content.X, content.Y + (content.Height - img.Height) / 2, img.Width, img.Height);
                    content = new Rectangle(ir.Right + 2, content.Y, Math.Max(0, content.Right - ir.Right - 2), content.Height);
                }
                if (Enabled) g.DrawImage(img, ir);
                else ControlPaint.DrawImageDisabled(g, img, ir.X, ir.Y, face);
            }
            if (Text.Length > 0 && !(img != null && m_imageLocation == ImageLocation.MiddleCenter))
            {
                TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
                switch (m_appearance.GetHAlignment(HorzAlignment.Center))
                {
                    case HorzAlignment.Near: break;
                    case HorzAlignment.Far: flags |= TextFormatFlags.Right; break;
                    default: flags |= TextFormatFlags.HorizontalCenter; break;
                }
                switch (m_appearance.GetVAlignment(VertAlignment.Center))
                {
                    case VertAlignment.Top: break;
                    case VertAlignment.Bottom: flags |= TextFormatFlags.Bottom; break;
                    default: flags |= TextFormatFlags.VerticalCenter; break;
                }
                Color fore = Enabled ? m_appearance.GetForeColor(LookAndFeel.GetFaceTextColor()) : SystemColors.GrayText;
                TextRenderer.DrawText(g, Text, m_appearance.GetFont(Font), content, fore, flags);
            }
            if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(r, -3, -3));
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// The base of the project's check button, which nothing checks: a plain button.
    /// </summary>
    public class CheckButton : SimpleButton
    {
    }
}
