namespace TALVITOR.Win.SysMessage 
{
    partial class frmCreatePhoneMessageByUser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCreatePhoneMessageByUser));
            this.label1 = new System.Windows.Forms.Label();
            this.rbObject1 = new System.Windows.Forms.RadioButton();
            this.rbObject0 = new System.Windows.Forms.RadioButton();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dSendDate = new System.Windows.Forms.DateTimePicker();
            this.rbDate1 = new System.Windows.Forms.RadioButton();
            this.rbDate0 = new System.Windows.Forms.RadioButton();
            this.cmbPersonGroup = new System.Windows.Forms.ComboBox();
            this.rbObject2 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.btnEnter = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(217, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "手机号码(支持多个手机号码，用\',\'号隔开）";
            // 
            // rbObject1
            // 
            this.rbObject1.AutoSize = true;
            this.rbObject1.Location = new System.Drawing.Point(21, 56);
            this.rbObject1.Name = "rbObject1";
            this.rbObject1.Size = new System.Drawing.Size(107, 16);
            this.rbObject1.TabIndex = 1;
            this.rbObject1.Text = "发送到指定手机";
            this.rbObject1.UseVisualStyleBackColor = true;
            this.rbObject1.CheckedChanged += new System.EventHandler(this.rbObject1_CheckedChanged);
            // 
            // rbObject0
            // 
            this.rbObject0.AutoSize = true;
            this.rbObject0.Checked = true;
            this.rbObject0.Location = new System.Drawing.Point(21, 25);
            this.rbObject0.Name = "rbObject0";
            this.rbObject0.Size = new System.Drawing.Size(107, 16);
            this.rbObject0.TabIndex = 2;
            this.rbObject0.TabStop = true;
            this.rbObject0.Text = "发送给所有会员";
            this.rbObject0.UseVisualStyleBackColor = true;
            // 
            // txtPhone
            // 
            this.txtPhone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtPhone.Enabled = false;
            this.txtPhone.Location = new System.Drawing.Point(219, 32);
            this.txtPhone.Multiline = true;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(344, 201);
            this.txtPhone.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.cmbPersonGroup);
            this.groupBox1.Controls.Add(this.rbObject2);
            this.groupBox1.Controls.Add(this.txtPhone);
            this.groupBox1.Controls.Add(this.rbObject0);
            this.groupBox1.Controls.Add(this.rbObject1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(569, 239);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "发送对象";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dSendDate);
            this.groupBox3.Controls.Add(this.rbDate1);
            this.groupBox3.Controls.Add(this.rbDate0);
            this.groupBox3.Location = new System.Drawing.Point(6, 141);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(207, 92);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "发送时间";
            // 
            // dSendDate
            // 
            this.dSendDate.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dSendDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dSendDate.Location = new System.Drawing.Point(31, 64);
            this.dSendDate.Name = "dSendDate";
            this.dSendDate.Size = new System.Drawing.Size(145, 21);
            this.dSendDate.TabIndex = 8;
            // 
            // rbDate1
            // 
            this.rbDate1.AutoSize = true;
            this.rbDate1.Location = new System.Drawing.Point(15, 42);
            this.rbDate1.Name = "rbDate1";
            this.rbDate1.Size = new System.Drawing.Size(71, 16);
            this.rbDate1.TabIndex = 9;
            this.rbDate1.Text = "指定时间";
            this.rbDate1.UseVisualStyleBackColor = true;
            // 
            // rbDate0
            // 
            this.rbDate0.AutoSize = true;
            this.rbDate0.Checked = true;
            this.rbDate0.Location = new System.Drawing.Point(15, 20);
            this.rbDate0.Name = "rbDate0";
            this.rbDate0.Size = new System.Drawing.Size(71, 16);
            this.rbDate0.TabIndex = 8;
            this.rbDate0.TabStop = true;
            this.rbDate0.Text = "立刻发送";
            this.rbDate0.UseVisualStyleBackColor = true;
            // 
            // cmbPersonGroup
            // 
            this.cmbPersonGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPersonGroup.FormattingEnabled = true;
            this.cmbPersonGroup.Location = new System.Drawing.Point(21, 111);
            this.cmbPersonGroup.Name = "cmbPersonGroup";
            this.cmbPersonGroup.Size = new System.Drawing.Size(161, 20);
            this.cmbPersonGroup.TabIndex = 8;
            this.cmbPersonGroup.Visible = false;
            // 
            // rbObject2
            // 
            this.rbObject2.AutoSize = true;
            this.rbObject2.Location = new System.Drawing.Point(21, 89);
            this.rbObject2.Name = "rbObject2";
            this.rbObject2.Size = new System.Drawing.Size(107, 16);
            this.rbObject2.TabIndex = 4;
            this.rbObject2.Text = "选择通讯录发送";
            this.rbObject2.UseVisualStyleBackColor = true;
            this.rbObject2.CheckedChanged += new System.EventHandler(this.rbObject2_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.txtMessage);
            this.groupBox2.Location = new System.Drawing.Point(12, 249);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(569, 164);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "短信内容";
            // 
            // txtMessage
            // 
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(3, 17);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(563, 144);
            this.txtMessage.TabIndex = 4;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(354, 419);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(100, 27);
            this.btnEnter.TabIndex = 6;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 419);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "返回(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmCreatePhoneMessageByUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 454);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCreatePhoneMessageByUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建短消息";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCreatePhoneMessageByUser_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbObject1;
        private System.Windows.Forms.RadioButton rbObject0;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Button btnEnter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbPersonGroup;
        private System.Windows.Forms.RadioButton rbObject2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker dSendDate;
        private System.Windows.Forms.RadioButton rbDate1;
        private System.Windows.Forms.RadioButton rbDate0;
    }
}
