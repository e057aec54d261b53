namespace TALVITOR.Win.DesignerHost
{
    partial class frmDesignerItemProperty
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
            this.txtContent = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtFont = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtColor = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtBackColor = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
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
            this.clGroupBox2.Controls.Add(this.txtBackColor);
            this.clGroupBox2.Controls.Add(this.txtColor);
            this.clGroupBox2.Controls.Add(this.txtFont);
            this.clGroupBox2.Controls.Add(this.txtContent);
            this.clGroupBox2.Location = new System.Drawing.Point(131, 8);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(300, 150);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "显示";
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.Transparent;
            this.txtContent.Caption = "文本";
            this.txtContent.Location = new System.Drawing.Point(10, 30);
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(280, 20);
            this.txtContent.TabIndex = 0;
            // 
            // txtFont
            // 
            this.txtFont.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.txtFont.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtFont.BackColor = System.Drawing.Color.Transparent;
            this.txtFont.Caption = "字体";
            this.txtFont.Location = new System.Drawing.Point(10, 57);
            this.txtFont.Name = "txtFont";
            this.txtFont.Size = new System.Drawing.Size(280, 20);
            this.txtFont.TabIndex = 1;
            this.txtFont.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFont_ButtonClicked);
            // 
            // txtColor
            // 
            this.txtColor.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ColorEdit;
            this.txtColor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtColor.BackColor = System.Drawing.Color.Transparent;
            this.txtColor.Caption = "前景色";
            this.txtColor.Location = new System.Drawing.Point(10, 84);
            this.txtColor.Name = "txtColor";
            this.txtColor.Size = new System.Drawing.Size(280, 20);
            this.txtColor.TabIndex = 2;
            // 
            // txtBackColor
            // 
            this.txtBackColor.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ColorEdit;
            this.txtBackColor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtBackColor.BackColor = System.Drawing.Color.Transparent;
            this.txtBackColor.Caption = "背景色";
            this.txtBackColor.Location = new System.Drawing.Point(10, 111);
            this.txtBackColor.Name = "txtBackColor";
            this.txtBackColor.Size = new System.Drawing.Size(280, 20);
            this.txtBackColor.TabIndex = 3;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(256, 166);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(85, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(346, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmDesignerItemProperty
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerItemProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "对象属性";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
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
        private TALVITOR.Win.Forms.CLButtonEdit txtContent;
        private TALVITOR.Win.Forms.CLButtonEdit txtFont;
        private TALVITOR.Win.Forms.CLButtonEdit txtColor;
        private TALVITOR.Win.Forms.CLButtonEdit txtBackColor;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
