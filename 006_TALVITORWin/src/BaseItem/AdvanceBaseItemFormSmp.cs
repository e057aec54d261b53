/*
 * A base master-data window: a toolbar, a title and search strip, a collapsible edit panel, and a
 * split area with a category tree beside a result grid. The constructor loads a query definition
 * into _dalQuery and works out the grant flags. Load sets the title and hides the edit panel, and
 * Shown builds the grid columns and runs the first query. Tree focus, the stopped-items box and
 * Find all rebuild one where clause from several filter sources and reload the grid. Add, edit and
 * save copy values between panEdit controls and a DataRow by matching control names to column
 * names, while _status and _loading decide which change handlers react.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;
using TALVITOR.Win.BaseItem;


namespace TALVITOR.Win.BaseItem
{
    /// <summary>
    /// Derived forms supply _dalBase, lstParentColumns and the edit controls, and override the
    /// virtual hooks whose default bodies throw when the DAL is not a CommonBaseItem.
    /// </summary>
    public class AdvanceBaseItemFormSmp : CLForm
    {
        #region Methods
        /// <summary>
        /// 窗体控件初始化
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem3;
        private DevExpress.XtraBars.BarLargeButtonItem barPrint;
        private DevExpress.XtraBars.BarLargeButtonItem barRefresh;
        /// <summary>
        /// The switch in barManager1_ItemClick matches this item by its Name string, so renaming
        /// the field or its Name means changing that case label too.
        /// </summary>
        private DevExpress.XtraBars.BarLargeButtonItem barColumnSettnigs;
        private DevExpress.XtraBars.BarLargeButtonItem barExport;
        private DevExpress.XtraBars.BarLargeButtonItem barExit;
        private BarLargeButtonItem barLargeButtonItem13;
        private ImageList imageList1;
        protected SplitContainerControl splitContainerControl1;
        protected Bar bar2;
        protected CLPanel clPanel1;
        protected CLTreeList tlView;
        private BarSubItem barSubItem1;
        protected CLCheckBox chkIncludeStopItem;
        protected BarLargeButtonItem barEditItem;
        protected BarLargeButtonItem barAddItem;
        protected BarLargeButtonItem barDeleteItem;
        protected BarLargeButtonItem barBatchUpdateItem;
        private BarLargeButtonItem barSearch;
        protected CLGrid grid;
        protected GridView gv;
        protected CLLabelSimple lblTitle;
        protected BarLargeButtonItem barAuditing;
        protected BarLargeButtonItem barUnauditing;
        private CLButton btnAddClass;
        /// <summary>
        /// Holds the edit fields. ClearItem, ValidateItem, SetItemValueToDataRow and
        /// LoadRowDataToForm look only at its direct Controls, so a field must sit directly in this
        /// panel and its Name must equal its data column name. Only InitTextChangeEvent descends
        /// into nested group boxes and panels.
        /// </summary>
        protected CLPanel panEdit;
        protected CLButton btnCancelUpdate;
        protected CLButton btnSaveUpdate;
        protected CLButton btnFindChar;
        protected CLButtonEdit txtFindChar;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns barManager1 and imageList1 because both were created with it as
            // their container, so disposing it releases them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Builds the layout. barManager1.ItemClick sends every toolbar click to
        /// barManager1_ItemClick. MaxItemId 32 sits above every fixed Id (9 to 31), so Ids from
        /// GetNewItemId do not clash with them. Controls added last are docked first, so the top
        /// stack is barDockControlTop at 0, clPanel1 at 46, and panEdit at 84 (46 + 38).
        /// splitContainerControl1 fills the rest from 259 (84 + 175), which leaves 491 - 259 = 232
        /// pixels of height. The tree keeps 239 pixels of that width, and the grid gets the other
        /// 434 pixels after the splitter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvanceBaseItemFormSmp));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barAddItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDeleteItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBatchUpdateItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barAuditing = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barUnauditing = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSearch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barColumnSettnigs = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem3 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem13 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnAddClass = new TALVITOR.Win.Forms.CLButton();
            this.tlView = new TALVITOR.Win.Forms.CLTreeList();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.btnFindChar = new TALVITOR.Win.Forms.CLButton();
            this.txtFindChar = new TALVITOR.Win.Forms.CLButtonEdit();
            this.chkIncludeStopItem = new TALVITOR.Win.Forms.CLCheckBox();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabelSimple();
            this.panEdit = new TALVITOR.Win.Forms.CLPanel();
            this.btnCancelUpdate = new TALVITOR.Win.Forms.CLButton();
            this.btnSaveUpdate = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStopItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panEdit)).BeginInit();
            this.panEdit.SuspendLayout();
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
            this.barLargeButtonItem1,
            this.barEditItem,
            this.barLargeButtonItem3,
            this.barPrint,
            this.barRefresh,
            this.barColumnSettnigs,
            this.barExit,
            this.barExport,
            this.barAddItem,
            this.barLargeButtonItem13,
            this.barDeleteItem,
            this.barSubItem1,
            this.barBatchUpdateItem,
            this.barSearch,
            this.barAuditing,
            this.barUnauditing});
            this.barManager1.LargeImages = this.imageList1;
            this.barManager1.MaxItemId = 32;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAddItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBatchUpdateItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAuditing, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barUnauditing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearch, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barColumnSettnigs, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barAddItem
            // 
            this.barAddItem.Caption = "添加";
            this.barAddItem.Id = 20;
            this.barAddItem.LargeImageIndex = 3;
            this.barAddItem.Name = "barAddItem";
            // 
            // barDeleteItem
            // 
            this.barDeleteItem.Caption = "删除";
            this.barDeleteItem.Id = 22;
            this.barDeleteItem.LargeImageIndex = 2;
            this.barDeleteItem.Name = "barDeleteItem";
            // 
            // barEditItem
            // 
            this.barEditItem.Caption = "修改";
            this.barEditItem.Id = 10;
            this.barEditItem.LargeImageIndex = 10;
            this.barEditItem.Name = "barEditItem";
            // 
            // barBatchUpdateItem
            // 
            this.barBatchUpdateItem.Caption = "批量更改";
            this.barBatchUpdateItem.Id = 27;
            this.barBatchUpdateItem.LargeImageIndex = 11;
            this.barBatchUpdateItem.Name = "barBatchUpdateItem";
            // 
            // barAuditing
            // 
            this.barAuditing.Caption = "审核";
            this.barAuditing.Id = 30;
            this.barAuditing.LargeImageIndex = 13;
            this.barAuditing.Name = "barAuditing";
            this.barAuditing.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barUnauditing
            // 
            this.barUnauditing.Caption = "弃审";
            this.barUnauditing.Id = 31;
            this.barUnauditing.LargeImageIndex = 14;
            this.barUnauditing.Name = "barUnauditing";
            this.barUnauditing.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSearch
            // 
            this.barSearch.Caption = "筛选";
            this.barSearch.Id = 28;
            this.barSearch.LargeImageIndex = 12;
            this.barSearch.Name = "barSearch";
            // 
            // barColumnSettnigs
            // 
            this.barColumnSettnigs.Caption = "列设置";
            this.barColumnSettnigs.Id = 16;
            this.barColumnSettnigs.LargeImageIndex = 4;
            this.barColumnSettnigs.Name = "barColumnSettnigs";
            // 
            // barPrint
            // 
            this.barPrint.Caption = "打印";
            this.barPrint.Id = 14;
            this.barPrint.LargeImageIndex = 6;
            this.barPrint.Name = "barPrint";
            // 
            // barExport
            // 
            this.barExport.Caption = "导出";
            this.barExport.Id = 19;
            this.barExport.LargeImageIndex = 9;
            this.barExport.Name = "barExport";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 17;
            this.barExit.LargeImageIndex = 7;
            this.barExit.Name = "barExit";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(679, 46);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 491);
            this.barDockControlBottom.Size = new System.Drawing.Size(679, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 46);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 445);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(679, 46);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 445);
            // 
            // barLargeButtonItem1
            // 
            this.barLargeButtonItem1.Caption = "新增";
            this.barLargeButtonItem1.Id = 9;
            this.barLargeButtonItem1.LargeImageIndex = 0;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // barLargeButtonItem3
            // 
            this.barLargeButtonItem3.Caption = "删除";
            this.barLargeButtonItem3.Id = 11;
            this.barLargeButtonItem3.Name = "barLargeButtonItem3";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 15;
            this.barRefresh.LargeImageIndex = 8;
            this.barRefresh.Name = "barRefresh";
            // 
            // barLargeButtonItem13
            // 
            this.barLargeButtonItem13.Caption = "删除";
            this.barLargeButtonItem13.Id = 21;
            this.barLargeButtonItem13.Name = "barLargeButtonItem13";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "操作";
            this.barSubItem1.Id = 26;
            this.barSubItem1.Name = "barSubItem1";
            this.barSubItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "BtnSave.png");
            this.imageList1.Images.SetKeyName(1, "heUndo.png");
            this.imageList1.Images.SetKeyName(2, "RemoveItem.png");
            this.imageList1.Images.SetKeyName(3, "AddItem.png");
            this.imageList1.Images.SetKeyName(4, "Customize.png");
            this.imageList1.Images.SetKeyName(5, "AddChildItem.png");
            this.imageList1.Images.SetKeyName(6, "BtnPrint.png");
            this.imageList1.Images.SetKeyName(7, "logout.png");
            this.imageList1.Images.SetKeyName(8, "view_refresh.png");
            this.imageList1.Images.SetKeyName(9, "script_save.png");
            this.imageList1.Images.SetKeyName(10, "EditPageHF.png");
            this.imageList1.Images.SetKeyName(11, "layers_stack_arrange_back.png");
            this.imageList1.Images.SetKeyName(12, "BtnSearch.png");
            this.imageList1.Images.SetKeyName(13, "CheckGrammarHS.png");
            this.imageList1.Images.SetKeyName(14, "RighsRestrictedHS.png");
            this.imageList1.Images.SetKeyName(15, "report_start.png");
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 259);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.btnAddClass);
            this.splitContainerControl1.Panel1.Controls.Add(this.tlView);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.grid);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(679, 232);
            this.splitContainerControl1.SplitterPosition = 239;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // btnAddClass
            // 
            this.btnAddClass.AllowFocus = false;
            this.btnAddClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddClass.Location = new System.Drawing.Point(0, 207);
            this.btnAddClass.Name = "btnAddClass";
            this.btnAddClass.Size = new System.Drawing.Size(239, 23);
            this.btnAddClass.TabIndex = 1;
            this.btnAddClass.Text = "类别管理";
            this.btnAddClass.Click += new System.EventHandler(this.btnAddClass_Click);
            // 
            // tlView
            // 
            this.tlView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlView.Location = new System.Drawing.Point(0, 0);
            this.tlView.Name = "tlView";
            this.tlView.OptionsBehavior.Editable = false;
            this.tlView.OptionsLayout.AddNewColumns = false;
            this.tlView.OptionsView.AutoWidth = false;
            this.tlView.OptionsView.EnableAppearanceEvenRow = true;
            this.tlView.Size = new System.Drawing.Size(239, 206);
            this.tlView.TabIndex = 0;
            this.tlView.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlView_FocusedNodeChanged);
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MainView = this.gv;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(434, 232);
            this.grid.TabIndex = 1;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gv
            // 
            this.gv.GridControl = this.grid;
            this.gv.IndicatorWidth = 30;
            this.gv.Name = "gv";
            this.gv.OptionsCustomization.AllowQuickHideColumns = false;
            this.gv.OptionsMenu.EnableColumnMenu = false;
            this.gv.OptionsMenu.EnableFooterMenu = false;
            this.gv.OptionsMenu.EnableGroupPanelMenu = false;
            this.gv.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gv.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gv.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gv.OptionsSelection.MultiSelect = true;
            this.gv.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv.OptionsView.ColumnAutoWidth = false;
            this.gv.OptionsView.EnableAppearanceEvenRow = true;
            this.gv.OptionsView.ShowGroupPanel = false;
            this.gv.RowHeight = 23;
            this.gv.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gv_FocusedRowChanged);
            this.gv.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_CustomDrawRowIndicator);
            this.gv.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gv_FocusedColumnChanged);
            this.gv.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gv_CustomRowCellEdit);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.btnFindChar);
            this.clPanel1.Controls.Add(this.txtFindChar);
            this.clPanel1.Controls.Add(this.chkIncludeStopItem);
            this.clPanel1.Controls.Add(this.lblTitle);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 46);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(679, 38);
            this.clPanel1.TabIndex = 10;
            // 
            // btnFindChar
            // 
            this.btnFindChar.AllowFocus = false;
            this.btnFindChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindChar.Location = new System.Drawing.Point(604, 7);
            this.btnFindChar.Name = "btnFindChar";
            this.btnFindChar.Size = new System.Drawing.Size(71, 23);
            this.btnFindChar.TabIndex = 4;
            this.btnFindChar.Text = "查找(&F)";
            this.btnFindChar.Click += new System.EventHandler(this.btnFindChar_Click);
            // 
            // txtFindChar
            // 
            this.txtFindChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFindChar.BackColor = System.Drawing.Color.Transparent;
            this.txtFindChar.Caption = "快速筛选";
            this.txtFindChar.EditValue = "";
            this.txtFindChar.Location = new System.Drawing.Point(396, 9);
            this.txtFindChar.Name = "txtFindChar";
            this.txtFindChar.SelectedItem = null;
            this.txtFindChar.Size = new System.Drawing.Size(202, 20);
            this.txtFindChar.StartEditByChinese = false;
            this.txtFindChar.TabIndex = 3;
            // 
            // chkIncludeStopItem
            // 
            this.chkIncludeStopItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIncludeStopItem.Enabled = false;
            this.chkIncludeStopItem.Location = new System.Drawing.Point(279, 8);
            this.chkIncludeStopItem.MenuManager = this.barManager1;
            this.chkIncludeStopItem.Name = "chkIncludeStopItem";
            this.chkIncludeStopItem.Properties.Caption = "包含已经停用";
            this.chkIncludeStopItem.Size = new System.Drawing.Size(93, 19);
            this.chkIncludeStopItem.TabIndex = 1;
            this.chkIncludeStopItem.Visible = false;
            this.chkIncludeStopItem.CheckedChanged += new System.EventHandler(this.chkIncludeStopItem_CheckedChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("黑体", 15F);
            this.lblTitle.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle.Location = new System.Drawing.Point(11, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 20);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "title";
            // 
            // panEdit
            // 
            this.panEdit.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.panEdit.Appearance.Options.UseBackColor = true;
            this.panEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panEdit.Controls.Add(this.btnCancelUpdate);
            this.panEdit.Controls.Add(this.btnSaveUpdate);
            this.panEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.panEdit.Location = new System.Drawing.Point(0, 84);
            this.panEdit.Name = "panEdit";
            this.panEdit.Size = new System.Drawing.Size(679, 175);
            this.panEdit.TabIndex = 15;
            // 
            // btnCancelUpdate
            // 
            this.btnCancelUpdate.Location = new System.Drawing.Point(598, 146);
            this.btnCancelUpdate.Name = "btnCancelUpdate";
            this.btnCancelUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnCancelUpdate.TabIndex = 21;
            this.btnCancelUpdate.Text = "取消(&C)";
            this.btnCancelUpdate.Click += new System.EventHandler(this.btnCancelUpdate_Click);
            // 
            // btnSaveUpdate
            // 
            this.btnSaveUpdate.Location = new System.Drawing.Point(512, 146);
            this.btnSaveUpdate.Name = "btnSaveUpdate";
            this.btnSaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnSaveUpdate.TabIndex = 20;
            this.btnSaveUpdate.Text = "保存(&S)";
            this.btnSaveUpdate.Click += new System.EventHandler(this.btnSaveUpdate_Click);
            // 
            // AdvanceBaseItemFormSmp
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 491);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panEdit);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "AdvanceBaseItemFormSmp";
            this.Text = "AdvanceBaseItemFormSmp";
            this.Load += new System.EventHandler(this.AdvanceBaseItemFormSmp_Load);
            this.Shown += new System.EventHandler(this.AdvanceBaseItemFormSmp_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvanceBaseItemFormSmp_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStopItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panEdit)).EndInit();
            this.panEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion BaseForm_Windows

        /// <summary>
        /// Most default behaviours work only when this is a DAL.BaseItem.CommonBaseItem: NewCode,
        /// RemoveNewCode, SaveItem, UpdateDataTable and LoadItemFromDB throw otherwise. No code in
        /// this class assigns it, so a derived form has to set it before LoadParentList, saving or
        /// batch updating.
        /// </summary>
        protected DAL.BaseData _dalBase;
        protected AdvanceBaseItemFormEdit _editForm;
        /// <summary>
        /// Identifies the menu for grant lookup. When no query sub id is given, its first two
        /// characters become the sub id, so a value shorter than two characters makes _initQuery
        /// throw. _checkgrant only checks grants when the value is longer than two characters.
        /// </summary>
        protected string _menuId = string.Empty;
        /// <summary>
        /// 单文件的DAL类名
        /// </summary>
        protected string _baseItemName = string.Empty;

        /// <summary>
        /// The tree's columns. Every element goes into the select list built by LoadParentList.
        /// Element 0 orders that query and drives the prefix filter in CreateParentFilter.
        /// SearchQuery reads Count, so the list must be assigned before the first query runs.
        /// </summary>
        protected List<BaseItemGridColumn> lstParentColumns;
        /// <summary>
        /// The lower-cased primary key column, set by LoadParentList. Edit, delete, reload and
        /// batch update use it to find the key editor in panEdit, to read key cells from the grid
        /// and to build key conditions.
        /// </summary>
        protected string _primaryColName = string.Empty;
        /// <summary>
        /// Raised while code fills the controls or the tree. edit_TextChange and
        /// tlView_FocusedNodeChanged then ignore these programmatic changes instead of treating
        /// them as user edits or new selections.
        /// </summary>
        protected bool _loading;
        /// <summary>
        /// 是否允许编辑
        /// </summary>
        protected bool _allowEdit = true;
        /// <summary>
        /// 是否允许审核
        /// </summary>
        protected bool _allowAuditing = true;
        /// <summary>
        /// 是否允许弃审
        /// </summary>
        protected bool _allowUnAuditing = true;

        /// <summary>
        /// 保存单据状态
        /// </summary>
        protected Entity.OrderStatusEnum _status = Entity.OrderStatusEnum.Nothing;
        /// <summary>
        /// An extra condition that SearchQuery ANDs in right after the auto filter. It must be
        /// given without a leading where.
        /// </summary>
        protected string _filterSqlUser = string.Empty;
        /// <summary>
        /// Caches the condition from the query's saved filter settings, or from the last advanced
        /// filter dialog. An empty value makes SearchQuery rebuild it from the saved settings. A
        /// tree change clears it, which drops any advanced filter.
        /// </summary>
        private string _filterSqlAuto = string.Empty;
        /// <summary>
        /// Holds the row filter built from the query's data-grant items. _initQuery computes it
        /// once for non-admins; for admins it stays empty.
        /// </summary>
        private string _filterDataGrant = string.Empty;

        /// <summary>
        /// The button editors behind the per-row modify and delete columns. InitGridButton creates
        /// them once, and every later column rebuild reuses them.
        /// </summary>
        private RepositoryItemButtonEdit btnDoDrop, btnDoModify;
        /// <summary>
        /// The two appended button columns. Their Names start with gcDo, which
        /// gv_FocusedColumnChanged tests. Print and Export hide them while producing output and
        /// show them again afterwards.
        /// </summary>
        private GridColumn gcDoDrop, gcDoModify;

        /// <summary>
        /// A re-entrance guard: while one toolbar action is still running, further toolbar clicks
        /// are dropped.
        /// </summary>
        private bool itemclicking = false;
        /// <summary>
        /// The query definition. It supplies the select template, the column settings, the filters,
        /// the print layout and the grants for print and export.
        /// </summary>
        protected DAL.Designer.QueryApply _dalQuery;
        /// <summary>
        /// The advanced filter dialog, kept between uses so it keeps its last conditions. Print
        /// also borrows its queryFilterApply1 to fill the report sections.
        /// </summary>
        private TALVITOR.Win.Query.frmQueryFilter frmFilter;

        /// <summary>
        /// Skips query loading and grant checks, so _dalQuery stays null here and every
        /// query-driven action needs it set some other way.
        /// </summary>
        public AdvanceBaseItemFormSmp()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Passes an empty sub id, so the query sub id falls back to the first two characters of
        /// menuId.
        /// </summary>
        public AdvanceBaseItemFormSmp(string menuId, string baseItemName)
            : this(menuId, baseItemName, string.Empty)
        {
        }

        public AdvanceBaseItemFormSmp(string menuId, string baseItemName,string querySubId)
        {
            // InitializeComponent has to run first, because _initQuery and _checkgrant write to
            // barPrint, barExport, barEditItem and lblTitle.
            InitializeComponent();
            try
            {
                _menuId = menuId;
                _baseItemName = baseItemName;
                if (!this.DesignMode)
                {
                    // The query loads before the grant check, so the title and the visibility of
                    // print and export come from the query definition.
                    _initQuery(_baseItemName, querySubId);
                    _checkgrant();
                }
            }
            catch (System.Exception err)
            {
                // Setup errors are shown rather than thrown, so the form still opens. A non-admin
                // user then gets no edit or audit rights.
                if (!LoginInformation.IsAdmin)
                {
                    _allowEdit = _allowAuditing = _allowUnAuditing = false;
                    barEditItem.Caption = "查看";
                }
                MsgBox.ShowErrorMessage(err.Message, "初始化失败");
            }
        }

        #region General Methods
        /// <summary>
        /// Returns the grant codes the current user holds for _menuId in the current account.
        /// _checkgrant looks for write, audit and unau in this list. The method is virtual, so a
        /// form can take its grants from somewhere else.
        /// </summary>
        protected virtual List<string> GetUserGrantOfMenu()
        {
            DAL.User.Grant dal = new TALVITOR.DAL.User.Grant();
            return dal.GetUserGrantOfMenu(LoginInformation.LoginUserId, LoginInformation.AccountCode, _menuId);
        }
        private void _checkgrant()
        {
            // Admins, and menu ids of two characters or fewer, skip the per-menu check and keep
            // every right this far.
            if ((!LoginInformation.IsAdmin) && _menuId.Length > 2)
            {
                List<string> userGrants = GetUserGrantOfMenu();
                // Each missing code clears only its own flag. For example, a list holding just
                // write keeps editing but removes auditing and unauditing.
                if (!userGrants.Contains("write"))
                {
                    _allowEdit = false;
                }

                if (!userGrants.Contains("audit"))
                {
                    _allowAuditing = false;
                }

                if (!userGrants.Contains("unau"))
                {
                    _allowUnAuditing = false;
                }
            }
            // The codingreadonly app setting turns off all three rights, admins included.
            if (PubConstant.AppSettingCache.Contains("codingreadonly"))
            {
                _allowEdit = false;
                _allowAuditing = false;
                _allowUnAuditing = false;
            }
            // The edit button stays enabled but gets a new caption, so users without write rights
            // can still open records, read-only.
            if (!_allowEdit)
            {
                barEditItem.Caption = "查看";
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="caption">窗体标题</param>
        protected void InitBaseItemPara(string caption)
        {

            // Runs from Load, where lblTitle already holds the caption from _initQuery. Wiring the
            // change events here, after every constructor has finished, also reaches the controls
            // that derived forms put into panEdit.
            this.Text = lblTitle.Text = caption;
            InitTextChangeEvent(panEdit);
        }

        /// <summary>
        /// Walks the control tree recursively, descending only into CLGroupBox and CLPanel
        /// children. With edit rights it hooks each supported editor's change event to
        /// edit_TextChange, so the first user change enables Save. Without rights it makes the same
        /// editors read-only or disabled instead.
        /// </summary>
        private void InitTextChangeEvent(Control ctlParent)
        {
            if (_allowEdit)
            {
                foreach (System.Windows.Forms.Control c in ctlParent.Controls)
                {
                    if (c is TALVITOR.Win.Forms.CLButtonEdit)
                    {
                        ((c as CLButtonEdit)).TextChange += new System.EventHandler(edit_TextChange);
                    }
                    else if (c is TALVITOR.Win.Forms.CLCheckBox)
                    {
                        ((c as CLCheckBox)).CheckedChanged += new System.EventHandler(edit_TextChange);
                    }
                    else if (c is TALVITOR.Win.Forms.CLComboBox)
                    {
                        (c as CLComboBox).TextChanged += new System.EventHandler(edit_TextChange);
                    }
                    else if (c is CLRadioGroup)
                    {
                        (c as CLRadioGroup).SelectedIndexChanged += new System.EventHandler(edit_TextChange);
                    }
                    else if (c is TALVITOR.Win.Forms.CLGroupBox || c is TALVITOR.Win.Forms.CLPanel)
                    {
                        InitTextChangeEvent((c as Control));
                    }
                }
            }
            else
            {
                foreach (System.Windows.Forms.Control c in ctlParent.Controls)
                {
                    if (c is TALVITOR.Win.Forms.CLButtonEdit)
                    {
                        (c as CLButtonEdit).ReadOnly = true;
                    }
                    else if (c is TALVITOR.Win.Forms.CLCheckBox)
                    {
                        (c as CLCheckBox).Enabled = false;
                    }
                    else if (c is TALVITOR.Win.Forms.CLComboBox)
                    {
                        (c as CLComboBox).Properties.ReadOnly = true;
                    }
                    else if (c is CLRadioGroup)
                    {
                        (c as CLRadioGroup).Enabled = false;
                    }
                    else if (c is TALVITOR.Win.Forms.CLGroupBox || c is TALVITOR.Win.Forms.CLPanel)
                    {
                        InitTextChangeEvent((c as Control));
                    }
                }
            }
        }

        /// <summary>
        /// 设置操作栏状态
        /// </summary>
        /// <param name="edit">是否处于编辑状态</param>
        /// <param name="showEditForm">显示编辑界面</param>
        protected virtual void SetBarStatus(bool edit,  bool showEditForm)
        {
            // Add, Delete and Batch update are enabled only with rights and outside editing. For
            // example, _allowEdit true and edit true disables all three.
            barAddItem.Enabled =
            barDeleteItem.Enabled =
            barBatchUpdateItem.Enabled = _allowEdit && !edit;
            // Edit is disabled only while a user with rights is already editing. Users without
            // rights can always press it to view a record.
            if (_allowEdit && edit)
            {
                barEditItem.Enabled = false;
            }
            else
            {
                barEditItem.Enabled = true;
            }
            // Opening the panel also disables Delete, so the open record cannot be deleted from
            // the toolbar while it is shown.
            if (showEditForm)
            {
                ShowEditForm();
                if (barDeleteItem.Enabled)
                {
                    barDeleteItem.Enabled = false;
                }
            }
            else
            {
                HiddenEditForm();
            }
            // Save always starts disabled; edit_TextChange turns it back on at the first real
            // change.
            btnSaveUpdate.Enabled = false;
        }

        /// <summary>
        /// A handler derived forms can wire to a category reference editor. In add or edit mode it
        /// asks NewCode for a code under the chosen category key. AddItem sets _status to Nothing
        /// while it fills the category field, so no code is made here during that step, and AddItem
        /// calls NewCode itself.
        /// </summary>
        protected void edtClass_AfterReference(object sender, EventArgs e)
        {
            if (_status != Entity.OrderStatusEnum.Nothing)
            {
                try
                {
                    NewCode(((sender as CLButtonEdit)).KeyValue);
                }
                catch (System.Exception err)
                {
                    MsgBox.ShowErrorMessage(err.Message, "新编码");
                }
            }
        }

        /// <summary>
        /// 操作栏按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Drops a click that arrives before the previous toolbar action has returned. Those
            // actions can open dialogs and message boxes that pump messages.
            if(itemclicking)
            {
                return;
            }
           
            itemclicking = true;
            try
            {
                // Dispatch goes by item Name. Items created by AddNewBarItem get generated names
                // that match no case here, so their clicks have to be handled elsewhere.
                switch (e.Item.Name)
                {
                    case "barAddItem":
                        AddItem();
                        break;
                    case "barDeleteItem":
                        DeleteItem();
                        break;
                    case "barEditItem":
                        EditItem();
                        break;
                    case "barBatchUpdateItem":
                        BatchUpdateItem();
                        break;
                    case "barSearch":
                        SearchQueryAdvance();
                        break;
                    case "barRefresh":
                        SearchQuery(false);
                        break;
                    case "barColumnSettnigs":
                        SetColumnSettings();
                        break;
                    case "barPrint":
                        Print();
                        break;
                    case "barExport":
                        Export();
                        break;
                    case "barExit":
                        Close();
                        break;
                }
            }
            catch (System.Exception err)
            {
                // Every exception from a toolbar action ends up here as a message box titled with
                // the form caption, and finally clears the guard even after an error.
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
            finally
            {
                itemclicking = false; 
            }
        }
       
        /// <summary>
        /// Asks the DAL for the next code under parentCode and writes it into the panEdit editor
        /// named after the primary key. When no such editor exists, the code is still requested but
        /// not shown. RemoveNewCode pairs with this call.
        /// </summary>
        protected virtual void NewCode(string parentCode)
        {
            if (_dalBase is TALVITOR.DAL.BaseItem.CommonBaseItem)
            {
                CLButtonEdit txt = panEdit.Controls[_primaryColName] as CLButtonEdit;
                if (txt != null)
                {
                    txt.Text = (_dalBase as TALVITOR.DAL.BaseItem.CommonBaseItem).NewCode(parentCode);
                }
            }
            else
            {
                throw new System.Exception("请实现算法");
            }
        }
        /// <summary>
        /// Releases the code that NewCode reserved, through the same DAL. It runs inside the save
        /// transaction, on cancel, before another row loads, and when the form closes. Derived
        /// forms with another DAL type must override it together with NewCode.
        /// </summary>
        protected virtual void RemoveNewCode()
        {
            if (_dalBase is TALVITOR.DAL.BaseItem.CommonBaseItem)
            {
                (_dalBase as TALVITOR.DAL.BaseItem.CommonBaseItem).RemoveNewCode();
            }
            else
            {
                throw new System.Exception("请实现算法");
            }
        }

        /// <summary>
        /// Empties panEdit before a new entry. Radio groups and nested containers are not touched.
        /// </summary>
        protected virtual void ClearItem()
        {
            foreach (System.Windows.Forms.Control c in panEdit.Controls)
            {
                if (c is Forms.CLButtonEdit)
                {
                    CLButtonEdit temp = (c as CLButtonEdit);
                    // A CLButtonEdit whose Tag is the string 1 keeps its value, so a field can
                    // carry over from one new item to the next.
                    if (temp.Tag == null || temp.Tag.ToString() != "1")
                    {
                        // A combo box that does not allow empty keeps its current item. Every
                        // other button edit, a text edit included, has both Text and KeyValue
                        // cleared whatever its AllowEmpty says.
                        if (temp.AllowEmpty || temp.AsTextEditType != TextEditTypeEnum.ComboBoxEdit)
                        {
                            temp.KeyValue = temp.Text = string.Empty;
                        }
                    }
                }
                else if (c is CLCheckBox)
                {
                    (c as CLCheckBox).Checked = false;
                }
            }
        }
        /// <summary>
        /// 添加项目
        /// </summary>
        protected virtual void AddItem()
        {
            // The focused tree node supplies the category, so without one nothing happens.
            if (tlView.FocusedNode == null)
            {
                return;
            }
            // A root node with no children means no category exists yet, so adding is refused with
            // a message.
            if (tlView.FocusedNode.Level == 0 && tlView.FocusedNode.Nodes.Count == 0)
            {
                MsgBox.ShowErrorMessage("请先添加分类！", "添加");
                return;
            }
            // _status stays Nothing during the setup steps, so change handlers such as
            // edtClass_AfterReference do not react to them.
            _status = Entity.OrderStatusEnum.Nothing;
            ClearItem();
            TreeListNode node = tlView.FocusedNode;
            // When the focused node has children, GetSubNode(node, true) picks a node below it as
            // the category for the new item.
            if (tlView.FocusedNode.Nodes.Count > 0)
            {
                node = tlView.GetSubNode(node, true);
            }
            if (node != null)
            {
                // The editor named after the tree's first column receives the category key from
                // node.Tag, and NewCode then makes a code under that same key.
                CLButtonEdit txt1 = panEdit.Controls[tlView.Columns[0].FieldName] as CLButtonEdit;
                if (txt1 != null)
                {
                    txt1.PerformReferenceBaseItem(node.Tag.ToString());
                }
                NewCode(node.Tag.ToString());
            }

            SetBarStatus(true, true);

            // Add is set only after the panel is open and filled, so the preparation above never
            // counts as a user edit.
            _status = Entity.OrderStatusEnum.Add;
        }
        /// <summary>
        /// 删除操作
        /// </summary>
        protected virtual void DeleteItem()
        {
            // Collects the selected rows. With nothing selected it falls back to the focused row;
            // a negative handle means there is no data row to delete.
            int[] indexs = gv.GetSelectedRows();
            if (indexs.Length == 0 && gv.FocusedRowHandle >= 0)
            {
                indexs = new int[] { gv.FocusedRowHandle };
            }
            if (indexs.Length == 0)
            {
                return;
            }
            if (MsgBox.ShowQuestionMessage("你确定要删除你选中的行吗?", "删除") == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            // Deletes from the last index down, so removing a row cannot shift the handles still
            // to be processed. With selections {2, 5}, row 5 goes first and handle 2 still points
            // at the same record. The key passed on is the display text of the primary column.
            for (int i = indexs.Length - 1; i >= 0; i--)
            {
                if (DeleteItem(gv.GetRowCellDisplayText(indexs[i], _primaryColName)))
                    gv.DeleteRow(indexs[i]);
            }
        }

        /// <summary>
        /// The per-key delete hook, which a derived form must override. It returns true to remove
        /// the row from the grid and false to keep it.
        /// </summary>
        protected virtual bool DeleteItem(object primaryKeyValue)
        {
            throw new System.Exception("请实现删除函数！");
        }
        /// <summary>
        /// Load the focused item for editing
        /// </summary>
        protected virtual void EditItem()
        {
            // A negative focused handle means no data row is focused, so there is nothing to load.
            if (gv.FocusedRowHandle < 0)
            {
                return;
            }
            LoadItem();
        }

        public void ShowItem(string primaryKeyValue)
        {
          
            if (gv.FocusedRowHandle < 0)
            {
                return;
            }
          
            LoadItem();
        }

        /// <summary>
        /// Checks only CLButtonEdits placed directly in panEdit. The first one that is required
        /// (AllowEmpty false), empty, enabled and visible gets an error naming its Caption and
        /// takes focus, and checking stops there. A hidden or disabled required field is therefore
        /// not checked.
        /// </summary>
        protected virtual bool ValidateItem()
        {
            foreach (System.Windows.Forms.Control c in panEdit.Controls)
            {
                if (c is CLButtonEdit)
                {
                    CLButtonEdit temp = c as CLButtonEdit;
                    if (temp.AllowEmpty == false && temp.Text.Length == 0 && temp.Enabled && temp.Visible)
                    {
                        MsgBox.ShowErrorMessage(temp.Caption + "不允许为空！", this.Text);
                        temp.Focus();
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Validate the current item, save it to the database and then reload its row in the grid.
        /// </summary>
        protected virtual bool SaveItem()
        {
            if (!ValidateItem())
            {
                return false;
            }
            // The editor named after the tree's first column has to exist in panEdit, which ties
            // the tree's key column to a field of the item.
            System.Windows.Forms.Control ctlMember = panEdit.Controls[tlView.Columns[0].FieldName];
            if (ctlMember == null)
            {
                throw new System.Exception("显示的第一列必须是关键字！");
            }

            if( !(_dalBase is TALVITOR.DAL.BaseItem.CommonBaseItem))
            {
                throw new System.Exception("请实先SaveItem函数！");
            }
            DAL.BaseItem.CommonBaseItem dal = (_dalBase as TALVITOR.DAL.BaseItem.CommonBaseItem);
            System.Data.DataRow drow = null;
            // A new item gets its row from AddRow. An edit uses row 0 of the DAL's DataTable,
            // which must still hold the record loaded earlier; an empty table means that record is
            // gone.
            if (_status == TALVITOR.Entity.OrderStatusEnum.Add)
            {
                drow = dal.AddRow();
            }
            else
            {
                drow = dal.DataTable.Rows.Count == 0 ? null : dal.DataTable.Rows[0];
                if (drow == null)
                {
                    throw new System.Exception("记录已经不存在，可能已经被删除或者变更！");
                }
            }
            // Values are copied into the row first, then UpdateDataTable writes them inside the
            // transaction.
            SetItemValueToDataRow(drow);
            dal.BeginTran();
            try
            {
                UpdateDataTable();
                // Releasing the reserved code inside the same transaction ties it to the commit.
                // If either step throws, the transaction rolls back and the exception reaches the
                // caller with _status unchanged.
                RemoveNewCode();
                dal.CommitTran();
            }
            catch
            {
                dal.RollbackTran();
                throw;
            }
            // Reloading with the status from before the save means an add appends a new grid row
            // and an edit overwrites the matching one.
            ReloadRowData(drow, _status);
            // After a successful save the form stays in edit mode on the saved record, with Save
            // disabled again.
            _status = Entity.OrderStatusEnum.Edit;
            SetBarStatus(false, true);
           
            return true;
        }

        /// <summary>
        /// Runs the query again for one key: slot {0} of SelectSqlString gets a where on the
        /// primary column and slot {1} gets an empty string, the same as in SearchQuery. Every grid
        /// column is then copied by name from the result, so each one has to exist there too. When
        /// the query returns nothing, the grid is left as it was.
        /// </summary>
        protected void ReloadRowData(System.Data.DataRow drow, TALVITOR.Entity.OrderStatusEnum status)
        {
            string primaryKeyText = EscapeSqlText(drow[_primaryColName].ToString());
            System.Data.DataTable dt = _dalQuery.ExecuteTable(string.Format(_dalQuery.SelectSqlString, " where " + _primaryColName + "='" + primaryKeyText + "'","" ));
            System.Data.DataTable gridDt = grid.DataSource as System.Data.DataTable;
            if (dt.Rows.Count > 0 && gridDt != null)
            {
                System.Data.DataRow rowlstNew = null;
                if (status != TALVITOR.Entity.OrderStatusEnum.Add)
                {
                    // For an edit the grid row is looked up by key; if it is no longer in the
                    // grid, nothing is updated.
                    System.Data.DataRow[] records = gridDt.Select(_primaryColName + "='" + primaryKeyText + "'");
                    if (records.Length > 0)
                    {
                        rowlstNew = records[0];
                    }
                }
                else
                {
                    // For an add a blank row is appended first and then filled column by column.
                    rowlstNew = gridDt.NewRow();
                    gridDt.Rows.Add(rowlstNew);
                }
                if (rowlstNew != null)
                {
                    System.Data.DataRow rowlstTemp = dt.Rows[0];
                    foreach (System.Data.DataColumn column in gridDt.Columns)
                    {
                        rowlstNew[column] = rowlstTemp[column.ColumnName];
                    }
                    if (gv.Columns[_primaryColName] != null)
                    {
                        // The row's table index is converted to a grid handle, because the two
                        // differ once the view is sorted or filtered.
                        gv.FocusedRowHandle = gv.GetRowHandle(gridDt.Rows.IndexOf(rowlstNew));
                    }
                }
            }


        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, turning a'b into a''b; null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 更新对应数据表记录
        /// </summary>
        protected virtual void UpdateDataTable()
        {
            if (!(_dalBase is TALVITOR.DAL.BaseItem.CommonBaseItem))
            {
                throw new System.Exception("请实先UpdateDataTable函数！");
            }
            DAL.BaseItem.CommonBaseItem dal = (_dalBase as DAL.BaseItem.CommonBaseItem);

            // UpdateRow writes the DAL's pending row changes. SaveItem calls this inside its
            // transaction, so an override must not open one of its own.
            dal.UpdateRow();
        }

        private bool TrySaveItem()
        {
            if (_loading)
            {
                return true;
            }
            if (btnSaveUpdate.Enabled)
            {
                if (_status == TALVITOR.Entity.OrderStatusEnum.Add || _status == TALVITOR.Entity.OrderStatusEnum.Edit)
                {
                    switch (MsgBox.ShowQuestionMessage("数据已经变更，是否要保存？", this.Text))
                    {
                        case DialogResult.No:
                            return true;
                    }
                    SaveItem();
                    return _status == Entity.OrderStatusEnum.Nothing ? true : false;
                }
            }
            return true;
        }
        /// <summary>
        /// Set the data of current items to data table by column name, we need build correct the name of column when we call set related method and add the column into data table.
        /// </summary>
        protected virtual void SetItemValueToDataRow(System.Data.DataRow drow)
        {
            // Only panEdit controls whose Name matches a column are written. A read-only editor is
            // skipped, so its column keeps whatever the row already holds: the defaults of a new
            // row, or the stored value of an edited one.
            System.Data.DataColumnCollection cols = drow.Table.Columns;
            foreach (Control con in panEdit.Controls)
            {
                if (con is CLButtonEdit)
                {
                    if (cols.Contains((con as CLButtonEdit).Name))
                    {
                        System.Type dataType = cols[(con as CLButtonEdit).Name].DataType;
                        CLButtonEdit txt = con as CLButtonEdit;
                        if (txt.ReadOnly)
                        {
                            continue;
                        }
                        switch (txt.AsTextEditType)
                        {
                            // Plain text editors are converted by column type through TypeConvert.
                            // A column of any other type behind a text editor, a DateTime for
                            // example, is not written.
                            case TextEditTypeEnum.TextEdit:
                            case TextEditTypeEnum.MemoEdit:
                                if (dataType == typeof(System.String))
                                {
                                    drow[con.Name] = txt.Text;
                                }
                                else if (dataType == typeof(System.Decimal))
                                {
                                    drow[con.Name] = Utility.TypeConvert.ToDecimal(txt.Text);
                                }
                                else if (dataType == typeof(System.Int32))
                                {
                                    drow[con.Name] = Utility.TypeConvert.ToInt(txt.Text);
                                }
                                else if (dataType == typeof(System.Int64))
                                {
                                    drow[con.Name] = Utility.TypeConvert.ToLng(txt.Text);
                                }
                                break;
                            case TextEditTypeEnum.ButtonEdit:
                                // A reference editor with a ReferenceCode stores its key, and an
                                // empty key becomes DBNull. Without a ReferenceCode it stores the
                                // typed text.
                                if (txt.ReferenceCode.Length > 0)
                                {
                                    drow[con.Name] = txt.KeyValue.Length == 0 ? (object)DBNull.Value : txt.KeyValue;
                                }
                                else
                                {
                                    drow[con.Name] = txt.Text;
                                }
                                break;
                            case TextEditTypeEnum.ComboBoxEdit:
                            case TextEditTypeEnum.ImageComboBoxEdit:
                                // An Int32 column stores the selected index, with -1 (nothing
                                // selected) becoming DBNull; picking the third item writes 2. A
                                // string column behind a locked list of ComboItems stores the
                                // chosen item's ItemCode, or DBNull when nothing is shown; any
                                // other string combo stores its visible text.
                                if (dataType == typeof(System.Int32))
                                {
                                    drow[con.Name] = txt.SelectedIndex < 0 ? (object)DBNull.Value : txt.SelectedIndex;
                                }
                                else if (dataType == typeof(string))
                                {
                                    if (txt.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                                         && txt.Items.Count > 0
                                    && txt.Items[0] is TALVITOR.Win.Forms.ComboItem)
                                    {
                                        if (txt.Text.Length == 0)
                                        {
                                            drow[con.Name] = DBNull.Value;
                                        }
                                        else
                                            drow[con.Name] = (txt.SelectedItem as ComboItem).ItemCode;
                                    }
                                    else
                                    {
                                        drow[con.Name] = txt.Text;
                                    }
                                }
                                break;
                            case TextEditTypeEnum.DateEdit:
                                // Date text is converted by TypeConvert.ToDBDateTime into the
                                // value stored for the column.
                                drow[con.Name] = Utility.TypeConvert.ToDBDateTime(txt.Text);
                                break;
                            default:
                                drow[con.Name] = txt.Text;
                                break;
                        }
                    }
                }
                else if (con is CLCheckBox)
                {
                    // Check boxes write only to Boolean columns, and radio groups only to Int32
                    // columns, where they store their SelectedIndex.
                    if (cols.Contains(con.Name) && cols[con.Name].DataType == typeof(System.Boolean))
                    {
                        drow[con.Name] = (con as CLCheckBox).Checked;
                    }
                }
                else if (con is CLRadioGroup)
                {
                    if (cols.Contains(con.Name) && cols[con.Name].DataType == typeof(System.Int32))
                    {
                        drow[con.Name] = (con as CLRadioGroup).SelectedIndex;
                    }
                }
            }
        }
        /// <summary>
        /// Add the modify and delete button columns to the grid
        /// </summary>
        protected virtual void InitGridButton()
        {
            // The editors and their click handlers are created once, so rebuilding the columns
            // never attaches a handler a second time.
            if (btnDoDrop == null)
            {
                btnDoDrop = grid.CreateRepositoryItemButton(null, "删除");
                btnDoModify = grid.CreateRepositoryItemButton(null, "修改");
                btnDoDrop.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btnDoDrop_ButtonClick);
                btnDoModify.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btnDoModify_ButtonClick);
            }
            gv.OptionsBehavior.Editable = true;
            foreach (GridColumn gc in gv.Columns)
            {
                gc.OptionsColumn.AllowEdit = false;
            }

            gcDoModify = new GridColumn();
            gcDoModify.Caption = "操作";
            gcDoModify.Name = "gcDoModify";
            gcDoModify.ColumnEdit = btnDoModify;
            gcDoModify.OptionsColumn.AllowEdit = true;
            gcDoModify.Visible = true;
            // Each VisibleIndex equals the column count at that moment, which puts the new column
            // last. With 8 data columns, modify gets 8, and drop then gets 9 because modify has
            // been added by then.
            gcDoModify.VisibleIndex = gv.Columns.Count;
            gcDoModify.Width = 100;

            gv.Columns.Add(gcDoModify);

            gcDoDrop = new GridColumn();
            gcDoDrop.Caption = "操作";
            gcDoDrop.Name = "gcDoDrop";
            gcDoDrop.ColumnEdit = btnDoDrop;
            gcDoDrop.OptionsColumn.AllowEdit = true;
            gcDoDrop.Visible = true;
            gcDoDrop.VisibleIndex = gv.Columns.Count;
            gcDoDrop.Width = 100;

            gv.Columns.Add(gcDoDrop);
            gcDoDrop.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            gcDoModify.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
        }

        private void btnDoDrop_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (MsgBox.ShowQuestionMessage("你确定要删除当前行吗?", "删除") == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            try
            {
                // Deletes by the focused row's key, and removes the row from the grid only when
                // the delete hook returns true.
                if (DeleteItem(gv.GetFocusedRowCellDisplayText(_primaryColName)))
                    gv.DeleteRow(gv.FocusedRowHandle);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void btnDoModify_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // Opens the focused row exactly as the Edit toolbar button does, with errors shown
                // as a message.
                EditItem();
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        protected void edit_TextChange(object sender, System.EventArgs e)
        {
            // Filling the panel from a record runs under _loading, so it never counts as a user
            // change.
            if (_loading)
            {
                return;
            }
            // Save is enabled only for users with edit rights; InitTextChangeEvent attaches this
            // handler only for them as well.
            if (_allowEdit && !btnSaveUpdate.Enabled)
            {
                btnSaveUpdate.Enabled = true;
            }
        }
        protected override bool BeforeSendTabByEnter()
        {
            // CLForm's hook for an Enter key. It acts only when Enter is pressed in a CLButtonEdit
            // marked TabEnd during add or edit. It then saves: if _status is still not Nothing
            // afterwards, it returns false and focus stays; otherwise AddItem starts the next
            // entry. Save errors go to the caller.
            if (ActiveControl != null && ActiveControl is CLButtonEdit && (ActiveControl as CLButtonEdit).TabEnd
                && _status != TALVITOR.Entity.OrderStatusEnum.Nothing)
            {
                try
                {
                    SaveItem();
                    if (_status != TALVITOR.Entity.OrderStatusEnum.Nothing)
                    {
                        return false;
                    }
                    AddItem();
                    return false;
                }
                catch
                {
                    throw;
                }
            }
            return true;
            
        }

        protected virtual void Rebound()
        {
            // Cancel: releases any reserved code, hides the panel and re-enables the toolbar
            // buttons the user's rights allow.
            RemoveNewCode();
            SetBarStatus(false, false);
        }

        /// <summary>
        /// 从数据库读取项目记录
        /// </summary>
        protected virtual System.Data.DataRow LoadItemFromDB(string primaryKeyValue)
        {
            // The default reads the record by key through CommonBaseItem.LoadRow; any other DAL
            // type has to override this.
            if (_dalBase is TALVITOR.DAL.BaseItem.CommonBaseItem)
            {
                return (_dalBase as DAL.BaseItem.CommonBaseItem).LoadRow(primaryKeyValue);
            }
            throw new System.Exception("请实先LoadItemFromDB函数!");
        }

        protected virtual void LoadItem()
        {
            // Releases any code reserved for an unsaved add before switching to another record.
            RemoveNewCode();
            if (gv.FocusedRowHandle != -1)
            {
                // _loading stays true while the controls are filled, so their change events do not
                // enable Save. finally clears it even when the load throws.
                _loading = true;
                try
                {
                    // The key is the display text of the grid's primary column, so the value is
                    // passed exactly as the grid shows it.
                    System.Data.DataRow drow = LoadItemFromDB(gv.GetFocusedRowCellDisplayText(_primaryColName));
                    LoadRowDataToForm(drow);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    _loading = false;
                }
            }
            // Users without rights end up in Nothing status, so Enter-to-save and the change
            // handlers stay inactive for them.
            _status = _allowEdit ? Entity.OrderStatusEnum.Edit : Entity.OrderStatusEnum.Nothing;
            SetBarStatus(false, true);
        }

        protected virtual void LoadRowDataToForm(System.Data.DataRow drow)
        {
            // The reverse of SetItemValueToDataRow: every panEdit editor whose Name is a column
            // shows that column's value, formatted by its edit type.
            System.Data.DataColumnCollection cols = drow.Table.Columns;
            foreach (Control con in panEdit.Controls)
            {
                if (con is CLButtonEdit)
                {
                    if (cols.Contains(con.Name))
                    {
                        System.Type dataType = cols[(con as CLButtonEdit).Name].DataType;
                        CLButtonEdit txt = con as CLButtonEdit;
                        switch (txt.AsTextEditType)
                        {
                            case TextEditTypeEnum.TextEdit:
                            case TextEditTypeEnum.MemoEdit:
                                if (dataType == typeof(System.String))
                                {
                                    txt.Text = Utility.TypeConvert.ToString(drow[con.Name]);
                                }
                                else if (dataType == typeof(System.Decimal))
                                {
                                    // Decimals use the editor's FormatString; 12.5 with N2, for
                                    // example, shows as 12.50.
                                    txt.Text = Utility.TypeConvert.ToDecimal(drow[con.Name]).ToString(txt.FormatString);
                                    
                                }
                                else
                                {
                                    // Other column types show an empty string for DBNull and
                                    // otherwise their converted text.
                                    txt.Text = drow[con.Name] == DBNull.Value ? string.Empty : Utility.TypeConvert.ToString(drow[con.Name]);
                                                
                                }
                                break;
                            case TextEditTypeEnum.ButtonEdit:
                                // A reference editor gets the stored key through
                                // PerformReferenceBaseItem rather than plain text.
                                txt.PerformReferenceBaseItem(Utility.TypeConvert.ToString(drow[con.Name]));
                                break;
                            case TextEditTypeEnum.ComboBoxEdit:
                            case TextEditTypeEnum.ImageComboBoxEdit:
                                if (dataType == typeof(System.Int32))
                                {
                                    // DBNull maps to -1, which clears the selection.
                                    txt.SelectedIndex = (drow[con.Name] == DBNull.Value ? -1 : Utility.TypeConvert.ToInt(drow[con.Name]));
                                }
                                else if (dataType == typeof(System.String))
                                {
                                    if (txt.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                                    && txt.Items.Count > 0
                                    && txt.Items[0] is TALVITOR.Win.Forms.ComboItem)
                                    {
                                        // A locked ComboItem list selects the item matching the
                                        // stored code; DBNull empties the text.
                                        if (drow[con.Name] == DBNull.Value)
                                        {
                                            txt.Text = string.Empty;
                                        }
                                        else
                                            txt.SelectComboItem(drow[con.Name].ToString());
                                    }
                                    else
                                    {
                                        txt.Text = Utility.TypeConvert.ToString(drow[con.Name]);
                                    }
                                }
                                break;
                            case TextEditTypeEnum.DateEdit:
                                // DBNull shows as empty text; any other value is formatted with
                                // the editor's FormatString.
                                txt.Text = (drow[con.Name] == DBNull.Value ? string.Empty : Utility.TypeConvert.ToDate(drow[con.Name]).ToString(txt.FormatString));
                                break;
                            case TextEditTypeEnum.TimeEdit:
                                string _val = Utility.TypeConvert.ToString(drow[con.Name]);
                                if (_val.Length == 0)
                                {
                                    // An empty time shows as midnight. DateTime.Parse gives a
                                    // time-only string today's date, so only the time part
                                    // matters.
                                    _val = "00:00:00";
                                }
                                txt.EditValue = System.DateTime.Parse(_val);
                                break;
                            case TextEditTypeEnum.LookUpEdit: //主要用于多选列表编辑
                                // LookUpEdit receives the raw value, DBNull included.
                                txt.EditValue = drow[con.Name];
                                break;
                            default:
                                txt.Text = Utility.TypeConvert.ToString(drow[con.Name]);
                                break;
                        }
                    }
                }
                else if (con is CLCheckBox)
                {
                    // Check boxes read only Boolean columns and radio groups only Int32 columns,
                    // the same pairing used when saving.
                    if (cols.Contains(con.Name) && cols[con.Name].DataType == typeof(System.Boolean))
                    {
                        (con as CLCheckBox).Checked = Utility.TypeConvert.ToBool(drow[con.Name]);
                    }
                }
                else if (con is CLRadioGroup)
                {
                    if (cols.Contains(con.Name) && cols[con.Name].DataType == typeof(System.Int32))
                    {
                        (con as CLRadioGroup).SelectedIndex = Utility.TypeConvert.ToInt(drow[con.Name]);
                    }
                }
            }
        }

        public void ShowEditForm()
        {
            // The panel is hidden by Visible, not by a height of 0: under Mono a 0-high panel can
            // read back its former height.
            if (!panEdit.Visible)
            {
                panEdit.Visible = true;
                // Focuses the first CLButtonEdit in the panel's Controls order, which can differ
                // from the tab order.
                foreach (Control c in panEdit.Controls)
                {
                    if (c is CLButtonEdit)
                    {
                        c.Focus();
                        break;
                    }
                }
            }
        }

        public void HiddenEditForm()
        {
            if (panEdit.Visible)
            {
                panEdit.Visible = false;
            }
        }
       
        protected virtual void BatchUpdateItem()
        {
            // Batch update is limited to admins whatever the per-menu grants say.
            if (!LoginInformation.IsAdmin)
            {
                MsgBox.ShowErrorMessage("该功能只能由管理员操作！", "批量更新");
                return;
            }
            // The dialog receives 1 when at most one row is selected and 2 when several are.
            AdvanceBaseItemBatchUpdateForm frm = new AdvanceBaseItemBatchUpdateForm(_dalQuery, gv.GetSelectedRows().Length <= 1 ? 1 : 2);
            // If the dialog is already disposed after construction, nothing is shown.
            if(frm.IsDisposed)
            {
                return ;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The wait dialog is closed in finally, so a failed update still removes it before
                // the error moves on.
                MsgBox.CreateWaitDialog("正在批量更新");
                try
                {
                    BatchUpdateItem(frm.UpdateRange, frm.UpdateFldCode, frm.UpdateType,
                         frm.UpdateValue, frm.ReplaceOriginText, frm.ReplaceResultText, frm.UpdateSimpleCode,frm.UpdateSimpleCodeFromFieldName);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    MsgBox.StopWaitDialog();
                }
            }
        }
        /// <summary>
        /// 批量更新项目
        /// </summary>
        protected void BatchUpdateItem(int updateRange, string updateFldCode, int updateType, object updateValue, string replaceOriginText, string repalceResultText, bool isUpdatesmpname, string updatesmpnameFromSourceName)
        {
            // Builds one update template of the form update table set field={0} where key='{1}'
            // and runs it per key in a single transaction on _dalBase, then reloads the grid.
            // updateRange 0 covers the whole table, 1 every row shown in the grid, and any other
            // value the selected rows or the focused one. The found query item gives the field
            // expression (cqryfield), its table (ctblcode) and its data type (idatatype).
            System.Data.DataRow fldItem = _dalQuery.FindRow(updateFldCode);
            string updateFld = fldItem["cqryfield"].ToString();
            string updateTbl = Utility.TypeConvert.ToString(fldItem["ctblcode"]);
            string keyField = _primaryColName;
            // A field from a table other than the query's primary table is updated through the
            // relation row, using its join column (cJoinColumn2) as the key column of that table.
            if(!updateTbl.Equals(_dalQuery.PrimaryTable,StringComparison.OrdinalIgnoreCase))
            {
                System.Data.DataRow[] relRows = _dalQuery.QuerySourceTable.Select("cFieldName='" + _dalQuery.PrimaryTable + "' and cJoinTable='" + updateTbl + "'");
                if (relRows.Length == 0)
                {
                    // A field outside the primary table with no relation row to reach it cannot be
                    // updated.
                    throw new System.Exception("无法更新的字段！");
                }
                keyField = Utility.TypeConvert.ToString(relRows[0]["cJoinColumn2"]);
            }
            
                      
            string cmdText = string.Empty;
            if (!isUpdatesmpname)
            {
                // updateType 1 with an empty value writes SQL null whatever the field's type.
                if (updateType == 1 && (updateValue == null || updateValue.ToString().Length == 0))
                {
                    cmdText = "null";
                }
                else
                {
                    TALVITOR.Entity.DataTypeEnum updateValueDatatype = (TALVITOR.Entity.DataTypeEnum)Utility.TypeConvert.ToInt(fldItem["idatatype"]);
                    switch (updateValueDatatype)
                    {
                        case Entity.DataTypeEnum.String:
                            if (updateType == 0)
                            {
                                // updateType 0 on a string field is a server-side text replace:
                                // replacing ab with cd yields replace(field,'ab','cd'), applied to
                                // each targeted row. An empty search text is refused.
                                if (replaceOriginText.Length == 0)
                                {
                                    throw new System.Exception("请设置替换前文本内容！");
                                }
                                cmdText = "replace(" + updateFld + ",'" + EscapeSqlText(replaceOriginText) + "','" + EscapeSqlText(repalceResultText) + "')";
                            }
                            else
                                cmdText = "'" + EscapeSqlText(updateValue.ToString()) + "'";
                            break;
                        case Entity.DataTypeEnum.DateTime:
                            cmdText = "'" + EscapeSqlText(updateValue.ToString()) + "'";
                            break;
                        case Entity.DataTypeEnum.Bool:
                            // A Bool field is written as 1 when the value equals that literal
                            // caption, and as 0 for anything else.
                            cmdText = updateValue.ToString() == "是" ? "1" : "0";
                            break;
                        default:
                            cmdText = "'" + EscapeSqlText(updateValue.ToString()) + "'";
                            break;
                    }
                }
            }
            string updateCmd = "update " + updateTbl + " set " + updateFld + "={0} where " + keyField + "='{1}'";
            // When a per-row value comes from the grid (ranges 1 and 2), its source column has to
            // be a grid column.
            if (isUpdatesmpname && updateRange > 0 && gv.Columns[updatesmpnameFromSourceName] == null)
            {
                throw new System.Exception("来源名称字段必须要显示！");
            }
            TALVITOR.DAL.DataExchangeTask exchangeTask = null;
            // Exchange tracking exists only when CheckHadUploadItem reports it, and NeedExchange
            // then decides whether each updated key gets queued.
            if (TALVITOR.DAL.DataExchangeTask.CheckHadUploadItem())
            {
                exchangeTask = new TALVITOR.DAL.DataExchangeTask(_dalBase.Connect, updateTbl);
            }
            _dalBase.BeginTran();
            try
            {
                if (updateRange == 0)
                {
                    if (isUpdatesmpname)
                    {
                        // Reads every key and source value of the table and updates the rows one
                        // at a time.
                        System.Data.DataTable dtTemp = _dalBase.ExecuteTable("select " + keyField + "," + updatesmpnameFromSourceName + " from " + updateTbl);
                        foreach (System.Data.DataRow row in dtTemp.Rows)
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateCmd, "'" + EscapeSqlText(Utility.StringHelper.GetChineseFirstChar(row[updatesmpnameFromSourceName].ToString())) + "'", EscapeSqlText(row[keyField].ToString())));
                            AfterBatchUpdateItem(updateFld, row[keyField].ToString());
                            if (exchangeTask != null && exchangeTask.NeedExchange)
                            {
                                exchangeTask.CreateNewExchangeTask(row[keyField].ToString(), TALVITOR.Entity.DataActionEnum.Update);
                            }
                        }
                    }
                    else
                    {
                        // Without per-row values a single unconditioned update covers the whole
                        // table. Keys are read afterwards only when exchange tasks have to be
                        // queued, and AfterBatchUpdateItem is not called in this branch.
                        updateCmd = "update " + updateTbl + " set " + updateFld + "={0}";
                        _dalBase.ExecuteNonQuery(string.Format(updateCmd, cmdText));
                        if (exchangeTask != null && exchangeTask.NeedExchange)
                        {
                            System.Data.DataTable dtKeys = _dalBase.ExecuteTable("select " + keyField + " from " + updateTbl);
                            foreach (System.Data.DataRow row in dtKeys.Rows)
                            {
                                exchangeTask.CreateNewExchangeTask(row[keyField].ToString(), TALVITOR.Entity.DataActionEnum.Update);
                            }
                        }
                    }
                }
                else if (updateRange == 1)
                {
                    // Handles 0 to RowCount - 1 are the rows visible in the grid in view order, so
                    // grid filters limit the update.
                    for (int i = 0; i < gv.RowCount; i++)
                    {
                        if (isUpdatesmpname)
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateCmd, "'" + EscapeSqlText(Utility.StringHelper.GetChineseFirstChar(gv.GetRowCellDisplayText(i, updatesmpnameFromSourceName))) + "'", EscapeSqlText(gv.GetRowCellDisplayText(i, _primaryColName))));
                        }
                        else
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateCmd, cmdText, EscapeSqlText(gv.GetRowCellDisplayText(i, _primaryColName))));
                        }
                        AfterBatchUpdateItem(updateFld, gv.GetRowCellDisplayText(i, _primaryColName));
                        if (exchangeTask != null && exchangeTask.NeedExchange)
                        {
                            exchangeTask.CreateNewExchangeTask(gv.GetRowCellDisplayText(i, _primaryColName), TALVITOR.Entity.DataActionEnum.Update);
                        }
                    }
                }
                else
                {
                    // Falls back to the focused row when nothing is selected, the same as
                    // DeleteItem.
                    int[] indexs = gv.GetSelectedRows();
                    if (indexs.Length == 0 && gv.FocusedRowHandle >= 0)
                    {
                        indexs = new int[] { gv.FocusedRowHandle };
                    }
                    foreach (int idx in indexs)
                    {
                        if (isUpdatesmpname)
                        {
                            // Here the source value comes from the underlying DataRow, not from
                            // the display text used for range 1.
                            _dalBase.ExecuteNonQuery(string.Format(updateCmd, "'" + EscapeSqlText(Utility.StringHelper.GetChineseFirstChar(gv.GetDataRow(idx)[updatesmpnameFromSourceName].ToString())) + "'", EscapeSqlText(gv.GetRowCellDisplayText(idx, _primaryColName))));
                        }
                        else
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateCmd, cmdText, EscapeSqlText(gv.GetRowCellDisplayText(idx, _primaryColName))));
                        }
                        AfterBatchUpdateItem(updateFld, gv.GetRowCellDisplayText(idx, _primaryColName));
                        if (exchangeTask != null && exchangeTask.NeedExchange)
                        {
                            exchangeTask.CreateNewExchangeTask(gv.GetRowCellDisplayText(idx, _primaryColName), TALVITOR.Entity.DataActionEnum.Update);
                        }
                    }
                }
                _dalBase.CommitTran();
            }
            catch
            {
                _dalBase.RollbackTran();
                throw;
            }
            // The grid is reloaded only after the commit, so it shows the stored values. On
            // failure this step is skipped and the exception moves on.
            SearchQuery(false);
        }

        /// <summary>
        /// A per-key hook called inside the batch transaction after each row's update, for every
        /// branch except the whole-table update without per-row values.
        /// </summary>
        protected virtual void AfterBatchUpdateItem(string updateFldName, string primaryValue)
        { }
        protected virtual void EditBateItemClass()
        {
            throw new System.Exception("请实现类别管理方法:EditBateItemClass");
        }
        private void btnAddClass_Click(object sender, EventArgs e)
        {
            try
            {
                // Category management belongs to derived forms; the default throws, and its
                // message is shown to the user.
                EditBateItemClass();
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, "类别管理");
            }
        }

        private void _initQuery(string qryName,string subId)
        {
            _dalQuery = new DAL.Designer.QueryApply();
            // The sub id falls back to the first two characters of _menuId, so a menu id of 0102
            // loads sub id 01.
            _dalQuery.LoadQuery(qryName,subId.Length == 0 ? _menuId.Substring(0,2) : subId);
            // Admins keep print and export. Other users see each button only when the query grants
            // it. Export is also disabled, and Print copies that state into the printing system's
            // AllowExport.
            if(!LoginInformation.IsAdmin)
            {
                bool checkPrintBtnGrant = false;
                bool checkExportBtnGrant = false;
                _dalQuery.CheckPrintDataGrant(LoginInformation.LoginUserId,ref checkPrintBtnGrant,ref checkExportBtnGrant);
                barPrint.Visibility = checkPrintBtnGrant ? BarItemVisibility.Always : BarItemVisibility.Never;
                barExport.Visibility = checkExportBtnGrant ? BarItemVisibility.Always : BarItemVisibility.Never;
                barExport.Enabled = checkExportBtnGrant;
                // The row-level data grant filter is built here, before the first CreateSelectSql.
                _dalQuery.CreateDataGrandSql();
                _filterDataGrant = _dalQuery.GetDataGrandSql();
            }
            
            // The query caption becomes the title, and Load applies it again through
            // lblTitle.Text.
            this.Text = lblTitle.Text = _dalQuery.QryCaption;
        }

        protected virtual string GetFilterNotStopItem()
        {
            // Qualifies the flag with the primary table when one is known: a primary table named
            // item gives item.bstopflag=0, otherwise the result is bstopflag=0.
            string sql = string.Empty;
            if (_dalQuery.PrimaryTable.Length > 0)
            {
                sql = sql + _dalQuery.PrimaryTable +".";
            }
            sql += "bstopflag=0";
            return sql;
        }

        protected virtual string GetFilterByUser(string findChar)
        {
            // The default accepts only an empty search text and returns no condition. Forms that
            // support Find override it to return a condition without a leading where.
            if (findChar.Length > 0)
            {
                throw new System.Exception("请实现GetFilterByUser的方法！");
            }
            return string.Empty;
        }

        /// <summary>
        /// 刷新整个表格
        /// </summary>
        /// <param name="rebuildGridColumn"></param>
        protected virtual void SearchQuery(bool rebuildGridColumn)
        {
            // ANDs the condition parts in this order: auto filter, user filter, the DAL's
            // data-grant filter, the query's data-grant filter, the tree prefix, the not-stopped
            // flag and the Find text. The result fills slot {0} of SelectSqlString, and slot {1}
            // is left empty. For example, auto a=1 and tree node 01 give where a=1 and table.field
            // like '01%'.
            MsgBox.CreateWaitDialog("请耐心等待", "正在查询数据");
            try
            {
                if (rebuildGridColumn)
                {
                    // Regenerates SelectSqlString and the grid columns from tblColsSetting, and
                    // the button columns are appended again afterwards. A new advanced filter or a
                    // changed column setting therefore passes true.
                    _dalQuery.CreateSelectSql(true);
                    grid.CreateGridColumns(_dalQuery.tblColsSetting);
                    InitGridButton();
                }
                string filterSql = string.Empty;
                StringBuilder sbFilterSql = new StringBuilder();

                // An empty cache, as after a tree change, is refilled from the query's saved
                // filter settings.
                if (_filterSqlAuto.Length == 0)
                {
                    _filterSqlAuto = _dalQuery.CreateFilterSql(DAL.Designer.FilterPart.AllSetting);
                }
                if (_filterSqlAuto.Length > 0 && _filterSqlAuto.StartsWith(" where ", StringComparison.OrdinalIgnoreCase))
                {
                    // Substring(7) drops the seven characters of ' where ', so the condition can
                    // be joined to the others with and.
                    _filterSqlAuto = _filterSqlAuto.Substring(7);
                }
                sbFilterSql.Append(_filterSqlAuto);
                if (_filterSqlUser.Length > 0)
                {
                    if(sbFilterSql.Length>0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(_filterSqlUser);
                }
                // Non-admins see only the rows their data rights allow (sys_tableref).
                if (_dalBase is DAL.BaseItem.CommonBaseItem && (_dalBase as DAL.BaseItem.CommonBaseItem).DataGrantFilterSql.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append((_dalBase as DAL.BaseItem.CommonBaseItem).DataGrantFilterSql);
                }
                // Non-admins also see only the rows the query's data-grant items allow (DataGrand).
                if (_filterDataGrant.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(_filterDataGrant);
                }

                // Only nodes below the root add a category prefix; the root node at level 0 lists
                // every item. A focused node is required here.
                if (lstParentColumns.Count > 0 && tlView.FocusedNode.Level > 0)
                {
                    CreateParentFilter(ref sbFilterSql);
                }
                
                // Stopped items are hidden only when the box is enabled, which LoadParentList does
                // when the table has a bstopflag column, and the box is unticked.
                if (chkIncludeStopItem.Enabled && !chkIncludeStopItem.Checked)
                {
                    bool stopFilter = true;
                    if (stopFilter)
                    {
                        if (sbFilterSql.Length > 0)
                        {
                            sbFilterSql.Append(" and ");
                        }
                        sbFilterSql.Append(GetFilterNotStopItem());
                    }
                }
                // The Find text is trimmed, then turned into a condition by GetFilterByUser.
                string tempFilterStr = GetFilterByUser(this.txtFindChar.Text.Trim());
                if (tempFilterStr.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(tempFilterStr);
                }

                filterSql = sbFilterSql.ToString();

                System.Data.DataTable dt = _dalQuery.ExecuteTable(string.Format(_dalQuery.SelectSqlString,(filterSql.Length>0 ? " where " +filterSql:string.Empty),string.Empty));
                // The previous table is disposed and detached before the new one is bound.
                if (grid.DataSource != null)
                {
                    (grid.DataSource as System.Data.DataTable).Dispose();
                    grid.DataSource = null;
                }
                grid.DataSource = dt;
                // Formula columns, row height, formats, column widths and indicator width are set
                // again for every new binding.
                grid.CalcGridFormulaColumns(_dalQuery.tblColsSetting);
                if (_dalQuery.RowHeight > 0)
                {
                    gv.RowHeight = _dalQuery.RowHeight;
                }
                grid.SetColumnFormatByQueryItem(_dalQuery.QueryItemsTable,false);
                grid.TryBestFitColumns();
                grid.BestIndicatorWidth();
            }
            catch
            {
                throw;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>
        /// 高级筛选
        /// </summary>
        protected void SearchQueryAdvance()
        {
           
            //窗体获取条件
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                // The dialog is created once and reused, so it keeps its earlier conditions. A
                // dialog that is already disposed after construction is dropped without being
                // shown.
                frmFilter = new TALVITOR.Win.Query.frmQueryFilter(_dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            if (frmFilter.ShowDialog() == DialogResult.OK)
            {
                // The dialog's where replaces the auto filter, which SearchQuery strips of a
                // leading ' where '. Then the select and the columns are rebuilt.
                _filterSqlAuto = frmFilter.FilterSqlWhere;
                SearchQuery(true);
            }
        }

        protected virtual void CreateParentFilter(ref StringBuilder sbFilterSqlAuto)
        {
            // Filters by prefix on the first tree column. Node key 01 gives table.field like
            // '01%', which matches every key starting with 01, such as 0101. The table prefix is
            // left out when the query item has no ctblcode.
            System.Data.DataRow colRow = _dalQuery.FindRow(lstParentColumns[0].ColName);
            if (colRow != null)
            {
                if (sbFilterSqlAuto.Length > 0)
                {
                    sbFilterSqlAuto.Append(" and ");
                }
                if (Utility.TypeConvert.ToString(colRow["ctblcode"]).Length > 0)
                {
                    sbFilterSqlAuto.Append(colRow["ctblcode"].ToString());
                    sbFilterSqlAuto.Append(".");
                }
                sbFilterSqlAuto.Append(colRow["cqryfield"]);
                sbFilterSqlAuto.Append(" like '" + tlView.FocusedNode.Tag.ToString() + "%'");
            }
        }

        
        protected virtual void LoadParentList(string tableName, string caption)
        {
            // Uses a multi-level tree and no extra filter.
            LoadParentList(tableName, caption,true,string.Empty);
        }

        protected virtual void LoadParentList(string tableName, string caption, bool multiGrade)
        {
            // Passes an empty extra filter.
            LoadParentList(tableName, caption, multiGrade, string.Empty);
        }

        protected virtual void LoadParentList(string tableName, string caption, bool multiGrade, string filterByUser)
        {
            // _loading stops the tree's focus change from running a query while nodes are filled,
            // and finally resets it.
            _loading = true;
            try
            {
                if (_dalBase != null && _dalBase is DAL.BaseItem.CommonBaseItem)
                {
                    // Sets the lower-cased primary key and turns on the stopped-items box when the
                    // table has bstopflag. This has to happen before any edit or delete, which
                    // need _primaryColName.
                    _primaryColName = (_dalBase as DAL.BaseItem.CommonBaseItem).PrimaryKey.ToLower();
                    if ((_dalBase as DAL.BaseItem.CommonBaseItem).DataTable.Columns.Contains("bstopflag"))
                    {
                        chkIncludeStopItem.Enabled = chkIncludeStopItem.Visible = true;
                    }
                }
                StringBuilder sbfldnames = new StringBuilder();

                for (int i = 0; i < lstParentColumns.Count; i++)
                {
                    if (sbfldnames.Length > 0)
                    { 
                        sbfldnames.Append(",");
                    }

                    // Each entry becomes expression alias when ColFieldName is set: ColFieldName
                    // c.code with ColName code gives c.code code. Otherwise only ColName is
                    // selected.
                    if(lstParentColumns[i].ColFieldName.Length > 0)
                    {
                        sbfldnames.Append(lstParentColumns[i].ColFieldName + " ");
                    }
                    sbfldnames.Append(lstParentColumns[i].ColName);
                }
                if (caption.Length == 0)
                {
                    throw new System.Exception("列表名称不能为空！");
                }
                
                string filter = string.Empty;
                // For non-admins with a grant controlling tableName, the grant filter limits which
                // categories are listed.
                if (!LoginInformation.IsAdmin)
                {
                    DAL.Sys.DataItemGrant dalUGrant = new TALVITOR.DAL.Sys.DataItemGrant(_dalBase.Connect);
                    string grantId = dalUGrant.GetControledGrantIdByTableName(tableName);
                    if(grantId.Length>0)
                        filter = " where " +dalUGrant.CreateGrantFilterSql(LoginInformation.LoginUserId,grantId,false);
                    
                }
                if (filterByUser.Length > 0)
                {
                    // filterByUser is joined with and after the grant filter, or starts the where
                    // clause when there is none.
                    filter += (filter.Length > 0 ? " and " : " where ") + filterByUser;
                }
                
                // Rows are ordered by the first tree column before FillTreeNode builds the nodes
                // from them.
                System.Data.DataTable dt = _dalQuery.ExecuteTable("select " + sbfldnames.ToString() + " from " + tableName + filter + " order by " + lstParentColumns[0].ColName);
                tlView.FillTreeNode(caption, lstParentColumns, dt, multiGrade);
            }
            catch
            {
                throw;
            }
            finally
            {
                _loading = false;
            }
        }


        protected virtual void SetColumnSettings()
        {
            // The dialog works on tblColsSetting; on OK, SearchQuery(true) rebuilds the select and
            // the columns from it.
            TALVITOR.Win.Designer.frmColumnSettings frm = new TALVITOR.Win.Designer.frmColumnSettings(_dalQuery.tblColsSetting);
            if (frm.IsDisposed)
            {
                return; 
            }
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    SearchQuery(true);
                }
                catch (System.Exception err)
                {
                    MsgBox.ShowErrorMessage(err.Message, this.Text);
                }
            }
        }

        /// <summary>
        /// Print Items
        /// </summary>
        protected virtual void Print()
        {
            // Nothing is printed before the first query has bound data.
            if (grid.DataSource == null)
            {
                return;
            }
            // Print needs the filter dialog's queryFilterApply1 to fill the report sections, so
            // the dialog is created when needed, even though it is not shown.
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                frmFilter = new TALVITOR.Win.Query.frmQueryFilter(_dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            var queryFilterApply = frmFilter.queryFilterApply1;
            TALVITOR.Report.CLPrintingSystem ps = TALVITOR.Report.CLPrintingSystem.DefaultPrintingSystem;
            ps.DocumentName = this.Text;
            ps.LoadPageSettings();
            ps.AllowExport = barExport.Enabled;
            int gridWidth;
            TALVITOR.Report.RenderTable tbl = null;

            bool printRowid = _dalQuery.AllowPrintRowid;
            // The button columns are hidden only while the grid turns into a render table, so they
            // never appear on paper.
            if (gcDoDrop != null)
            {
                gcDoDrop.Visible = false;
                gcDoModify.Visible = false;
            }
            tbl = grid.ToRenderTable(printRowid);
            if (gcDoDrop != null)
            {
                gcDoDrop.Visible = true;
                gcDoModify.Visible = true;
            }
            tbl.NeedPageSum = _dalQuery.NeedPageSum;
            tbl.NeedSum = _dalQuery.NeedSum;
            tbl.PageSumCaption = _dalQuery.PageSumCaption;
            tbl.SumCaption = _dalQuery.SumCaption;
            tbl.PageSumRowHeight = _dalQuery.PageSumRowHeight;
            if (_dalQuery.PageSumFontFamily.Length > 0)
            {
                tbl.PageSumFont = TALVITOR.Utility.FontHelper.BuildFontbyFamily(_dalQuery.PageSumFontFamily);
            }
            // The section tables are laid out to the grid table's width, which keeps header and
            // footer aligned with it.
            gridWidth = tbl.Width;
            // A section prints only when both its row count and its column count are positive.
            // Without a header section, a plain title is rendered at the grid's width instead.
            if (_dalQuery.HeaderRows > 0 && _dalQuery.HeaderCols > 0)
            {
                TALVITOR.Report.RenderTable rt = new TALVITOR.Report.RenderTable(_dalQuery.HeaderRows, _dalQuery.HeaderCols);
                rt.HasBorder = false;
                System.Data.DataRow[] printRows = _dalQuery.GetQueryPringItem(Entity.ReportSectionEnum.Header);
                queryFilterApply.FillRenderTablebyPrintRows(printRows, gridWidth, ref rt);
                ps.Header.RenderTable(rt);
            }
            else
                ps.RenderTitle(ps.DocumentName,gridWidth);
            if (_dalQuery.TopRows > 0 && _dalQuery.TopCols > 0)
            {
                TALVITOR.Report.RenderTable rt = new TALVITOR.Report.RenderTable(_dalQuery.TopRows, _dalQuery.TopCols);
                rt.HasBorder = false;
                System.Data.DataRow[] printRows = _dalQuery.GetQueryPringItem(Entity.ReportSectionEnum.Top);
                queryFilterApply.FillRenderTablebyPrintRows(printRows, gridWidth, ref rt);
                ps.RenderTable(rt);
            }

            ps.RenderTable(tbl);
            if (_dalQuery.BottomRows > 0 && _dalQuery.BottomCols > 0)
            {
                TALVITOR.Report.RenderTable rt = new TALVITOR.Report.RenderTable(_dalQuery.BottomRows, _dalQuery.BottomCols);
                rt.HasBorder = false;
                System.Data.DataRow[] printRows = _dalQuery.GetQueryPringItem(Entity.ReportSectionEnum.Bottom);
                queryFilterApply.FillRenderTablebyPrintRows(printRows, gridWidth, ref rt);
                ps.RenderTable(rt);
            }
            if (_dalQuery.FooterRows > 0 && _dalQuery.FooterCols > 0)
            {
                TALVITOR.Report.RenderTable rt = new TALVITOR.Report.RenderTable(_dalQuery.FooterRows, _dalQuery.FooterCols);
                rt.HasBorder = false;
                System.Data.DataRow[] printRows = _dalQuery.GetQueryPringItem(Entity.ReportSectionEnum.Footer);
                queryFilterApply.FillRenderTablebyPrintRows(printRows, gridWidth, ref rt);
                ps.Footer.RenderTable(rt);
            }
            ps.PrintDialog();
        }
        /// <summary>
        /// Export Data
        /// </summary>
        protected virtual void Export()
        {
            System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog();
            save.FileName = this.Text;
            save.Filter = "Excel文件|*.xls|文本文件|*.txt|PDF文件|*.pdf|网页|*.htm";
            if (System.Windows.Forms.DialogResult.OK == save.ShowDialog())
            {
                if (gcDoDrop != null)
                {
                    gcDoDrop.Visible = false;
                    gcDoModify.Visible = false;
                }
                // FilterIndex is 1-based in the order of the Filter string: 1 is xls, 2 text, 3
                // pdf and 4 htm.
                switch (save.FilterIndex)
                {
                    case 1:
                        grid.ExportToXls(save.FileName);
                        break;
                    case 2:
                        grid.ExportToText(save.FileName);
                        break;
                    case 3:
                        grid.ExportToPdf(save.FileName);
                        break;
                    case 4:
                        grid.ExportToHtml(save.FileName);
                        break;
                }
                if (gcDoDrop != null)
                {
                    gcDoDrop.Visible = true;
                    gcDoModify.Visible = true;
                }
            }
        }
        private void tlView_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Ignored while the tree is being filled, whether by LoadParentList or by the tree
            // itself.
            if (_loading || tlView.IsLoading)
            {
                return;
            }
            bool oldLoading = _loading;
            _loading = true;
            try
            {
                // Clearing the auto filter makes the new category start from the saved filter
                // settings again, which drops any advanced filter. _loading blocks nested focus
                // events during the query.
                _filterSqlAuto = string.Empty;
                SearchQuery(false);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
            finally
            {
                _loading = oldLoading;
            }
        }

        #endregion

        private void AdvanceBaseItemFormSmp_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Releases a code reserved by an unsaved add. An error is shown, and the form
                // still closes.
                RemoveNewCode();
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        /// <summary>
        /// Lets derived forms add their own toolbar buttons. The Id comes from GetNewItemId, and
        /// the Name is newBarItem_ followed by that Id, so Id 32 gives newBarItem_32. Such names
        /// match no case in barManager1_ItemClick, so the caller attaches its own click handler.
        /// </summary>
        protected BarButtonItem AddNewBarItem(string itemName, BarItem positionOfBarItem, bool beginGroup)
        {
            BarLargeButtonItem result = new BarLargeButtonItem();
            result.Caption = itemName;
            result.Id = barManager1.GetNewItemId();
            result.Name = "newBarItem_" + result.Id.ToString();
            barManager1.Items.Add(result);
            if (positionOfBarItem != null)
            {
                InsertBarItem(positionOfBarItem, result, beginGroup);
            }
            return result;
        }

        protected void InsertBarItem(BarItem positionOfBarItem, BarItem newBarItem,bool beginGroup)
        {
            int insertPosition = -1;
            if (positionOfBarItem != null)
            {
                // Finds the link of positionOfBarItem by Id and inserts the new link before it.
                // When positionOfBarItem is null or not on bar2, the new link goes at the end.
                // Inserting before barSearch, for example, places the new link at index 6.
                int idx = positionOfBarItem.Id;
                for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
                {
                    if (bar2.LinksPersistInfo[i].Item.Id == idx)
                    {
                        insertPosition = i;
                        break;
                    }
                }
            }
            // Every inserted item gets image 15 of imageList1.
            newBarItem.LargeImageIndex = 15;
            if (insertPosition == -1)
            {
                bar2.LinksPersistInfo.Add(new LinkPersistInfo(newBarItem, beginGroup));
            }
            else
            {
                bar2.LinksPersistInfo.Insert(insertPosition,new LinkPersistInfo(newBarItem,beginGroup));
            }
        }

        protected BarButtonItem GetBarItemByCaption(string barCaption)
        {
            // Returns the first link on bar2 whose caption matches exactly, or null when none
            // does.
            for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
            {
                if (bar2.LinksPersistInfo[i].Item.Caption == barCaption)
                {
                    return bar2.LinksPersistInfo[i].Item as BarButtonItem;
                }
            }
            return null;
        }
      
        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // Uses a hit test at the mouse position, so double-clicks on headers or empty space
            // (negative handles) do nothing. Only an enabled Edit button opens the row.
            GridHitInfo hInfo = gv.CalcHitInfo((sender as Control).PointToClient(Control.MousePosition));
            if (hInfo.RowHandle >= 0)
            {
                try
                {
                    if (barEditItem.Enabled)
                    {
                        EditItem();
                    }
                }
                catch(System.Exception err)
                {
                    MsgBox.ShowErrorMessage(err.Message, this.Text);
                }
            }
        }

        private void chkIncludeStopItem_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Toggling runs the query again with all current filters.
                SearchQuery(false);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void gv_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            int rowHandle = e.RowHandle; // it holds the row that is being drawn
            if (rowHandle >= 0) // be sure it isn't group row 
            {
                rowHandle++; // gridview starts with 0, you may start with 1 instead. 

                e.Info.DisplayText = rowHandle.ToString();
            }  
        }

        private void gv_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        private void AdvanceBaseItemFormSmp_Load(object sender, EventArgs e)
        {
            try
            {
                // By now every constructor has run, so lblTitle holds the query caption and the
                // derived controls exist. The panel starts hidden, with the allowed buttons
                // enabled.
                InitBaseItemPara(lblTitle.Text);
                SetBarStatus(false, false);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void AdvanceBaseItemFormSmp_Shown(object sender, EventArgs e)
        {
            try
            {
                // The first query runs once the form is visible, and rebuilds the columns and
                // button columns.
                SearchQuery(true);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void btnCancelUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel releases any reserved code and closes the panel, with errors shown as a
                // message.
                Rebound();
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void btnSaveUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (_status == TALVITOR.Entity.OrderStatusEnum.Add)
                {
                    // After a successful add, a new blank entry starts at once in the focused
                    // category. An edit stays on its record.
                    if (SaveItem())
                    {
                        AddItem();
                    }
                }
                else
                {
                    SaveItem();
                }
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void gv_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
        }

        private void gv_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            if(e.FocusedColumn == null)
            {
                return;
            }
            // Multi-select is off while a button column is focused, so a button acts on one row.
            // Other columns turn it back on. The test relies on the gcDo name prefix.
            gv.OptionsSelection.MultiSelect = !e.FocusedColumn.Name.StartsWith("gcDo");
        }

       

        private void btnFindChar_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the query again; the Find text reaches SQL only through GetFilterByUser.
                SearchQuery(false);
            }
            catch (System.Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }
        
    }
}
