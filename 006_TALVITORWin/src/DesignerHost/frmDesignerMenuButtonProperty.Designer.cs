namespace TALVITOR.Win.DesignerHost
{
    partial class frmDesignerMenuButtonProperty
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtLeft = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtTop = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtWidth = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtHeight = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtCaption = new TALVITOR.Win.Forms.CLButtonEdit();
            this.picImage = new TALVITOR.Win.Forms.CLPictureBox();
            this.btnSelectImage = new TALVITOR.Win.Forms.CLButton();
            this.btnClearImage = new TALVITOR.Win.Forms.CLButton();
            this.lblMenu = new TALVITOR.Win.Forms.CLLabel();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.clGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtHeight);
            this.clGroupBox1.Controls.Add(this.txtWidth);
            this.clGroupBox1.Controls.Add(this.txtTop);
            this.clGroupBox1.Controls.Add(this.txtLeft);
            this.clGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(117, 150);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "布局";
            // 
            // txtLeft
            // 
            this.txtLeft.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtLeft.BackColor = System.Drawing.Color.Transparent;
            this.txtLeft.Caption = "左边";
            this.txtLeft.Location = new System.Drawing.Point(8, 30);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(97, 20);
            this.txtLeft.TabIndex = 0;
            // 
            // txtTop
            // 
            this.txtTop.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtTop.BackColor = System.Drawing.Color.Transparent;
            this.txtTop.Caption = "顶部";
            this.txtTop.Location = new System.Drawing.Point(8, 57);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(97, 20);
            this.txtTop.TabIndex = 1;
            // 
            // txtWidth
            // 
            this.txtWidth.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtWidth.BackColor = System.Drawing.Color.Transparent;
            this.txtWidth.Caption = "宽度";
            this.txtWidth.Location = new System.Drawing.Point(8, 84);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(97, 20);
            this.txtWidth.TabIndex = 2;
            // 
            // txtHeight
            // 
            this.txtHeight.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtHeight.BackColor = System.Drawing.Color.Transparent;
            this.txtHeight.Caption = "高度";
            this.txtHeight.Location = new System.Drawing.Point(8, 111);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(97, 20);
            this.txtHeight.TabIndex = 3;
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.btnClearImage);
            this.clGroupBox2.Controls.Add(this.btnSelectImage);
            this.clGroupBox2.Controls.Add(this.picImage);
            this.clGroupBox2.Controls.Add(this.txtCaption);
            this.clGroupBox2.Location = new System.Drawing.Point(131, 8);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(300, 212);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "按钮";
            // 
            // txtCaption
            // 
            this.txtCaption.BackColor = System.Drawing.Color.Transparent;
            this.txtCaption.Caption = "标题";
            this.txtCaption.Location = new System.Drawing.Point(10, 30);
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(280, 20);
            this.txtCaption.TabIndex = 0;
            // 
            // picImage
            // 
            this.picImage.ImageIndex = 0;
            this.picImage.Location = new System.Drawing.Point(10, 58);
            this.picImage.Name = "picImage";
            this.picImage.Properties.NullText = "菜单默认图标";
            this.picImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picImage.Size = new System.Drawing.Size(200, 144);
            this.picImage.TabIndex = 1;
            // 
            // btnSelectImage
            // 
            this.btnSelectImage.Location = new System.Drawing.Point(216, 58);
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new System.Drawing.Size(74, 23);
            this.btnSelectImage.TabIndex = 2;
            this.btnSelectImage.Text = "选择图片";
            this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
            // 
            // btnClearImage
            // 
            this.btnClearImage.Location = new System.Drawing.Point(216, 87);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new System.Drawing.Size(74, 23);
            this.btnClearImage.TabIndex = 3;
            this.btnClearImage.Text = "清除图片";
            this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
            // 
            // lblMenu
            // 
            this.lblMenu.Location = new System.Drawing.Point(10, 170);
            this.lblMenu.Name = "lblMenu";
            this.lblMenu.Size = new System.Drawing.Size(115, 40);
            this.lblMenu.TabIndex = 4;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(256, 228);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(85, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(346, 228);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmDesignerMenuButtonProperty
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 262);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.lblMenu);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerMenuButtonProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "菜单按钮属性";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtLeft;
        private TALVITOR.Win.Forms.CLButtonEdit txtTop;
        private TALVITOR.Win.Forms.CLButtonEdit txtWidth;
        private TALVITOR.Win.Forms.CLButtonEdit txtHeight;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLButtonEdit txtCaption;
        private TALVITOR.Win.Forms.CLPictureBox picImage;
        private TALVITOR.Win.Forms.CLButton btnSelectImage;
        private TALVITOR.Win.Forms.CLButton btnClearImage;
        private TALVITOR.Win.Forms.CLLabel lblMenu;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
