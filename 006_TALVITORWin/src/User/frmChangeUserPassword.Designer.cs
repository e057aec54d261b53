namespace TALVITOR.Win.User
{
    partial class frmChangeUserPassword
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

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtNewPassword1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtNewPassword0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtOldPassword = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clButton1 = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtNewPassword1);
            this.clGroupBox1.Controls.Add(this.txtNewPassword0);
            this.clGroupBox1.Controls.Add(this.txtOldPassword);
            this.clGroupBox1.Location = new System.Drawing.Point(11, 7);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(294, 125);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "口令录入";
            // 
            // txtNewPassword1
            // 
            this.txtNewPassword1.BackColor = System.Drawing.Color.Transparent;
            this.txtNewPassword1.Caption = "新口令确认";
            this.txtNewPassword1.Location = new System.Drawing.Point(21, 88);
            this.txtNewPassword1.Name = "txtNewPassword1";
            this.txtNewPassword1.PasswordChar = '*';
            this.txtNewPassword1.SelectedItem = null;
            this.txtNewPassword1.Size = new System.Drawing.Size(210, 20);
            this.txtNewPassword1.TabIndex = 2;
            this.txtNewPassword1.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // txtNewPassword0
            // 
            this.txtNewPassword0.BackColor = System.Drawing.Color.Transparent;
            this.txtNewPassword0.Caption = "新口令";
            this.txtNewPassword0.Location = new System.Drawing.Point(44, 65);
            this.txtNewPassword0.Name = "txtNewPassword0";
            this.txtNewPassword0.PasswordChar = '*';
            this.txtNewPassword0.SelectedItem = null;
            this.txtNewPassword0.Size = new System.Drawing.Size(187, 20);
            this.txtNewPassword0.TabIndex = 1;
            this.txtNewPassword0.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.BackColor = System.Drawing.Color.Transparent;
            this.txtOldPassword.Caption = "原口令";
            this.txtOldPassword.Location = new System.Drawing.Point(44, 36);
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.SelectedItem = null;
            this.txtOldPassword.Size = new System.Drawing.Size(187, 20);
            this.txtOldPassword.TabIndex = 0;
            this.txtOldPassword.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(55, 146);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(99, 27);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clButton1
            // 
            this.clButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.clButton1.Location = new System.Drawing.Point(167, 146);
            this.clButton1.Name = "clButton1";
            this.clButton1.Size = new System.Drawing.Size(99, 27);
            this.clButton1.TabIndex = 2;
            this.clButton1.Text = "取消(&C)";
            // 
            // frmChangeUserPassword
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 186);
            this.Controls.Add(this.clButton1);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeUserPassword";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户口令变更";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtNewPassword1;
        private TALVITOR.Win.Forms.CLButtonEdit txtNewPassword0;
        private TALVITOR.Win.Forms.CLButtonEdit txtOldPassword;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton clButton1;
    }
}
