/*
 * Base form for dialogs that makes Enter act like Tab. Its KeyPress handler, wired in
 * InitializeComponent, sends a Tab keystroke so focus moves to the next control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Utility;
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Forms
{
    public class CLForm : XtraForm
    {
        protected bool SendTabByEnter = true;
        public CLForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CLForm));
            this.SuspendLayout();
            // 
            // CLForm
            // 
            this.DoubleBuffered = true;//避免窗口闪烁
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CLForm";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(CLForm_KeyPress);
            this.ResumeLayout(false);
        }

        private void CLForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Needs KeyPreview, because without it the form never sees keys typed into child
            // controls; 13 is the carriage-return character Enter produces.
            if (this.SendTabByEnter && this.KeyPreview && e.KeyChar == 13)
            {
                if (this.BeforeSendTabByEnter())
                {
                    SendKeys.Send("{TAB}");
                }
            }
        }

        /// <summary>
        /// Subclasses override this to return false and keep Enter from moving focus.
        /// </summary>
        protected virtual bool BeforeSendTabByEnter() { return true; }

    }
}
