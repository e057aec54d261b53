namespace TALVITOR.Win.DesignerHost
{
    partial class frmDesignerLineProperty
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
            this.txtColor = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel3 = new TALVITOR.Win.Forms.CLLabel();
            this.txtArrowDirect = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtLineWidth = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtHeight = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtWidth = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.txtTop = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtLeft = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtColor);
            this.clGroupBox1.Controls.Add(this.clLabel3);
            this.clGroupBox1.Controls.Add(this.txtArrowDirect);
            this.clGroupBox1.Controls.Add(this.txtLineWidth);
            this.clGroupBox1.Controls.Add(this.txtHeight);
            this.clGroupBox1.Controls.Add(this.txtWidth);
            this.clGroupBox1.Controls.Add(this.clLabel2);
            this.clGroupBox1.Controls.Add(this.clLabel1);
            this.clGroupBox1.Controls.Add(this.txtTop);
            this.clGroupBox1.Controls.Add(this.txtLeft);
            this.clGroupBox1.Location = new System.Drawing.Point(8, 9);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(314, 194);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "布局";
            // 
            // txtColor
            // 
            this.txtColor.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ColorEdit;
            this.txtColor.BackColor = System.Drawing.Color.Transparent;
            this.txtColor.Caption = "直线颜色";
            this.txtColor.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtColor.EditValue = System.Drawing.Color.Empty;
            this.txtColor.Location = new System.Drawing.Point(15, 139);
            this.txtColor.Name = "txtColor";
            this.txtColor.SelectedItem = null;
            this.txtColor.Size = new System.Drawing.Size(267, 20);
            this.txtColor.TabIndex = 4;
            this.txtColor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtColor.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // clLabel3
            // 
            this.clLabel3.Appearance.Options.UseTextOptions = true;
            this.clLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel3.LineVisible = true;
            this.clLabel3.Location = new System.Drawing.Point(11, 119);
            this.clLabel3.Name = "clLabel3";
            this.clLabel3.Size = new System.Drawing.Size(271, 14);
            this.clLabel3.TabIndex = 10;
            this.clLabel3.Text = "直线";
            this.clLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtArrowDirect
            // 
            this.txtArrowDirect.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtArrowDirect.BackColor = System.Drawing.Color.Transparent;
            this.txtArrowDirect.Caption = "箭头";
            this.txtArrowDirect.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtArrowDirect.Location = new System.Drawing.Point(165, 165);
            this.txtArrowDirect.Name = "txtArrowDirect";
            this.txtArrowDirect.SelectedItem = null;
            this.txtArrowDirect.Size = new System.Drawing.Size(117, 20);
            this.txtArrowDirect.TabIndex = 6;
            this.txtArrowDirect.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtArrowDirect.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // txtLineWidth
            // 
            this.txtLineWidth.BackColor = System.Drawing.Color.Transparent;
            this.txtLineWidth.Caption = "直线宽度";
            this.txtLineWidth.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtLineWidth.Location = new System.Drawing.Point(15, 165);
            this.txtLineWidth.Name = "txtLineWidth";
            this.txtLineWidth.SelectedItem = null;
            this.txtLineWidth.Size = new System.Drawing.Size(141, 20);
            this.txtLineWidth.TabIndex = 5;
            // 
            // txtHeight
            // 
            this.txtHeight.BackColor = System.Drawing.Color.Transparent;
            this.txtHeight.Caption = "高度";
            this.txtHeight.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtHeight.Location = new System.Drawing.Point(166, 93);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.SelectedItem = null;
            this.txtHeight.Size = new System.Drawing.Size(117, 20);
            this.txtHeight.TabIndex = 3;
            // 
            // txtWidth
            // 
            this.txtWidth.BackColor = System.Drawing.Color.Transparent;
            this.txtWidth.Caption = "宽度";
            this.txtWidth.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtWidth.Location = new System.Drawing.Point(39, 93);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.SelectedItem = null;
            this.txtWidth.Size = new System.Drawing.Size(117, 20);
            this.txtWidth.TabIndex = 2;
            // 
            // clLabel2
            // 
            this.clLabel2.Appearance.Options.UseTextOptions = true;
            this.clLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel2.LineVisible = true;
            this.clLabel2.Location = new System.Drawing.Point(12, 76);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(271, 14);
            this.clLabel2.TabIndex = 4;
            this.clLabel2.Text = "大小    ";
            this.clLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel1.LineVisible = true;
            this.clLabel1.Location = new System.Drawing.Point(13, 27);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(271, 14);
            this.clLabel1.TabIndex = 3;
            this.clLabel1.Text = "位置     ";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtTop
            // 
            this.txtTop.BackColor = System.Drawing.Color.Transparent;
            this.txtTop.Caption = "顶部";
            this.txtTop.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtTop.Location = new System.Drawing.Point(165, 49);
            this.txtTop.Name = "txtTop";
            this.txtTop.SelectedItem = null;
            this.txtTop.Size = new System.Drawing.Size(117, 20);
            this.txtTop.TabIndex = 1;
            // 
            // txtLeft
            // 
            this.txtLeft.BackColor = System.Drawing.Color.Transparent;
            this.txtLeft.Caption = "左边";
            this.txtLeft.DataType = TALVITOR.Entity.DataTypeEnum.String;
            this.txtLeft.Location = new System.Drawing.Point(39, 49);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.SelectedItem = null;
            this.txtLeft.Size = new System.Drawing.Size(117, 20);
            this.txtLeft.TabIndex = 0;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(81, 209);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(83, 23);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(188, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmDesignerLineProperty
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 241);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerLineProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "直线对象属性";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtLeft;
        private TALVITOR.Win.Forms.CLButtonEdit txtTop;
        private TALVITOR.Win.Forms.CLButtonEdit txtLineWidth;
        private TALVITOR.Win.Forms.CLButtonEdit txtHeight;
        private TALVITOR.Win.Forms.CLButtonEdit txtWidth;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButtonEdit txtArrowDirect;
        private TALVITOR.Win.Forms.CLButtonEdit txtColor;
        private TALVITOR.Win.Forms.CLLabel clLabel3;
    }
}
