// Stand-in (written from the project's callers) for the DevExpress controls: check box, radio
// group and picture editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box with Properties.Caption as its text. EditValue is the bool Checked.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        private CheckBox m_box;
        private bool m_syncing;

        public CheckEdit()
        {
            CheckBox box = Box;
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            box.CheckedChanged += delegate
            {
                if (!m_syncing) SetEditValue(box.Checked, true);
            };
            box.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            box.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
            box.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            box.Click += delegate(object s, EventArgs e) { OnClick(e); };
            box.DoubleClick += delegate(object s, EventArgs e) { OnDoubleClick(e); };
            box.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
            box.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
            SetEditValue(false, false);
        }

        private CheckBox Box
        {
            get
            {
                if (m_box == null)
                {
                    m_box = new CheckBox();
                    m_box.Dock = DockStyle.Fill;
                    m_box.AutoCheck = true;
                    m_box.BackColor = Color.Transparent;
                    Controls.Add(m_box);
                }
                return m_box;
            }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        [Browsable(false)]
        internal CheckState CheckState
        {
            get { return Box.CheckState; }
            set { Checked = value == CheckState.Checked; }
        }

        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (CheckedChanged != null) CheckedChanged(this, e);
        }

        /// <summary>
        /// Any value is read as a check state: true, a non-zero number, "1"/"true" are checked.
        /// </summary>
        protected override void OnEditValueChanged(EventArgs e)
        {
            RefreshDisplay();
            base.OnEditValueChanged(e);
            OnCheckedChanged(e);
        }

        protected override void RefreshDisplay()
        {
            bool on = ToBool(EditValue);
            if (Box.Checked == on) return;
            m_syncing = true;
            try
            {
                Box.Checked = on;
            }
            finally
            {
                m_syncing = false;
            }
        }

        private static bool ToBool(object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool) return (bool)v;
            string s = v.ToString().Trim();
            decimal d;
            if (decimal.TryParse(s, out d)) return d != 0;
            return string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The caption (Properties.Caption).
        /// </summary>
        public override string Text
        {
            get { return Properties == null ? string.Empty : Properties.Caption; }
            set { if (Properties != null) Properties.Caption = value; }
        }

        public override bool Focused
        {
            get { return Box.Focused; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Box.CanFocus) Box.Focus();
        }

        protected override bool UsesParentBackColor
        {
            get { return true; }
        }

        protected override void OnPropertiesChanged()
        {
            CheckBox box = Box;
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
            box.Font = ActiveFont;
            box.ForeColor = ForeColor;
            box.TextAlign = Properties.Appearance.GetContentAlignment(HorzAlignment.Near, VertAlignment.Center);
            OnTextChanged(EventArgs.Empty);
            base.OnPropertiesChanged();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Box.Font = ActiveFont;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Box.ForeColor = ForeColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
        }
    }

    /// <summary>
    /// A set of radio buttons, one per Properties.Items entry. EditValue is the chosen item's
    /// value, SelectedIndex its place.
    /// </summary>
    public class RadioGroup : BaseEdit
    {
        private Panel m_panel;
        private bool m_syncing;
        private int m_lastIndex = -1;
        // The chosen place, kept apart from EditValue since items may share a value (often null).
        private int m_index = -1;

        public RadioGroup()
        {
            Panel p = ButtonsPanel;
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        private Panel ButtonsPanel
        {
            get
            {
                if (m_panel == null)
                {
                    m_panel = new Panel();
                    m_panel.BackColor = Color.Transparent;
                    Controls.Add(m_panel);
                }
                return m_panel;
            }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemRadioGroup();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties
        {
            get { return (RepositoryItemRadioGroup)base.Properties; }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get { return m_index >= 0 && m_index < Properties.Items.Count && Equals(Properties.Items[m_index].Value, EditValue) ? m_index : Properties.GetIndexByValue(EditValue); }
            set
            {
                m_index = value;
                object v = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
                if (!Equals(EditValue, v))
                {
                    EditValue = v;
                    return;
                }
                RefreshDisplay();
                if (m_index != m_lastIndex)
                {
                    m_lastIndex = m_index;
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            RefreshDisplay();
            base.OnEditValueChanged(e);
            int i = SelectedIndex;
            if (i != m_lastIndex)
            {
                m_lastIndex = i;
                OnSelectedIndexChanged(e);
            }
        }

        protected override void RefreshDisplay()
        {
            int index = SelectedIndex;
            m_syncing = true;
            try
            {
                for (int i = 0; i < ButtonsPanel.Controls.Count; i++) ((RadioButton)ButtonsPanel.Controls[i]).Checked = i == index;
            }
            finally
            {
                m_syncing = false;
            }
        }

        protected override void OnPropertiesChanged()
        {
            Panel panel = ButtonsPanel;
            panel.SuspendLayout();
            while (panel.Controls.Count > 0) panel.Controls[0].Dispose();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioButton rb = new RadioButton();
                rb.Text = Properties.Items[i].Description;
                rb.Font = ActiveFont;
                rb.ForeColor = ForeColor;
                rb.AutoCheck = !Properties.ReadOnly;
                rb.Tag = i;
                rb.CheckedChanged += RadioButton_CheckedChanged;
                rb.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
                panel.Controls.Add(rb);
            }
            panel.ResumeLayout(false);
            LayoutButtons();
            RefreshDisplay();
            base.OnPropertiesChanged();
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (m_syncing || !rb.Checked) return;
            SelectedIndex = (int)rb.Tag;
        }

        /// <summary>
        /// The choices side by side in equal columns when the group is wider than tall enough for
        /// a column, otherwise one under the other.
        /// </summary>
        private void LayoutButtons()
        {
            Panel panel = ButtonsPanel;
            int bw = BorderWidth;
            panel.Bounds = new Rectangle(bw + 2, bw + 1, Math.Max(0, Width - 2 * bw - 4), Math.Max(0, Height - 2 * bw - 2));
            int n = panel.Controls.Count;
            if (n == 0) return;
            int rowHeight = ActiveFont.Height + 6;
            bool vertical = panel.Height >= n * rowHeight;
            for (int i = 0; i < n; i++)
            {
                Control c = panel.Controls[i];
                if (vertical) c.Bounds = new Rectangle(0, i * (panel.Height / n), panel.Width, Math.Min(rowHeight, panel.Height / n));
                else c.Bounds = new Rectangle(i * (panel.Width / n), 0, panel.Width / n, panel.Height);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutButtons();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            int i = Math.Max(0, SelectedIndex);
            if (i < ButtonsPanel.Controls.Count) ButtonsPanel.Controls[i].Focus();
        }

        protected override bool UsesParentBackColor
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Shows an image (EditValue: an Image, or the bytes of one) sized by Properties.SizeMode.
    /// </summary>
    public class PictureEdit : BaseEdit
    {
        private Image m_image;

        public PictureEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemPictureEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties
        {
            get { return (RepositoryItemPictureEdit)base.Properties; }
        }

        [Browsable(false)]
        public Image Image
        {
            get { return m_image; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            object v = EditValue;
            if (v is Image) m_image = (Image)v;
            else if (v is byte[] && ((byte[])v).Length > 0)
            {
                try
                {
                    m_image = Image.FromStream(new MemoryStream((byte[])v));
                }
                catch (ArgumentException)
                {
                    m_image = null;
                }
            }
            else m_image = null;
            Invalidate();
            base.OnEditValueChanged(e);
        }

        protected override void OnPropertiesChanged()
        {
            SetStyle(ControlStyles.Selectable, Properties.AllowFocused);
            base.OnPropertiesChanged();
        }

        protected override bool UsesParentBackColor
        {
            get { return true; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Properties.Appearance.FillBackground(g, ClientRectangle, BackColor);
            int bw = BorderWidth;
            Rectangle inner = new Rectangle(bw, bw, Width - 2 * bw, Height - 2 * bw);
            if (m_image != null && inner.Width > 0 && inner.Height > 0)
            {
                g.SetClip(inner);
                switch (Properties.SizeMode)
                {
                    case PictureSizeMode.Stretch:
                        g.DrawImage(m_image, inner);
                        break;
                    case PictureSizeMode.Zoom:
                        float k = Math.Min((float)inner.Width / m_image.Width, (float)inner.Height / m_image.Height);
                        int w = (int)(m_image.Width * k);
                        int h = (int)(m_image.Height * k);
                        g.DrawImage(m_image, inner.X + (inner.Width - w) / 2, inner.Y + (inner.Height - h) / 2, w, h);
                        break;
                    default:
                        g.DrawImage(m_image, inner.X + (inner.Width - m_image.Width) / 2, inner.Y + (inner.Height - m_image.Height) / 2, m_image.Width, m_image.Height);
                        break;
                }
                g.ResetClip();
            }
            else if (m_image == null && Properties.NullText.Length > 0)
            {
                TextRenderer.DrawText(g, Properties.NullText, ActiveFont, inner, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            DrawBorder(g);
            if (Focused) ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(inner, -1, -1));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus && Properties.AllowFocused) Focus();
            base.OnMouseDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
