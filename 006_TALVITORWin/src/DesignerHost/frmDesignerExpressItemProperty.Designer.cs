namespace TALVITOR.Win.DesignerHost
{
    partial class frmDesignerExpressItemProperty
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.pagLabel = new DevExpress.XtraTab.XtraTabPage();
            this.clLabelSimple3 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.clLabelSimple2 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.clLabelSimple1 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.lvSource = new TALVITOR.Win.Forms.CLListBox();
            this.txtContent = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtAlignment = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtFont = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtHeight = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtWidth = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtTop = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtLeft = new TALVITOR.Win.Forms.CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.pagLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clTabControl1
            // 
            this.clTabControl1.Location = new System.Drawing.Point(126, 4);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.pagLabel;
            this.clTabControl1.Size = new System.Drawing.Size(338, 282);
            this.clTabControl1.TabIndex = 11;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pagLabel});
            // 
            // pagLabel
            // 
            this.pagLabel.Controls.Add(this.clLabelSimple3);
            this.pagLabel.Controls.Add(this.clLabelSimple2);
            this.pagLabel.Controls.Add(this.clLabelSimple1);
            this.pagLabel.Controls.Add(this.lvSource);
            this.pagLabel.Controls.Add(this.txtContent);
            this.pagLabel.Controls.Add(this.txtAlignment);
            this.pagLabel.Controls.Add(this.txtFont);
            this.pagLabel.Name = "pagLabel";
            this.pagLabel.Size = new System.Drawing.Size(331, 252);
            this.pagLabel.Text = "文字";
            // 
            // clLabelSimple3
            // 
            this.clLabelSimple3.AutoSize = true;
            this.clLabelSimple3.ForeColor = System.Drawing.Color.Blue;
            this.clLabelSimple3.Location = new System.Drawing.Point(7, 233);
            this.clLabelSimple3.Name = "clLabelSimple3";
            this.clLabelSimple3.Size = new System.Drawing.Size(185, 12);
            this.clLabelSimple3.TabIndex = 36;
            this.clLabelSimple3.Text = "双击可选择项目添加到打印内容中";
            // 
            // clLabelSimple2
            // 
            this.clLabelSimple2.AutoSize = true;
            this.clLabelSimple2.Location = new System.Drawing.Point(199, 58);
            this.clLabelSimple2.Name = "clLabelSimple2";
            this.clLabelSimple2.Size = new System.Drawing.Size(53, 12);
            this.clLabelSimple2.TabIndex = 35;
            this.clLabelSimple2.Text = "打印内容";
            // 
            // clLabelSimple1
            // 
            this.clLabelSimple1.AutoSize = true;
            this.clLabelSimple1.Location = new System.Drawing.Point(26, 58);
            this.clLabelSimple1.Name = "clLabelSimple1";
            this.clLabelSimple1.Size = new System.Drawing.Size(65, 12);
            this.clLabelSimple1.TabIndex = 34;
            this.clLabelSimple1.Text = "可选择项目";
            // 
            // lvSource
            // 
            this.lvSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvSource.Location = new System.Drawing.Point(8, 73);
            this.lvSource.Name = "lvSource";
            this.lvSource.Size = new System.Drawing.Size(143, 155);
            this.lvSource.TabIndex = 33;
            this.lvSource.DoubleClick += new System.EventHandler(this.lvSource_DoubleClick);
            // 
            // txtContent
            // 
            this.txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContent.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.txtContent.BackColor = System.Drawing.Color.Transparent;
            this.txtContent.Caption = "";
            this.txtContent.Location = new System.Drawing.Point(153, 73);
            this.txtContent.Name = "txtContent";
            this.txtContent.SelectedItem = null;
            this.txtContent.Size = new System.Drawing.Size(169, 155);
            this.txtContent.StartEditByChinese = false;
            this.txtContent.TabIndex = 32;
            // 
            // txtAlignment
            // 
            this.txtAlignment.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtAlignment.BackColor = System.Drawing.Color.Transparent;
            this.txtAlignment.Caption = "对齐方式";
            this.txtAlignment.Location = new System.Drawing.Point(177, 22);
            this.txtAlignment.Name = "txtAlignment";
            this.txtAlignment.SelectedItem = null;
            this.txtAlignment.Size = new System.Drawing.Size(145, 20);
            this.txtAlignment.StartEditByChinese = false;
            this.txtAlignment.TabIndex = 2;
            this.txtAlignment.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // txtFont
            // 
            this.txtFont.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.txtFont.BackColor = System.Drawing.Color.Transparent;
            this.txtFont.Caption = "字体";
            this.txtFont.EditValue = "";
            this.txtFont.Location = new System.Drawing.Point(9, 22);
            this.txtFont.Name = "txtFont";
            this.txtFont.SelectedItem = null;
            this.txtFont.Size = new System.Drawing.Size(162, 20);
            this.txtFont.StartEditByChinese = false;
            this.txtFont.TabIndex = 0;
            this.txtFont.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtFont.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFont_ButtonClicked);
            this.txtFont.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFont_KeyUp);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(317, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 27);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(203, 292);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(97, 27);
            this.btnEnter.TabIndex = 9;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtHeight);
            this.clGroupBox1.Controls.Add(this.txtWidth);
            this.clGroupBox1.Controls.Add(this.txtTop);
            this.clGroupBox1.Controls.Add(this.txtLeft);
            this.clGroupBox1.Location = new System.Drawing.Point(3, 4);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(117, 282);
            this.clGroupBox1.TabIndex = 8;
            this.clGroupBox1.Text = "布局";
            // 
            // txtHeight
            // 
            this.txtHeight.BackColor = System.Drawing.Color.Transparent;
            this.txtHeight.Caption = "高度";
            this.txtHeight.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtHeight.EditValue = "";
            this.txtHeight.Location = new System.Drawing.Point(8, 118);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.SelectedItem = null;
            this.txtHeight.Size = new System.Drawing.Size(97, 20);
            this.txtHeight.StartEditByChinese = false;
            this.txtHeight.TabIndex = 6;
            // 
            // txtWidth
            // 
            this.txtWidth.BackColor = System.Drawing.Color.Transparent;
            this.txtWidth.Caption = "宽度";
            this.txtWidth.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtWidth.EditValue = "";
            this.txtWidth.Location = new System.Drawing.Point(8, 91);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.SelectedItem = null;
            this.txtWidth.Size = new System.Drawing.Size(97, 20);
            this.txtWidth.StartEditByChinese = false;
            this.txtWidth.TabIndex = 5;
            // 
            // txtTop
            // 
            this.txtTop.BackColor = System.Drawing.Color.Transparent;
            this.txtTop.Caption = "顶部";
            this.txtTop.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtTop.EditValue = "";
            this.txtTop.Location = new System.Drawing.Point(8, 64);
            this.txtTop.Name = "txtTop";
            this.txtTop.SelectedItem = null;
            this.txtTop.Size = new System.Drawing.Size(97, 20);
            this.txtTop.StartEditByChinese = false;
            this.txtTop.TabIndex = 2;
            // 
            // txtLeft
            // 
            this.txtLeft.BackColor = System.Drawing.Color.Transparent;
            this.txtLeft.Caption = "左边";
            this.txtLeft.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.txtLeft.EditValue = "";
            this.txtLeft.Location = new System.Drawing.Point(8, 37);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.SelectedItem = null;
            this.txtLeft.Size = new System.Drawing.Size(97, 20);
            this.txtLeft.StartEditByChinese = false;
            this.txtLeft.TabIndex = 1;
            // 
            // frmDesignerExpressItemProperty
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 331);
            this.Controls.Add(this.clTabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerExpressItemProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打印项目设置";
            this.Shown += new System.EventHandler(this.frmDesignerExpressItemProperty_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.pagLabel.ResumeLayout(false);
            this.pagLabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage pagLabel;
        private TALVITOR.Win.Forms.CLButtonEdit txtAlignment;
        private TALVITOR.Win.Forms.CLButtonEdit txtFont;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtHeight;
        private TALVITOR.Win.Forms.CLButtonEdit txtWidth;
        private TALVITOR.Win.Forms.CLButtonEdit txtTop;
        private TALVITOR.Win.Forms.CLButtonEdit txtLeft;
        private TALVITOR.Win.Forms.CLListBox lvSource;
        private TALVITOR.Win.Forms.CLButtonEdit txtContent;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple3;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple2;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple1;
    }
}
