namespace TALVITOR.Win.FTP
{
    partial class frmFTPResourceProperty
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.cmbClass = new TALVITOR.Win.Forms.CLComboBox();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.txtImageName = new TALVITOR.Win.Forms.CLTextBox();
            this.txtFileName = new TALVITOR.Win.Forms.CLTextBox();
            this.clLabel3 = new TALVITOR.Win.Forms.CLLabel();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImageName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.clGroupBox1.Controls.Add(this.txtFileName);
            this.clGroupBox1.Controls.Add(this.clLabel3);
            this.clGroupBox1.Controls.Add(this.txtImageName);
            this.clGroupBox1.Controls.Add(this.clLabel2);
            this.clGroupBox1.Controls.Add(this.cmbClass);
            this.clGroupBox1.Controls.Add(this.clLabel1);
            this.clGroupBox1.Location = new System.Drawing.Point(10, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(405, 126);
            this.clGroupBox1.TabIndex = 1;
            this.clGroupBox1.Text = "属性";
            // 
            // cmbClass
            // 
            this.cmbClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClass.Location = new System.Drawing.Point(70, 32);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbClass.Size = new System.Drawing.Size(157, 21);
            this.cmbClass.TabIndex = 2;
            // 
            // clLabel1
            // 
            this.clLabel1.Location = new System.Drawing.Point(9, 35);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(48, 14);
            this.clLabel1.TabIndex = 2;
            this.clLabel1.Text = "资源分类";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(221, 142);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEnter.Location = new System.Drawing.Point(119, 142);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 30);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clLabel2
            // 
            this.clLabel2.Location = new System.Drawing.Point(9, 66);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(48, 14);
            this.clLabel2.TabIndex = 3;
            this.clLabel2.Text = "图片名称";
            // 
            // txtImageName
            // 
            this.txtImageName.Location = new System.Drawing.Point(70, 63);
            this.txtImageName.Name = "txtImageName";
            this.txtImageName.Size = new System.Drawing.Size(157, 21);
            this.txtImageName.TabIndex = 4;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(70, 93);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(304, 21);
            this.txtFileName.TabIndex = 6;
            // 
            // clLabel3
            // 
            this.clLabel3.Location = new System.Drawing.Point(9, 96);
            this.clLabel3.Name = "clLabel3";
            this.clLabel3.Size = new System.Drawing.Size(48, 14);
            this.clLabel3.TabIndex = 5;
            this.clLabel3.Text = "图片路径";
            // 
            // frmFTPResourceProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 180);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.clGroupBox1);
            this.Controls.Add(this.btnEnter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImageSourceProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图片属性";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImageName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLComboBox cmbClass;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLTextBox txtImageName;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLTextBox txtFileName;
        private TALVITOR.Win.Forms.CLLabel clLabel3;
    }
}
