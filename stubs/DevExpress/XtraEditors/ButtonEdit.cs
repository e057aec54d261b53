// Stand-in (written from the project's callers) for the DevExpress controls: a text editor with
// buttons (Properties.Buttons) at its side. Pressing a button opens a combo's popup, releasing it
// over the button raises ButtonClick, on the editor and on its repository item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly List<EditorButtonControl> m_buttonControls = new List<EditorButtonControl>();

        public ButtonEdit()
        {
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        public event ButtonPressedEventHandler ButtonClick;

        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            Properties.RaiseButtonClick(this, e);
            if (ButtonClick != null) ButtonClick(this, e);
        }

        protected virtual void OnButtonPressed(ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Clicks a button as if by the mouse (a grid forwards a click on a cell's button).
        /// </summary>
        internal void PerformClick(EditorButton button)
        {
            if (button == null || !Enabled) return;
            OnButtonPressed(new ButtonPressedEventArgs(button));
            OnButtonClick(new ButtonPressedEventArgs(button));
        }

        protected override bool TextReadOnly
        {
            get { return base.TextReadOnly || Properties.TextEditStyle != TextEditStyles.Standard; }
        }

        protected override void OnPropertiesChanged()
        {
            RebuildButtons();
            base.OnPropertiesChanged();
        }

        /// <summary>
        /// One child control per visible button, right-hand buttons right to left.
        /// </summary>
        private void RebuildButtons()
        {
            foreach (EditorButtonControl c in m_buttonControls)
            {
                Controls.Remove(c);
                c.Dispose();
            }
            m_buttonControls.Clear();
            if (!ShowsButtons) return;
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                EditorButtonControl c = new EditorButtonControl(this, b);
                m_buttonControls.Add(c);
                Controls.Add(c);
            }
        }

        /// <summary>
        /// False for editors that draw their own arrows in place of the buttons (spin, time).
        /// </summary>
        internal virtual bool ShowsButtons
        {
            get { return true; }
        }

        internal void ButtonDown(EditorButton b)
        {
            if (!ContainsFocus && MaskBox.CanFocus) MaskBox.Focus();
            if (Properties.ReadOnly && b.Kind == ButtonPredefines.Combo) return;
            OnButtonPressed(new ButtonPressedEventArgs(b));
        }

        internal void ButtonUp(EditorButton b)
        {
            if (Properties.ReadOnly && b.Kind == ButtonPredefines.Combo) return;
            OnButtonClick(new ButtonPressedEventArgs(b));
        }

        private Rectangle m_textBounds;

        protected override void LayoutInner(Rectangle inner)
        {
            int left = inner.Left;
            int right = inner.Right;
            foreach (EditorButtonControl c in m_buttonControls)
            {
                int w = c.Button.Width > 0 ? c.Button.Width : c.PreferredWidth(inner.Height);
                if (c.Button.IsLeft)
                {
                    c.Bounds = new Rectangle(left, inner.Top, w, inner.Height);
                    left += w;
                }
                else
                {
                    right -= w;
                    c.Bounds = new Rectangle(right, inner.Top, w, inner.Height);
                }
            }
            m_textBounds = new Rectangle(left, inner.Top, Math.Max(0, right - left), inner.Height);
        }

        protected override Rectangle GetTextBounds(Rectangle inner)
        {
            return m_textBounds;
        }

        /// <summary>
        /// A button of the editor: draws its kind (ellipsis, arrow, caption/image) and reports
        /// presses to the editor. It never takes the focus from the text box.
        /// </summary>
        private sealed class EditorButtonControl : Control
        {
            private readonly ButtonEdit m_owner;
            private readonly EditorButton m_button;
            private bool m_pressed;

            public EditorButtonControl(ButtonEdit owner, EditorButton button)
            {
                m_owner = owner;
                m_button = button;
                SetStyle(ControlStyles.Selectable, false);
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
                TabStop = false;
                Enabled = button.Enabled;
                Cursor = Cursors.Default;
            }

            public EditorButton Button
            {
                get { return m_button; }
            }

            public int PreferredWidth(int height)
            {
                if (m_button.Kind == ButtonPredefines.Glyph)
                {
                    int w = 6;
                    if (m_button.Image != null) w += m_button.Image.Width;
                    if (m_button.Caption.Length > 0) w += TextRenderer.MeasureText(m_button.Caption, Font).Width;
                    return Math.Max(w, 16);
                }
                return Math.Max(16, height - 2);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (e.Button != MouseButtons.Left) return;
                m_pressed = true;
                Invalidate();
                m_owner.ButtonDown(m_button);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (!m_pressed) return;
                m_pressed = false;
                Invalidate();
                if (ClientRectangle.Contains(e.Location)) m_owner.ButtonUp(m_button);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                Rectangle r = ClientRectangle;
                ControlPaint.DrawButton(g, r, m_pressed ? ButtonState.Pushed : (Enabled ? ButtonState.Normal : ButtonState.Inactive));
                Color fore = Enabled ? SystemColors.ControlText : SystemColors.GrayText;
                int cx = r.Width / 2 + (m_pressed ? 1 : 0);
                int cy = r.Height / 2 + (m_pressed ? 1 : 0);
                using (SolidBrush b = new SolidBrush(fore))
                {
                    switch (m_button.Kind)
                    {
                        case ButtonPredefines.Ellipsis:
                            for (int i = -1; i <= 1; i++) g.FillRectangle(b, cx + i * 3 - 1, cy + 2, 2, 2);
                            break;
                        case ButtonPredefines.Combo:
                            g.FillPolygon(b, new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
                            break;
                        case ButtonPredefines.Right:
                            g.FillPolygon(b, new Point[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 2, cy) });
                            break;
                        default:
                            int x = 3;
                            if (m_button.Image != null)
                            {
                                g.DrawImage(m_button.Image, x, (r.Height - m_button.Image.Height) / 2, m_button.Image.Width, m_button.Image.Height);
                                x += m_button.Image.Width;
                            }
                            if (m_button.Caption.Length > 0)
                            {
                                Rectangle tr = new Rectangle(x, 0, r.Width - x - 3, r.Height);
                                TextRenderer.DrawText(g, m_button.Caption, Font, tr, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                            }
                            break;
                    }
                }
            }
        }
    }
}
