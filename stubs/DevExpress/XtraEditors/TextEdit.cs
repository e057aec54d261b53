// Stand-in (written from the project's callers) for the DevExpress controls: the one-line text
// editor. It hosts a TextBox (TextBoxMaskBox, Controls[0]) that does the typing; keys, mouse,
// text changes and clipboard messages of the box reach the editor's own virtual On*/WndProc
// members, so subclasses that override them (CLNumEdit) see the typing. Text and EditValue stay
// in step: typing sets EditValue, setting EditValue shows its display text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The text box inside a text editor.
    /// </summary>
    [ToolboxItem(false)]
    public class TextBoxMaskBox : TextBox
    {
        internal const int WM_KEYDOWN = 0x0100;
        internal const int WM_CHAR = 0x0102;
        internal const int WM_CUT = 0x0300;
        internal const int WM_COPY = 0x0301;
        internal const int WM_PASTE = 0x0302;
        internal const int WM_CLEAR = 0x0303;

        private readonly TextEdit m_owner;
        private bool m_routing;
        private bool m_inBaseCmdKey;

        internal TextBoxMaskBox(TextEdit owner)
        {
            m_owner = owner;
        }

        internal static bool IsClipboardMessage(int msg)
        {
            return msg == WM_CUT || msg == WM_COPY || msg == WM_PASTE || msg == WM_CLEAR;
        }

        /// <summary>
        /// Clipboard messages go to the editor's WndProc first; it hands them back here.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (!m_routing && IsClipboardMessage(m.Msg))
            {
                m_owner.RouteMessage(ref m);
                return;
            }
            if (m.Msg == WM_KEYDOWN && !m_routing)
            {
                // Mono's text box acts on Ctrl/Alt shortcuts (Ctrl+V pastes) while handling the key
                // itself, without asking ProcessCmdKey first; the editor gets them before it.
                Keys keyData = (Keys)(m.WParam.ToInt64() & 0xFFFF) | Control.ModifierKeys;
                if ((keyData & (Keys.Control | Keys.Alt)) != 0 && ProcessCmdKey(ref m, keyData))
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Command keys (Ctrl+V ...) reach the editor first, as they would reach a parent; only
        /// keys the editor and its parents leave alone get the text box's own handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_owner.RouteCmdKey(ref msg, keyData)) return true;
            m_inBaseCmdKey = true;
            try
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            finally
            {
                m_inBaseCmdKey = false;
            }
        }

        internal bool InBaseCmdKey
        {
            get { return m_inBaseCmdKey; }
        }

        internal void BoxWndProc(ref Message m)
        {
            m_routing = true;
            try
            {
                m.HWnd = Handle;
                base.WndProc(ref m);
            }
            finally
            {
                m_routing = false;
            }
        }

        /// <summary>
        /// The wheel event reaches handlers as a DXMouseEventArgs; unless one marks it handled the
        /// editor reacts to it (a date or spin editor steps its value).
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            DXMouseEventArgs dx = DXMouseEventArgs.GetMouseArgs(e);
            base.OnMouseWheel(dx);
            if (!dx.Handled) m_owner.OnBoxMouseWheel(dx);
            HandledMouseEventArgs h = e as HandledMouseEventArgs;
            if (h != null && dx.Handled) h.Handled = true;
        }
    }

    public class TextEdit : BaseEdit
    {
        private TextBoxMaskBox m_box;
        private bool m_settingText;

        public TextEdit()
        {
            m_box = MaskBox;
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            m_box.TextChanged += Box_TextChanged;
            m_box.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            m_box.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
            m_box.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            m_box.Click += delegate(object s, EventArgs e) { OnClick(e); };
            m_box.DoubleClick += delegate(object s, EventArgs e) { OnDoubleClick(e); };
            m_box.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(ToOwner(e)); };
            m_box.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(ToOwner(e)); };
            m_box.MouseMove += delegate(object s, MouseEventArgs e) { OnMouseMove(ToOwner(e)); };
            OnPropertiesChanged();
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        /// <summary>
        /// The text box that does the typing (made on first use, as the base constructor already
        /// applies the repository item to it).
        /// </summary>
        protected internal TextBoxMaskBox MaskBox
        {
            get
            {
                if (m_box == null)
                {
                    m_box = new TextBoxMaskBox(this);
                    m_box.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    Controls.Add(m_box);
                }
                return m_box;
            }
        }

        #region text and value

        public override string Text
        {
            get { return MaskBox.Text; }
            set { MaskBox.Text = value ?? string.Empty; }
        }

        private void Box_TextChanged(object sender, EventArgs e)
        {
            if (!m_settingText)
            {
                SetEditValue(TextToEditValue(m_box.Text), true);
            }
            OnTextChanged(e);
        }

        /// <summary>
        /// The value typed text stands for (the text itself in a plain text editor).
        /// </summary>
        protected virtual object TextToEditValue(string text)
        {
            return text;
        }

        protected override void RefreshDisplay()
        {
            SetDisplayText(GetDisplayText());
        }

        /// <summary>
        /// Shows a text without turning it back into a value.
        /// </summary>
        protected void SetDisplayText(string text)
        {
            text = text ?? string.Empty;
            if (MaskBox.Text == text) return;
            m_settingText = true;
            try
            {
                MaskBox.Text = text;
            }
            finally
            {
                m_settingText = false;
            }
        }

        protected override string GetDisplayText()
        {
            object v = EditValue;
            if (v is string) return (string)v;
            if (ContainsFocus && v != null && Properties.Mask.EditMask.Length > 0) return Properties.FormatWithMask(v);
            return base.GetDisplayText();
        }

        [Browsable(false)]
        public string SelectedText
        {
            get { return MaskBox.SelectedText; }
            set { MaskBox.SelectedText = value; }
        }

        [Browsable(false)]
        public int SelectionStart
        {
            get { return MaskBox.SelectionStart; }
            set { MaskBox.SelectionStart = value; }
        }

        [Browsable(false)]
        public int SelectionLength
        {
            get { return MaskBox.SelectionLength; }
            set { MaskBox.SelectionLength = value; }
        }

        public void SelectAll()
        {
            MaskBox.SelectAll();
        }

        /// <summary>
        /// Selects length characters from start (length 0 puts the caret there).
        /// </summary>
        public void Select(int start, int length)
        {
            MaskBox.Select(start, length);
        }

        #endregion

        #region focus

        /// <summary>
        /// Focus goes to the text box.
        /// </summary>
        public new bool Focus()
        {
            return MaskBox.Focus();
        }

        public override bool Focused
        {
            get { return MaskBox.Focused; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (MaskBox.CanFocus) MaskBox.Focus();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!(EditValue is string) && Properties.Mask.EditMask.Length > 0) RefreshDisplay();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (!(EditValue is string) && EditValue != null) RefreshDisplay();
        }

        #endregion

        #region keys and messages

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey)
            {
                CancelEventArgs ce = new CancelEventArgs();
                OnValidating(ce);
                if (!ce.Cancel) OnValidated(EventArgs.Empty);
            }
        }

        internal bool RouteCmdKey(ref Message msg, Keys keyData)
        {
            return ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A key the text box passes up after the editor had it already goes no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (MaskBox.InBaseCmdKey) return false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Messages the text box passes up (clipboard) run through the editor's WndProc.
        /// </summary>
        internal void RouteMessage(ref Message m)
        {
            WndProc(ref m);
        }

        protected override void WndProc(ref Message m)
        {
            if (TextBoxMaskBox.IsClipboardMessage(m.Msg))
            {
                MaskBox.BoxWndProc(ref m);
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Characters posted to the editor itself are typed into the text box.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == TextBoxMaskBox.WM_CHAR && IsHandleCreated)
            {
                MaskBox.BoxWndProc(ref m);
                return;
            }
            base.DefWndProc(ref m);
        }

        internal virtual void OnBoxMouseWheel(MouseEventArgs e)
        {
        }

        private MouseEventArgs ToOwner(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + MaskBox.Left, e.Y + MaskBox.Top, e.Delta);
        }

        #endregion

        #region look and layout

        /// <summary>
        /// Whether the text box refuses typing (read-only item, or a button editor whose text
        /// editor is disabled or hidden).
        /// </summary>
        protected virtual bool TextReadOnly
        {
            get { return Properties.ReadOnly; }
        }

        protected virtual bool Multiline
        {
            get { return false; }
        }

        protected override void OnPropertiesChanged()
        {
            TextBoxMaskBox box = MaskBox;
            RepositoryItemTextEdit p = Properties;
            box.ReadOnly = TextReadOnly;
            box.PasswordChar = p.PasswordChar;
            box.Multiline = Multiline;
            if (p.ContextMenu != null) box.ContextMenu = p.ContextMenu;
            ApplyAppearance();
            if (IsHandleCreated && !Focused) RefreshDisplay();
            UpdateHeight();
            PerformLayout();
            base.OnPropertiesChanged();
        }

        private void ApplyAppearance()
        {
            TextBoxMaskBox box = MaskBox;
            box.Font = ActiveFont;
            box.ForeColor = ForeColor;
            box.BackColor = BackColor;
            switch (Properties.Appearance.GetHAlignment(HorzAlignment.Near))
            {
                case HorzAlignment.Center: box.TextAlign = HorizontalAlignment.Center; break;
                case HorzAlignment.Far: box.TextAlign = HorizontalAlignment.Right; break;
                default: box.TextAlign = HorizontalAlignment.Left; break;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyAppearance();
            UpdateHeight();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyAppearance();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            ApplyAppearance();
            Invalidate();
        }

        protected override void OnBorderStyleChanged()
        {
            UpdateHeight();
            PerformLayout();
            base.OnBorderStyleChanged();
        }

        /// <summary>
        /// Height of a one-line editor with the font in force.
        /// </summary>
        protected int AutoHeightValue
        {
            get { return ActiveFont.Height + 2 * BorderWidth + 5; }
        }

        private void UpdateHeight()
        {
            if (Properties.AutoHeight && !Multiline && Height != AutoHeightValue) Height = AutoHeightValue;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Properties != null && Properties.AutoHeight && !Multiline) height = AutoHeightValue;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Room inside the border left for the text box (a button editor keeps its buttons out).
        /// </summary>
        protected virtual Rectangle GetTextBounds(Rectangle inner)
        {
            return inner;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int bw = BorderWidth;
            Rectangle inner = new Rectangle(bw, bw, Math.Max(0, Width - 2 * bw), Math.Max(0, Height - 2 * bw));
            LayoutInner(inner);
            Rectangle r = GetTextBounds(inner);
            r.Inflate(-2, 0);
            TextBoxMaskBox box = MaskBox;
            if (Multiline)
            {
                box.Bounds = new Rectangle(r.X, r.Y + 1, Math.Max(0, r.Width), Math.Max(0, r.Height - 2));
            }
            else
            {
                int h = box.PreferredHeight;
                box.Bounds = new Rectangle(r.X, r.Y + Math.Max(0, (r.Height - h) / 2), Math.Max(0, r.Width), h);
            }
        }

        /// <summary>
        /// Places the editor's other parts (buttons) inside the border.
        /// </summary>
        protected virtual void LayoutInner(Rectangle inner)
        {
        }

        #endregion
    }
}
