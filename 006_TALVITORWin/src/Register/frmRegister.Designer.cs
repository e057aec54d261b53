namespace TALVITOR.Win.Register
{
    partial class frmRegister
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TALVITOR.Win.Forms.CLButton btnExit;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtKey;
        private TALVITOR.Win.Forms.CLButtonEdit txtMacAddress;
        private TALVITOR.Win.Forms.CLLabelSimple lblText;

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
            this.btnExit = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.lblText = new TALVITOR.Win.Forms.CLLabelSimple();
            this.txtKey = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtMacAddress = new TALVITOR.Win.Forms.CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(201, 165);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(99, 24);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "退出(&X)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(82, 165);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(91, 24);
            this.btnEnter.TabIndex = 5;
            this.btnEnter.Text = "确认注册(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.lblText);
            this.clGroupBox1.Controls.Add(this.txtKey);
            this.clGroupBox1.Controls.Add(this.txtMacAddress);
            this.clGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(375, 147);
            this.clGroupBox1.TabIndex = 4;
            this.clGroupBox1.Text = "注册信息";
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(5, 119);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(365, 12);
            this.lblText.TabIndex = 4;
            this.lblText.Text = "请把机器码提供给我们，我们会根据你的购买站点，给你一个注册码";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtKey
            // 
            this.txtKey.AllowEmpty = false;
            this.txtKey.BackColor = System.Drawing.Color.Transparent;
            this.txtKey.Caption = "注册码:";
            this.txtKey.EditValue = "";
            this.txtKey.Location = new System.Drawing.Point(39, 83);
            this.txtKey.Name = "txtKey";
            this.txtKey.SelectedItem = null;
            this.txtKey.Size = new System.Drawing.Size(276, 20);
            this.txtKey.TabIndex = 1;
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.BackColor = System.Drawing.Color.Transparent;
            this.txtMacAddress.Caption = "机器码:";
            this.txtMacAddress.EditValue = "";
            this.txtMacAddress.Location = new System.Drawing.Point(39, 45);
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.ReadOnly = true;
            this.txtMacAddress.SelectedItem = null;
            this.txtMacAddress.Size = new System.Drawing.Size(276, 20);
            this.txtMacAddress.TabIndex = 0;
            // 
            // frmRegister
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 199);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegister";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "软件注册";
            this.Shown += new System.EventHandler(this.frmRegister_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
