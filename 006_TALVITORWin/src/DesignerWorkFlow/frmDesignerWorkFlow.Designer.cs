namespace TALVITOR.Win.DesignerWorkFlow
{
    partial class frmDesignerWorkFlow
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

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barNewFlow;
        private DevExpress.XtraBars.BarButtonItem barDeleteFlow;
        private DevExpress.XtraBars.BarButtonItem barFlowSettings;
        private DevExpress.XtraBars.BarButtonItem barRefresh;
        private DevExpress.XtraBars.BarButtonItem barSaveFlow;
        private DevExpress.XtraBars.BarButtonItem barExit;
        private DevExpress.XtraBars.BarButtonItem barHeaderItem;
        private DevExpress.XtraBars.BarButtonItem barNewArrow;
        private DevExpress.XtraBars.BarButtonItem barNewLine;
        private DevExpress.XtraBars.BarButtonItem barSetTabIndex;
        private DevExpress.XtraBars.BarButtonItem barSetRowColCount;
        private DevExpress.XtraBars.BarButtonItem barSetRowHeight;
        private DevExpress.XtraBars.BarButtonItem barSetColWidth;
        private DevExpress.XtraBars.BarButtonItem barInsertRow;
        private DevExpress.XtraBars.BarButtonItem barDeleteRow;
        private DevExpress.XtraBars.BarButtonItem barInsertCol;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarSubItem barSubItem6;
        private DevExpress.XtraBars.BarButtonItem barAlignLeft;
        private DevExpress.XtraBars.BarButtonItem barAlignCenter;
        private DevExpress.XtraBars.BarButtonItem barAlignRight;
        private DevExpress.XtraBars.BarButtonItem barAlignTop;
        private DevExpress.XtraBars.BarButtonItem barAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem barAlignBottom;
        private DevExpress.XtraBars.BarButtonItem barAlignLeftBottom;
        private DevExpress.XtraBars.BarButtonItem barAlignCenterBottom;
        private DevExpress.XtraBars.BarButtonItem barAlignRightBottom;
        private DevExpress.XtraBars.BarButtonItem barHorizSpaceMakeEqual;
        private DevExpress.XtraBars.BarButtonItem barVertSpaceMakeEqual;
        private DevExpress.XtraBars.BarButtonItem barBringToFront;
        private DevExpress.XtraBars.BarButtonItem barSendToBack;
        private DevExpress.XtraBars.BarButtonItem barAbout;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockFlowList;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.BarButtonItem tbbNewFlow;
        private DevExpress.XtraBars.BarButtonItem tbbSaveFlow;
        private DevExpress.XtraBars.BarButtonItem tbbFlowSettings;
        private DevExpress.XtraBars.BarButtonItem tbbSetTabIndex;
        private DevExpress.XtraBars.BarButtonItem tbbHiddenItem;
        private DevExpress.XtraBars.BarButtonItem tbbAlignLeft;
        private DevExpress.XtraBars.BarButtonItem tbbAlignCenter;
        private DevExpress.XtraBars.BarButtonItem barItemProperty;
        private DevExpress.XtraBars.BarButtonItem barConvertToUppcase;
        private DevExpress.XtraBars.BarButtonItem tbbAlignRight;
        private DevExpress.XtraBars.BarButtonItem tbbExit;
        private System.Windows.Forms.ImageList imageList1;
        private TALVITOR.Win.Forms.CLPanel clPanel1;
        private TALVITOR.Win.Forms.CLPanel clPanel2;
        private TALVITOR.Win.Forms.CLTreeList tlMenu;
        private DevExpress.XtraBars.BarButtonItem barDeleteCol;
        private TALVITOR.Win.Forms.CLLabel lblTitle;
        private DevExpress.XtraBars.BarButtonItem cm_AddMenuToFlow;
        private DevExpress.XtraBars.BarButtonItem cm_NewAndCopyFlow;
        private DevExpress.XtraBars.BarButtonItem cm_DeleteFlow;
        private DevExpress.XtraBars.BarButtonItem cm_FlowProperty;
        private DevExpress.XtraBars.BarButtonItem cm_ImportFromOtherFlow;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private TALVITOR.Win.DesignerHost.DesignerPanel dsgFlow;
        private DevExpress.XtraBars.BarButtonItem barCopyAndNewFlow;
        private DevExpress.XtraBars.BarSubItem A;
        private DevExpress.XtraBars.BarButtonItem barSelectAllItems;
        private DevExpress.XtraBars.BarButtonItem barHiddenItem;
        private DevExpress.XtraBars.BarSubItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem barSizeToControlWidth;
        private DevExpress.XtraBars.BarButtonItem barSizeToControlHeight;
        private DevExpress.XtraBars.BarButtonItem barSizeToControlBoth;
        private DevExpress.XtraBars.BarButtonItem tbbLabelItem;
        private DevExpress.XtraBars.BarButtonItem tbbAlignTop;
        private DevExpress.XtraBars.BarButtonItem tbbAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem tbbAlignBottom;
        private DevExpress.XtraBars.BarButtonItem tbbSizeToControlHeight;
        private DevExpress.XtraBars.BarButtonItem tbbSizeToControlWidth;
        private DevExpress.XtraBars.BarButtonItem tbbSizeToControlBoth;
        private DevExpress.XtraBars.BarButtonItem tbbBringToFront;
        private DevExpress.XtraBars.BarButtonItem tbbSendToBack;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem tbbHorizSpaceMakeEqual;
        private DevExpress.XtraBars.BarButtonItem tbbVertSpaceMakeEqual;
        private DevExpress.XtraBars.BarButtonItem tbbSetItemProperty;
        private DevExpress.XtraBars.BarButtonItem barNewOtherItem;
        private DevExpress.XtraBars.BarButtonItem tbbNewArrow;
        private DevExpress.XtraBars.BarButtonItem tbbNewLine;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barOpenFlow;
        private DevExpress.XtraBars.BarButtonItem tbbOpenFlow;
        private DevExpress.XtraBars.BarButtonItem tbbAddMenuToFlow;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDesignerWorkFlow));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.tbbOpenFlow = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSaveFlow = new DevExpress.XtraBars.BarButtonItem();
            this.tbbFlowSettings = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAddMenuToFlow = new DevExpress.XtraBars.BarButtonItem();
            this.tbbNewArrow = new DevExpress.XtraBars.BarButtonItem();
            this.tbbNewLine = new DevExpress.XtraBars.BarButtonItem();
            this.tbbLabelItem = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSetItemProperty = new DevExpress.XtraBars.BarButtonItem();
            this.tbbHiddenItem = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSetTabIndex = new DevExpress.XtraBars.BarButtonItem();
            this.tbbExit = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barOpenFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barNewFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barCopyAndNewFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barDeleteFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barFlowSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barSaveFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barExit = new DevExpress.XtraBars.BarButtonItem();
            this.A = new DevExpress.XtraBars.BarSubItem();
            this.barSelectAllItems = new DevExpress.XtraBars.BarButtonItem();
            this.barSetTabIndex = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barNewArrow = new DevExpress.XtraBars.BarButtonItem();
            this.barNewLine = new DevExpress.XtraBars.BarButtonItem();
            this.barNewOtherItem = new DevExpress.XtraBars.BarButtonItem();
            this.barHiddenItem = new DevExpress.XtraBars.BarButtonItem();
            this.barItemProperty = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem6 = new DevExpress.XtraBars.BarSubItem();
            this.barAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.barSizeToControlWidth = new DevExpress.XtraBars.BarButtonItem();
            this.barSizeToControlHeight = new DevExpress.XtraBars.BarButtonItem();
            this.barSizeToControlBoth = new DevExpress.XtraBars.BarButtonItem();
            this.barHorizSpaceMakeEqual = new DevExpress.XtraBars.BarButtonItem();
            this.barVertSpaceMakeEqual = new DevExpress.XtraBars.BarButtonItem();
            this.barBringToFront = new DevExpress.XtraBars.BarButtonItem();
            this.barSendToBack = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barAbout = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.tbbAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.tbbAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSizeToControlWidth = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSizeToControlHeight = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSizeToControlBoth = new DevExpress.XtraBars.BarButtonItem();
            this.tbbHorizSpaceMakeEqual = new DevExpress.XtraBars.BarButtonItem();
            this.tbbVertSpaceMakeEqual = new DevExpress.XtraBars.BarButtonItem();
            this.tbbBringToFront = new DevExpress.XtraBars.BarButtonItem();
            this.tbbSendToBack = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockFlowList = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.tlMenu = new TALVITOR.Win.Forms.CLTreeList();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barHeaderItem = new DevExpress.XtraBars.BarButtonItem();
            this.barSetRowColCount = new DevExpress.XtraBars.BarButtonItem();
            this.barSetRowHeight = new DevExpress.XtraBars.BarButtonItem();
            this.barSetColWidth = new DevExpress.XtraBars.BarButtonItem();
            this.barInsertRow = new DevExpress.XtraBars.BarButtonItem();
            this.barDeleteRow = new DevExpress.XtraBars.BarButtonItem();
            this.barInsertCol = new DevExpress.XtraBars.BarButtonItem();
            this.barDeleteCol = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignLeftBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignCenterBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barAlignRightBottom = new DevExpress.XtraBars.BarButtonItem();
            this.tbbNewFlow = new DevExpress.XtraBars.BarButtonItem();
            this.barConvertToUppcase = new DevExpress.XtraBars.BarButtonItem();
            this.cm_AddMenuToFlow = new DevExpress.XtraBars.BarButtonItem();
            this.cm_NewAndCopyFlow = new DevExpress.XtraBars.BarButtonItem();
            this.cm_DeleteFlow = new DevExpress.XtraBars.BarButtonItem();
            this.cm_FlowProperty = new DevExpress.XtraBars.BarButtonItem();
            this.cm_ImportFromOtherFlow = new DevExpress.XtraBars.BarButtonItem();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.clPanel2 = new TALVITOR.Win.Forms.CLPanel();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabel();
            this.dsgFlow = new TALVITOR.Win.DesignerHost.DesignerPanel();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockFlowList.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).BeginInit();
            this.clPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.bar3,
            this.bar4});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItem1,
            this.barSubItem2,
            this.barSubItem3,
            this.barNewFlow,
            this.barDeleteFlow,
            this.barFlowSettings,
            this.barRefresh,
            this.barSaveFlow,
            this.barExit,
            this.barHeaderItem,
            this.barNewArrow,
            this.barSubItem4,
            this.barSetRowColCount,
            this.barSetRowHeight,
            this.barSetColWidth,
            this.barInsertRow,
            this.barDeleteRow,
            this.barInsertCol,
            this.barDeleteCol,
            this.barNewLine,
            this.barSetTabIndex,
            this.barSubItem6,
            this.barAlignLeft,
            this.barAlignCenter,
            this.barAlignRight,
            this.barAlignTop,
            this.barAlignMiddle,
            this.barAlignBottom,
            this.barAlignLeftBottom,
            this.barAlignCenterBottom,
            this.barAlignRightBottom,
            this.barHorizSpaceMakeEqual,
            this.barVertSpaceMakeEqual,
            this.barBringToFront,
            this.barSendToBack,
            this.barAbout,
            this.tbbNewFlow,
            this.tbbSaveFlow,
            this.tbbFlowSettings,
            this.tbbSetTabIndex,
            this.barItemProperty,
            this.barConvertToUppcase,
            this.tbbHiddenItem,
            this.tbbAlignLeft,
            this.tbbAlignCenter,
            this.tbbAlignRight,
            this.tbbExit,
            this.cm_AddMenuToFlow,
            this.cm_NewAndCopyFlow,
            this.cm_DeleteFlow,
            this.cm_FlowProperty,
            this.cm_ImportFromOtherFlow,
            this.barCopyAndNewFlow,
            this.A,
            this.barSelectAllItems,
            this.barHiddenItem,
            this.barSubItem5,
            this.barSizeToControlWidth,
            this.barSizeToControlHeight,
            this.barSizeToControlBoth,
            this.tbbLabelItem,
            this.tbbAlignTop,
            this.tbbAlignMiddle,
            this.tbbAlignBottom,
            this.tbbSizeToControlHeight,
            this.tbbSizeToControlWidth,
            this.tbbSizeToControlBoth,
            this.tbbBringToFront,
            this.tbbSendToBack,
            this.tbbHorizSpaceMakeEqual,
            this.tbbVertSpaceMakeEqual,
            this.tbbSetItemProperty,
            this.barNewOtherItem,
            this.tbbNewArrow,
            this.tbbNewLine,
            this.barOpenFlow,
            this.tbbOpenFlow,
            this.tbbAddMenuToFlow});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 88;
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbOpenFlow),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSaveFlow),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbFlowSettings, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAddMenuToFlow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbNewArrow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbNewLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbLabelItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSetItemProperty, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbHiddenItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSetTabIndex, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbExit, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // tbbOpenFlow
            // 
            this.tbbOpenFlow.Caption = "打开流程";
            this.tbbOpenFlow.Id = 86;
            this.tbbOpenFlow.ImageIndex = 5;
            this.tbbOpenFlow.Name = "tbbOpenFlow";
            this.tbbOpenFlow.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // tbbSaveFlow
            // 
            this.tbbSaveFlow.Caption = "保存";
            this.tbbSaveFlow.Id = 42;
            this.tbbSaveFlow.ImageIndex = 9;
            this.tbbSaveFlow.Name = "tbbSaveFlow";
            this.tbbSaveFlow.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // tbbFlowSettings
            // 
            this.tbbFlowSettings.Caption = "设置";
            this.tbbFlowSettings.Id = 43;
            this.tbbFlowSettings.ImageIndex = 12;
            this.tbbFlowSettings.Name = "tbbFlowSettings";
            this.tbbFlowSettings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // tbbAddMenuToFlow
            // 
            this.tbbAddMenuToFlow.Caption = "添加当前菜单到流程";
            this.tbbAddMenuToFlow.Id = 87;
            this.tbbAddMenuToFlow.ImageIndex = 6;
            this.tbbAddMenuToFlow.Name = "tbbAddMenuToFlow";
            this.tbbAddMenuToFlow.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // tbbNewArrow
            // 
            this.tbbNewArrow.Caption = "新增箭头";
            this.tbbNewArrow.Id = 82;
            this.tbbNewArrow.Name = "tbbNewArrow";
            // 
            // tbbNewLine
            // 
            this.tbbNewLine.Caption = "新增线条";
            this.tbbNewLine.Id = 83;
            this.tbbNewLine.Name = "tbbNewLine";
            // 
            // tbbLabelItem
            // 
            this.tbbLabelItem.Caption = "新增文字标签";
            this.tbbLabelItem.Id = 68;
            this.tbbLabelItem.Name = "tbbLabelItem";
            // 
            // tbbSetItemProperty
            // 
            this.tbbSetItemProperty.Caption = "项目属性";
            this.tbbSetItemProperty.Id = 80;
            this.tbbSetItemProperty.Name = "tbbSetItemProperty";
            // 
            // tbbHiddenItem
            // 
            this.tbbHiddenItem.Caption = "删除项目";
            this.tbbHiddenItem.Id = 47;
            this.tbbHiddenItem.Name = "tbbHiddenItem";
            // 
            // tbbSetTabIndex
            // 
            this.tbbSetTabIndex.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.tbbSetTabIndex.Caption = "Tab键顺序";
            this.tbbSetTabIndex.Id = 44;
            this.tbbSetTabIndex.Name = "tbbSetTabIndex";
            // 
            // tbbExit
            // 
            this.tbbExit.Caption = "退出";
            this.tbbExit.Id = 54;
            this.tbbExit.Name = "tbbExit";
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.A),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem3)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "文件(&F)";
            this.barSubItem1.Id = 0;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barOpenFlow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barNewFlow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCopyAndNewFlow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDeleteFlow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barFlowSettings, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSaveFlow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barOpenFlow
            // 
            this.barOpenFlow.Caption = "打开流程";
            this.barOpenFlow.Id = 84;
            this.barOpenFlow.Name = "barOpenFlow";
            // 
            // barNewFlow
            // 
            this.barNewFlow.Caption = "新增流程";
            this.barNewFlow.Id = 4;
            this.barNewFlow.Name = "barNewFlow";
            // 
            // barCopyAndNewFlow
            // 
            this.barCopyAndNewFlow.Caption = "复制为新的流程";
            this.barCopyAndNewFlow.Id = 60;
            this.barCopyAndNewFlow.Name = "barCopyAndNewFlow";
            // 
            // barDeleteFlow
            // 
            this.barDeleteFlow.Caption = "删除流程";
            this.barDeleteFlow.Id = 5;
            this.barDeleteFlow.Name = "barDeleteFlow";
            // 
            // barFlowSettings
            // 
            this.barFlowSettings.Caption = "流程设置";
            this.barFlowSettings.Id = 6;
            this.barFlowSettings.Name = "barFlowSettings";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 8;
            this.barRefresh.Name = "barRefresh";
            // 
            // barSaveFlow
            // 
            this.barSaveFlow.Caption = "保存流程";
            this.barSaveFlow.Id = 9;
            this.barSaveFlow.Name = "barSaveFlow";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 10;
            this.barExit.Name = "barExit";
            // 
            // A
            // 
            this.A.Caption = "编辑(&E)";
            this.A.Id = 61;
            this.A.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSelectAllItems),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSetTabIndex, true)});
            this.A.Name = "A";
            // 
            // barSelectAllItems
            // 
            this.barSelectAllItems.Caption = "全选(&A)";
            this.barSelectAllItems.Id = 62;
            this.barSelectAllItems.Name = "barSelectAllItems";
            // 
            // barSetTabIndex
            // 
            this.barSetTabIndex.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barSetTabIndex.Caption = "Tab键顺序";
            this.barSetTabIndex.Id = 24;
            this.barSetTabIndex.Name = "barSetTabIndex";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "项目(&I)";
            this.barSubItem2.Id = 1;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barNewArrow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barNewLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.barNewOtherItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHiddenItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barItemProperty, true)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barNewArrow
            // 
            this.barNewArrow.Caption = "新增箭头";
            this.barNewArrow.Id = 12;
            this.barNewArrow.Name = "barNewArrow";
            // 
            // barNewLine
            // 
            this.barNewLine.Caption = "新增线头";
            this.barNewLine.Id = 23;
            this.barNewLine.Name = "barNewLine";
            // 
            // barNewOtherItem
            // 
            this.barNewOtherItem.Caption = "新增文字图片标签";
            this.barNewOtherItem.Id = 81;
            this.barNewOtherItem.Name = "barNewOtherItem";
            // 
            // barHiddenItem
            // 
            this.barHiddenItem.Caption = "删除项目(&D)";
            this.barHiddenItem.Id = 63;
            this.barHiddenItem.Name = "barHiddenItem";
            // 
            // barItemProperty
            // 
            this.barItemProperty.Caption = "项目属性";
            this.barItemProperty.Id = 45;
            this.barItemProperty.Name = "barItemProperty";
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "格式(&O)";
            this.barSubItem4.Id = 13;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem6),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHorizSpaceMakeEqual, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barVertSpaceMakeEqual),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBringToFront, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSendToBack)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // barSubItem6
            // 
            this.barSubItem6.Caption = "对齐方式";
            this.barSubItem6.Id = 25;
            this.barSubItem6.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignCenter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignRight),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignTop, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignMiddle),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlignBottom)});
            this.barSubItem6.Name = "barSubItem6";
            // 
            // barAlignLeft
            // 
            this.barAlignLeft.Caption = "左对齐";
            this.barAlignLeft.Id = 26;
            this.barAlignLeft.Name = "barAlignLeft";
            // 
            // barAlignCenter
            // 
            this.barAlignCenter.Caption = "居中对齐";
            this.barAlignCenter.Id = 27;
            this.barAlignCenter.Name = "barAlignCenter";
            // 
            // barAlignRight
            // 
            this.barAlignRight.Caption = "右对齐";
            this.barAlignRight.Id = 28;
            this.barAlignRight.Name = "barAlignRight";
            // 
            // barAlignTop
            // 
            this.barAlignTop.Caption = "顶端对齐";
            this.barAlignTop.Id = 29;
            this.barAlignTop.Name = "barAlignTop";
            // 
            // barAlignMiddle
            // 
            this.barAlignMiddle.Caption = "中间对齐";
            this.barAlignMiddle.Id = 30;
            this.barAlignMiddle.Name = "barAlignMiddle";
            // 
            // barAlignBottom
            // 
            this.barAlignBottom.Caption = "底部对齐";
            this.barAlignBottom.Id = 31;
            this.barAlignBottom.Name = "barAlignBottom";
            // 
            // barSubItem5
            // 
            this.barSubItem5.Caption = "使大小相同";
            this.barSubItem5.Id = 64;
            this.barSubItem5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSizeToControlWidth),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSizeToControlHeight),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSizeToControlBoth)});
            this.barSubItem5.Name = "barSubItem5";
            // 
            // barSizeToControlWidth
            // 
            this.barSizeToControlWidth.Caption = "宽度";
            this.barSizeToControlWidth.Id = 65;
            this.barSizeToControlWidth.Name = "barSizeToControlWidth";
            // 
            // barSizeToControlHeight
            // 
            this.barSizeToControlHeight.Caption = "高度";
            this.barSizeToControlHeight.Id = 66;
            this.barSizeToControlHeight.Name = "barSizeToControlHeight";
            // 
            // barSizeToControlBoth
            // 
            this.barSizeToControlBoth.Caption = "两者";
            this.barSizeToControlBoth.Id = 67;
            this.barSizeToControlBoth.Name = "barSizeToControlBoth";
            // 
            // barHorizSpaceMakeEqual
            // 
            this.barHorizSpaceMakeEqual.Caption = "水平间距相同";
            this.barHorizSpaceMakeEqual.Id = 35;
            this.barHorizSpaceMakeEqual.Name = "barHorizSpaceMakeEqual";
            // 
            // barVertSpaceMakeEqual
            // 
            this.barVertSpaceMakeEqual.Caption = "垂直间距相同";
            this.barVertSpaceMakeEqual.Id = 36;
            this.barVertSpaceMakeEqual.Name = "barVertSpaceMakeEqual";
            // 
            // barBringToFront
            // 
            this.barBringToFront.Caption = "置于顶层";
            this.barBringToFront.Id = 37;
            this.barBringToFront.Name = "barBringToFront";
            // 
            // barSendToBack
            // 
            this.barSendToBack.Caption = "置于底层";
            this.barSendToBack.Id = 38;
            this.barSendToBack.Name = "barSendToBack";
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "帮助(&H)";
            this.barSubItem3.Id = 3;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAbout)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // barAbout
            // 
            this.barAbout.Caption = "关于...";
            this.barAbout.Id = 40;
            this.barAbout.Name = "barAbout";
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // bar4
            // 
            this.bar4.BarName = "ToolDesigner";
            this.bar4.DockCol = 0;
            this.bar4.DockRow = 2;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignCenter),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignRight),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignTop),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignMiddle),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbAlignBottom),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSizeToControlWidth, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSizeToControlHeight),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSizeToControlBoth),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbHorizSpaceMakeEqual, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbVertSpaceMakeEqual),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbBringToFront, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tbbSendToBack)});
            this.bar4.OptionsBar.AllowQuickCustomization = false;
            this.bar4.OptionsBar.DrawDragBorder = false;
            this.bar4.OptionsBar.UseWholeRow = true;
            this.bar4.Text = "ToolDesigner";
            // 
            // tbbAlignLeft
            // 
            this.tbbAlignLeft.Caption = "左对齐";
            this.tbbAlignLeft.Hint = "左对齐";
            this.tbbAlignLeft.Id = 51;
            this.tbbAlignLeft.ImageIndex = 0;
            this.tbbAlignLeft.Name = "tbbAlignLeft";
            // 
            // tbbAlignCenter
            // 
            this.tbbAlignCenter.Caption = "居中";
            this.tbbAlignCenter.Hint = "居中";
            this.tbbAlignCenter.Id = 52;
            this.tbbAlignCenter.ImageIndex = 2;
            this.tbbAlignCenter.Name = "tbbAlignCenter";
            // 
            // tbbAlignRight
            // 
            this.tbbAlignRight.Caption = "右对齐";
            this.tbbAlignRight.Hint = "右对齐";
            this.tbbAlignRight.Id = 53;
            this.tbbAlignRight.ImageIndex = 1;
            this.tbbAlignRight.Name = "tbbAlignRight";
            // 
            // tbbAlignTop
            // 
            this.tbbAlignTop.Caption = "顶端对齐";
            this.tbbAlignTop.Hint = "顶端对齐";
            this.tbbAlignTop.Id = 69;
            this.tbbAlignTop.ImageIndex = 16;
            this.tbbAlignTop.Name = "tbbAlignTop";
            // 
            // tbbAlignMiddle
            // 
            this.tbbAlignMiddle.Caption = "中间对齐";
            this.tbbAlignMiddle.Hint = "中间对齐";
            this.tbbAlignMiddle.Id = 70;
            this.tbbAlignMiddle.ImageIndex = 15;
            this.tbbAlignMiddle.Name = "tbbAlignMiddle";
            // 
            // tbbAlignBottom
            // 
            this.tbbAlignBottom.Caption = "底端对齐";
            this.tbbAlignBottom.Hint = "底端对齐";
            this.tbbAlignBottom.Id = 71;
            this.tbbAlignBottom.ImageIndex = 14;
            this.tbbAlignBottom.Name = "tbbAlignBottom";
            // 
            // tbbSizeToControlWidth
            // 
            this.tbbSizeToControlWidth.Hint = "使宽度相同";
            this.tbbSizeToControlWidth.Id = 73;
            this.tbbSizeToControlWidth.ImageIndex = 21;
            this.tbbSizeToControlWidth.Name = "tbbSizeToControlWidth";
            // 
            // tbbSizeToControlHeight
            // 
            this.tbbSizeToControlHeight.Hint = "使高度相同";
            this.tbbSizeToControlHeight.Id = 72;
            this.tbbSizeToControlHeight.ImageIndex = 20;
            this.tbbSizeToControlHeight.Name = "tbbSizeToControlHeight";
            // 
            // tbbSizeToControlBoth
            // 
            this.tbbSizeToControlBoth.Hint = "使大小相同";
            this.tbbSizeToControlBoth.Id = 74;
            this.tbbSizeToControlBoth.ImageIndex = 23;
            this.tbbSizeToControlBoth.Name = "tbbSizeToControlBoth";
            // 
            // tbbHorizSpaceMakeEqual
            // 
            this.tbbHorizSpaceMakeEqual.Hint = "使水平间距相等";
            this.tbbHorizSpaceMakeEqual.Id = 78;
            this.tbbHorizSpaceMakeEqual.ImageIndex = 18;
            this.tbbHorizSpaceMakeEqual.Name = "tbbHorizSpaceMakeEqual";
            // 
            // tbbVertSpaceMakeEqual
            // 
            this.tbbVertSpaceMakeEqual.Hint = "使垂直间距相等";
            this.tbbVertSpaceMakeEqual.Id = 79;
            this.tbbVertSpaceMakeEqual.ImageIndex = 13;
            this.tbbVertSpaceMakeEqual.Name = "tbbVertSpaceMakeEqual";
            // 
            // tbbBringToFront
            // 
            this.tbbBringToFront.Hint = "置于顶层";
            this.tbbBringToFront.Id = 75;
            this.tbbBringToFront.ImageIndex = 17;
            this.tbbBringToFront.Name = "tbbBringToFront";
            // 
            // tbbSendToBack
            // 
            this.tbbSendToBack.Hint = "置于底层";
            this.tbbSendToBack.Id = 76;
            this.tbbSendToBack.ImageIndex = 19;
            this.tbbSendToBack.Name = "tbbSendToBack";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(815, 75);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 415);
            this.barDockControlBottom.Size = new System.Drawing.Size(815, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 75);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 340);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(815, 75);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 340);
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockFlowList});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockFlowList
            // 
            this.dockFlowList.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.dockFlowList.Appearance.Options.UseBackColor = true;
            this.dockFlowList.Controls.Add(this.dockPanel1_Container);
            this.dockFlowList.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockFlowList.ID = new System.Guid("3c1e391b-2057-42c1-9528-97cf0ed56096");
            this.dockFlowList.Location = new System.Drawing.Point(0, 75);
            this.dockFlowList.Name = "dockFlowList";
            this.dockFlowList.Options.ShowCloseButton = false;
            this.dockFlowList.OriginalSize = new System.Drawing.Size(259, 200);
            this.dockFlowList.Size = new System.Drawing.Size(259, 340);
            this.dockFlowList.Text = "功能菜单列表<双击菜单进行创建>";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.tlMenu);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(253, 312);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // tlMenu
            // 
            this.tlMenu.ColumnsImageList = this.imageList1;
            this.tlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMenu.Location = new System.Drawing.Point(0, 0);
            this.tlMenu.Name = "tlMenu";
            this.tlMenu.OptionsBehavior.Editable = false;
            this.tlMenu.OptionsBehavior.ImmediateEditor = false;
            this.tlMenu.OptionsBehavior.MoveOnEdit = false;
            this.tlMenu.OptionsSelection.InvertSelection = true;
            this.tlMenu.OptionsView.ShowColumns = false;
            this.tlMenu.OptionsView.ShowVertLines = false;
            this.tlMenu.SelectImageList = this.imageList1;
            this.tlMenu.Size = new System.Drawing.Size(253, 312);
            this.tlMenu.TabIndex = 0;
            this.tlMenu.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFlow_AfterFocusNode);
            this.tlMenu.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlMenu_MouseDoubleClick);
            this.tlMenu.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFlow_AfterCollapse);
            this.tlMenu.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlFlow_AfterExpand);
            this.tlMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tlFlow_MouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "RibbonUserDesigner_AlignLeft.png");
            this.imageList1.Images.SetKeyName(1, "RibbonUserDesigner_AlignRight.png");
            this.imageList1.Images.SetKeyName(2, "RibbonUserDesigner_AlignVerticalCenters.png");
            this.imageList1.Images.SetKeyName(3, "RibbonUserDesigner_Edit.png");
            this.imageList1.Images.SetKeyName(4, "RibbonUserDesigner_HtmlRefresh.png");
            this.imageList1.Images.SetKeyName(5, "RibbonUserDesigner_OpenFile.png");
            this.imageList1.Images.SetKeyName(6, "RibbonUserDesigner_Paste.png");
            this.imageList1.Images.SetKeyName(7, "RibbonUserDesigner_NewFlowWizard.png");
            this.imageList1.Images.SetKeyName(8, "PrintSetup.png");
            this.imageList1.Images.SetKeyName(9, "BtnSave.png");
            this.imageList1.Images.SetKeyName(10, "folder_stuffed.png");
            this.imageList1.Images.SetKeyName(11, "folder_modernist_opened.png");
            this.imageList1.Images.SetKeyName(12, "Customize.png");
            this.imageList1.Images.SetKeyName(13, "RibbonUserDesigner_VertSpaceMakeEqual.png");
            this.imageList1.Images.SetKeyName(14, "RibbonUserDesigner_AlignBottom.png");
            this.imageList1.Images.SetKeyName(15, "RibbonUserDesigner_AlignHorizontalCenters.png");
            this.imageList1.Images.SetKeyName(16, "RibbonUserDesigner_AlignTop.png");
            this.imageList1.Images.SetKeyName(17, "RibbonUserDesigner_BringToFront.png");
            this.imageList1.Images.SetKeyName(18, "RibbonUserDesigner_HorizSpaceMakeEqual.png");
            this.imageList1.Images.SetKeyName(19, "RibbonUserDesigner_SendToBack.png");
            this.imageList1.Images.SetKeyName(20, "RibbonUserDesigner_SizeToControlHeight.png");
            this.imageList1.Images.SetKeyName(21, "RibbonUserDesigner_SizeToControlWidth.png");
            this.imageList1.Images.SetKeyName(22, "RibbonUserDesigner_ForeColor.png");
            this.imageList1.Images.SetKeyName(23, "RibbonUserDesigner_SizeToControl.png");
            // 
            // barHeaderItem
            // 
            this.barHeaderItem.Caption = "选择功能菜单";
            this.barHeaderItem.Id = 11;
            this.barHeaderItem.Name = "barHeaderItem";
            // 
            // barSetRowColCount
            // 
            this.barSetRowColCount.Caption = "设置表格行列数";
            this.barSetRowColCount.Id = 16;
            this.barSetRowColCount.Name = "barSetRowColCount";
            // 
            // barSetRowHeight
            // 
            this.barSetRowHeight.Caption = "设置表格行高";
            this.barSetRowHeight.Id = 17;
            this.barSetRowHeight.Name = "barSetRowHeight";
            // 
            // barSetColWidth
            // 
            this.barSetColWidth.Caption = "设置表格列宽";
            this.barSetColWidth.Id = 18;
            this.barSetColWidth.Name = "barSetColWidth";
            // 
            // barInsertRow
            // 
            this.barInsertRow.Caption = "插入行";
            this.barInsertRow.Id = 19;
            this.barInsertRow.Name = "barInsertRow";
            // 
            // barDeleteRow
            // 
            this.barDeleteRow.Caption = "删除行";
            this.barDeleteRow.Id = 20;
            this.barDeleteRow.Name = "barDeleteRow";
            // 
            // barInsertCol
            // 
            this.barInsertCol.Caption = "插入列";
            this.barInsertCol.Id = 21;
            this.barInsertCol.Name = "barInsertCol";
            // 
            // barDeleteCol
            // 
            this.barDeleteCol.Caption = "删除列";
            this.barDeleteCol.Id = 22;
            this.barDeleteCol.Name = "barDeleteCol";
            // 
            // barAlignLeftBottom
            // 
            this.barAlignLeftBottom.Caption = "左边,底部";
            this.barAlignLeftBottom.Id = 32;
            this.barAlignLeftBottom.Name = "barAlignLeftBottom";
            // 
            // barAlignCenterBottom
            // 
            this.barAlignCenterBottom.Caption = "居中,底部";
            this.barAlignCenterBottom.Id = 33;
            this.barAlignCenterBottom.Name = "barAlignCenterBottom";
            // 
            // barAlignRightBottom
            // 
            this.barAlignRightBottom.Caption = "右边,底部";
            this.barAlignRightBottom.Id = 34;
            this.barAlignRightBottom.Name = "barAlignRightBottom";
            // 
            // tbbNewFlow
            // 
            this.tbbNewFlow.Caption = "新增";
            this.tbbNewFlow.Id = 41;
            this.tbbNewFlow.ImageIndex = 7;
            this.tbbNewFlow.Name = "tbbNewFlow";
            this.tbbNewFlow.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barConvertToUppcase
            // 
            this.barConvertToUppcase.Caption = "转为数字大写";
            this.barConvertToUppcase.Id = 46;
            this.barConvertToUppcase.Name = "barConvertToUppcase";
            // 
            // cm_AddMenuToFlow
            // 
            this.cm_AddMenuToFlow.Caption = "添加到流程图中";
            this.cm_AddMenuToFlow.Id = 55;
            this.cm_AddMenuToFlow.Name = "cm_AddMenuToFlow";
            // 
            // cm_NewAndCopyFlow
            // 
            this.cm_NewAndCopyFlow.Caption = "复制为新的单据卡片";
            this.cm_NewAndCopyFlow.Id = 56;
            this.cm_NewAndCopyFlow.Name = "cm_NewAndCopyFlow";
            // 
            // cm_DeleteFlow
            // 
            this.cm_DeleteFlow.Caption = "删除单据卡片";
            this.cm_DeleteFlow.Id = 57;
            this.cm_DeleteFlow.Name = "cm_DeleteFlow";
            // 
            // cm_FlowProperty
            // 
            this.cm_FlowProperty.Caption = "单据卡片参数";
            this.cm_FlowProperty.Id = 58;
            this.cm_FlowProperty.Name = "cm_FlowProperty";
            // 
            // cm_ImportFromOtherFlow
            // 
            this.cm_ImportFromOtherFlow.Caption = "从其他单据卡片引入";
            this.cm_ImportFromOtherFlow.Id = 59;
            this.cm_ImportFromOtherFlow.Name = "cm_ImportFromOtherFlow";
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.dsgFlow);
            this.clPanel1.Controls.Add(this.clPanel2);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clPanel1.Location = new System.Drawing.Point(259, 75);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(556, 340);
            this.clPanel1.TabIndex = 8;
            // 
            // clPanel2
            // 
            this.clPanel2.Controls.Add(this.lblTitle);
            this.clPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel2.Location = new System.Drawing.Point(2, 2);
            this.clPanel2.Name = "clPanel2";
            this.clPanel2.Size = new System.Drawing.Size(552, 33);
            this.clPanel2.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AllowDrop = true;
            this.lblTitle.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.lblTitle.Appearance.BackColor2 = System.Drawing.Color.PowderBlue;
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Appearance.Options.UseBackColor = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Location = new System.Drawing.Point(2, 2);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(548, 29);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "  请选择模块";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dsgFlow
            // 
            this.dsgFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dsgFlow.Location = new System.Drawing.Point(2, 35);
            this.dsgFlow.Name = "dsgFlow";
            this.dsgFlow.Size = new System.Drawing.Size(552, 303);
            this.dsgFlow.TabIndex = 2;
            this.dsgFlow.AfterComponentSizeChange += new System.EventHandler(this.dsgFlow_AfterComponentSizeChange);
            this.dsgFlow.BeforeDeleteComponent += new System.ComponentModel.CancelEventHandler(this.dsgFlow_BeforeDeleteComponent);
            this.dsgFlow.AfterSetItemProperty += new System.EventHandler(this.dsgFlow_AfterSetItemProperty);
            this.dsgFlow.AfterComponentLocationChange += new System.EventHandler(this.dsgFlow_AfterComponentLocationChange);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cm_AddMenuToFlow)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "新增文字标签";
            this.barButtonItem1.Id = 68;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // frmDesignerWorkFlow
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 437);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.dockFlowList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "frmDesignerWorkFlow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "桌面导航流程设计";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.frmDesignerWorkFlow_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDesignerWorkFlow_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmDesingerFlow_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockFlowList.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).EndInit();
            this.clPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
