/*
 * Hosts one DevExpress editor inside a UserControl, paints a caption to its left and relays the
 * editor's events to the control's own events. The parameterless constructor builds the editor at
 * once; otherwise CLButtonEdit_Load builds it if nothing has yet. Enter stores the editor text in
 * _oldvalue as a baseline. Validating compares the text with that baseline and calls OnValidate
 * only on a change; for a button editor with a reference code, OnValidate first resolves the text
 * through the reference lookup and then raises ValidateTextChanged. Key presses go through
 * ValidateNumeric when the data type is numeric; otherwise full-width characters are folded to
 * half-width. OnPaint lays the editor out to the right of the measured caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Entity;
using
TALVITOR.Utility;

namespace TALVITOR.Win.Forms
{
	/// <summary>
	/// CLButtonEdit 的摘要说明。
	/// </summary>
    public partial class CLButtonEdit : UserControl
	{
        /// <summary>
        /// The hosted editor. ChangeTextEditType disposes it and creates a new one whenever the
        /// editor type changes.
        /// </summary>
        private BaseEdit _baseedit;
        /// <summary>
        /// The same editor cast to TextEdit. It is not reassigned for PictureEdit, so there it
        /// keeps referring to the previous editor or stays null.
        /// </summary>
        private TextEdit _txt;
        private TextEditTypeEnum _edittype;
        private FormatType _formatType;
        private int _captionminwidth;
        private bool _checkKeypress;
        private bool _allowpoint;
        private bool _allowsign;
        private bool _tabend;
        private bool _redraw;
        /// <summary>
        /// While true, text changes made by code do not raise TextChange; AddMinusFlag sets it
        /// around its edit.
        /// </summary>
        private bool textChangeByCode;
        /// <summary>
        /// Holds the Cancel result of the last Validating. The next Enter clears it instead of
        /// taking a new baseline, so a rejected edit is still compared with the text from before
        /// it.
        /// </summary>
        private bool isValidatingTextCancel;
        /// <summary>
        /// True while OnValidate runs, so that an Enter raised while a lookup dialog or message is
        /// open does not overwrite the baseline.
        /// </summary>
        private bool dovalidating;
        /// <summary>
        /// Lookup object that is created again only when the reference code differs from the one it
        /// was built with.
        /// </summary>
        private ReferenceBaseItem rf;
        /// <summary>
        /// Text the editor held when it was entered or last resolved; validation runs only when the
        /// current text differs from it.
        /// </summary>
        private string _oldvalue = string.Empty;

        public event CancelEventHandler ValidateTextChanged;
        public event EventHandler TextChange;
        public event EventHandler CaptionChange;
        public event ButtonPressedEventHandler ButtonClicked;
        public event EventHandler SelectedIndexChanged;
        public new event KeyPressEventHandler KeyPress;
        public new event KeyEventHandler KeyUp;
        public new event KeyEventHandler KeyDown;
        public new event EventHandler DoubleClick;

        public CLButtonEdit()
        {
            InitializeComponent();
            ChangeTextEditType();
        }

        /// <summary>
        /// Leaves _baseedit null. Setting AsTextEditType then creates the editor because its setter
        /// also runs when the editor is null; otherwise Load creates it.
        /// </summary>
        public CLButtonEdit(bool BuildByCode)
        {
            InitializeComponent();
        }
		private void CLButtonEdit_Load(object sender, EventArgs e)
		{
			if(_baseedit == null)
			{
				ChangeTextEditType();
			}
 		}

        private void _txt_Enter(object sender, EventArgs e)
        {
            if (dovalidating)
            {
                return;
            }

            // After a cancelled validation, focus comes back to the editor; keeping the old
            // baseline makes the rejected text validate again on the next exit.
            if (isValidatingTextCancel)
            {
                isValidatingTextCancel = false;
            }
            else
            {
                _oldvalue = _baseedit.Text;
            }
        }

        private void _txt_TextChanged(object sender, EventArgs e)
        {
            if (textChangeByCode == false && TextChange != null)
            {
                TextChange(this, e);
            }
        }

        private void _txt_Validating(object sender, CancelEventArgs e)
        {
            // The length test is only a quick pre-check; the string comparison decides. For
            // example, baseline "A1" with text "A1" skips OnValidate, but the Cancel flag is still
            // recorded.
            if (_oldvalue.Length != _baseedit.Text.Length || _oldvalue != _baseedit.Text)
            {
                OnValidate(e);
            }
            isValidatingTextCancel = e.Cancel;
        }

        /// <summary>
        /// 文本变更后的校验
        /// </summary>
        public virtual void OnValidate(CancelEventArgs e)
        {
            dovalidating = true;
            try
            {
                // The parameterless lookup uses the editor text and counts as a user action, so it
                // may show an error or a picker dialog. A false result cancels the validation, and
                // ValidateTextChanged is not raised.
                if (_edittype == TextEditTypeEnum.ButtonEdit && _referenceCode.Length > 0 && ReferenceBaseItemByValue() == false)
                {
                    e.Cancel = true;
                    return;
                }

                if (ValidateTextChanged != null)
                {
                    ValidateTextChanged(this, e);
                    // IsModified is set only when a ValidateTextChanged handler exists.
                    if (_isModified == false)
                    {
                        IsModified = true;
                    }
                }
            }
            finally
            {
                dovalidating = false;
            }
        }

        private void _txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_checkKeypress)
            {
                ValidateNumeric(sender, e, _allowsign, _allowpoint);
            }
            else if (e.KeyChar >= 12288)
            {
                //全角字符转为半角
                int keyCode = e.KeyChar;
                // Code 12288 is the ideographic space, and 65281–65374 are the full-width forms of
                // ASCII 33–126. Subtracting 65248 maps them, so 65297 (full-width 1) becomes 49
                // ('1').
                if (keyCode == 12288)
                {
                    e.KeyChar = ' ';
                }
                else if (keyCode > 65280 && keyCode < 65375)
                {
                    e.KeyChar = (char)(keyCode - 65248);
                }
            }

            if (KeyPress != null)
            {
                // Forwarded with the inner editor as sender, not this control; the same holds for
                // KeyUp, KeyDown and DoubleClick.
                KeyPress(_baseedit, e);
            }
        }

        private void _txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (KeyUp != null)
            {
                KeyUp(_baseedit, e);
            }

            // Inside a grid, F2 raises ButtonClicked directly with the first button, so at least
            // one button must exist.
            if (_useInGrid && e.KeyCode == Keys.F2 && _edittype == TextEditTypeEnum.ButtonEdit)
            {
                if (ButtonClicked != null)
                {
                    ButtonClicked(this, new ButtonPressedEventArgs(Buttons[0]));
                }
            }
            else if (_edittype == TextEditTypeEnum.PictureEdit && e.KeyCode == Keys.Delete && _baseedit.Properties.ReadOnly == false)
            {
                (_baseedit as PictureEdit).Image = null;
                // Deleting the picture sets the modified flag directly; no validation runs.
                _isModified = true;
            }
        }

        private void _txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
            {
                KeyDown(_baseedit, e);
            }
        }

        private void _txt_DoubleClick(object sender, EventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(_baseedit, e);
            }

            if (_edittype == TextEditTypeEnum.PictureEdit && _baseedit.Properties.ReadOnly == false)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Bitmaps|*.bmp|GIFs|*.gif|JPEGs|*.jpg|All Files|*.*";
                // FilterIndex is 1-based, so 3 selects the JPEGs entry of the filter.
                dialog.FilterIndex = 3;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Image image = ImageHelper.FromFile(dialog.FileName, this.Width, this.Height, Color.White);
                    (_baseedit as PictureEdit).Image = image;
                    _isModified = true;
                }
            }
        }

        private void date_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                // Marks the wheel event handled so that scrolling over a date editor does not
                // change the date.
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        private void CLButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A read-only control blocks both the reference picker and ButtonClicked.
            if (ReadOnly)
            {
                return;
            }

            // Only the ellipsis button opens the reference form; ButtonClicked is still raised
            // afterwards for every button.
            if (_edittype == TextEditTypeEnum.ButtonEdit && _referenceCode.Length > 0 && e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                OnReferenceBaseItem(e);
            }

            if (ButtonClicked != null)
            {
                ButtonClicked(this, e);
            }
        }

        private void CLButtonEdit_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 opens the same reference form as the ellipsis button, but only for an enabled,
            // editable button editor with a reference code.
            if (e.KeyCode == Keys.F2 && _baseedit.Enabled && ReadOnly == false && _edittype == TextEditTypeEnum.ButtonEdit && _referenceCode.Length > 0)
            {
                OnReferenceBaseItem(e);
            }
        }

        private void CLButtonEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        /// <summary>
        /// 数值录入时的按键校验
        /// </summary>
        private void ValidateNumeric(object sender, KeyPressEventArgs e, bool AllowSign, bool AllowPoint)
        {
            // Whitelist of key codes: 1, 2, 3, 22 and 24 are Ctrl+A, Ctrl+B, Ctrl+C, Ctrl+V and
            // Ctrl+X; 8 is Backspace, 13 is Enter and 48–57 are the digits. Any code set to 0 is
            // rejected at the end.
            int keyCode = e.KeyChar;
            //全角字符转为半角
            if (keyCode == 12288)
            {
                e.KeyChar = ' ';
                keyCode = 32;
            }
            else if (keyCode > 65280 && keyCode < 65375)
            {
                keyCode -= 65248;
                e.KeyChar = (char)keyCode;
            }

            TextEdit edit = sender as TextEdit;
            switch (keyCode)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                case 13:
                case 24:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                    break;
                case 22:
                    // The text that would result from the paste is built by replacing the
                    // selection, and that whole text is checked. For text "12" with the caret at
                    // 1, pasting "3" gives "132". An empty clipboard is let through.
                    string pasteText = Clipboard.GetText();
                    if (pasteText.Length > 0)
                    {
                        int start = edit.SelectionStart;
                        int length = edit.SelectionLength;
                        string newText = edit.Text.Substring(0, start) + pasteText + edit.Text.Substring(start + length);
                        bool valid;
                        if (AllowPoint)
                        {
                            valid = AllowSign ? StringHelper.IsDecimalSign(newText) : StringHelper.IsDecimal(newText);
                        }
                        else
                        {
                            valid = AllowSign ? StringHelper.IsIntergerSign(newText) : StringHelper.IsInterger(newText);
                        }
                        if (valid == false)
                        {
                            keyCode = 0;
                        }
                    }
                    break;
                case 45:
                    // A minus is accepted only if signs are allowed, the caret is at position 0,
                    // and either a selection is being replaced or the text has no '-' yet.
                    if (AllowSign == false || edit.SelectionStart != 0 || (edit.SelectionLength <= 0 && edit.Text.IndexOf("-") != -1))
                    {
                        keyCode = 0;
                    }
                    break;
                case 46:
                case 12290:
                    // Code 12290 is the ideographic full stop. If the text already has a point,
                    // the key is swallowed; if the caret sits just before that point, it steps
                    // past it. For "1.5" with the caret at 1, typing '.' moves the caret to 2.
                    if (AllowPoint)
                    {
                        int pointIndex = edit.Text.IndexOf(".");
                        if (pointIndex >= 0)
                        {
                            if (pointIndex == edit.SelectionStart)
                            {
                                edit.SelectionStart += 1;
                            }
                            keyCode = 0;
                        }
                        if (keyCode == 12290)
                        {
                            e.KeyChar = '.';
                        }
                    }
                    else
                    {
                        keyCode = 0;
                    }
                    break;
                default:
                    keyCode = 0;
                    break;
            }

            // Handled stops the editor from inserting the character.
            e.Handled = keyCode == 0;
        }

        /// <summary>
        /// 软键盘的按键：与键盘输入一样经过按键校验，再写入光标处
        /// </summary>
        public void InputKey(char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            // A soft-keyboard key goes through the same filter, the conversion and the KeyPress
            // event as a typed key, and is then inserted at the caret, replacing the selection.
            _txt_KeyPress(_baseedit, e);
            if (!e.Handled)
            {
                _txt.SelectedText = e.KeyChar.ToString();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._baseedit == null)
            {
                base.OnPaint(e);
                return;
            }

            Pen p;
            Graphics g = e.Graphics;
            int iWidth = this.Width;

            int X = 0;
            int Y = 0;
            int cHeigth = 0;
            
            // With a border, the editor sits at the top. Memo and picture editors stretch to the
            // control's height; for other editors the control shrinks or grows to the editor's
            // height.
            if (_borderstyle != BorderStyle.None) 
            {
                _baseedit.Top = 0;
                if (_baseedit.Height != this.Height)
                {
                    if (_edittype == TextEditTypeEnum.MemoEdit||_edittype==TextEditTypeEnum.PictureEdit)
                    {
                        _baseedit.Height = this.Height;
                    }
                    else
                    {
                        this.Height = _baseedit.Height;
                    }
                   
                }
                cHeigth = this.Height;
            }
            else
            {
                // Without a border, a memo control is kept 7 pixels taller than its editor, and
                // the caption area uses one pixel less than the control's height.
                if (_edittype == TextEditTypeEnum.MemoEdit && this.Height != _baseedit.Height + 7)
                {
                    this.Height = +_baseedit.Height + 7;
                }
                cHeigth = this.Height - 1;
                
            }

            
            int mHeight=0;
            SizeF size;
            if (_edittype != TextEditTypeEnum.PictureEdit && _caption.Length > 0)
            {
                RectangleF r1 = new RectangleF(X, Y, (float)(iWidth), (float)(cHeigth));
                
                StringFormat sf = new StringFormat(StringFormatFlags.LineLimit);
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.None;
                int charactersFitted, linesFitted;
                string captxt = _caption;
                // The caption is measured with an extra "1" appended to leave room for the red
                // star. When the flag is off, a trailing space is measured as "1" instead. Only
                // the plain caption is drawn.
                if (_drawMustInputFlag == true)
                {
                    captxt = _caption + "1";
                }
                if (_drawMustInputFlag == false && captxt[captxt.Length-1]==' ')
                {
                    size = g.MeasureString(captxt.Substring(0,captxt.Length-1) + "1", Font, new SizeF(iWidth, cHeigth), sf, out linesFitted, out charactersFitted);
                }
                else
                {
                    size = g.MeasureString(captxt, Font, new SizeF(iWidth, cHeigth), sf, out linesFitted, out charactersFitted);
                }
                    Brush b1 = new SolidBrush(ForeColor);
                    g.DrawString(_caption, Font, b1, r1, sf);
                
                // Despite its name, this holds the width of the caption area, raised to
                // CaptionMinWidth when needed; the editor starts at this x.
                mHeight = (int)(size.Width);
                if (mHeight < _captionminwidth)
                {
                    mHeight = _captionminwidth;
                }
                
                if (_drawMustInputFlag && _allowNull == false)
                {
                    SizeF size1 = g.MeasureString("*", Font);
                    Brush brush = new SolidBrush(Color.Red);
                    // The star is placed so that it ends at the right edge of the reserved caption
                    // width.
                    RectangleF rectangleF = new RectangleF((float)(mHeight - size1.Width), (float)(Y), (float)(iWidth), (float)(cHeigth));
                    g.DrawString("*", Font, brush, rectangleF, sf);
                }
            }
            else
            {
                // Without a caption, the width offset stays 0 and the control's own size is used
                // in the centring below.
                size = (SizeF)this.Size;
            }

            _baseedit.Left = mHeight;
            _baseedit.Width = this.Width - mHeight;
            if (_borderstyle == BorderStyle.FixedSingle)
            {
                // With a single border, the editor is centred vertically on the caption's measured
                // height, and a one-pixel line is drawn just below it from its left edge to its
                // right edge.
                Y = (this.Height - (int)(size.Height)) / 2;
                Point p1 = _baseedit.Location;
                if (p1.Y != Y)
                {
                    _baseedit.Top = Y;
                }
                p = new Pen(System.Drawing.Color.Black, 1);
                Point p2 = _baseedit.Location;
                X = p2.X;
                iWidth = _baseedit.Location.X + _baseedit.Width;
                Y = cHeigth = Y + _baseedit.Height + 1;
                g.DrawLine(p, X, Y, iWidth, cHeigth);
            }
        }
    }
}
