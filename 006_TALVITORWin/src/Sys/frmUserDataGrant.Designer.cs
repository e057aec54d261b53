namespace TALVITOR.Win.Sys
{
    partial class frmUserDataGrant
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barAccredit = new DevExpress.XtraBars.BarButtonItem();
            this.barGrantAllData = new DevExpress.XtraBars.BarButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barExit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.cmbGrants = new TALVITOR.Win.Forms.CLButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.clPanel2 = new TALVITOR.Win.Forms.CLPanel();
            this.gridUser = new TALVITOR.Win.Forms.CLGrid();
            this.gvUser = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gc_iuserid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_cusercode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_cusername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.gridGrantItem = new TALVITOR.Win.Forms.CLGrid();
            this.gvGrantItem = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).BeginInit();
            this.clPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGrantItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGrantItem)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barAccredit,
            this.barRefresh,
            this.barExit,
            this.barGrantAllData});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 4;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAccredit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barGrantAllData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barAccredit
            // 
            this.barAccredit.Caption = "授权";
            this.barAccredit.Id = 0;
            this.barAccredit.Name = "barAccredit";
            // 
            // barGrantAllData
            // 
            this.barGrantAllData.Caption = "授权所有权限给未授权的用户";
            this.barGrantAllData.Id = 3;
            this.barGrantAllData.Name = "barGrantAllData";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 1;
            this.barRefresh.Name = "barRefresh";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 2;
            this.barExit.Name = "barExit";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(642, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 414);
            this.barDockControlBottom.Size = new System.Drawing.Size(642, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 388);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(642, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 388);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.cmbGrants);
            this.clPanel1.Controls.Add(this.label1);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 26);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(642, 49);
            this.clPanel1.TabIndex = 4;
            // 
            // cmbGrants
            // 
            this.cmbGrants.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbGrants.BackColor = System.Drawing.Color.Transparent;
            this.cmbGrants.Caption = "授权对象";
            this.cmbGrants.Location = new System.Drawing.Point(10, 26);
            this.cmbGrants.Name = "cmbGrants";
            this.cmbGrants.SelectedItem = null;
            this.cmbGrants.Size = new System.Drawing.Size(200, 20);
            this.cmbGrants.TabIndex = 2;
            this.cmbGrants.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbGrants.SelectedIndexChanged += new System.EventHandler(this.cmbGrants_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(284, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据权限授权";
            // 
            // clPanel2
            // 
            this.clPanel2.Controls.Add(this.gridUser);
            this.clPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.clPanel2.Location = new System.Drawing.Point(0, 75);
            this.clPanel2.Name = "clPanel2";
            this.clPanel2.Size = new System.Drawing.Size(219, 339);
            this.clPanel2.TabIndex = 5;
            // 
            // gridUser
            // 
            this.gridUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUser.Location = new System.Drawing.Point(2, 2);
            this.gridUser.MainView = this.gvUser;
            this.gridUser.Name = "gridUser";
            this.gridUser.Size = new System.Drawing.Size(215, 335);
            this.gridUser.TabIndex = 8;
            this.gridUser.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUser});
            // 
            // gvUser
            // 
            this.gvUser.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gc_iuserid,
            this.gc_cusercode,
            this.gc_cusername});
            this.gvUser.GridControl = this.gridUser;
            this.gvUser.IndicatorWidth = 30;
            this.gvUser.Name = "gvUser";
            this.gvUser.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvUser.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvUser.OptionsBehavior.Editable = false;
            this.gvUser.OptionsCustomization.AllowColumnMoving = false;
            this.gvUser.OptionsMenu.EnableColumnMenu = false;
            this.gvUser.OptionsMenu.EnableFooterMenu = false;
            this.gvUser.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvUser.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvUser.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvUser.OptionsView.EnableAppearanceEvenRow = true;
            this.gvUser.OptionsView.ShowGroupPanel = false;
            this.gvUser.RowHeight = 23;
            this.gvUser.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvUser_FocusedRowChanged);
            // 
            // gc_iuserid
            // 
            this.gc_iuserid.Caption = "iuserid";
            this.gc_iuserid.FieldName = "iuserid";
            this.gc_iuserid.Name = "gc_iuserid";
            // 
            // gc_cusercode
            // 
            this.gc_cusercode.Caption = "工号";
            this.gc_cusercode.FieldName = "cusercode";
            this.gc_cusercode.Name = "gc_cusercode";
            this.gc_cusercode.Visible = true;
            this.gc_cusercode.VisibleIndex = 0;
            this.gc_cusercode.Width = 88;
            // 
            // gc_cusername
            // 
            this.gc_cusername.Caption = "姓名";
            this.gc_cusername.FieldName = "cusername";
            this.gc_cusername.Name = "gc_cusername";
            this.gc_cusername.Visible = true;
            this.gc_cusername.VisibleIndex = 1;
            this.gc_cusername.Width = 103;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(219, 75);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 339);
            this.splitterControl1.TabIndex = 6;
            this.splitterControl1.TabStop = false;
            // 
            // gridGrantItem
            // 
            this.gridGrantItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGrantItem.Location = new System.Drawing.Point(225, 75);
            this.gridGrantItem.MainView = this.gvGrantItem;
            this.gridGrantItem.Name = "gridGrantItem";
            this.gridGrantItem.Size = new System.Drawing.Size(417, 339);
            this.gridGrantItem.TabIndex = 7;
            this.gridGrantItem.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGrantItem});
            // 
            // gvGrantItem
            // 
            this.gvGrantItem.GridControl = this.gridGrantItem;
            this.gvGrantItem.IndicatorWidth = 30;
            this.gvGrantItem.Name = "gvGrantItem";
            this.gvGrantItem.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvGrantItem.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvGrantItem.OptionsBehavior.Editable = false;
            this.gvGrantItem.OptionsCustomization.AllowColumnMoving = false;
            this.gvGrantItem.OptionsMenu.EnableColumnMenu = false;
            this.gvGrantItem.OptionsMenu.EnableFooterMenu = false;
            this.gvGrantItem.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvGrantItem.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvGrantItem.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvGrantItem.OptionsView.EnableAppearanceEvenRow = true;
            this.gvGrantItem.OptionsView.ShowGroupPanel = false;
            this.gvGrantItem.RowHeight = 23;
            // 
            // frmUserDataGrant
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 414);
            this.Controls.Add(this.gridGrantItem);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.clPanel2);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmUserDataGrant";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据权限授权";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).EndInit();
            this.clPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGrantItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGrantItem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barAccredit;
        private DevExpress.XtraBars.BarButtonItem barRefresh;
        private DevExpress.XtraBars.BarButtonItem barExit;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private TALVITOR.Win.Forms.CLPanel clPanel2;
        private TALVITOR.Win.Forms.CLPanel clPanel1;
        private TALVITOR.Win.Forms.CLGrid gridGrantItem;
        private DevExpress.XtraGrid.Views.Grid.GridView gvGrantItem;
        private System.Windows.Forms.Label label1;
        private TALVITOR.Win.Forms.CLButtonEdit cmbGrants;
        private TALVITOR.Win.Forms.CLGrid gridUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUser;
        private DevExpress.XtraGrid.Columns.GridColumn gc_iuserid;
        private DevExpress.XtraGrid.Columns.GridColumn gc_cusercode;
        private DevExpress.XtraGrid.Columns.GridColumn gc_cusername;
        private DevExpress.XtraBars.BarButtonItem barGrantAllData;
    }
}
