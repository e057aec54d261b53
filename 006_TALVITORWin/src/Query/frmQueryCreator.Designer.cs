namespace TALVITOR.Win.Query
{
    partial class frmQueryCreator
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
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.lblDescript = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.clPictureBox1 = new TALVITOR.Win.Forms.CLPictureBox();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.btnBack = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.pan0 = new TALVITOR.Win.Forms.CLPanel();
            this.buseinfranchisee = new TALVITOR.Win.Forms.CLCheckBox();
            this.bbegingroup = new TALVITOR.Win.Forms.CLCheckBox();
            this.cmenuid = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cqrycaption = new TALVITOR.Win.Forms.CLButtonEdit();
            this.imenuorderindex = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bdistinct = new TALVITOR.Win.Forms.CLCheckBox();
            this.icommandtype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.csubid = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ccommandtext = new TALVITOR.Win.Forms.CLButtonEdit();
            this.pan1 = new TALVITOR.Win.Forms.CLPanel();
            this.btnSelectAll = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectNone = new TALVITOR.Win.Forms.CLButton();
            this.gridField = new TALVITOR.Win.Forms.CLGrid();
            this.gvField = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ctblcode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.pan2 = new TALVITOR.Win.Forms.CLPanel();
            this.chkCalcAvg = new TALVITOR.Win.Forms.CLCheckBox();
            this.lvOrderStyle = new TALVITOR.Win.Forms.CLCheckedListBox();
            this.cmbrdflag = new TALVITOR.Win.Forms.CLButtonEdit();
            this.lvObject = new TALVITOR.Win.Forms.CLCheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEmpType = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbDeptType = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbCrossItem_h = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbCrossItem_v = new TALVITOR.Win.Forms.CLButtonEdit();
            this.lvInvFree = new TALVITOR.Win.Forms.CLCheckedListBox();
            this.lblInvFree = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPictureBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan0)).BeginInit();
            this.pan0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buseinfranchisee.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdistinct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan1)).BeginInit();
            this.pan1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan2)).BeginInit();
            this.pan2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalcAvg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvOrderStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvInvFree)).BeginInit();
            this.SuspendLayout();
            // 
            // clPanel1
            // 
            this.clPanel1.Appearance.BackColor = System.Drawing.Color.White;
            this.clPanel1.Appearance.BackColor2 = System.Drawing.Color.White;
            this.clPanel1.Appearance.Options.UseBackColor = true;
            this.clPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clPanel1.Controls.Add(this.lblDescript);
            this.clPanel1.Controls.Add(this.lblTitle);
            this.clPanel1.Controls.Add(this.clPictureBox1);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 0);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(605, 73);
            this.clPanel1.TabIndex = 0;
            // 
            // lblDescript
            // 
            this.lblDescript.AutoSize = true;
            this.lblDescript.Location = new System.Drawing.Point(40, 41);
            this.lblDescript.Name = "lblDescript";
            this.lblDescript.Size = new System.Drawing.Size(473, 12);
            this.lblDescript.TabIndex = 3;
            this.lblDescript.Text = "可利用该向导创建简单的查询表，如果要更进一步设计查询表，请创建完成后，编辑账表";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(70, 12);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "选择数据表";
            // 
            // clPictureBox1
            // 
            this.clPictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clPictureBox1.EditValue = global::TALVITOR.Win.Properties.Resources.folder_actions_setup;
            this.clPictureBox1.Location = new System.Drawing.Point(520, 7);
            this.clPictureBox1.Name = "clPictureBox1";
            this.clPictureBox1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clPictureBox1.Size = new System.Drawing.Size(69, 55);
            this.clPictureBox1.TabIndex = 0;
            // 
            // clLabel1
            // 
            this.clLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel1.LineVisible = true;
            this.clLabel1.Location = new System.Drawing.Point(0, 68);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(610, 10);
            this.clLabel1.TabIndex = 1;
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel2
            // 
            this.clLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.clLabel2.Appearance.Options.UseTextOptions = true;
            this.clLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel2.LineVisible = true;
            this.clLabel2.Location = new System.Drawing.Point(-5, 375);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(610, 10);
            this.clLabel2.TabIndex = 2;
            this.clLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(346, 392);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "< 上一步(&B)";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(427, 392);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 23);
            this.btnEnter.TabIndex = 4;
            this.btnEnter.Text = "下一步(&N)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(520, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消(&C)";
            // 
            // pan0
            // 
            this.pan0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pan0.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pan0.Controls.Add(this.buseinfranchisee);
            this.pan0.Controls.Add(this.bbegingroup);
            this.pan0.Controls.Add(this.cmenuid);
            this.pan0.Controls.Add(this.cqrycaption);
            this.pan0.Controls.Add(this.imenuorderindex);
            this.pan0.Controls.Add(this.bdistinct);
            this.pan0.Controls.Add(this.icommandtype);
            this.pan0.Controls.Add(this.csubid);
            this.pan0.Controls.Add(this.ccommandtext);
            this.pan0.Location = new System.Drawing.Point(5, 79);
            this.pan0.Name = "pan0";
            this.pan0.Size = new System.Drawing.Size(595, 299);
            this.pan0.TabIndex = 6;
            // 
            // buseinfranchisee
            // 
            this.buseinfranchisee.Location = new System.Drawing.Point(107, 151);
            this.buseinfranchisee.Name = "buseinfranchisee";
            this.buseinfranchisee.Properties.Caption = "加盟店菜单";
            this.buseinfranchisee.Size = new System.Drawing.Size(87, 19);
            this.buseinfranchisee.TabIndex = 53;
            this.buseinfranchisee.Visible = false;
            // 
            // bbegingroup
            // 
            this.bbegingroup.Location = new System.Drawing.Point(48, 151);
            this.bbegingroup.Name = "bbegingroup";
            this.bbegingroup.Properties.Caption = "分组";
            this.bbegingroup.Size = new System.Drawing.Size(53, 19);
            this.bbegingroup.TabIndex = 52;
            this.bbegingroup.Visible = false;
            // 
            // cmenuid
            // 
            this.cmenuid.AllowEmpty = false;
            this.cmenuid.BackColor = System.Drawing.Color.Transparent;
            this.cmenuid.Caption = "菜单编码";
            this.cmenuid.EditValue = "";
            this.cmenuid.Location = new System.Drawing.Point(37, 35);
            this.cmenuid.Name = "cmenuid";
            this.cmenuid.SelectedItem = null;
            this.cmenuid.Size = new System.Drawing.Size(182, 20);
            this.cmenuid.TabIndex = 51;
            // 
            // cqrycaption
            // 
            this.cqrycaption.AllowEmpty = false;
            this.cqrycaption.BackColor = System.Drawing.Color.Transparent;
            this.cqrycaption.Caption = "账表名称";
            this.cqrycaption.EditValue = "";
            this.cqrycaption.Location = new System.Drawing.Point(37, 64);
            this.cqrycaption.Name = "cqrycaption";
            this.cqrycaption.SelectedItem = null;
            this.cqrycaption.Size = new System.Drawing.Size(382, 20);
            this.cqrycaption.TabIndex = 50;
            // 
            // imenuorderindex
            // 
            this.imenuorderindex.BackColor = System.Drawing.Color.Transparent;
            this.imenuorderindex.Caption = "显示顺序";
            this.imenuorderindex.EditValue = "";
            this.imenuorderindex.Location = new System.Drawing.Point(37, 114);
            this.imenuorderindex.Name = "imenuorderindex";
            this.imenuorderindex.SelectedItem = null;
            this.imenuorderindex.Size = new System.Drawing.Size(186, 20);
            this.imenuorderindex.TabIndex = 49;
            this.imenuorderindex.Visible = false;
            // 
            // bdistinct
            // 
            this.bdistinct.Location = new System.Drawing.Point(233, 89);
            this.bdistinct.Name = "bdistinct";
            this.bdistinct.Properties.Caption = "相同合并";
            this.bdistinct.Size = new System.Drawing.Size(78, 19);
            this.bdistinct.TabIndex = 47;
            // 
            // icommandtype
            // 
            this.icommandtype.AllowEmpty = false;
            this.icommandtype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.icommandtype.BackColor = System.Drawing.Color.Transparent;
            this.icommandtype.Caption = "查询类型";
            this.icommandtype.Location = new System.Drawing.Point(37, 88);
            this.icommandtype.Name = "icommandtype";
            this.icommandtype.SelectedItem = null;
            this.icommandtype.Size = new System.Drawing.Size(186, 20);
            this.icommandtype.TabIndex = 46;
            this.icommandtype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.icommandtype.SelectedIndexChanged += new System.EventHandler(this.icommandtype_SelectedIndexChanged);
            // 
            // csubid
            // 
            this.csubid.AllowEmpty = false;
            this.csubid.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.csubid.BackColor = System.Drawing.Color.Transparent;
            this.csubid.Caption = "所属模块";
            this.csubid.Location = new System.Drawing.Point(233, 35);
            this.csubid.Name = "csubid";
            this.csubid.ReadOnly = true;
            this.csubid.SelectedItem = null;
            this.csubid.Size = new System.Drawing.Size(186, 20);
            this.csubid.TabIndex = 45;
            this.csubid.TextBackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.csubid.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.csubid.SelectedIndexChanged += new System.EventHandler(this.csubid_SelectedIndexChanged);
            // 
            // ccommandtext
            // 
            this.ccommandtext.AllowEmpty = false;
            this.ccommandtext.BackColor = System.Drawing.Color.Transparent;
            this.ccommandtext.Caption = "存储过程";
            this.ccommandtext.EditValue = "";
            this.ccommandtext.Location = new System.Drawing.Point(233, 88);
            this.ccommandtext.Name = "ccommandtext";
            this.ccommandtext.SelectedItem = null;
            this.ccommandtext.Size = new System.Drawing.Size(186, 20);
            this.ccommandtext.TabIndex = 48;
            this.ccommandtext.Visible = false;
            // 
            // pan1
            // 
            this.pan1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pan1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pan1.Controls.Add(this.btnSelectAll);
            this.pan1.Controls.Add(this.btnSelectNone);
            this.pan1.Controls.Add(this.gridField);
            this.pan1.Controls.Add(this.ctblcode);
            this.pan1.Location = new System.Drawing.Point(5, 79);
            this.pan1.Name = "pan1";
            this.pan1.Size = new System.Drawing.Size(595, 299);
            this.pan1.TabIndex = 7;
            this.pan1.Visible = false;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAll.Location = new System.Drawing.Point(482, 234);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(62, 23);
            this.btnSelectAll.TabIndex = 6;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectNone.Location = new System.Drawing.Point(482, 263);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(62, 23);
            this.btnSelectNone.TabIndex = 5;
            this.btnSelectNone.Text = "全不选";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // gridField
            // 
            this.gridField.Location = new System.Drawing.Point(50, 45);
            this.gridField.MainView = this.gvField;
            this.gridField.Name = "gridField";
            this.gridField.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.gridField.Size = new System.Drawing.Size(426, 245);
            this.gridField.TabIndex = 4;
            this.gridField.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvField});
            // 
            // gvField
            // 
            this.gvField.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn2,
            this.gridColumn1,
            this.gridColumn3,
            this.gridColumn5});
            this.gvField.GridControl = this.gridField;
            this.gvField.Name = "gvField";
            this.gvField.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvField.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvField.OptionsCustomization.AllowColumnMoving = false;
            this.gvField.OptionsCustomization.AllowFilter = false;
            this.gvField.OptionsCustomization.AllowGroup = false;
            this.gvField.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvField.OptionsCustomization.AllowSort = false;
            this.gvField.OptionsMenu.EnableColumnMenu = false;
            this.gvField.OptionsMenu.EnableFooterMenu = false;
            this.gvField.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvField.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvField.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvField.OptionsSelection.InvertSelection = true;
            this.gvField.OptionsView.ColumnAutoWidth = false;
            this.gvField.OptionsView.EnableAppearanceEvenRow = true;
            this.gvField.OptionsView.ShowGroupPanel = false;
            this.gvField.RowHeight = 23;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "选择";
            this.gridColumn4.FieldName = "bselect";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 0;
            this.gridColumn4.Width = 37;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "字段中文名";
            this.gridColumn2.FieldName = "cfieldnamecn";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 133;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "字段";
            this.gridColumn1.FieldName = "cfieldname";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 97;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "显示顺序";
            this.gridColumn3.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gridColumn3.FieldName = "iindex";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "idatatype";
            this.gridColumn5.FieldName = "idatatype";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // ctblcode
            // 
            this.ctblcode.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.ctblcode.BackColor = System.Drawing.Color.Transparent;
            this.ctblcode.Caption = "来源表";
            this.ctblcode.Location = new System.Drawing.Point(50, 19);
            this.ctblcode.Name = "ctblcode";
            this.ctblcode.SelectedItem = null;
            this.ctblcode.Size = new System.Drawing.Size(345, 20);
            this.ctblcode.TabIndex = 0;
            this.ctblcode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ctblcode.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ctblcode_ButtonClicked);
            // 
            // pan2
            // 
            this.pan2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pan2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pan2.Controls.Add(this.chkCalcAvg);
            this.pan2.Controls.Add(this.lvOrderStyle);
            this.pan2.Controls.Add(this.cmbrdflag);
            this.pan2.Controls.Add(this.lvObject);
            this.pan2.Controls.Add(this.label1);
            this.pan2.Controls.Add(this.cmbEmpType);
            this.pan2.Controls.Add(this.cmbDeptType);
            this.pan2.Controls.Add(this.cmbCrossItem_h);
            this.pan2.Controls.Add(this.cmbCrossItem_v);
            this.pan2.Controls.Add(this.lvInvFree);
            this.pan2.Controls.Add(this.lblInvFree);
            this.pan2.Location = new System.Drawing.Point(5, 79);
            this.pan2.Name = "pan2";
            this.pan2.Size = new System.Drawing.Size(595, 299);
            this.pan2.TabIndex = 7;
            this.pan2.Visible = false;
            // 
            // chkCalcAvg
            // 
            this.chkCalcAvg.Location = new System.Drawing.Point(498, 63);
            this.chkCalcAvg.Name = "chkCalcAvg";
            this.chkCalcAvg.Properties.Caption = "计算日均值";
            this.chkCalcAvg.Size = new System.Drawing.Size(84, 19);
            this.chkCalcAvg.TabIndex = 16;
            // 
            // lvOrderStyle
            // 
            this.lvOrderStyle.Location = new System.Drawing.Point(185, 93);
            this.lvOrderStyle.MultiColumn = true;
            this.lvOrderStyle.Name = "lvOrderStyle";
            this.lvOrderStyle.Size = new System.Drawing.Size(399, 203);
            this.lvOrderStyle.TabIndex = 8;
            // 
            // cmbrdflag
            // 
            this.cmbrdflag.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbrdflag.BackColor = System.Drawing.Color.Transparent;
            this.cmbrdflag.Caption = "统计业务类型选择：";
            this.cmbrdflag.EditValue = "";
            this.cmbrdflag.Location = new System.Drawing.Point(181, 65);
            this.cmbrdflag.Name = "cmbrdflag";
            this.cmbrdflag.SelectedItem = "";
            this.cmbrdflag.Size = new System.Drawing.Size(307, 20);
            this.cmbrdflag.TabIndex = 7;
            this.cmbrdflag.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lvObject
            // 
            this.lvObject.Location = new System.Drawing.Point(22, 93);
            this.lvObject.Name = "lvObject";
            this.lvObject.Size = new System.Drawing.Size(147, 203);
            this.lvObject.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "统计对象选择：";
            // 
            // cmbEmpType
            // 
            this.cmbEmpType.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbEmpType.BackColor = System.Drawing.Color.Transparent;
            this.cmbEmpType.Caption = "人员条件";
            this.cmbEmpType.Location = new System.Drawing.Point(303, 35);
            this.cmbEmpType.Name = "cmbEmpType";
            this.cmbEmpType.SelectedItem = null;
            this.cmbEmpType.Size = new System.Drawing.Size(185, 20);
            this.cmbEmpType.TabIndex = 3;
            this.cmbEmpType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbDeptType
            // 
            this.cmbDeptType.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbDeptType.BackColor = System.Drawing.Color.Transparent;
            this.cmbDeptType.Caption = "部门条件";
            this.cmbDeptType.Location = new System.Drawing.Point(303, 9);
            this.cmbDeptType.Name = "cmbDeptType";
            this.cmbDeptType.SelectedItem = null;
            this.cmbDeptType.Size = new System.Drawing.Size(185, 20);
            this.cmbDeptType.TabIndex = 2;
            this.cmbDeptType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbCrossItem_h
            // 
            this.cmbCrossItem_h.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbCrossItem_h.BackColor = System.Drawing.Color.Transparent;
            this.cmbCrossItem_h.Caption = "横向项目";
            this.cmbCrossItem_h.Location = new System.Drawing.Point(22, 35);
            this.cmbCrossItem_h.Name = "cmbCrossItem_h";
            this.cmbCrossItem_h.SelectedItem = null;
            this.cmbCrossItem_h.Size = new System.Drawing.Size(245, 20);
            this.cmbCrossItem_h.TabIndex = 1;
            this.cmbCrossItem_h.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbCrossItem_h.SelectedIndexChanged += new System.EventHandler(this.cmbCrossItem_h_SelectedIndexChanged);
            // 
            // cmbCrossItem_v
            // 
            this.cmbCrossItem_v.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbCrossItem_v.BackColor = System.Drawing.Color.Transparent;
            this.cmbCrossItem_v.Caption = "纵向项目";
            this.cmbCrossItem_v.Location = new System.Drawing.Point(22, 9);
            this.cmbCrossItem_v.Name = "cmbCrossItem_v";
            this.cmbCrossItem_v.SelectedItem = null;
            this.cmbCrossItem_v.Size = new System.Drawing.Size(245, 20);
            this.cmbCrossItem_v.TabIndex = 0;
            this.cmbCrossItem_v.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbCrossItem_v.SelectedIndexChanged += new System.EventHandler(this.cmbCrossItem_v_SelectedIndexChanged);
            // 
            // lvInvFree
            // 
            this.lvInvFree.Location = new System.Drawing.Point(22, 204);
            this.lvInvFree.Name = "lvInvFree";
            this.lvInvFree.Size = new System.Drawing.Size(147, 92);
            this.lvInvFree.TabIndex = 15;
            // 
            // lblInvFree
            // 
            this.lblInvFree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInvFree.AutoSize = true;
            this.lblInvFree.Location = new System.Drawing.Point(20, 189);
            this.lblInvFree.Name = "lblInvFree";
            this.lblInvFree.Size = new System.Drawing.Size(95, 12);
            this.lblInvFree.TabIndex = 14;
            this.lblInvFree.Text = "存货自由项选择:";
            this.lblInvFree.Visible = false;
            // 
            // frmQueryCreator
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 430);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.clLabel2);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.clLabel1);
            this.Controls.Add(this.pan0);
            this.Controls.Add(this.pan1);
            this.Controls.Add(this.pan2);
            this.Name = "frmQueryCreator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建账表";
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPictureBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan0)).EndInit();
            this.pan0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buseinfranchisee.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdistinct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan1)).EndInit();
            this.pan1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pan2)).EndInit();
            this.pan2.ResumeLayout(false);
            this.pan2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalcAvg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvOrderStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvInvFree)).EndInit();
            this.ResumeLayout(false);

        }

        private TALVITOR.Win.Forms.CLPanel clPanel1;
        private TALVITOR.Win.Forms.CLPictureBox clPictureBox1;
        private System.Windows.Forms.Label lblDescript;
        private System.Windows.Forms.Label lblTitle;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLButton btnBack;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLPanel pan0;
        private TALVITOR.Win.Forms.CLPanel pan1;
        private TALVITOR.Win.Forms.CLPanel pan2;
        private TALVITOR.Win.Forms.CLButtonEdit cmenuid;
        private TALVITOR.Win.Forms.CLButtonEdit cqrycaption;
        private TALVITOR.Win.Forms.CLButtonEdit imenuorderindex;
        private TALVITOR.Win.Forms.CLCheckBox bdistinct;
        private TALVITOR.Win.Forms.CLButtonEdit icommandtype;
        private TALVITOR.Win.Forms.CLButtonEdit csubid;
        private TALVITOR.Win.Forms.CLButtonEdit ccommandtext;
        private TALVITOR.Win.Forms.CLButtonEdit ctblcode;
        private TALVITOR.Win.Forms.CLButton btnSelectAll;
        private TALVITOR.Win.Forms.CLButton btnSelectNone;
        private TALVITOR.Win.Forms.CLGrid gridField;
        private DevExpress.XtraGrid.Views.Grid.GridView gvField;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private TALVITOR.Win.Forms.CLButtonEdit cmbCrossItem_v;
        private System.Windows.Forms.Label label1;
        private TALVITOR.Win.Forms.CLButtonEdit cmbEmpType;
        private TALVITOR.Win.Forms.CLButtonEdit cmbDeptType;
        private TALVITOR.Win.Forms.CLButtonEdit cmbCrossItem_h;
        private TALVITOR.Win.Forms.CLCheckedListBox lvOrderStyle;
        private TALVITOR.Win.Forms.CLButtonEdit cmbrdflag;
        private TALVITOR.Win.Forms.CLCheckedListBox lvObject;
        private TALVITOR.Win.Forms.CLCheckedListBox lvInvFree;
        private System.Windows.Forms.Label lblInvFree;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private TALVITOR.Win.Forms.CLCheckBox buseinfranchisee;
        private TALVITOR.Win.Forms.CLCheckBox bbegingroup;
        private TALVITOR.Win.Forms.CLCheckBox chkCalcAvg;
    }
}
