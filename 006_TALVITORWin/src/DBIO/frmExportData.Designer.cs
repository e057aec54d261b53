namespace TALVITOR.Win.DBIO
{
    partial class frmExportData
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
            this.txtEndDate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.rgFilterType = new TALVITOR.Win.Forms.CLRadioGroup();
            this.txtStartDate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.gridOP = new TALVITOR.Win.Forms.CLGrid();
            this.gvOP = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.gridBase = new TALVITOR.Win.Forms.CLGrid();
            this.gvBase = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.btnSelectNoneOP = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectAllOP = new TALVITOR.Win.Forms.CLButton();
            this.btnExportSetting = new TALVITOR.Win.Forms.CLButton();
            this.clGroupBox3 = new TALVITOR.Win.Forms.CLGroupBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.txtSelectNodeBase = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectAllBase = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgFilterType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).BeginInit();
            this.clGroupBox3.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtEndDate);
            this.clGroupBox1.Controls.Add(this.rgFilterType);
            this.clGroupBox1.Controls.Add(this.txtStartDate);
            this.clGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(427, 96);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "业务范围";
            // 
            // txtEndDate
            // 
            this.txtEndDate.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.DateEdit;
            this.txtEndDate.BackColor = System.Drawing.Color.Transparent;
            this.txtEndDate.Caption = "-  ";
            this.txtEndDate.EditValue = "";
            this.txtEndDate.Location = new System.Drawing.Point(191, 71);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.SelectedItem = null;
            this.txtEndDate.Size = new System.Drawing.Size(151, 20);
            this.txtEndDate.TabIndex = 6;
            this.txtEndDate.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // rgFilterType
            // 
            this.rgFilterType.Location = new System.Drawing.Point(22, 34);
            this.rgFilterType.Name = "rgFilterType";
            this.rgFilterType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "本日"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "本月"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "指定范围")});
            this.rgFilterType.Size = new System.Drawing.Size(320, 31);
            this.rgFilterType.TabIndex = 5;
            this.rgFilterType.SelectedIndexChanged += new System.EventHandler(this.rgFilterType_SelectedIndexChanged);
            // 
            // txtStartDate
            // 
            this.txtStartDate.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.DateEdit;
            this.txtStartDate.BackColor = System.Drawing.Color.Transparent;
            this.txtStartDate.Caption = "日期";
            this.txtStartDate.EditValue = "";
            this.txtStartDate.Location = new System.Drawing.Point(22, 71);
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.SelectedItem = null;
            this.txtStartDate.Size = new System.Drawing.Size(151, 20);
            this.txtStartDate.TabIndex = 4;
            this.txtStartDate.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // gridOP
            // 
            this.gridOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOP.Location = new System.Drawing.Point(2, 23);
            this.gridOP.MainView = this.gvOP;
            this.gridOP.Name = "gridOP";
            this.gridOP.Size = new System.Drawing.Size(423, 189);
            this.gridOP.TabIndex = 1;
            this.gridOP.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOP,
            this.gridView2});
            // 
            // gvOP
            // 
            this.gvOP.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gvOP.GridControl = this.gridOP;
            this.gvOP.Name = "gvOP";
            this.gvOP.OptionsBehavior.Editable = false;
            this.gvOP.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "业务";
            this.gridColumn1.FieldName = "copstyle";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridOP;
            this.gridView2.Name = "gridView2";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(453, 58);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 27);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "开始导出";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(453, 97);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.gridBase);
            this.clGroupBox2.Location = new System.Drawing.Point(3, 3);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(427, 316);
            this.clGroupBox2.TabIndex = 6;
            this.clGroupBox2.Text = "档案列表";
            // 
            // gridBase
            // 
            this.gridBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBase.Location = new System.Drawing.Point(2, 23);
            this.gridBase.MainView = this.gvBase;
            this.gridBase.Name = "gridBase";
            this.gridBase.Size = new System.Drawing.Size(423, 291);
            this.gridBase.TabIndex = 2;
            this.gridBase.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBase,
            this.gridView3});
            // 
            // gvBase
            // 
            this.gvBase.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3});
            this.gvBase.GridControl = this.gridBase;
            this.gvBase.Name = "gvBase";
            this.gvBase.OptionsBehavior.Editable = false;
            this.gvBase.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "ctblname";
            this.gridColumn2.FieldName = "ctblname";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "导出对象";
            this.gridColumn3.FieldName = "ctblnamecn";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridBase;
            this.gridView3.Name = "gridView3";
            // 
            // clTabControl1
            // 
            this.clTabControl1.Location = new System.Drawing.Point(7, 4);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.clTabControl1.Size = new System.Drawing.Size(440, 381);
            this.clTabControl1.TabIndex = 7;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.btnSelectNoneOP);
            this.xtraTabPage1.Controls.Add(this.btnSelectAllOP);
            this.xtraTabPage1.Controls.Add(this.btnExportSetting);
            this.xtraTabPage1.Controls.Add(this.clGroupBox3);
            this.xtraTabPage1.Controls.Add(this.clGroupBox1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(433, 351);
            this.xtraTabPage1.Text = "业务数据导出";
            // 
            // btnSelectNoneOP
            // 
            this.btnSelectNoneOP.Location = new System.Drawing.Point(85, 325);
            this.btnSelectNoneOP.Name = "btnSelectNoneOP";
            this.btnSelectNoneOP.Size = new System.Drawing.Size(75, 23);
            this.btnSelectNoneOP.TabIndex = 5;
            this.btnSelectNoneOP.Text = "全消(&U)";
            this.btnSelectNoneOP.Click += new System.EventHandler(this.btnSelectNoneOP_Click);
            // 
            // btnSelectAllOP
            // 
            this.btnSelectAllOP.Location = new System.Drawing.Point(4, 325);
            this.btnSelectAllOP.Name = "btnSelectAllOP";
            this.btnSelectAllOP.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAllOP.TabIndex = 4;
            this.btnSelectAllOP.Text = "全选(&A)";
            this.btnSelectAllOP.Click += new System.EventHandler(this.btnSelectAllOP_Click);
            // 
            // btnExportSetting
            // 
            this.btnExportSetting.Location = new System.Drawing.Point(324, 325);
            this.btnExportSetting.Name = "btnExportSetting";
            this.btnExportSetting.Size = new System.Drawing.Size(103, 23);
            this.btnExportSetting.TabIndex = 3;
            this.btnExportSetting.Text = "导出参数设置";
            this.btnExportSetting.Click += new System.EventHandler(this.btnExportSetting_Click);
            // 
            // clGroupBox3
            // 
            this.clGroupBox3.Controls.Add(this.gridOP);
            this.clGroupBox3.Location = new System.Drawing.Point(2, 105);
            this.clGroupBox3.Name = "clGroupBox3";
            this.clGroupBox3.Size = new System.Drawing.Size(427, 214);
            this.clGroupBox3.TabIndex = 1;
            this.clGroupBox3.Text = "业务对象";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.txtSelectNodeBase);
            this.xtraTabPage2.Controls.Add(this.btnSelectAllBase);
            this.xtraTabPage2.Controls.Add(this.clGroupBox2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(433, 351);
            this.xtraTabPage2.Text = "基础档案导出";
            // 
            // txtSelectNodeBase
            // 
            this.txtSelectNodeBase.Location = new System.Drawing.Point(84, 325);
            this.txtSelectNodeBase.Name = "txtSelectNodeBase";
            this.txtSelectNodeBase.Size = new System.Drawing.Size(75, 23);
            this.txtSelectNodeBase.TabIndex = 8;
            this.txtSelectNodeBase.Text = "全消(&U)";
            this.txtSelectNodeBase.Click += new System.EventHandler(this.txtSelectNodeBase_Click);
            // 
            // btnSelectAllBase
            // 
            this.btnSelectAllBase.Location = new System.Drawing.Point(3, 325);
            this.btnSelectAllBase.Name = "btnSelectAllBase";
            this.btnSelectAllBase.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAllBase.TabIndex = 7;
            this.btnSelectAllBase.Text = "全选(&A)";
            this.btnSelectAllBase.Click += new System.EventHandler(this.btnSelectAllBase_Click);
            // 
            // frmExportData
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 389);
            this.Controls.Add(this.clTabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据导出";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgFilterType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).EndInit();
            this.clGroupBox3.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtStartDate;
        private TALVITOR.Win.Forms.CLGrid gridOP;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOP;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private TALVITOR.Win.Forms.CLButtonEdit txtEndDate;
        private TALVITOR.Win.Forms.CLRadioGroup rgFilterType;
        private TALVITOR.Win.Forms.CLButton btnSelectNoneOP;
        private TALVITOR.Win.Forms.CLButton btnSelectAllOP;
        private TALVITOR.Win.Forms.CLButton btnExportSetting;
        private TALVITOR.Win.Forms.CLGrid gridBase;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBase;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private TALVITOR.Win.Forms.CLButton txtSelectNodeBase;
        private TALVITOR.Win.Forms.CLButton btnSelectAllBase;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
    }
}
