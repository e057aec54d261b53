using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.POSControls
{
    /// <summary>
    /// 软键盘的类型
    /// </summary>
    public enum SoftKeyboardType
    {
        /// <summary>
        /// 数字键盘：0-9、小数点、负号和退格
        /// </summary>
        Normal
    }

    /// <summary>
    /// 触摸屏用的软键盘：按键内容写入CurText所指的编辑框的光标处
    /// </summary>
    public class CLSoftKeyboard : UserControl
    {
        private const string KeyBack = "←";
        private const string KeyClearAll = "清空";
        private const string KeySelectAll = "全选";
        private const string KeyReturn = "确定";

        private CLButtonEdit curText;
        private bool hasClearAll;
        private bool hasReturn;
        private bool hasSelectAll;
        private SoftKeyboardType softKeyboardType = SoftKeyboardType.Normal;
        private List<CLButton> keys = new List<CLButton>();

        public CLSoftKeyboard()
        {
            BuildKeys();
        }

        /// <summary>
        /// 接收按键的编辑框
        /// </summary>
        [Browsable(false)]
        public CLButtonEdit CurText
        {
            get { return curText; }
            set { curText = value; }
        }

        [DefaultValue(false)]
        public bool HasClearAll
        {
            get { return hasClearAll; }
            set { hasClearAll = value; BuildKeys(); }
        }

        [DefaultValue(false)]
        public bool HasReturn
        {
            get { return hasReturn; }
            set { hasReturn = value; BuildKeys(); }
        }

        [DefaultValue(false)]
        public bool HasSelectAll
        {
            get { return hasSelectAll; }
            set { hasSelectAll = value; BuildKeys(); }
        }

        [DefaultValue(SoftKeyboardType.Normal)]
        public SoftKeyboardType SoftKeyboardType
        {
            get { return softKeyboardType; }
            set { softKeyboardType = value; BuildKeys(); }
        }

        /// <summary>
        /// Four rows of keys; the right column holds backspace and the optional clear, select-all
        /// and return keys, so a keyboard without them has three columns.
        /// </summary>
        private void BuildKeys()
        {
            List<string[]> rows = new List<string[]>();
            rows.Add(new string[] { "7", "8", "9", KeyBack });
            rows.Add(new string[] { "4", "5", "6", hasClearAll ? KeyClearAll : null });
            rows.Add(new string[] { "1", "2", "3", hasSelectAll ? KeySelectAll : null });
            rows.Add(new string[] { "0", ".", "-", hasReturn ? KeyReturn : null });

            this.SuspendLayout();
            foreach (CLButton b in keys)
            {
                this.Controls.Remove(b);
                b.Dispose();
            }
            keys.Clear();
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] == null)
                    {
                        continue;
                    }
                    CLButton b = new CLButton();
                    b.Text = rows[r][c];
                    b.Tag = new Point(c, r);
                    // The keys never take the focus, so the caret stays in the edit box.
                    b.AllowFocus = false;
                    b.TabStop = false;
                    b.Appearance.Font = new Font("宋体", 14F, FontStyle.Bold);
                    b.Click += new EventHandler(key_Click);
                    keys.Add(b);
                    this.Controls.Add(b);
                }
            }
            LayoutKeys();
            this.ResumeLayout(false);
        }

        private void LayoutKeys()
        {
            int w = Math.Max(1, (this.ClientSize.Width - 3) / 4);
            int h = Math.Max(1, (this.ClientSize.Height - 3) / 4);
            foreach (CLButton b in keys)
            {
                Point p = (Point)b.Tag;
                b.SetBounds(p.X * w + 1, p.Y * h + 1, w - 2, h - 2);
            }
        }

        // Laid out with the control's layout, which follows the form's auto-scaling, so the
        // scaled keys are fitted again.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutKeys();
        }

        private void key_Click(object sender, EventArgs e)
        {
            if (curText == null)
            {
                return;
            }
            string key = (sender as CLButton).Text;
            string text = curText.Text;
            int start = Math.Min(curText.SelectionStart, text.Length);
            int length = Math.Min(curText.SelectionLength, text.Length - start);
            switch (key)
            {
                case KeyClearAll:
                    curText.Text = string.Empty;
                    break;
                case KeySelectAll:
                    curText.SelectAll();
                    break;
                case KeyReturn:
                    // Return works like Enter on a CLForm: the accept button when there is one,
                    // else the next control.
                    Form form = this.FindForm();
                    if (form != null && form.AcceptButton != null)
                        form.AcceptButton.PerformClick();
                    else if (form != null)
                        form.SelectNextControl(curText, true, true, true, true);
                    return;
                case KeyBack:
                    // Backspace removes the selection, or else the character before the caret.
                    if (length == 0 && start > 0)
                    {
                        start--;
                        length = 1;
                    }
                    curText.Text = text.Remove(start, length);
                    curText.SelectionStart = start;
                    break;
                default:
                    // Typed through the edit box, so the key passes its number filter.
                    curText.InputKey(key[0]);
                    break;
            }
            curText.Focus();
        }
    }
}
