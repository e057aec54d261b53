/*
 * Shows a message box built on CLForm that takes the same buttons, icon and default-button
 * arguments as MessageBox. The constructor turns the MessageBoxButtons value into an ordered list
 * of DialogResults, labels up to three buttons from it, sizes and places them by count, and picks
 * one of three images. That list is shared by the click, key and closing handlers: a click or the
 * digit keys 1 to 3 return the matching entry, and Escape or closing without a choice returns the
 * last entry. When shown, the window grows to fit the message and moves focus to the requested
 * default button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TALVITOR.Win
{
    internal partial class frmMessageBox : Forms.CLForm
    {
        /// <summary>
        /// Results in on-screen order, with entry i belonging to button i+1; the cases handled
        /// below give one to three entries.
        /// </summary>
        List<DialogResult> lstButton;
        /// <summary>
        /// Only Button2 and Button3 need action when the form is shown.
        /// </summary>
        MessageBoxDefaultButton defaultButton;

        public frmMessageBox(string message, string title, MessageBoxButtons boxButtons, MessageBoxIcon boxIcon)
            : this(message, title, boxButtons, boxIcon, MessageBoxDefaultButton.Button1)
        {
        }

        public frmMessageBox(string message, string title, MessageBoxButtons boxButtons, MessageBoxIcon boxIcon, MessageBoxDefaultButton defaultButton)
        {
            try
            {
                InitializeComponent();

                this.SendTabByEnter = false;

                lstButton = new List<DialogResult>();
                this.defaultButton = defaultButton;

                // Each case adds its results left to right in the order the buttons appear.
                switch (boxButtons)
                {
                    case MessageBoxButtons.OK:
                        lstButton.Add(DialogResult.OK);
                        break;
                    case MessageBoxButtons.YesNo:
                        lstButton.Add(DialogResult.Yes);
                        lstButton.Add(DialogResult.No);
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        lstButton.Add(DialogResult.Yes);
                        lstButton.Add(DialogResult.No);
                        lstButton.Add(DialogResult.Cancel);
                        break;
                    case MessageBoxButtons.OKCancel:
                        lstButton.Add(DialogResult.OK);
                        lstButton.Add(DialogResult.Cancel);
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        lstButton.Add(DialogResult.Abort);
                        lstButton.Add(DialogResult.Retry);
                        lstButton.Add(DialogResult.Ignore);
                        break;
                    case MessageBoxButtons.RetryCancel:
                        lstButton.Add(DialogResult.Retry);
                        lstButton.Add(DialogResult.Cancel);
                        break;
                }

                for (int i = 0; i < lstButton.Count; i++)
                {
                    DialogResult result = lstButton[i];

                    Forms.CLButton btn = null;

                    // Indexes 0 and 1 map to btn1 and btn2, and any later index maps to btn3.
                    if (i == 0)
                    {
                        btn = this.btn1;
                    }
                    else if (i == 1)
                    {
                        btn = this.btn2;
                    }
                    else
                    {
                        btn = this.btn3;
                    }

                    // Labels replace the designer's placeholder text; the result a click returns
                    // comes from lstButton in the click handlers, not from the designer's
                    // DialogResult settings.
                    switch (result)
                    {
                        case DialogResult.OK:
                            btn.Text = "确认(&E)";
                            break;
                        case DialogResult.Yes:
                            btn.Text = "是(&Y)";
                            break;
                        case DialogResult.No:
                            btn.Text = "否(&N)";
                            break;
                        case DialogResult.Cancel:
                            btn.Text = "取消(&C)";
                            break;
                        case DialogResult.Abort:
                            btn.Text = "中止(&A)";
                            break;
                        case DialogResult.Retry:
                            btn.Text = "重试(&R)";
                            break;
                        case DialogResult.Ignore:
                            btn.Text = "忽略(&I)";
                            break;
                    }
                }

                // Fixed layouts for 120-wide buttons: with two, btn1 spans 94 to 214 and btn2
                // starts at 232, leaving an 18-pixel gap; with three, they sit at 63, 189 and 315.
                if (lstButton.Count == 1)
                {
                    this.Size = new Size(373, 148);
                    this.btn1.Left = 121;
                }
                else if (lstButton.Count == 2)
                {
                    this.Size = new Size(396, 148);
                    this.btn1.Left = 94;
                    this.btn2.Left = 232;
                    this.btn2.Visible = true;
                }
                else
                {
                    this.Size = new Size(446, 148);
                    this.btn1.Left = 63;
                    this.btn2.Left = 189;
                    this.btn3.Left = 315;
                    this.btn2.Visible = true;
                    this.btn3.Visible = true;
                }

                // Hand is the same enum value as Error and Stop, so all three show the error
                // image; every icon besides Hand and Question, including Warning and None, shows
                // the information image.
                switch (boxIcon)
                {
                    case MessageBoxIcon.Hand:
                        this.lblImage.Appearance.Image = TALVITOR.Win.Properties.Resources.error;
                        break;
                    case MessageBoxIcon.Question:
                        this.lblImage.Appearance.Image = TALVITOR.Win.Properties.Resources.question;
                        break;
                    default:
                        this.lblImage.Appearance.Image = TALVITOR.Win.Properties.Resources.information;
                        break;
                }

                this.Text = title;
                this.lblMessage.Text = message;
            }
            catch
            {
                // Any failure during setup disposes the form instead of letting the exception
                // escape the constructor.
                this.Dispose();
                this.Close();
            }
        }

        private void frmMessageBox_Shown(object sender, EventArgs e)
        {
            // The label is measured in Shown, after it has been given its text, and the form only
            // ever grows, never shrinks.
            int width = this.lblMessage.Width;
            int height = this.lblMessage.Height;

            // With a 500-wide label at Left 82: 500 + 82 + 20 = 602 exceeds a 446-wide form, so
            // Width becomes 602.
            if (width + this.lblMessage.Left + 20 > this.Width)
            {
                this.Width = width + this.lblMessage.Left + 20;
            }

            // The extra 97 leaves room for the button row: a 60-high label at Top 21 needs 178, so
            // a 148-high form grows to 178.
            if (height + this.lblMessage.Top + 97 > this.Height)
            {
                base.Height = height + this.lblMessage.Top + 97;
            }

            // Button1 needs no code, because btn1 comes first in the tab order.
            if (this.defaultButton == MessageBoxDefaultButton.Button2)
            {
                this.btn2.Focus();
            }
            else if (this.defaultButton == MessageBoxDefaultButton.Button3)
            {
                this.btn3.Focus();
            }
        }

        private void btn1_Click(object sender, EventArgs e)
        {
            // This assignment decides the result returned to the caller.
            this.DialogResult = lstButton[0];
            this.Close();
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            this.DialogResult = lstButton[1];
            this.Close();
        }

        private void btn3_Click(object sender, EventArgs e)
        {
            this.DialogResult = lstButton[2];
            this.Close();
        }

        private void frmMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the title bar or Escape leaves no result, so the last entry is used:
            // YesNo gives No, OKCancel gives Cancel, and OK gives OK.
            if (this.DialogResult == DialogResult.None)
            {
                this.DialogResult = lstButton[lstButton.Count - 1];
            }
        }

        private void frmMessageBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape only closes the form; the result is then chosen in FormClosing.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void frmMessageBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the digits reach the form before the focused button, and the
            // count checks keep a hidden button from being clicked.
            switch (e.KeyChar)
            {
                case '1':
                    if (lstButton.Count > 0)
                    {
                        this.btn1.PerformClick();
                    }
                    break;
                case '2':
                    if (lstButton.Count > 1)
                    {
                        this.btn2.PerformClick();
                    }
                    break;
                case '3':
                    if (lstButton.Count > 2)
                    {
                        this.btn3.PerformClick();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
