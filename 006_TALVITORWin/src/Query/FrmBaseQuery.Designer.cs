namespace TALVITOR.Win.Query
{
    partial class frmBaseQuery
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSearch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSearchAdvance = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRelationOrder = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barShowGrid = new DevExpress.XtraBars.BarButtonItem();
            this.barSetColumn = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barPrintview = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDesinger = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barCopyQuery = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.txtSearchChar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barSearchChar = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.lblQueryName = new System.Windows.Forms.Label();
            this.queryFilter = new TALVITOR.Win.Query.QueryFilterApply();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gvBanded = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.clPanel2 = new TALVITOR.Win.Forms.CLPanel();
            this.pan = new TALVITOR.Win.Forms.CLPanel();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBanded)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).BeginInit();
            this.clPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pan)).BeginInit();
            this.pan.SuspendLayout();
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
            this.barSearch,
            this.barSearchAdvance,
            this.barRelationOrder,
            this.barSetColumn,
            this.barPrintview,
            this.barPrint,
            this.barExport,
            this.barDesinger,
            this.barCopyQuery,
            this.barExit,
            this.txtSearchChar,
            this.barSearchChar,
            this.barShowGrid});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 16;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchAdvance),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRelationOrder),
            new DevExpress.XtraBars.LinkPersistInfo(this.barShowGrid),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSetColumn, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrintview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDesinger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCopyQuery),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.txtSearchChar, "", false, true, true, 98),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearchChar)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barSearch
            // 
            this.barSearch.Caption = "查询";
            this.barSearch.Id = 0;
            this.barSearch.Name = "barSearch";
            // 
            // barSearchAdvance
            // 
            this.barSearchAdvance.Caption = "高级条件";
            this.barSearchAdvance.Id = 1;
            this.barSearchAdvance.Name = "barSearchAdvance";
            // 
            // barRelationOrder
            // 
            this.barRelationOrder.Caption = "联查";
            this.barRelationOrder.Id = 2;
            this.barRelationOrder.Name = "barRelationOrder";
            this.barRelationOrder.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barShowGrid
            // 
            this.barShowGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barShowGrid.Caption = "显示数据表";
            this.barShowGrid.Id = 15;
            this.barShowGrid.Name = "barShowGrid";
            this.barShowGrid.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSetColumn
            // 
            this.barSetColumn.Caption = "栏目设置";
            this.barSetColumn.Id = 3;
            this.barSetColumn.Name = "barSetColumn";
            // 
            // barPrintview
            // 
            this.barPrintview.Caption = "预览";
            this.barPrintview.Id = 4;
            this.barPrintview.Name = "barPrintview";
            // 
            // barPrint
            // 
            this.barPrint.Caption = "打印";
            this.barPrint.Id = 5;
            this.barPrint.Name = "barPrint";
            // 
            // barExport
            // 
            this.barExport.Caption = "导出";
            this.barExport.Id = 6;
            this.barExport.Name = "barExport";
            // 
            // barDesinger
            // 
            this.barDesinger.Caption = "设计";
            this.barDesinger.Id = 7;
            this.barDesinger.Name = "barDesinger";
            // 
            // barCopyQuery
            // 
            this.barCopyQuery.Caption = "复制为新账表";
            this.barCopyQuery.Id = 8;
            this.barCopyQuery.Name = "barCopyQuery";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 9;
            this.barExit.Name = "barExit";
            // 
            // txtSearchChar
            // 
            this.txtSearchChar.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.txtSearchChar.Edit = this.repositoryItemTextEdit1;
            this.txtSearchChar.EditValue = "";
            this.txtSearchChar.Id = 10;
            this.txtSearchChar.Name = "txtSearchChar";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barSearchChar
            // 
            this.barSearchChar.Caption = "搜索";
            this.barSearchChar.Id = 11;
            this.barSearchChar.Name = "barSearchChar";
            this.barSearchChar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSearchChar_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(802, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 503);
            this.barDockControlBottom.Size = new System.Drawing.Size(802, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 477);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(802, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 477);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.lblQueryName);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 26);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(802, 35);
            this.clPanel1.TabIndex = 4;
            // 
            // lblQueryName
            // 
            this.lblQueryName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblQueryName.Font = new System.Drawing.Font("黑体", 12F);
            this.lblQueryName.Location = new System.Drawing.Point(2, 2);
            this.lblQueryName.Name = "lblQueryName";
            this.lblQueryName.Size = new System.Drawing.Size(798, 31);
            this.lblQueryName.TabIndex = 0;
            this.lblQueryName.Text = "账表名称";
            this.lblQueryName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // queryFilter
            // 
            this.queryFilter.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.queryFilter.Appearance.Options.UseFont = true;
            this.queryFilter.dalQuery = null;
            this.queryFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.queryFilter.FilterItemCaptionMinWidth = 70;
            this.queryFilter.FilterItemWidth = 160;
            this.queryFilter.IsUsuallyFilterContainer = true;
            this.queryFilter.Location = new System.Drawing.Point(0, 0);
            this.queryFilter.Name = "queryFilter";
            this.queryFilter.Size = new System.Drawing.Size(802, 77);
            this.queryFilter.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(2, 2);
            this.grid.MainView = this.gvData;
            this.grid.MenuManager = this.barManager1;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(798, 358);
            this.grid.TabIndex = 6;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData,
            this.gvBanded});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gvData
            // 
            this.gvData.GridControl = this.grid;
            this.gvData.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gvData.GroupPanelText = "拖动列到这里进行汇总统计";
            this.gvData.IndicatorWidth = 32;
            this.gvData.Name = "gvData";
            this.gvData.OptionsBehavior.Editable = false;
            this.gvData.OptionsView.ColumnAutoWidth = false;
            this.gvData.OptionsView.EnableAppearanceEvenRow = true;
            this.gvData.RowHeight = 30;
            this.gvData.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvData_CustomDrawRowIndicator);
            this.gvData.EndGrouping += new System.EventHandler(this.gvData_EndGrouping);
            // 
            // gvBanded
            // 
            this.gvBanded.GridControl = this.grid;
            this.gvBanded.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.gvBanded.GroupPanelText = "拖动列到这里进行汇总统计";
            this.gvBanded.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.gvBanded.OptionsView.ColumnAutoWidth = false;
            this.gvBanded.OptionsView.EnableAppearanceEvenRow = true;
            this.gvBanded.Name = "gvBanded";
            this.gvBanded.OptionsBehavior.Editable = false;
            this.gvBanded.RowHeight = 30;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            // 
            // clPanel2
            // 
            this.clPanel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clPanel2.Controls.Add(this.queryFilter);
            this.clPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel2.Location = new System.Drawing.Point(0, 61);
            this.clPanel2.Name = "clPanel2";
            this.clPanel2.Size = new System.Drawing.Size(802, 80);
            this.clPanel2.TabIndex = 11;
            // 
            // pan
            // 
            this.pan.Controls.Add(this.grid);
            this.pan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan.Location = new System.Drawing.Point(0, 141);
            this.pan.Name = "pan";
            this.pan.Size = new System.Drawing.Size(802, 362);
            this.pan.TabIndex = 16;
            // 
            // frmBaseQuery
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 503);
            this.Controls.Add(this.pan);
            this.Controls.Add(this.clPanel2);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "frmBaseQuery";
            this.Text = "frmBaseQuery";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmBaseQuery_Load);
            this.Shown += new System.EventHandler(this.frmBaseQuery_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBanded)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).EndInit();
            this.clPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pan)).EndInit();
            this.pan.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region 显示信息用控件
        protected System.Windows.Forms.Label lblQueryName;
        #endregion

        private DevExpress.XtraBars.BarLargeButtonItem barPrintview;
        private DevExpress.XtraBars.BarLargeButtonItem barPrint;
        protected DevExpress.XtraBars.BarLargeButtonItem barExport;
        private DevExpress.XtraBars.BarLargeButtonItem barExit;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraBars.BarEditItem txtSearchChar;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarButtonItem barSearchChar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        protected DevExpress.XtraBars.Bar bar2;
        protected QueryFilterApply queryFilter;
        protected TALVITOR.Win.Forms.CLGrid grid;
        protected DevExpress.XtraBars.BarManager barManager1;
        protected DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvBanded;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvData;
        protected DevExpress.XtraBars.BarLargeButtonItem barSetColumn;
        protected DevExpress.XtraBars.BarLargeButtonItem barRelationOrder;
        protected DevExpress.XtraBars.BarLargeButtonItem barSearch;
        protected DevExpress.XtraBars.BarLargeButtonItem barSearchAdvance;
        protected TALVITOR.Win.Forms.CLPanel clPanel1;
        protected TALVITOR.Win.Forms.CLPanel clPanel2;

        protected DevExpress.XtraBars.BarLargeButtonItem barDesinger;
        protected DevExpress.XtraBars.BarLargeButtonItem barCopyQuery;
        protected TALVITOR.Win.Forms.CLPanel pan;
        private DevExpress.XtraBars.BarButtonItem barShowGrid;
    }
}
