namespace TALVITOR.Win.FTP
{
    partial class frmFTPImageResource
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnDeleteImage = new TALVITOR.Win.Forms.CLButton();
            this.btnAddImage = new TALVITOR.Win.Forms.CLButton();
            this.lstImage = new TALVITOR.Win.Forms.CLListBox();
            this.cmbClass = new TALVITOR.Win.Forms.CLComboBox();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.chkStretch = new TALVITOR.Win.Forms.CLCheckBox();
            this.picImage = new TALVITOR.Win.Forms.CLPictureBox();
            this.btnSelect = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnModifyImage = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.clGroupBox1.Controls.Add(this.btnModifyImage);
            this.clGroupBox1.Controls.Add(this.btnDeleteImage);
            this.clGroupBox1.Controls.Add(this.btnAddImage);
            this.clGroupBox1.Controls.Add(this.lstImage);
            this.clGroupBox1.Controls.Add(this.cmbClass);
            this.clGroupBox1.Location = new System.Drawing.Point(5, 5);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(167, 297);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "已保存列表";
            // 
            // btnDeleteImage
            // 
            this.btnDeleteImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteImage.Location = new System.Drawing.Point(111, 273);
            this.btnDeleteImage.Name = "btnDeleteImage";
            this.btnDeleteImage.Size = new System.Drawing.Size(50, 19);
            this.btnDeleteImage.TabIndex = 3;
            this.btnDeleteImage.Text = "删除";
            this.btnDeleteImage.Click += new System.EventHandler(this.btnDeleteImage_Click);
            // 
            // btnAddImage
            // 
            this.btnAddImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddImage.Location = new System.Drawing.Point(7, 273);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Size = new System.Drawing.Size(50, 19);
            this.btnAddImage.TabIndex = 2;
            this.btnAddImage.Text = "新增";
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // lstImage
            // 
            this.lstImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstImage.Location = new System.Drawing.Point(7, 52);
            this.lstImage.Name = "lstImage";
            this.lstImage.Size = new System.Drawing.Size(154, 216);
            this.lstImage.TabIndex = 2;
            this.lstImage.DoubleClick += new System.EventHandler(this.lstImage_DoubleClick);
            this.lstImage.SelectedIndexChanged += new System.EventHandler(this.lstImage_SelectedIndexChanged);
            // 
            // cmbClass
            // 
            this.cmbClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClass.Location = new System.Drawing.Point(5, 25);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbClass.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbClass.Size = new System.Drawing.Size(155, 21);
            this.cmbClass.TabIndex = 2;
            this.cmbClass.SelectedIndexChanged += new System.EventHandler(this.cmbClass_SelectedIndexChanged);
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox2.Controls.Add(this.chkStretch);
            this.clGroupBox2.Controls.Add(this.picImage);
            this.clGroupBox2.Location = new System.Drawing.Point(177, 5);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(312, 262);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "图片";
            // 
            // chkStretch
            // 
            this.chkStretch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkStretch.Location = new System.Drawing.Point(5, 243);
            this.chkStretch.Name = "chkStretch";
            this.chkStretch.Properties.Caption = "拉伸显示";
            this.chkStretch.Size = new System.Drawing.Size(83, 19);
            this.chkStretch.TabIndex = 1;
            this.chkStretch.CheckedChanged += new System.EventHandler(this.chkStretch_CheckedChanged);
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.Location = new System.Drawing.Point(5, 26);
            this.picImage.Name = "picImage";
            this.picImage.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.picImage.Properties.Appearance.Options.UseBackColor = true;
            this.picImage.Properties.NullText = "请选择图像";
            this.picImage.Size = new System.Drawing.Size(302, 214);
            this.picImage.TabIndex = 0;
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelect.Location = new System.Drawing.Point(241, 275);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(86, 27);
            this.btnSelect.TabIndex = 3;
            this.btnSelect.Text = "选择(&S)";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "返回(&C)";
            // 
            // btnModifyImage
            // 
            this.btnModifyImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnModifyImage.Location = new System.Drawing.Point(59, 273);
            this.btnModifyImage.Name = "btnModifyImage";
            this.btnModifyImage.Size = new System.Drawing.Size(50, 19);
            this.btnModifyImage.TabIndex = 4;
            this.btnModifyImage.Text = "变更";
            this.btnModifyImage.Click += new System.EventHandler(this.btnModifyImage_Click);
            // 
            // frmFTPImageResource
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 308);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.Name = "frmFTPResource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTP文件服务器的图片资源选择";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLCheckBox chkStretch;
        private TALVITOR.Win.Forms.CLPictureBox picImage;
        private TALVITOR.Win.Forms.CLButton btnDeleteImage;
        private TALVITOR.Win.Forms.CLButton btnAddImage;
        private TALVITOR.Win.Forms.CLListBox lstImage;
        private TALVITOR.Win.Forms.CLComboBox cmbClass;
        private TALVITOR.Win.Forms.CLButton btnSelect;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnModifyImage;
    }
}
