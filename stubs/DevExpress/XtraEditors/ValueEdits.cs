// Stand-in (written from the project's callers) for the DevExpress controls: text editors whose
// value is not the text itself - memo, spin (decimal), date, time (DateTime), calculator
// (decimal) and colour editors.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A multi-line text editor.
    /// </summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            MaskBox.AcceptsReturn = true;
            MaskBox.ScrollBars = ScrollBars.Vertical;
            MaskBox.WordWrap = true;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }

        protected override bool Multiline
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Up/down arrows at the right of a spin or time editor.
    /// </summary>
    internal sealed class SpinButtons : Control
    {
        private readonly Action<int> m_spin;
        private int m_pressed;

        public SpinButtons(Action<int> spin)
        {
            m_spin = spin;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            TabStop = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            m_pressed = e.Y < Height / 2 ? 1 : -1;
            Invalidate();
            m_spin(m_pressed);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_pressed = 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int h = Height / 2;
            Rectangle up = new Rectangle(0, 0, Width, h);
            Rectangle down = new Rectangle(0, h, Width, Height - h);
            ControlPaint.DrawButton(g, up, m_pressed == 1 ? ButtonState.Pushed : ButtonState.Normal);
            ControlPaint.DrawButton(g, down, m_pressed == -1 ? ButtonState.Pushed : ButtonState.Normal);
            using (SolidBrush b = new SolidBrush(Enabled ? SystemColors.ControlText : SystemColors.GrayText))
            {
                int cx = Width / 2;
                int cy = up.Height / 2;
                g.FillPolygon(b, new Point[] { new Point(cx - 3, cy + 1), new Point(cx + 3, cy + 1), new Point(cx, cy - 2) });
                cy = h + down.Height / 2;
                g.FillPolygon(b, new Point[] { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) });
            }
        }
    }

    /// <summary>
    /// A decimal editor stepped by Increment with the arrows, Up/Down keys or the wheel, kept
    /// within MinValue..MaxValue.
    /// </summary>
    public class SpinEdit : ButtonEdit
    {
        private SpinButtons m_spin;

        public SpinEdit()
        {
            m_spin = new SpinButtons(Spin);
            Controls.Add(m_spin);
            EditValue = 0m;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemSpinEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        /// <summary>
        /// The spin arrows stand for the editor's buttons.
        /// </summary>
        internal override bool ShowsButtons
        {
            get { return false; }
        }

        [Browsable(false)]
        public decimal Value
        {
            get
            {
                object v = EditValue;
                if (v == null || v is DBNull) return 0m;
                try
                {
                    return Convert.ToDecimal(v, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                    return 0m;
                }
            }
            set { EditValue = Properties.CheckRange(value); }
        }

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null) ValueChanged(this, e);
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            OnValueChanged(e);
        }

        protected override object TextToEditValue(string text)
        {
            decimal d;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) return d;
            return text.Trim().Length == 0 ? 0m : EditValue;
        }

        private void Spin(int direction)
        {
            if (Properties.ReadOnly || !Enabled) return;
            Value = Properties.CheckRange(Value + direction * Properties.Increment);
            RefreshDisplay();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Up) { Spin(1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Spin(-1); e.Handled = true; }
        }

        /// <summary>
        /// Only digits, the sign and the decimal separator can be typed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            NumberFormatInfo nf = CultureInfo.CurrentCulture.NumberFormat;
            string s = e.KeyChar.ToString();
            if (s == nf.NegativeSign || s == nf.NumberDecimalSeparator) return;
            e.Handled = true;
        }

        internal override void OnBoxMouseWheel(MouseEventArgs e)
        {
            if (ContainsFocus) Spin(e.Delta > 0 ? 1 : -1);
        }

        protected override void OnLeave(EventArgs e)
        {
            Value = Properties.CheckRange(Value);
            base.OnLeave(e);
            RefreshDisplay();
        }

        protected override void LayoutInner(Rectangle inner)
        {
            int w = m_spin == null ? 0 : Math.Min(16, inner.Width);
            if (m_spin != null) m_spin.Bounds = new Rectangle(inner.Right - w, inner.Top, w, inner.Height);
            base.LayoutInner(new Rectangle(inner.Left, inner.Top, inner.Width - w, inner.Height));
        }
    }

    /// <summary>
    /// A time editor: the value is a DateTime shown in the edit mask ("HH:mm:ss"); the arrows, the
    /// Up/Down keys and the wheel step the hour, minute or second the caret is in.
    /// </summary>
    public class TimeEdit : ButtonEdit
    {
        private SpinButtons m_spin;

        public TimeEdit()
        {
            m_spin = new SpinButtons(Spin);
            Controls.Add(m_spin);
            EditValue = DateTime.Today;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTimeEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties
        {
            get { return (RepositoryItemTimeEdit)base.Properties; }
        }

        internal override bool ShowsButtons
        {
            get { return false; }
        }

        [Browsable(false)]
        internal DateTime Time
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override object TextToEditValue(string text)
        {
            return ParseDate(text, Properties.EditMask);
        }

        internal static object ParseDate(string text, string format)
        {
            DateTime t;
            text = text.Trim();
            if (text.Length == 0) return null;
            if (format.Length > 0 && DateTime.TryParseExact(text, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out t)) return t;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out t)) return t;
            return null;
        }

        private void Spin(int direction)
        {
            if (Properties.ReadOnly || !Enabled) return;
            DateTime t = EditValue is DateTime ? (DateTime)EditValue : DateTime.Today;
            int caret = SelectionStart;
            string text = Text;
            int part = 0;
            for (int i = 0; i < caret && i < text.Length; i++)
            {
                if (text[i] == ':') part++;
            }
            if (part == 0) t = t.AddHours(direction);
            else if (part == 1) t = t.AddMinutes(direction);
            else t = t.AddSeconds(direction);
            EditValue = t;
            RefreshDisplay();
            SelectionStart = Math.Min(caret, Text.Length);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Up) { Spin(1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Spin(-1); e.Handled = true; }
        }

        internal override void OnBoxMouseWheel(MouseEventArgs e)
        {
            if (ContainsFocus) Spin(e.Delta > 0 ? 1 : -1);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            RefreshDisplay();
        }

        protected override void LayoutInner(Rectangle inner)
        {
            int w = m_spin == null ? 0 : Math.Min(16, inner.Width);
            if (m_spin != null) m_spin.Bounds = new Rectangle(inner.Right - w, inner.Top, w, inner.Height);
            base.LayoutInner(new Rectangle(inner.Left, inner.Top, inner.Width - w, inner.Height));
        }
    }

    /// <summary>
    /// A date editor: the value is a DateTime (null when the text is empty or no date); the
    /// drop-down is a month calendar; the wheel steps one day.
    /// </summary>
    public class DateEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemDateEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        [Browsable(false)]
        internal DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override object TextToEditValue(string text)
        {
            string format = Properties.Mask.EditMask.Length > 0 ? Properties.Mask.EditMask : Properties.DisplayFormat.FormatString;
            return TimeEdit.ParseDate(text, format);
        }

        internal override void OnBoxMouseWheel(MouseEventArgs e)
        {
            if (!ContainsFocus || Properties.ReadOnly || !(EditValue is DateTime)) return;
            EditValue = ((DateTime)EditValue).AddDays(e.Delta > 0 ? 1 : -1);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            RefreshDisplay();
        }

        protected override Control CreatePopupControl()
        {
            MonthCalendar cal = new MonthCalendar();
            cal.MaxSelectionCount = 1;
            cal.DateSelected += delegate(object s, DateRangeEventArgs e)
            {
                ClosePopup();
                DateTime old = EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue;
                EditValue = e.Start.Date + old.TimeOfDay;
                SelectAll();
            };
            cal.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape) ClosePopup();
            };
            return cal;
        }

        protected override void OnPopupShowing(Control popupControl)
        {
            MonthCalendar cal = (MonthCalendar)popupControl;
            DateTime d = EditValue is DateTime ? ((DateTime)EditValue).Date : DateTime.Today;
            cal.SetDate(d);
            if (!cal.SingleMonthSize.IsEmpty) cal.Size = cal.SingleMonthSize;
        }
    }

    /// <summary>
    /// A number editor that works out an arithmetic expression typed into it ("12*3+4") when
    /// Enter or its button is pressed or it is left.
    /// </summary>
    public class CalcEdit : PopupBaseEdit
    {
        protected override object TextToEditValue(string text)
        {
            decimal d;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) return d;
            return text;
        }

        [Browsable(false)]
        internal decimal Value
        {
            get
            {
                object v = EditValue;
                return v is decimal ? (decimal)v : 0m;
            }
            set { EditValue = value; }
        }

        /// <summary>
        /// Replaces an expression in the text by its result.
        /// </summary>
        internal void Calculate()
        {
            string text = Text.Trim();
            if (text.Length == 0 || EditValue is decimal) return;
            try
            {
                using (DataTable t = new DataTable())
                {
                    EditValue = Convert.ToDecimal(t.Compute(text, null), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                ErrorText = text;
            }
        }

        public override void ShowPopup()
        {
            if (!Properties.ReadOnly) Calculate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) Calculate();
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Calculate();
            base.OnLeave(e);
        }
    }

    /// <summary>
    /// A colour editor: the value is a Color, chosen in the colour dialog its button opens, or
    /// typed as a name or "R, G, B".
    /// </summary>
    public class ColorEdit : PopupBaseEdit
    {
        public ColorEdit()
        {
            EditValue = Color.Empty;
        }

        [Browsable(false)]
        internal Color Color
        {
            get { return EditValue is Color ? (Color)EditValue : Color.Empty; }
            set { EditValue = value; }
        }

        protected override string GetDisplayText()
        {
            Color c = Color;
            if (c.IsEmpty) return string.Empty;
            if (c.IsNamedColor) return c.Name;
            return c.R + ", " + c.G + ", " + c.B;
        }

        protected override object TextToEditValue(string text)
        {
            string[] parts = text.Split(',');
            int r, g, b;
            if (parts.Length == 3 && int.TryParse(parts[0].Trim(), out r) && int.TryParse(parts[1].Trim(), out g) && int.TryParse(parts[2].Trim(), out b)
                && r >= 0 && r < 256 && g >= 0 && g < 256 && b >= 0 && b < 256)
            {
                return Color.FromArgb(r, g, b);
            }
            Color named = Color.FromName(text.Trim());
            return named.IsKnownColor ? named : EditValue;
        }

        public override void ShowPopup()
        {
            if (Properties.ReadOnly || !Enabled) return;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Color;
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) Color = dlg.Color;
            }
        }
    }
}
