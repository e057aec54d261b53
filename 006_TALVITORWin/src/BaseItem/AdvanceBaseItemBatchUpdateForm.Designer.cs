namespace TALVITOR.Win.BaseItem
{
    partial class AdvanceBaseItemBatchUpdateForm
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
            this.rgRange = new TALVITOR.Win.Forms.CLRadioGroup();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtReplace1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtReplace0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.rgUpdateType = new TALVITOR.Win.Forms.CLRadioGroup();
            this.chkUpdateSmpCode = new TALVITOR.Win.Forms.CLCheckBox();
            this.txtValue = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbField = new TALVITOR.Win.Forms.CLComboBox();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clButton2 = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.rgRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgUpdateType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateSmpCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rgRange
            // 
            this.rgRange.EditValue = 2;
            this.rgRange.Location = new System.Drawing.Point(19, 26);
            this.rgRange.Name = "rgRange";
            this.rgRange.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgRange.Properties.Appearance.Options.UseBackColor = true;
            this.rgRange.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgRange.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "所有"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "表格中"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "选中的")});
            this.rgRange.Size = new System.Drawing.Size(196, 22);
            this.rgRange.TabIndex = 0;
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtReplace1);
            this.clGroupBox1.Controls.Add(this.txtReplace0);
            this.clGroupBox1.Controls.Add(this.rgUpdateType);
            this.clGroupBox1.Controls.Add(this.chkUpdateSmpCode);
            this.clGroupBox1.Controls.Add(this.txtValue);
            this.clGroupBox1.Controls.Add(this.cmbField);
            this.clGroupBox1.Controls.Add(this.clLabel1);
            this.clGroupBox1.Location = new System.Drawing.Point(10, 10);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(393, 100);
            this.clGroupBox1.TabIndex = 1;
            this.clGroupBox1.Text = "更改目标";
            // 
            // txtReplace1
            // 
            this.txtReplace1.BackColor = System.Drawing.Color.Transparent;
            this.txtReplace1.Caption = "替换后";
            this.txtReplace1.EditValue = "";
            this.txtReplace1.Location = new System.Drawing.Point(266, 65);
            this.txtReplace1.Name = "txtReplace1";
            this.txtReplace1.SelectedItem = null;
            this.txtReplace1.Size = new System.Drawing.Size(120, 20);
            this.txtReplace1.TabIndex = 6;
            // 
            // txtReplace0
            // 
            this.txtReplace0.BackColor = System.Drawing.Color.Transparent;
            this.txtReplace0.Caption = "替换前";
            this.txtReplace0.EditValue = "";
            this.txtReplace0.Location = new System.Drawing.Point(134, 65);
            this.txtReplace0.Name = "txtReplace0";
            this.txtReplace0.SelectedItem = null;
            this.txtReplace0.Size = new System.Drawing.Size(120, 20);
            this.txtReplace0.TabIndex = 5;
            // 
            // rgUpdateType
            // 
            this.rgUpdateType.EditValue = 0;
            this.rgUpdateType.Location = new System.Drawing.Point(11, 61);
            this.rgUpdateType.Name = "rgUpdateType";
            this.rgUpdateType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgUpdateType.Properties.Appearance.Options.UseBackColor = true;
            this.rgUpdateType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "替换"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "赋值")});
            this.rgUpdateType.Size = new System.Drawing.Size(117, 26);
            this.rgUpdateType.TabIndex = 4;
            this.rgUpdateType.SelectedIndexChanged += new System.EventHandler(this.rgUpdateType_SelectedIndexChanged);
            // 
            // chkUpdateSmpCode
            // 
            this.chkUpdateSmpCode.Location = new System.Drawing.Point(184, 31);
            this.chkUpdateSmpCode.Name = "chkUpdateSmpCode";
            this.chkUpdateSmpCode.Properties.Caption = "根据名称拼音字母自动创建简码";
            this.chkUpdateSmpCode.Size = new System.Drawing.Size(202, 19);
            this.chkUpdateSmpCode.TabIndex = 3;
            // 
            // txtValue
            // 
            this.txtValue.BackColor = System.Drawing.Color.Transparent;
            this.txtValue.Caption = "改后内容";
            this.txtValue.EditValue = "";
            this.txtValue.Location = new System.Drawing.Point(134, 65);
            this.txtValue.Name = "txtValue";
            this.txtValue.SelectedItem = null;
            this.txtValue.Size = new System.Drawing.Size(188, 20);
            this.txtValue.TabIndex = 2;
            this.txtValue.Visible = false;
            // 
            // cmbField
            // 
            this.cmbField.Location = new System.Drawing.Point(65, 32);
            this.cmbField.Name = "cmbField";
            this.cmbField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbField.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbField.Size = new System.Drawing.Size(101, 21);
            this.cmbField.TabIndex = 1;
            this.cmbField.SelectedIndexChanged += new System.EventHandler(this.cmbField_SelectedIndexChanged);
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.Location = new System.Drawing.Point(11, 34);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(48, 14);
            this.clLabel1.TabIndex = 0;
            this.clLabel1.Text = "更改项目";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.rgRange);
            this.clGroupBox2.Location = new System.Drawing.Point(10, 116);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(393, 58);
            this.clGroupBox2.TabIndex = 3;
            this.clGroupBox2.Text = "更改范围";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(222, 180);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(79, 25);
            this.btnEnter.TabIndex = 0;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clButton2
            // 
            this.clButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.clButton2.Location = new System.Drawing.Point(318, 180);
            this.clButton2.Name = "clButton2";
            this.clButton2.Size = new System.Drawing.Size(79, 25);
            this.clButton2.TabIndex = 1;
            this.clButton2.Text = "取消(&C)";
            // 
            // AdvanceBaseItemBatchUpdateForm
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 217);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clButton2);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvanceBaseItemBatchUpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量更改";
            ((System.ComponentModel.ISupportInitialize)(this.rgRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgUpdateType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateSmpCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Forms.CLRadioGroup rgRange;
        private Forms.CLGroupBox clGroupBox1;
        private Forms.CLButtonEdit txtValue;
        private Forms.CLComboBox cmbField;
        private Forms.CLLabel clLabel1;
        private Forms.CLGroupBox clGroupBox2;
        private Forms.CLButton btnEnter;
        private Forms.CLButton clButton2;
        private Forms.CLCheckBox chkUpdateSmpCode;
        private Forms.CLRadioGroup rgUpdateType;
        private Forms.CLButtonEdit txtReplace1;
        private Forms.CLButtonEdit txtReplace0;
    }
}
