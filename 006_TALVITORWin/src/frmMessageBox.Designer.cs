namespace TALVITOR.Win
{
    partial class frmMessageBox
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn1 = new TALVITOR.Win.Forms.CLButton();
            this.btn2 = new TALVITOR.Win.Forms.CLButton();
            this.lblImage = new TALVITOR.Win.Forms.CLLabel();
            this.lblMessage = new TALVITOR.Win.Forms.CLLabel();
            this.btn3 = new TALVITOR.Win.Forms.CLButton();
            this.SuspendLayout();
            // 
            // btn1
            // 
            this.btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn1.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btn1.Location = new System.Drawing.Point(63, 72);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(120, 39);
            this.btn1.TabIndex = 7;
            this.btn1.Text = "是(&Y)";
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // btn2
            // 
            this.btn2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn2.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn2.Location = new System.Drawing.Point(189, 72);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(120, 39);
            this.btn2.TabIndex = 8;
            this.btn2.Text = "否(&N)";
            this.btn2.Visible = false;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // lblImage
            // 
            this.lblImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblImage.Appearance.Options.UseTextOptions = true;
            this.lblImage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblImage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblImage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblImage.Location = new System.Drawing.Point(12, 18);
            this.lblImage.Name = "lblImage";
            this.lblImage.Size = new System.Drawing.Size(63, 58);
            this.lblImage.TabIndex = 9;
            this.lblImage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblMessage
            // 
            this.lblMessage.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.lblMessage.Appearance.Options.UseFont = true;
            this.lblMessage.Appearance.Options.UseTextOptions = true;
            this.lblMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblMessage.Location = new System.Drawing.Point(82, 21);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 12);
            this.lblMessage.TabIndex = 10;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btn3
            // 
            this.btn3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn3.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn3.Location = new System.Drawing.Point(315, 72);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(120, 39);
            this.btn3.TabIndex = 11;
            this.btn3.Text = "否(&N)";
            this.btn3.Visible = false;
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            // 
            // frmMessageBox
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 123);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.lblImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMessageBox";
            this.Shown += new System.EventHandler(this.frmMessageBox_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmMessageBox_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMessageBox_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMessageBox_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Forms.CLButton btn1;
        private Forms.CLButton btn2;
        private Forms.CLLabel lblImage;
        private Forms.CLLabel lblMessage;
        private Forms.CLButton btn3;
    }
}
