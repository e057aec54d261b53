namespace TALVITOR.Win.User
{
    partial class frmGrant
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
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barRole = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barUser = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barCopyGrant = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barAccManager = new DevExpress.XtraBars.BarButtonItem();
            this.barExit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barListItem1 = new DevExpress.XtraBars.BarListItem();
            this.barAccount = new DevExpress.XtraBars.BarEditItem();
            this.cmbAccount = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.tlRoleAndUser = new TALVITOR.Win.Forms.CLTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.tlMenu = new TALVITOR.Win.Forms.CLTreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gridGrant = new TALVITOR.Win.Forms.CLGrid();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cmenuname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bselected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmenuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.all = new DevExpress.XtraGrid.Columns.GridColumn();
            this.read = new DevExpress.XtraGrid.Columns.GridColumn();
            this.write = new DevExpress.XtraGrid.Columns.GridColumn();
            this.delete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.drop = new DevExpress.XtraGrid.Columns.GridColumn();
            this.audit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unau = new DevExpress.XtraGrid.Columns.GridColumn();
            this.audit_r = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unau_r = new DevExpress.XtraGrid.Columns.GridColumn();
            this.finish = new DevExpress.XtraGrid.Columns.GridColumn();
            this.wh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unwh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.account = new DevExpress.XtraGrid.Columns.GridColumn();
            this.acc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unacc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.arrived = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unarv = new DevExpress.XtraGrid.Columns.GridColumn();
            this.recieve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unrcv = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnStartGrant = new TALVITOR.Win.Forms.CLButton();
            this.panGrant = new TALVITOR.Win.Forms.CLPanel();
            this.chkGrantFuns = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnSelectReverse = new TALVITOR.Win.Forms.CLButton();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.btnSelectNone = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectAll = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnSave = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlRoleAndUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGrant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panGrant)).BeginInit();
            this.panGrant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrantFuns)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barRole,
            this.barUser,
            this.barRefresh,
            this.barCopyGrant,
            this.barExit,
            this.barEditItem1,
            this.barListItem1,
            this.barAccount,
            this.barAccManager});
            this.barManager1.MaxItemId = 11;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.cmbAccount});
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barRole),
            new DevExpress.XtraBars.LinkPersistInfo(this.barUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCopyGrant, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAccManager, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barListItem1),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barAccount, "", false, true, true, 193)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barRole
            // 
            this.barRole.Caption = "角色";
            this.barRole.Id = 0;
            this.barRole.Name = "barRole";
            // 
            // barUser
            // 
            this.barUser.Caption = "用户";
            this.barUser.Id = 1;
            this.barUser.Name = "barUser";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 2;
            this.barRefresh.Name = "barRefresh";
            // 
            // barCopyGrant
            // 
            this.barCopyGrant.Caption = "权限复制";
            this.barCopyGrant.Id = 3;
            this.barCopyGrant.Name = "barCopyGrant";
            // 
            // barAccManager
            // 
            this.barAccManager.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barAccManager.Caption = "设置为账套主管";
            this.barAccManager.Id = 10;
            this.barAccManager.Name = "barAccManager";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 4;
            this.barExit.Name = "barExit";
            // 
            // barListItem1
            // 
            this.barListItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barListItem1.Caption = "账套:";
            this.barListItem1.Id = 6;
            this.barListItem1.Name = "barListItem1";
            // 
            // barAccount
            // 
            this.barAccount.Caption = "barEditItem2";
            this.barAccount.Edit = this.cmbAccount;
            this.barAccount.Id = 7;
            this.barAccount.Name = "barAccount";
            // 
            // cmbAccount
            // 
            this.cmbAccount.AutoHeight = false;
            this.cmbAccount.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(735, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 518);
            this.barDockControlBottom.Size = new System.Drawing.Size(735, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 492);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(735, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 492);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "barEditItem1";
            this.barEditItem1.Edit = this.repositoryItemComboBox1;
            this.barEditItem1.Id = 5;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 26);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.tlRoleAndUser);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(735, 492);
            this.splitContainerControl1.SplitterPosition = 175;
            this.splitContainerControl1.TabIndex = 9;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // tlRoleAndUser
            // 
            this.tlRoleAndUser.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlRoleAndUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlRoleAndUser.Location = new System.Drawing.Point(0, 0);
            this.tlRoleAndUser.Name = "tlRoleAndUser";
            this.tlRoleAndUser.BeginUnboundLoad();
            this.tlRoleAndUser.AppendNode(new object[] {
            "角色"}, -1);
            this.tlRoleAndUser.AppendNode(new object[] {
            "角色1"}, 0);
            this.tlRoleAndUser.AppendNode(new object[] {
            "用户"}, -1);
            this.tlRoleAndUser.AppendNode(new object[] {
            "用户1"}, 2);
            this.tlRoleAndUser.EndUnboundLoad();
            this.tlRoleAndUser.OptionsBehavior.Editable = false;
            this.tlRoleAndUser.OptionsSelection.InvertSelection = true;
            this.tlRoleAndUser.Size = new System.Drawing.Size(175, 492);
            this.tlRoleAndUser.TabIndex = 0;
            this.tlRoleAndUser.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlRoleAndUser_AfterFocusNode);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "角色与用户列表";
            this.treeListColumn1.FieldName = "角色与用户列表";
            this.treeListColumn1.MinWidth = 38;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.tlMenu);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.gridGrant);
            this.splitContainerControl2.Panel2.Controls.Add(this.btnStartGrant);
            this.splitContainerControl2.Panel2.Controls.Add(this.panGrant);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(554, 492);
            this.splitContainerControl2.SplitterPosition = 190;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // tlMenu
            // 
            this.tlMenu.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2});
            this.tlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMenu.Location = new System.Drawing.Point(0, 0);
            this.tlMenu.Name = "tlMenu";
            this.tlMenu.BeginUnboundLoad();
            this.tlMenu.AppendNode(new object[] {
            "所有模块"}, -1);
            this.tlMenu.EndUnboundLoad();
            this.tlMenu.OptionsBehavior.Editable = false;
            this.tlMenu.OptionsSelection.InvertSelection = true;
            this.tlMenu.Size = new System.Drawing.Size(190, 492);
            this.tlMenu.TabIndex = 1;
            this.tlMenu.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlMenu_FocusedNodeChanged);
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "模块";
            this.treeListColumn2.FieldName = "角色与用户列表";
            this.treeListColumn2.MinWidth = 38;
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 0;
            // 
            // gridGrant
            // 
            this.gridGrant.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridGrant.Location = new System.Drawing.Point(1, 0);
            this.gridGrant.MainView = this.gridView1;
            this.gridGrant.Name = "gridGrant";
            this.gridGrant.Size = new System.Drawing.Size(357, 413);
            this.gridGrant.TabIndex = 1;
            this.gridGrant.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridGrant.MouseClick += new System.Windows.Forms.MouseEventHandler(this.clGrid1_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cmenuname,
            this.bselected,
            this.cmenuid,
            this.all,
            this.read,
            this.write,
            this.delete,
            this.drop,
            this.audit,
            this.unau,
            this.audit_r,
            this.unau_r,
            this.finish,
            this.wh,
            this.unwh,
            this.account,
            this.acc,
            this.unacc,
            this.arrived,
            this.unarv,
            this.recieve,
            this.unrcv});
            this.gridView1.GridControl = this.gridGrant;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            // 
            // cmenuname
            // 
            this.cmenuname.AppearanceCell.Options.UseTextOptions = true;
            this.cmenuname.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cmenuname.AppearanceHeader.Options.UseTextOptions = true;
            this.cmenuname.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cmenuname.Caption = "功能名称";
            this.cmenuname.FieldName = "cmenuname";
            this.cmenuname.Name = "cmenuname";
            this.cmenuname.OptionsColumn.AllowEdit = false;
            this.cmenuname.Visible = true;
            this.cmenuname.VisibleIndex = 0;
            this.cmenuname.Width = 125;
            // 
            // bselected
            // 
            this.bselected.AppearanceHeader.Options.UseTextOptions = true;
            this.bselected.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.bselected.Caption = "选择";
            this.bselected.FieldName = "bselected";
            this.bselected.Name = "bselected";
            this.bselected.Visible = true;
            this.bselected.VisibleIndex = 1;
            this.bselected.Width = 38;
            // 
            // cmenuid
            // 
            this.cmenuid.Caption = "cmenuid";
            this.cmenuid.FieldName = "cmenuid";
            this.cmenuid.Name = "cmenuid";
            this.cmenuid.OptionsColumn.AllowEdit = false;
            // 
            // all
            // 
            this.all.AppearanceCell.Options.UseTextOptions = true;
            this.all.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.all.AppearanceHeader.Options.UseTextOptions = true;
            this.all.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.all.Caption = "执行";
            this.all.FieldName = "all";
            this.all.Name = "all";
            this.all.OptionsColumn.AllowEdit = false;
            this.all.Visible = true;
            this.all.VisibleIndex = 2;
            this.all.Width = 38;
            // 
            // read
            // 
            this.read.AppearanceCell.Options.UseTextOptions = true;
            this.read.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.read.AppearanceHeader.Options.UseTextOptions = true;
            this.read.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.read.Caption = "查看";
            this.read.FieldName = "read";
            this.read.Name = "read";
            this.read.OptionsColumn.AllowEdit = false;
            this.read.Visible = true;
            this.read.VisibleIndex = 3;
            this.read.Width = 38;
            // 
            // write
            // 
            this.write.AppearanceCell.Options.UseTextOptions = true;
            this.write.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.write.AppearanceHeader.Options.UseTextOptions = true;
            this.write.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.write.Caption = "编辑";
            this.write.FieldName = "write";
            this.write.Name = "write";
            this.write.OptionsColumn.AllowEdit = false;
            this.write.Visible = true;
            this.write.VisibleIndex = 4;
            this.write.Width = 38;
            // 
            // delete
            // 
            this.delete.AppearanceCell.Options.UseTextOptions = true;
            this.delete.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.delete.AppearanceHeader.Options.UseTextOptions = true;
            this.delete.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.delete.Caption = "作废";
            this.delete.FieldName = "delete";
            this.delete.Name = "delete";
            this.delete.OptionsColumn.AllowEdit = false;
            this.delete.Visible = true;
            this.delete.VisibleIndex = 5;
            this.delete.Width = 38;
            // 
            // drop
            // 
            this.drop.AppearanceCell.Options.UseTextOptions = true;
            this.drop.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.drop.AppearanceHeader.Options.UseTextOptions = true;
            this.drop.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.drop.Caption = "删除";
            this.drop.FieldName = "drop";
            this.drop.Name = "drop";
            this.drop.OptionsColumn.AllowEdit = false;
            this.drop.Visible = true;
            this.drop.VisibleIndex = 6;
            this.drop.Width = 66;
            // 
            // audit
            // 
            this.audit.AppearanceCell.Options.UseTextOptions = true;
            this.audit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.audit.AppearanceHeader.Options.UseTextOptions = true;
            this.audit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.audit.Caption = "审核";
            this.audit.FieldName = "audit";
            this.audit.Name = "audit";
            this.audit.OptionsColumn.AllowEdit = false;
            this.audit.Visible = true;
            this.audit.VisibleIndex = 7;
            this.audit.Width = 38;
            // 
            // unau
            // 
            this.unau.AppearanceCell.Options.UseTextOptions = true;
            this.unau.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unau.AppearanceHeader.Options.UseTextOptions = true;
            this.unau.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unau.Caption = "弃审";
            this.unau.FieldName = "unau";
            this.unau.Name = "unau";
            this.unau.OptionsColumn.AllowEdit = false;
            this.unau.Visible = true;
            this.unau.VisibleIndex = 8;
            this.unau.Width = 38;
            // 
            // audit_r
            // 
            this.audit_r.AppearanceCell.Options.UseTextOptions = true;
            this.audit_r.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.audit_r.AppearanceHeader.Options.UseTextOptions = true;
            this.audit_r.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.audit_r.Caption = "入库审核";
            this.audit_r.FieldName = "audit_r";
            this.audit_r.Name = "audit_r";
            this.audit_r.OptionsColumn.AllowEdit = false;
            this.audit_r.Width = 70;
            // 
            // unau_r
            // 
            this.unau_r.AppearanceCell.Options.UseTextOptions = true;
            this.unau_r.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unau_r.AppearanceHeader.Options.UseTextOptions = true;
            this.unau_r.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unau_r.Caption = "入库弃审";
            this.unau_r.FieldName = "unau_r";
            this.unau_r.Name = "unau_r";
            this.unau_r.OptionsColumn.AllowEdit = false;
            this.unau_r.Width = 70;
            // 
            // finish
            // 
            this.finish.AppearanceCell.Options.UseTextOptions = true;
            this.finish.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.finish.AppearanceHeader.Options.UseTextOptions = true;
            this.finish.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.finish.Caption = "完成";
            this.finish.FieldName = "finish";
            this.finish.Name = "finish";
            this.finish.OptionsColumn.AllowEdit = false;
            this.finish.Width = 38;
            // 
            // wh
            // 
            this.wh.AppearanceCell.Options.UseTextOptions = true;
            this.wh.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wh.AppearanceHeader.Options.UseTextOptions = true;
            this.wh.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.wh.Caption = "仓库确认";
            this.wh.FieldName = "wh";
            this.wh.Name = "wh";
            this.wh.OptionsColumn.AllowEdit = false;
            this.wh.Width = 70;
            // 
            // unwh
            // 
            this.unwh.AppearanceCell.Options.UseTextOptions = true;
            this.unwh.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unwh.AppearanceHeader.Options.UseTextOptions = true;
            this.unwh.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unwh.Caption = "仓库取消";
            this.unwh.FieldName = "unwh";
            this.unwh.Name = "unwh";
            this.unwh.OptionsColumn.AllowEdit = false;
            this.unwh.Width = 70;
            // 
            // account
            // 
            this.account.Caption = "结算";
            this.account.FieldName = "account";
            this.account.Name = "account";
            this.account.OptionsColumn.AllowEdit = false;
            this.account.Width = 70;
            // 
            // acc
            // 
            this.acc.AppearanceCell.Options.UseTextOptions = true;
            this.acc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.acc.AppearanceHeader.Options.UseTextOptions = true;
            this.acc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.acc.Caption = "财务确认";
            this.acc.FieldName = "acc";
            this.acc.Name = "acc";
            this.acc.OptionsColumn.AllowEdit = false;
            this.acc.Width = 70;
            // 
            // unacc
            // 
            this.unacc.AppearanceCell.Options.UseTextOptions = true;
            this.unacc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unacc.AppearanceHeader.Options.UseTextOptions = true;
            this.unacc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unacc.Caption = "财务取消";
            this.unacc.FieldName = "unacc";
            this.unacc.Name = "unacc";
            this.unacc.OptionsColumn.AllowEdit = false;
            this.unacc.Width = 70;
            // 
            // arrived
            // 
            this.arrived.AppearanceCell.Options.UseTextOptions = true;
            this.arrived.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.arrived.Caption = "回车";
            this.arrived.FieldName = "arrived";
            this.arrived.Name = "arrived";
            this.arrived.OptionsColumn.AllowEdit = false;
            this.arrived.Width = 38;
            // 
            // unarv
            // 
            this.unarv.AppearanceCell.Options.UseTextOptions = true;
            this.unarv.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unarv.Caption = "取消回车";
            this.unarv.FieldName = "unarv";
            this.unarv.Name = "unarv";
            this.unarv.OptionsColumn.AllowEdit = false;
            this.unarv.Width = 70;
            // 
            // recieve
            // 
            this.recieve.AppearanceCell.Options.UseTextOptions = true;
            this.recieve.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.recieve.Caption = "回笼";
            this.recieve.FieldName = "recieve";
            this.recieve.Name = "recieve";
            this.recieve.OptionsColumn.AllowEdit = false;
            this.recieve.Width = 38;
            // 
            // unrcv
            // 
            this.unrcv.AppearanceCell.Options.UseTextOptions = true;
            this.unrcv.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.unrcv.Caption = "取消回笼";
            this.unrcv.FieldName = "unrcv";
            this.unrcv.Name = "unrcv";
            this.unrcv.OptionsColumn.AllowEdit = false;
            this.unrcv.Width = 70;
            // 
            // btnStartGrant
            // 
            this.btnStartGrant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStartGrant.Location = new System.Drawing.Point(12, 420);
            this.btnStartGrant.Name = "btnStartGrant";
            this.btnStartGrant.Size = new System.Drawing.Size(157, 42);
            this.btnStartGrant.TabIndex = 7;
            this.btnStartGrant.Text = "开始授权";
            this.btnStartGrant.Click += new System.EventHandler(this.btnStartGrant_Click);
            // 
            // panGrant
            // 
            this.panGrant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panGrant.Controls.Add(this.chkGrantFuns);
            this.panGrant.Controls.Add(this.btnSelectReverse);
            this.panGrant.Controls.Add(this.clLabel1);
            this.panGrant.Controls.Add(this.btnSelectNone);
            this.panGrant.Controls.Add(this.btnSelectAll);
            this.panGrant.Controls.Add(this.btnCancel);
            this.panGrant.Controls.Add(this.btnSave);
            this.panGrant.Location = new System.Drawing.Point(1, 415);
            this.panGrant.Name = "panGrant";
            this.panGrant.Size = new System.Drawing.Size(357, 77);
            this.panGrant.TabIndex = 10;
            this.panGrant.Visible = false;
            // 
            // chkGrantFuns
            // 
            this.chkGrantFuns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chkGrantFuns.Location = new System.Drawing.Point(167, 16);
            this.chkGrantFuns.MultiColumn = true;
            this.chkGrantFuns.Name = "chkGrantFuns";
            this.chkGrantFuns.Size = new System.Drawing.Size(183, 57);
            this.chkGrantFuns.TabIndex = 8;
            // 
            // btnSelectReverse
            // 
            this.btnSelectReverse.Location = new System.Drawing.Point(108, 41);
            this.btnSelectReverse.Name = "btnSelectReverse";
            this.btnSelectReverse.Size = new System.Drawing.Size(54, 25);
            this.btnSelectReverse.TabIndex = 4;
            this.btnSelectReverse.Text = "反向选择";
            this.btnSelectReverse.Click += new System.EventHandler(this.btnSelectReverse_Click);
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.Location = new System.Drawing.Point(167, 3);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(72, 14);
            this.clLabel1.TabIndex = 9;
            this.clLabel1.Text = "默认授权功能";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Location = new System.Drawing.Point(57, 41);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(46, 25);
            this.btnSelectNone.TabIndex = 3;
            this.btnSelectNone.Text = "全清";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(5, 41);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(46, 25);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(108, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(54, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(5, 11);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(98, 25);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // frmGrant
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 518);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmGrant";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "权限分配";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGrant_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlRoleAndUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGrant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panGrant)).EndInit();
            this.panGrant.ResumeLayout(false);
            this.panGrant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrantFuns)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarLargeButtonItem barRole;
        private DevExpress.XtraBars.BarLargeButtonItem barUser;
        private DevExpress.XtraBars.BarLargeButtonItem barRefresh;
        private DevExpress.XtraBars.BarLargeButtonItem barCopyGrant;
        private DevExpress.XtraBars.BarLargeButtonItem barExit;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private TALVITOR.Win.Forms.CLTreeList tlRoleAndUser;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private TALVITOR.Win.Forms.CLTreeList tlMenu;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.CheckedListBoxControl chkGrantFuns;
        private TALVITOR.Win.Forms.CLButton btnStartGrant;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnSave;
        private TALVITOR.Win.Forms.CLButton btnSelectReverse;
        private TALVITOR.Win.Forms.CLButton btnSelectNone;
        private TALVITOR.Win.Forms.CLButton btnSelectAll;
        private TALVITOR.Win.Forms.CLGrid gridGrant;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn cmenuname;
        private DevExpress.XtraGrid.Columns.GridColumn bselected;
        private DevExpress.XtraGrid.Columns.GridColumn cmenuid;
        private DevExpress.XtraGrid.Columns.GridColumn all;
        private DevExpress.XtraGrid.Columns.GridColumn read;
        private DevExpress.XtraGrid.Columns.GridColumn write;
        private DevExpress.XtraGrid.Columns.GridColumn delete;
        private DevExpress.XtraGrid.Columns.GridColumn drop;
        private DevExpress.XtraGrid.Columns.GridColumn audit;
        private DevExpress.XtraGrid.Columns.GridColumn unau;
        private DevExpress.XtraGrid.Columns.GridColumn audit_r;
        private DevExpress.XtraGrid.Columns.GridColumn unau_r;
        private DevExpress.XtraGrid.Columns.GridColumn finish;
        private DevExpress.XtraGrid.Columns.GridColumn wh;
        private DevExpress.XtraGrid.Columns.GridColumn unwh;
        private DevExpress.XtraGrid.Columns.GridColumn acc;
        private DevExpress.XtraGrid.Columns.GridColumn unacc;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLPanel panGrant;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarListItem barListItem1;
        private DevExpress.XtraBars.BarEditItem barAccount;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbAccount;
        private DevExpress.XtraBars.BarButtonItem barAccManager;
        private DevExpress.XtraGrid.Columns.GridColumn arrived;
        private DevExpress.XtraGrid.Columns.GridColumn unarv;
        private DevExpress.XtraGrid.Columns.GridColumn recieve;
        private DevExpress.XtraGrid.Columns.GridColumn unrcv;
        private DevExpress.XtraGrid.Columns.GridColumn account;
    }
}
