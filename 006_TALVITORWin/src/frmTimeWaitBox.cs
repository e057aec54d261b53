/*
 * Shows a message with a countdown of seconds, decrements it on each 1000 ms timer tick, and
 * closes itself when it reaches zero.
 */
using System;
using System.Windows.Forms;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win
{
    internal partial class frmTimeWaitBox : CLForm
    {
        int _time;
        public frmTimeWaitBox(string message, int time)
        {
            InitializeComponent();

            lblMessage.Text = message;
            _time = time;
            lblTime.Text = time.ToString();
            timer1.Enabled = true;
        }

        private void frmTimeWaitBox_Shown(object sender, EventArgs e)
        {
        
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            _time--;
            // A start value of 0 or below closes the form on the first tick; a value of 3 shows 2,
            // then 1, then closes.
            if (_time <= 0)
            {
                this.timer1.Enabled = false;
                this.Close();
            }
            else
            {
                lblTime.Text = _time.ToString();
            }
        }
    }
}
