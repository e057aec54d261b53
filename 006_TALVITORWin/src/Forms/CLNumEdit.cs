/*
 * Provides a numeric text editor whose text is kept as a fixed-decimal number string built with
 * the "F" format. Clipboard messages and Ctrl+V/Ctrl+C are intercepted, and pasted characters are
 * replayed one by one as WM_CHAR so they pass the same `OnKeyPress` filter as typed keys.
 * `OnKeyPress` mostly moves or sizes the selection so that the default insertion overwrites digits
 * in place. `DeleteText` and `ClearSelection` remove characters while preserving the separator
 * and, in the decimal part, the digit count. The separator, sign and format string set in the
 * constructor and in `DecimalLength` are shared by all of these paths.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace TALVITOR.Win.Forms
{
    [ToolboxBitmap(typeof(TextEdit))]
    [ToolboxItem(true)]
    public class CLNumEdit : TextEdit
    {
        /// <summary>
        /// Upper bound accepted by `DecimalLength`; out-of-range values fall back to 0 rather than
        /// being clamped.
        /// </summary>
        private const int m_MaxDecimalLength = 10;
        /// <summary>
        /// Once the text reaches this length, `OnKeyPress` rejects every character except the
        /// negative sign, which only toggles the sign.
        /// </summary>
        private const int m_MaxValueLength = 27;

        /// <summary>
        /// Win32 window message ids handled in `WndProc`.
        /// </summary>
        private const int WM_CHAR = 0x0102;
        private const int WM_CUT = 0x0300;
        private const int WM_COPY = 0x0301;
        private const int WM_PASTE = 0x0302;
        private const int WM_CLEAR = 0x0303;

        private int m_decimalLength = 0;         //decimal length of number
        private bool m_allowNegative = true;     //AllowNegative				
        private string m_valueFormatStr = string.Empty;
        private char m_decimalSeparator = '.';
        private char m_negativeSign = '-';

        public CLNumEdit()
        {
            CultureInfo current = Thread.CurrentThread.CurrentCulture;
            // Taken from the current culture's currency separator and negative sign, first
            // character only; the field initialisers are just defaults.
            this.m_decimalSeparator = current.NumberFormat.CurrencyDecimalSeparator[0];
            this.m_negativeSign = current.NumberFormat.NegativeSign[0];
            // Starts as "F0" because the decimal length starts at 0.
            SetValueFormatStr();
        }

        #region Public Properites

        /// <summary>
        /// Gets/Sets the text associated with this control.
        /// </summary>
        [DefaultValue("0")]
        public override string Text
        {
            get
            {
                return base.Text;
            }

            // Text assigned from code is always reformatted; with DecimalLength 2, "3.5" becomes
            // "3.50", and unparseable input becomes "0.00".
            set
            {
                decimal decVal;

                if (decimal.TryParse(value, out decVal))
                {
                    base.Text = decVal.ToString(this.m_valueFormatStr);   //reformat
                }
                else
                {
                    base.Text = 0.ToString(this.m_valueFormatStr);
                }
            }
        }

        /// <summary>
        /// Set/Get dot length(0 is integer, 10 is maximum).
        /// </summary>
        [Category("Custom")]
        [DefaultValue(0)]
        [Description("Set/Get dot length(0 is integer, 10 is maximum).")]
        public int DecimalLength
        {
            get { return this.m_decimalLength; }
            set
            {
                // Only a real change reformats the current value, so "1.25" becomes "1.250" when
                // the length changes from 2 to 3.
                if (this.m_decimalLength != value)
                {
                    // Invalid lengths reset to 0; for example, 12 yields integer mode.
                    if (value < 0 || value > m_MaxDecimalLength)
                    {
                        this.m_decimalLength = 0;
                    }
                    else
                    {
                        this.m_decimalLength = value;
                    }

                    SetValueFormatStr();
                    //reset text
                    base.Text = this.Value.ToString(m_valueFormatStr);
                }
            }
        }

        /// <summary>
        /// Get decimal value of textbox.
        /// </summary>
        [Category("Custom")]
        [Description("Get decimal value of textbox.")]
        public decimal Value
        {
            // Parses with the current culture and returns 0 for empty or unparseable text.
            get
            {
                decimal decVal;
                if (decimal.TryParse(base.Text, out decVal))
                {
                    return decVal;
                }
                else
                {
                    return (decimal)0;
                }
            }
        }

        /// <summary>
        /// Get integer value of textbox.
        /// </summary>
        [Category("Custom")]
        [Description("Get integer value of textbox.")]
        public int IntValue
        {
            get
            {
                decimal dec = this.Value;

                // The explicit cast truncates toward zero (2.9 gives 2, -2.9 gives -2) and throws
                // OverflowException outside the int range.
                return (int)dec;
            }
        }

        /// <summary>
        /// Number can be negative or not
        /// </summary>
        [Category("Custom")]
        [Description("Number can be negative or not.")]
        [DefaultValue(true)]
        public bool AllowNegative
        {
            get { return this.m_allowNegative; }

            set
            {
                // Only `OnKeyPress` reads this flag, so turning it off does not alter existing
                // text.
                if (this.m_allowNegative != value)
                {
                    this.m_allowNegative = value;
                }
            }
        }

        #endregion

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                // Paste posts each character as WM_CHAR so each character passes the OnKeyPress
                // rules instead of being inserted raw.
                ClearSelection();
                //paste
                foreach (char c in Clipboard.GetText()) SendCharKey(c);
                // TextChanged is raised once after the whole pasted string has been replayed.
                OnTextChanged(EventArgs.Empty);
                return;
            }
            else if (m.Msg == WM_COPY)
            {
                // SetText throws on an empty string, so copying with nothing selected is skipped.
                if (base.SelectionLength > 0) Clipboard.SetText(base.SelectedText);
                // Returning without calling base skips the default copy handling.
                return;
            }
            else if (m.Msg == WM_CUT)
            {
                if (base.SelectionLength > 0) Clipboard.SetText(base.SelectedText);
                // The selection is removed through `ClearSelection`, so a cut separator stays in
                // the text.
                ClearSelection();
                OnTextChanged(EventArgs.Empty);
                return;
            }
            else if (m.Msg == WM_CLEAR)
            {
                ClearSelection();
                OnTextChanged(EventArgs.Empty);
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Handles Ctrl+V and Ctrl+C before the default editor does; a read-only editor swallows
        /// Ctrl+V.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.V | Keys.Control))
            {
                if (this.Properties.ReadOnly) return true;
                ClearSelection();
                //paste
                string pasteText = Clipboard.GetText();
                for (int i = 0; i < pasteText.Length; i++)
                {
                    SendCharKey(pasteText[i]);
                }

                return true;
            }
            else if (keyData == (Keys.C | Keys.Control))
            {
                //copy
                if (base.SelectionLength > 0) Clipboard.SetText(base.SelectedText);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        /// <summary>
        /// Delete and Backspace are applied by `DeleteText`/`ClearSelection`, and SuppressKeyPress
        /// keeps the default edit from also deleting.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
	        base.OnKeyDown (e);
	        if (!this.Properties.ReadOnly)
	        {
		        if (e.KeyData == Keys.Delete || e.KeyData == Keys.Back)
		        {
			        if (base.SelectionLength > 0)
			        {
				        ClearSelection();
			        }
			        else
			        {
				        DeleteText(e.KeyData);
			        }
                    e.SuppressKeyPress = true;
		        }
	        }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
	        if (this.Properties.ReadOnly) return;

            // Enter and the control codes 3, 22 and 24 (Ctrl+C, Ctrl+V, Ctrl+X) pass through
            // without filtering.
            if (e.KeyChar == '\r' || e.KeyChar == (char)3 || e.KeyChar == (char)22 || e.KeyChar == (char)24) return;   

	        //Reject the dot
            if (this.m_decimalLength == 0 && e.KeyChar == this.m_decimalSeparator)
            {
                e.Handled = true;
                return;
            }

	        //Reject the negative sign
            if (!this.m_allowNegative && e.KeyChar == this.m_negativeSign && (base.Text.IndexOf(this.m_negativeSign) < 0))
            {
                e.Handled = true;
                return;
            }

	        //Accept only digits and minus simbol and dot
	        if (!Char.IsDigit(e.KeyChar)
		        && e.KeyChar != this.m_negativeSign && e.KeyChar != this.m_decimalSeparator)
	        {
		        e.Handled = true;
		        return;
	        }

	        if (base.Text.Length >= m_MaxValueLength && e.KeyChar != m_negativeSign)
	        {
		        e.Handled = true;
		        return;
	        }

	        // The separator and sign move the caret without deleting; a digit first removes any
	        // selection.
	        if (e.KeyChar == this.m_decimalSeparator || e.KeyChar == this.m_negativeSign)
            {
                base.SelectionLength = 0;
            }
            else
            {
                ClearSelection();
            }

	        // An empty text is first reset to a formatted zero so index 0 exists.
	        if (base.Text.Length == 0) base.Text = 0.ToString(this.m_valueFormatStr);
	        // The caret is moved past a leading sign so digits never go in front of it.
	        bool isNegativeValue = (base.Text[0] == this.m_negativeSign);
	        if (isNegativeValue && base.SelectionStart == 0)
		        base.SelectionStart = 1;

	        int selectionStart;
            // The sign toggles at index 0 and is never inserted as typed; for example, "12.5" with
            // the caret at 2 becomes "-12.5" with the caret at 3.
            if (e.KeyChar == this.m_negativeSign)
	        {
                selectionStart = base.SelectionStart;
		        if (!isNegativeValue)
		        {
			        //Add minus character at position 0
                    base.Text = this.m_negativeSign + base.Text;
                    base.SelectionStart = selectionStart + 1;
		        }
		        else
		        {
			        //Remove minus symbol from position 0
			        base.Text = base.Text.Substring(1 , base.Text.Length - 1);
			        if (selectionStart>=1) 
			        {
                        base.SelectionStart = selectionStart - 1;
			        }
			        else
			        {
                        base.SelectionStart = 0;
			        }
		        }
		        e.Handled = true;
		        return;
	        }

            // Holds the index just after the separator, or 0 when there is none; for "12.50" it is
            // 3.
            int selectionEnd = base.Text.IndexOf(this.m_decimalSeparator) + 1;
	        if (e.KeyChar == this.m_decimalSeparator)
	        {
		        // Typing the separator only jumps past the existing one and never adds a second.
		        if (selectionEnd > 0)
                    base.SelectionStart = selectionEnd;

		        e.Handled = true;
		        return;
	        }


	        //Accept only 0 - 9.9
	        if (base.Text == "0")
	        {
                base.SelectionStart = 0;
                base.SelectionLength = 1;
		        return;
	        }
	        else if (base.Text == this.m_negativeSign + "0")
	        {
                base.SelectionStart = 1;
                base.SelectionLength = 1;
		        return;
	        }

            // In decimal mode the digit count after the separator stays fixed, so digits there
            // overwrite rather than insert.
            if (m_decimalLength > 0)
            {
                // For "0.xx" with the caret before the separator, the leading zero is selected and
                // replaced.
                if (base.Text[0] == '0' && selectionEnd == 2 && base.SelectionStart <= 1)
                {
                    base.SelectionStart = 0;
                    base.SelectionLength = 1;
                    return;
                }
                else if (base.Text.Substring(0, 2) == this.m_negativeSign + "0" && selectionEnd == 3 && base.SelectionStart <= 2)
                {
                    base.SelectionStart = 1;
                    base.SelectionLength = 1;
                    return;
                }
                else if (base.SelectionStart == selectionEnd + m_decimalLength)
                {
                    //decimal is Maximum
                    e.Handled = true;
                    return;
                }
                else if (base.SelectionStart >= selectionEnd)
                {
                    //current input position is behind decimal character
                    base.SelectionLength = 1;
                    return;
                }
                else if (base.SelectionStart < (selectionEnd - 1))
                {
                    //current input position is in front of decimal character
                    base.SelectionLength = 0;
                    return;
                }
            }
        }

        /// <summary>
        /// Normalises the text on leaving, so "1.5" becomes "1.50" when DecimalLength is 2.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (string.IsNullOrEmpty(base.Text))
            {
                base.Text = 0.ToString(this.m_valueFormatStr);
            }
            else
            {
                base.Text = this.Value.ToString(this.m_valueFormatStr);
            }

            base.OnLeave(e);
        }

        private void SetValueFormatStr()
        {
            this.m_valueFormatStr = "F" + this.m_decimalLength.ToString();
        }

        /// <summary>
        /// The message goes straight into `WndProc`, which turns it into a key press that
        /// `OnKeyPress` filters.
        /// </summary>
        private void SendCharKey(char c)
        {
            Message m = new Message();
            m.HWnd = this.Handle;
            m.Msg = WM_CHAR;
            m.WParam = new IntPtr((int)c);
            m.LParam = IntPtr.Zero;
            // Routes through WndProc so the character reaches OnKeyPress and is filtered like a
            // typed key.
            WndProc(ref m);
        }

        /// <summary>
        /// Delete is handled as Backspace one position further right; selectionStart always means
        /// the index just after the character to remove, and a separator in that spot is stepped
        /// over.
        /// </summary>
        private void DeleteText(Keys key)
        {
            int selectionStart = base.SelectionStart;
            if (key == Keys.Delete)
            {
                selectionStart++;
                // over text length
                if (selectionStart > base.Text.Length)
                {
                    return;
                }

                // if the seleciont is decimalseparator then delete next character
                if (IsSeparator(selectionStart - 1)) selectionStart++;
            }
            else
            {
                // top
                if (selectionStart == 0)
                {
                    return;
                }

                // if the seleciont is decimalseparator then delete next character
                if (IsSeparator(selectionStart - 1)) selectionStart--;
            }

            // There is nothing left of the caret, or past the end, to remove.
            if (selectionStart == 0 || selectionStart > base.Text.Length) return;

            int decimaSpan = base.Text.IndexOf(this.m_decimalSeparator);
            int negativeSpan = ((base.Text.IndexOf(this.m_negativeSign) < 0) ? 0 : 1);

            bool isNegativeValue = (negativeSpan != 0);

            // In the decimal part the digit is removed and a "0" is appended to keep the count;
            // "1.25" with Backspace at 4 gives "1.20" with the caret at 3.
            if (selectionStart > decimaSpan && decimaSpan >= 0)
            {
                base.Text = base.Text.Substring(0, selectionStart-1) + base.Text.Substring(selectionStart, base.Text.Length - selectionStart)
                    + "0";
                base.SelectionStart = selectionStart - 1;
                return;
            }
            else if (selectionStart == 1)
            {
                // Removing the sign of a lone "-" gives "0", and a "0" takes the sign's place when
                // the separator follows it directly.
                if (isNegativeValue)
                {
                    if (base.Text.Length == 1)
                    {
                        base.Text = "0";
                    }
                    else if (decimaSpan == 1)
                    {
                        base.Text = "0" + base.Text.Substring(1, base.Text.Length - 1);
                    }
                    else
                    {
                        base.Text = base.Text.Substring(1, base.Text.Length - 1);
                    }
                    base.SelectionStart = 0;
                    return;
                }
            }

            if (selectionStart == 1)
            {
                // A sole integer digit becomes "0" instead of vanishing; "5.25" with Backspace at
                // 1 gives "0.25".
                if (decimaSpan == 1 || base.Text.Length == 1)
                {
                    base.Text = "0" + base.Text.Substring(1, base.Text.Length - 1);
                    base.SelectionStart = 1;
                    return;
                }
            }

            // "-5" becomes "-0", so the sign is kept.
            if (isNegativeValue && selectionStart == 2 && base.Text.Length == 2)
            {
                base.Text = this.m_negativeSign + "0";
                base.SelectionStart = 1;
                return;
            }			

            // "-5.25" with the 5 removed becomes "-0.25".
            if (isNegativeValue && selectionStart == 2 && decimaSpan == 2)
            {
                base.Text = this.m_negativeSign + "0" + base.Text.Substring(2, base.Text.Length - 2);
                base.SelectionStart = 1;
                return;
            }

            base.Text = base.Text.Substring(0, selectionStart - 1) + base.Text.Substring(selectionStart, base.Text.Length - selectionStart);
            base.SelectionStart = selectionStart - 1;
        }

        /// <summary>
        /// A full selection becomes a formatted zero. Otherwise the caret moves to the selection
        /// end and Backspace repeats once per selected character, one fewer if the separator is
        /// included, because `DeleteText` steps over it. For example, "12.34" with "2.3" selected
        /// gives "12.40" and then "1.40".
        /// </summary>
        private void ClearSelection()
        {
            if (base.SelectionLength == 0) return;

            if (base.SelectedText.Length == base.Text.Length)
            {
                //allselected	
                base.Text = 0.ToString(this.m_valueFormatStr);
                return;
            }

            int removeTime = base.SelectedText.Length;
            //decimal separator position
            int dotPosition = base.SelectedText.IndexOf(this.m_decimalSeparator);
            if (dotPosition >= 0)
            {
                removeTime--;
            }

            //remove from decimal separator
            base.SelectionStart = base.SelectionStart + base.SelectedText.Length;
            base.SelectionLength = 0;
            for (int i = 1; i <= removeTime; i++)
            {
                DeleteText(Keys.Back);
            }
        }

        /// <summary>
        /// Callers must pass an index inside the text.
        /// </summary>
        private bool IsSeparator(int index)
        {
            return IsSeparator(base.Text[index]);
        }

        private bool IsSeparator(char c)
        {
            if (c == this.m_decimalSeparator)
                return true;
            else
                return false;
        }
    }
}
