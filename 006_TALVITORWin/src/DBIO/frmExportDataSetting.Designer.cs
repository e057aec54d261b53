namespace TALVITOR.Win.DBIO
{
    partial class frmExportDataSetting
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
            this.tab = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.txtExpChangePriceType = new TALVITOR.Win.Forms.CLButtonEdit();
            this.chkExpChangePrice = new TALVITOR.Win.Forms.CLCheckBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.tlInv = new TALVITOR.Win.Forms.CLTreeList();
            this.rgInv = new TALVITOR.Win.Forms.CLRadioGroup();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.tlWh = new TALVITOR.Win.Forms.CLTreeList();
            this.rgWh = new TALVITOR.Win.Forms.CLRadioGroup();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.tlCus = new TALVITOR.Win.Forms.CLTreeList();
            this.rgCus = new TALVITOR.Win.Forms.CLRadioGroup();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.tlSTS = new TALVITOR.Win.Forms.CLTreeList();
            this.rgSTS = new TALVITOR.Win.Forms.CLRadioGroup();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.tlOP = new TALVITOR.Win.Forms.CLTreeList();
            this.rgOP = new TALVITOR.Win.Forms.CLRadioGroup();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            this.tab.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExpChangePrice.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlInv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgInv.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlWh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgWh.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlCus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCus.Properties)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlSTS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSTS.Properties)).BeginInit();
            this.xtraTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlOP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgOP.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tab
            // 
            this.tab.Location = new System.Drawing.Point(3, 4);
            this.tab.Name = "tab";
            this.tab.SelectedTabPage = this.xtraTabPage1;
            this.tab.Size = new System.Drawing.Size(462, 301);
            this.tab.TabIndex = 0;
            this.tab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.txtExpChangePriceType);
            this.xtraTabPage1.Controls.Add(this.chkExpChangePrice);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage1.Text = "基本设置";
            // 
            // txtExpChangePriceType
            // 
            this.txtExpChangePriceType.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtExpChangePriceType.BackColor = System.Drawing.Color.Transparent;
            this.txtExpChangePriceType.Caption = "销售价格 = ";
            this.txtExpChangePriceType.Enabled = false;
            this.txtExpChangePriceType.Location = new System.Drawing.Point(48, 72);
            this.txtExpChangePriceType.Name = "txtExpChangePriceType";
            this.txtExpChangePriceType.SelectedItem = null;
            this.txtExpChangePriceType.Size = new System.Drawing.Size(337, 20);
            this.txtExpChangePriceType.TabIndex = 1;
            this.txtExpChangePriceType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtExpChangePriceType.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // chkExpChangePrice
            // 
            this.chkExpChangePrice.Location = new System.Drawing.Point(46, 37);
            this.chkExpChangePrice.Name = "chkExpChangePrice";
            this.chkExpChangePrice.Properties.Caption = "变更销售价格";
            this.chkExpChangePrice.Size = new System.Drawing.Size(101, 19);
            this.chkExpChangePrice.TabIndex = 0;
            this.chkExpChangePrice.CheckedChanged += new System.EventHandler(this.chkExpChangePrice_CheckedChanged);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.tlInv);
            this.xtraTabPage2.Controls.Add(this.rgInv);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage2.Text = "存货选择";
            // 
            // tlInv
            // 
            this.tlInv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlInv.Enabled = false;
            this.tlInv.Location = new System.Drawing.Point(5, 41);
            this.tlInv.Name = "tlInv";
            this.tlInv.OptionsBehavior.Editable = false;
            this.tlInv.OptionsView.ShowCheckBoxes = true;
            this.tlInv.Size = new System.Drawing.Size(445, 225);
            this.tlInv.TabIndex = 1;
            this.tlInv.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tl_AfterCheckNode);
            // 
            // rgInv
            // 
            this.rgInv.Location = new System.Drawing.Point(5, 6);
            this.rgInv.Name = "rgInv";
            this.rgInv.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "所有存货"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "部分存货")});
            this.rgInv.Size = new System.Drawing.Size(179, 27);
            this.rgInv.TabIndex = 0;
            this.rgInv.SelectedIndexChanged += new System.EventHandler(this.rgInv_SelectedIndexChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.tlWh);
            this.xtraTabPage3.Controls.Add(this.rgWh);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage3.Text = "仓库选择";
            // 
            // tlWh
            // 
            this.tlWh.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlWh.Enabled = false;
            this.tlWh.Location = new System.Drawing.Point(5, 41);
            this.tlWh.Name = "tlWh";
            this.tlWh.OptionsBehavior.Editable = false;
            this.tlWh.OptionsView.ShowCheckBoxes = true;
            this.tlWh.Size = new System.Drawing.Size(445, 225);
            this.tlWh.TabIndex = 3;
            this.tlWh.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tl_AfterCheckNode);
            // 
            // rgWh
            // 
            this.rgWh.Location = new System.Drawing.Point(7, 8);
            this.rgWh.Name = "rgWh";
            this.rgWh.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "所有仓库"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "部分仓库")});
            this.rgWh.Size = new System.Drawing.Size(179, 27);
            this.rgWh.TabIndex = 2;
            this.rgWh.SelectedIndexChanged += new System.EventHandler(this.rgWh_SelectedIndexChanged);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.tlCus);
            this.xtraTabPage4.Controls.Add(this.rgCus);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage4.Text = "客户选择";
            // 
            // tlCus
            // 
            this.tlCus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlCus.Enabled = false;
            this.tlCus.Location = new System.Drawing.Point(5, 41);
            this.tlCus.Name = "tlCus";
            this.tlCus.OptionsBehavior.Editable = false;
            this.tlCus.OptionsView.ShowCheckBoxes = true;
            this.tlCus.Size = new System.Drawing.Size(445, 225);
            this.tlCus.TabIndex = 3;
            this.tlCus.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tl_AfterCheckNode);
            // 
            // rgCus
            // 
            this.rgCus.Location = new System.Drawing.Point(5, 6);
            this.rgCus.Name = "rgCus";
            this.rgCus.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "所有客户"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "部分客户")});
            this.rgCus.Size = new System.Drawing.Size(179, 27);
            this.rgCus.TabIndex = 2;
            this.rgCus.SelectedIndexChanged += new System.EventHandler(this.rgCus_SelectedIndexChanged);
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.tlSTS);
            this.xtraTabPage5.Controls.Add(this.rgSTS);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage5.Text = "结算方式选择";
            // 
            // tlSTS
            // 
            this.tlSTS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlSTS.Enabled = false;
            this.tlSTS.Location = new System.Drawing.Point(5, 41);
            this.tlSTS.Name = "tlSTS";
            this.tlSTS.OptionsBehavior.Editable = false;
            this.tlSTS.OptionsView.ShowCheckBoxes = true;
            this.tlSTS.Size = new System.Drawing.Size(445, 225);
            this.tlSTS.TabIndex = 3;
            this.tlSTS.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tl_AfterCheckNode);
            // 
            // rgSTS
            // 
            this.rgSTS.Location = new System.Drawing.Point(5, 6);
            this.rgSTS.Name = "rgSTS";
            this.rgSTS.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "所有结算方式"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "部分结算方式")});
            this.rgSTS.Size = new System.Drawing.Size(213, 27);
            this.rgSTS.TabIndex = 2;
            this.rgSTS.SelectedIndexChanged += new System.EventHandler(this.rgSTS_SelectedIndexChanged);
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.tlOP);
            this.xtraTabPage6.Controls.Add(this.rgOP);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(455, 271);
            this.xtraTabPage6.Text = "业务类型选择";
            // 
            // tlOP
            // 
            this.tlOP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlOP.Enabled = false;
            this.tlOP.Location = new System.Drawing.Point(5, 41);
            this.tlOP.Name = "tlOP";
            this.tlOP.OptionsBehavior.Editable = false;
            this.tlOP.OptionsView.ShowCheckBoxes = true;
            this.tlOP.Size = new System.Drawing.Size(445, 225);
            this.tlOP.TabIndex = 3;
            this.tlOP.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tl_AfterCheckNode);
            // 
            // rgOP
            // 
            this.rgOP.Location = new System.Drawing.Point(5, 6);
            this.rgOP.Name = "rgOP";
            this.rgOP.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "所有业务"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "部分业务")});
            this.rgOP.Size = new System.Drawing.Size(179, 27);
            this.rgOP.TabIndex = 2;
            this.rgOP.SelectedIndexChanged += new System.EventHandler(this.rgOP_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(471, 77);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(471, 38);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 27);
            this.btnEnter.TabIndex = 4;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // frmExportDataSetting
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 308);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.tab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportDataSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导出业务参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            this.tab.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkExpChangePrice.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlInv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgInv.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlWh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgWh.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlCus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCus.Properties)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlSTS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSTS.Properties)).EndInit();
            this.xtraTabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgOP.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLTabControl tab;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButtonEdit txtExpChangePriceType;
        private TALVITOR.Win.Forms.CLCheckBox chkExpChangePrice;
        private TALVITOR.Win.Forms.CLTreeList tlInv;
        private TALVITOR.Win.Forms.CLRadioGroup rgInv;
        private TALVITOR.Win.Forms.CLTreeList tlWh;
        private TALVITOR.Win.Forms.CLRadioGroup rgWh;
        private TALVITOR.Win.Forms.CLTreeList tlCus;
        private TALVITOR.Win.Forms.CLRadioGroup rgCus;
        private TALVITOR.Win.Forms.CLTreeList tlSTS;
        private TALVITOR.Win.Forms.CLRadioGroup rgSTS;
        private TALVITOR.Win.Forms.CLTreeList tlOP;
        private TALVITOR.Win.Forms.CLRadioGroup rgOP;
    }
}
