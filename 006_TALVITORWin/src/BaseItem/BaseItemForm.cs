/*
 * Provides a base window for maintaining a table of coded items, shown either as a flat list or as
 * a tree built from code prefixes. The left tree list shows one node per row, with the key code in
 * each node's Tag. The right panel holds editors whose control Name matches a DataTable column of
 * the data-access object. Toolbar clicks go to virtual add, edit, save, delete and refresh
 * methods, and the `_status` and `_hasChangeText` fields decide which buttons are enabled and when
 * the user is asked to save before changing node or closing. A subclass must set `_dalTable` and
 * `lstColumns`, with the key column first, and add its editors before calling InitBaseItemPara,
 * because these are used without further checks.
 */
using TALVITOR.DAL.BaseItem;
using TALVITOR.Win.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TALVITOR.Entity;

namespace TALVITOR.Win.BaseItem {


    /// <summary>
    /// A base form that subclasses inherit, filling the right panel with editors and overriding the
    /// virtual steps they need.
    /// </summary>
    public class BaseItemForm : CLForm
    {
        #region designer

        private IContainer components = null;
        private BarManager barManager1;
        /// <summary>
        /// The main toolbar; InsertBarItem and GetBarItemByCaption work on its LinksPersistInfo
        /// list, so custom buttons appear here.
        /// </summary>
        protected Bar bar2;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarLargeButtonItem barLargeButtonItem1;
        private BarLargeButtonItem barLargeButtonItem3;
        private BarLargeButtonItem barRefresh;
        private BarLargeButtonItem barExit;
        private BarLargeButtonItem barLargeButtonItem13;
        private ImageList imageList1;
        /// <summary>
        /// Panel1 holds the tree. Panel2 holds the editors that are read, written, cleared and
        /// validated by name, but only as its direct children.
        /// </summary>
        protected SplitContainerControl splitContainerControl1;
        protected CLPanel clPanel1;
        /// <summary>
        /// Each node's Tag holds the row's key code as a string, and column 0 shows that same code.
        /// </summary>
        protected CLTreeList tlView;
        protected BarLargeButtonItem barSave;
        protected CLLabelSimple lblTitle;
        protected BarLargeButtonItem barPrint;
        protected BarLargeButtonItem barColumnSettnigs;
        protected BarLargeButtonItem barExport;
        protected BarLargeButtonItem barEditItem;
        protected BarLargeButtonItem barRebound;
        protected BarLargeButtonItem barAddItem;
        protected BarLargeButtonItem barDeleteItem;
        protected BarLargeButtonItem barAddSubItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseItemForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barAddItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barAddSubItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDeleteItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSave = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRebound = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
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
            this.barLargeButtonItem13 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.tlView = new TALVITOR.Win.Forms.CLTreeList();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabelSimple();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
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
            this.barSave,
            this.barRebound,
            this.barPrint,
            this.barRefresh,
            this.barColumnSettnigs,
            this.barExit,
            this.barExport,
            this.barAddItem,
            this.barLargeButtonItem13,
            this.barDeleteItem,
            this.barAddSubItem});
            this.barManager1.LargeImages = this.imageList1;
            this.barManager1.MaxItemId = 25;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.barAddSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSave, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRebound),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barColumnSettnigs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barAddItem
            // 
            this.barAddItem.Caption = "添加同级";
            this.barAddItem.Id = 20;
            this.barAddItem.LargeImageIndex = 3;
            this.barAddItem.Name = "barAddItem";
            // 
            // barAddSubItem
            // 
            this.barAddSubItem.Caption = "添加下级";
            this.barAddSubItem.Id = 24;
            this.barAddSubItem.LargeImageIndex = 5;
            this.barAddSubItem.Name = "barAddSubItem";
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
            // barSave
            // 
            this.barSave.Caption = "保存";
            this.barSave.Id = 12;
            this.barSave.LargeImageIndex = 0;
            this.barSave.Name = "barSave";
            // 
            // barRebound
            // 
            this.barRebound.Caption = "放弃";
            this.barRebound.Id = 13;
            this.barRebound.LargeImageIndex = 1;
            this.barRebound.Name = "barRebound";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 15;
            this.barRefresh.LargeImageIndex = 8;
            this.barRefresh.Name = "barRefresh";
            // 
            // barColumnSettnigs
            // 
            this.barColumnSettnigs.Caption = "列设置";
            this.barColumnSettnigs.Id = 16;
            this.barColumnSettnigs.LargeImageIndex = 4;
            this.barColumnSettnigs.Name = "barColumnSettnigs";
            this.barColumnSettnigs.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barPrint
            // 
            this.barPrint.Caption = "打印";
            this.barPrint.Id = 14;
            this.barPrint.LargeImageIndex = 6;
            this.barPrint.Name = "barPrint";
            this.barPrint.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barExport
            // 
            this.barExport.Caption = "导出";
            this.barExport.Id = 19;
            this.barExport.LargeImageIndex = 9;
            this.barExport.Name = "barExport";
            this.barExport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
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
            // barLargeButtonItem13
            // 
            this.barLargeButtonItem13.Caption = "删除";
            this.barLargeButtonItem13.Id = 21;
            this.barLargeButtonItem13.Name = "barLargeButtonItem13";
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
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 90);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.tlView);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(679, 401);
            this.splitContainerControl1.SplitterPosition = 370;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // tlView
            // 
            this.tlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlView.Location = new System.Drawing.Point(0, 0);
            this.tlView.Name = "tlView";
            this.tlView.OptionsBehavior.Editable = false;
            this.tlView.OptionsLayout.AddNewColumns = false;
            this.tlView.OptionsView.AutoWidth = false;
            this.tlView.OptionsView.EnableAppearanceEvenRow = true;
            this.tlView.OptionsView.ShowRoot = false;
            this.tlView.Size = new System.Drawing.Size(370, 401);
            this.tlView.TabIndex = 0;
            this.tlView.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlView_FocusedNodeChanged);
            this.tlView.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.tlView_BeforeFocusNode);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.lblTitle);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 46);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(679, 44);
            this.clPanel1.TabIndex = 10;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("黑体", 15F);
            this.lblTitle.Location = new System.Drawing.Point(291, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 20);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "title";
            // 
            // BaseItemForm
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 491);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "BaseItemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BaseItemForm";
            this.Load += new System.EventHandler(this.BaseItemForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseItemForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region property


        /// <summary>
        /// Becomes true after any successful save or delete and never goes back to false, so a
        /// caller can tell whether data changed while the form was open.
        /// </summary>
        public bool HadChangeItem
        {
            get { return _hadupdate; }
        }
        #endregion

        #region variable

        /// <summary>
        /// 数据访问对象
        /// </summary>
        protected CommonBaseItem _dalTable;
        /// <summary>
        /// An empty menu id skips the per-user grant check in _checkgrant.
        /// </summary>
        protected string _menuId = string.Empty;
        /// <summary>
        /// When false, the form is view-only: the toolbar editing buttons stay disabled, edits
        /// never switch to Edit mode, and Load makes the editors read-only.
        /// </summary>
        protected bool _allowEdit = true;
        /// <summary>
        /// 要显示的列集合
        /// </summary>
        protected List<BaseItemGridColumn> lstColumns;
        /// <summary>
        /// 是否多级树结构
        /// </summary>
        protected bool _multigrade;
        /// <summary>
        /// 是否有变更过数据
        /// </summary>
        protected bool _hasChangeText;
        /// <summary>
        /// Nothing while viewing, Add while a new row is being entered, Edit while the loaded row
        /// is being changed; SaveItem picks insert or update from this value.
        /// </summary>
        protected OrderStatusEnum _status = OrderStatusEnum.Nothing;
        /// <summary>
        /// True while data is being pushed into editors or the tree, so the change events neither
        /// count as user edits nor trigger save prompts.
        /// </summary>
        private bool _loading;
        private bool _hadupdate;
        #endregion

        #region contructor

        /// <summary>
        /// Used by the designer and by the menu-id constructor; it leaves `_allowEdit` true.
        /// </summary>
        public BaseItemForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Grant errors are only shown, and the form is still built with whatever `_allowEdit`
        /// value was reached.
        /// </summary>
        public BaseItemForm(string menuId)
            : this()
        {
            try
            {
                _menuId = menuId;
                _checkgrant();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "初始化失败");
            }
        }
        #endregion

        #region 权限验证
        /// <summary>
        /// 获取用户菜单授权
        /// </summary>
        protected virtual List<string> GetUserGrantOfMenu()
        {
            TALVITOR.DAL.User.Grant grant = new TALVITOR.DAL.User.Grant();
            // Returns the permission names the logged-in user holds for this menu in the current
            // account; _checkgrant looks for "write".
            return grant.GetUserGrantOfMenu(TALVITOR.DBUtility.LoginInformation.LoginUserId, TALVITOR.DBUtility.LoginInformation.AccountCode, _menuId);
        }
        private void _checkgrant()
        {
            // Administrators and forms without a menu id skip this check, and every other user
            // needs the "write" grant to edit.
            if (!TALVITOR.DBUtility.LoginInformation.IsAdmin && _menuId.Length > 0)
            {
                List<string> lst = this.GetUserGrantOfMenu();
                if (!lst.Contains("write"))
                {
                    _allowEdit = false;
                }
            }
            // This application setting makes the form read-only for every user, administrators
            // included.
            if (_allowEdit && TALVITOR.DBUtility.PubConstant.AppSettingCache.Contains("codingreadonly"))
            {
                _allowEdit = false;
            }
        }
        #endregion

        /// <summary>
        /// 初始化主窗体参数
        /// </summary>
        /// <param name="caption">窗体标题</param>
        protected void InitBaseItemPara(string caption)
        {
            // The caption goes to both the window title and the large label above the panels.
            this.Text =lblTitle.Text= caption;
            // Change events are hooked once, so editors added to Panel2 after this call are not
            // tracked as edits.
            InitTextChangeEvent(splitContainerControl1.Panel2);
        }

        private void InitTextChangeEvent(Control ctlParent)
        {
            // Walks the controls recursively, but only through group boxes and panels; editors
            // inside any other container are not hooked.
            foreach (Control ctl in ctlParent.Controls)
            {
                if (ctl is CLButtonEdit)
                {
                    (ctl as CLButtonEdit).TextChange += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLCheckBox)
                {
                    (ctl as CLCheckBox).CheckedChanged += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLComboBox)
                {
                    (ctl as CLComboBox).TextChanged += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLRadioGroup)
                {
                    (ctl as CLRadioGroup).SelectedIndexChanged += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLGroupBox || ctl is CLPanel)
                {
                    InitTextChangeEvent(ctl);
                }
            }
        }


        /// <summary>
        /// 是否多级树
        /// </summary>
        public bool IsMultiGradeBaseItem
        {
            get
            {
                // Read by add, save, delete and refresh to decide between flat-list and
                // prefix-tree behaviour.
                return _multigrade;
            }
            set
            {
                _multigrade = value;
                // Tree mode shows the add-child button and root lines; flat mode hides the child
                // button and renames the add button.
                if (_multigrade)
                {
                    barAddSubItem.Visibility = BarItemVisibility.Always;
                    barAddItem.Caption = "添加同级";
                    tlView.OptionsView.ShowRoot = true;
                }
                else
                {
                    barAddSubItem.Visibility = BarItemVisibility.Never;
                    barAddItem.Caption = "添加";
                    tlView.OptionsView.ShowRoot = false;
                }
            }
        }

        /// <summary>
        /// 设置Bar状态
        /// </summary>
        protected virtual void SetBarStatus(bool editing)
        {
            // Add, add-child, delete and edit are enabled only when not editing, and save and
            // cancel only while editing; both sets also need `_allowEdit`.
            barAddItem.Enabled = barAddSubItem.Enabled = barDeleteItem.Enabled = barEditItem.Enabled = !editing && _allowEdit;
            barSave.Enabled = barRebound.Enabled = editing && _allowEdit;
            // Clears the dirty flag on every call, so any editor events fired before this point
            // are forgotten.
            _hasChangeText = false;
        }

        /// <summary>
        /// Guards against a second click running while an action (and any message box it shows) is
        /// still in progress.
        /// </summary>
        private bool itemclicking;
        private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemclicking) return;
            itemclicking = true;
            try
            {
                // Matching is by item Name, so buttons made by AddNewBarItem, named
                // "newBarItem_<id>", match no case here and need their own click handler.
                switch (e.Item.Name)
                {
                    case "barAddItem": AddItem(); break;
                    case "barAddSubItem": AddSubItem(); break;
                    case "barDeleteItem": DeleteItem(); break;
                    case "barEditItem": EditItem(); break;
                    // The focused editor is asked to commit its pending input first; if it
                    // refuses, the save is dropped without a message.
                    case "barSave": if (this.ActiveControl is CLButtonEdit && !(this.ActiveControl as CLButtonEdit).FinishEditing(false)) return; SaveItem(); break;
                    case "barRebound": Rebound(); break;
                    case "barRefresh": RefreshDataView(); break;
                    case "barColumnSettnigs": SetColumnSettings(); break;
                    case "barPrint": Print(); break;
                    case "barExport": Export(); break;
                    case "barExit": this.Close(); break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the chosen action is shown as an error message titled with
                // the form text, and the form stays as it was.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
            finally { itemclicking = false; }
        }

        /// <summary>
        /// 设置新增数据行的基础属性
        /// </summary>
        /// <param name="parentCode"></param>
        protected virtual void NewCode(string parentCode)
        {
            // Looks up the editor for the key column, which is lstColumns[0], by name among
            // Panel2's direct children.
            var ctl = splitContainerControl1.Panel2.Controls[lstColumns[0].ColName];
            if (ctl != null)
            {
                // The data-access object makes the next code under the given parent code; an empty
                // parent code asks for a top-level code.
                ctl.Text = _dalTable.NewCode(parentCode);
            }
        }
        /// <summary>
        /// 清除NewCode产生的空行
        /// </summary>
        protected virtual void RemoveNewCode()
        {
            // Releases the temporary code reserved by NewCode. Load, cancel, save and close all
            // call this, so a code left unsaved is not kept reserved.
            _dalTable.RemoveNewCode();
        }

        /// <summary>
        /// 设置新增时的缺省值，调用时机为ClearItem之后
        /// </summary>
        protected virtual void SetDefalultValue()
        {
        }
        /// <summary>
        /// 清除编辑项
        /// </summary>
        protected virtual void ClearItem()
        {
            // Resets the editors in Panel2 before a new row is entered.
            CLButtonEdit ctlEdit;

            foreach (Control ctl in splitContainerControl1.Panel2.Controls)
            {
                if (ctl is CLButtonEdit)
                {
                    ctlEdit = (ctl as CLButtonEdit);
                    // An editor keeps its value when its Tag is "1", or when it is a ComboBoxEdit
                    // that does not allow empty; every other button editor is blanked.
                    if ((ctlEdit.Tag == null || ctlEdit.Tag.ToString() != "1") &&
                        (ctlEdit.AllowEmpty || ctlEdit.AsTextEditType != TextEditTypeEnum.ComboBoxEdit ))
                    {
                        ctlEdit.KeyValue = ctlEdit.Text = string.Empty;
                    }
                }
                else if (ctl is CLCheckBox) (ctl as CLCheckBox).Checked = false;
            }
        }
        /// <summary>
        /// 新增项
        /// </summary>
        protected virtual void AddItem()
        {
            ClearItem();
            // A sibling shares the focused node's parent, so the code is made under that parent's
            // Tag; with no focus, or a focused top-level node, an empty parent gives a top-level
            // code.
            if (_multigrade) NewCode(tlView.FocusedNode == null || tlView.FocusedNode.Level == 0 ? string.Empty : tlView.FocusedNode.ParentNode.Tag.ToString());
            else NewCode(string.Empty);
            // Defaults are set after clearing and after the new code, so they are not wiped by
            // either step.
            SetDefalultValue();
            // Clearing and defaults raise change events that can set `_status` to Edit and set the
            // dirty flag; this call and the next line put the status back to Add with a clean
            // flag, so an untouched new row does not prompt for saving.
            SetBarStatus(true);
            _status = OrderStatusEnum.Add;

            var ctl = splitContainerControl1.Panel2.Controls[lstColumns[0].ColName];
            if (ctl != null)
            {
                // LoadItem may have made the key read-only for a parent node, so it is made
                // editable again for the new row.
                if (_multigrade && ctl is CLButtonEdit) (ctl as CLButtonEdit).ReadOnly = false;
                ctl.Focus();
            }

        }
        /// <summary>
        /// 新增下级项（为了兼容非多级树型菜单功能）
        /// </summary>
        protected virtual void AddSubItem()
        {
            ClearItem();
            // A child is made under the focused node's own code, not its parent's.
            if (_multigrade) NewCode(tlView.FocusedNode == null ? string.Empty : tlView.FocusedNode.Tag.ToString());
            else NewCode(string.Empty);
            SetDefalultValue();
            SetBarStatus(true);
            _status = OrderStatusEnum.Add;
            var ctl = splitContainerControl1.Panel2.Controls[lstColumns[0].ColName];
            if (ctl != null)
            {
                if (_multigrade && ctl is CLButtonEdit) (ctl as CLButtonEdit).ReadOnly = false;
                ctl.Focus();
            }
        }
        /// <summary>
        /// 删除项
        /// </summary>
        protected virtual void DeleteItem()
        {
            // Does nothing when no node is focused or the focused node has an empty key.
            if (tlView.FocusedNode == null || tlView.FocusedNode.Tag.ToString().Length == 0) return;
            // In tree mode, a node with children cannot be deleted; its children must be removed
            // first.
            if (_multigrade && tlView.FocusedNode.Nodes.Count > 0)
            {
                MsgBox.ShowErrorMessage("请先删除子目录！", "删除");
                return;
            }
            // The confirmation names the item by the text of the node's second column.
            if (MsgBox.ShowQuestionMessage("你确定要删除" + tlView.FocusedNode.GetDisplayText(1) + "吗?", "删除") == DialogResult.No)
                return;
            // The row is deleted in the database first, and then the node is taken out of its
            // parent's child list, or out of the root list.
            DeleteItem(tlView.FocusedNode.Tag);
            (tlView.FocusedNode.ParentNode == null ? tlView.Nodes : tlView.FocusedNode.ParentNode.Nodes).Remove(tlView.FocusedNode);
            // After removal, the newly focused node is loaded; an empty tree starts a new add
            // instead.
            if (tlView.Nodes.Count > 0)
            {
                LoadItem();
            }
            else AddItem();
        }

        protected virtual void DeleteItem(object primaryKeyValue)
        {
            // Deletes the row keyed by the focused node's Tag and marks the form as changed for
            // HadChangeItem.
            _dalTable.DeleteRow(tlView.FocusedNode.Tag);
            _hadupdate = true;
        }

        /// <summary>
        /// 编辑项
        /// </summary>
        protected virtual void EditItem()
        {
            // Switches to edit mode without reloading anything, because the editors already show
            // the focused row.
            SetBarStatus(true);
            _status = OrderStatusEnum.Edit;
        }
        /// <summary>
        /// 验证数据有效性
        /// </summary>
        /// <returns>返回成功或者失败</returns>
        protected virtual bool ValidateItem()
        {
            // Checks only the direct children of Panel2, in control order.
            CLButtonEdit ctlEdit;
            foreach (Control ctl in splitContainerControl1.Panel2.Controls)
            {
                if (ctl is CLButtonEdit)
                {
                    ctlEdit = ctl as CLButtonEdit;
                    // The first editor that is required, empty, enabled and visible gets a message
                    // and focus, and the save stops; hidden or disabled required fields are not
                    // checked.
                    if (!ctlEdit.AllowEmpty && ctlEdit.Text.Length == 0 && ctlEdit.Enabled && ctlEdit.Visible)
                    {
                        MsgBox.ShowErrorMessage(ctlEdit.Caption + "不允许为空！", this.Text);
                        ctlEdit.Focus();
                        return false;
                    }
                }
            }
            return true;
        }

        //保存项
        protected virtual void SaveItem()
        {
            // Saving relies on the key editor existing, because its text becomes the node's code
            // and Tag.
            var ctlFirstColumn = splitContainerControl1.Panel2.Controls[lstColumns[0].ColName];
            if (ctlFirstColumn == null) throw new Exception("显示的第一列必须是关键字！");

            //判断需要保存哪些项
            if (!ValidateItem()) return;
            DataRow drow = null;
            // Add mode inserts a new row into the data-access object's table.
            if (_status == OrderStatusEnum.Add)
            {
                //以插入的方式增加DataRow
                drow = _dalTable.AddRow();
            }
            else
            {
                // Edit mode updates the single row that LoadItem fetched, which is row 0 of the
                // table; an empty table means the record vanished.
                drow = _dalTable.DataTable.Rows.Count == 0 ? null : _dalTable.DataTable.Rows[0];
                if (drow == null)
                {
                    throw new Exception("记录已经不存在，可能已经被删除或者变更！");
                }
            }
            //把项目里的值赋到Row中
            SetItemValueToDataRow(drow);

            //多级目录增加判断重复性
            TreeListNode parentNode = null;
            if (_multigrade)
            {
                // Finds the deepest tree node whose code is a prefix of the entered code, or null
                // for a top-level code.
                parentNode = this.FindParentNode(ctlFirstColumn.Text, null);
                // Level fields are recomputed for new rows and for rows without children, since
                // only those can change position in the tree.
                if (_status == OrderStatusEnum.Add || tlView.FocusedNode.Nodes.Count == 0)
                {
                    // A code with no parent must match the length of top-level codes. Example:
                    // with top-level codes of length 2, entering "0512" when no node "05" exists
                    // gives a null parent, and 4 ≠ 2, so it is rejected.
                    if (parentNode == null && tlView.Nodes.Count > 0 && ctlFirstColumn.Text.Length != tlView.Nodes.FirstNode.Tag.ToString().Length)
                    {
                        ctlFirstColumn.Focus();
                        throw new Exception("编码不合理，请重新输入！");
                    }
                    // The saved row is a leaf, and its level is one deeper than its parent's.
                    // Example: a parent "01" at level 0 gives igrade 1, and no parent gives 0.
                    drow["bendgrade"] = true;
                    drow["igrade"] = parentNode == null ? 0 : parentNode.Level + 1;
                }
                if (parentNode != null)
                {
                    // All children of one parent share one code length. Example: if "01" already
                    // has child "0101", entering "01001" is rejected.
                    if (parentNode.Nodes.Count > 0 && ctlFirstColumn.Text.Length != parentNode.Nodes[0].Tag.ToString().Length)
                    {
                        ctlFirstColumn.Focus();
                        throw new Exception("编码长度不正确，请重新输入！");
                    }
                    // A parent getting its first child must not be used elsewhere; ItemIsUsed
                    // returns the using table's name, or "" when the code is unused.
                    if (parentNode.Nodes.Count == 0)
                    {
                        string tablename = _dalTable.ItemIsUsed(parentNode.Tag.ToString());
                        if (tablename != "")
                        {
                            ctlFirstColumn.Focus();

                            throw new Exception("编码已经被" + _dalTable.GetTableCNName(tablename) + "使用，无法新增子项！");
                        }
                    }
                }
            }
            // The row update, the parent's end-grade flag change and the release of the temporary
            // code run in one transaction.
            _dalTable.BeginTran();
            try
            {
                UpdateDataTable(); //分析数据集的变更，把变更反映到数据库中去
                if (_multigrade && parentNode != null)
                {
                    _dalTable.UpdateParentEndGradeFlag(parentNode.Tag.ToString());
                }
                RemoveNewCode(); //数据库已经更新了，临时的新编码应该从引用中清除
                _dalTable.CommitTran();
            }
            catch
            {
                // On any failure the transaction is rolled back and the exception is rethrown, so
                // `_status` stays Add or Edit and TrySaveItem reports that the save did not
                // finish.
                _dalTable.RollbackTran();
                throw;
            }
            // Set only after a successful commit.
            _hadupdate = true;
            
            //数据集已经变更完毕，修改TreeList的当前行
            TreeListNode focusNode = null;
            // In edit mode, the focused node's code cell is updated.
            if (_status == OrderStatusEnum.Edit)
            {
                focusNode = tlView.FocusedNode;
                focusNode.SetValue(0, ctlFirstColumn.Text);
                // If the key changed in tree mode, the node is moved under the parent found for
                // the new code; a null parent moves it to the root.
                if (_multigrade && focusNode.Tag.ToString() != ctlFirstColumn.Text) tlView.MoveNode(focusNode, parentNode);
            }
            else
            {
                //新增
                if (parentNode == null)
                    focusNode = tlView.AppendNode(new string[] { ctlFirstColumn.Text }, -1);
                else focusNode = tlView.AppendNode(new string[] { ctlFirstColumn.Text }, parentNode);
            }
            // The Tag is updated too, because later loads and deletes read the key from it.
            focusNode.Tag = ctlFirstColumn.Text;
            // Columns after the key are filled from the saved row, starting at tree column 1.
            for (int i = 1; i < lstColumns.Count; i++)
            {
                SetTreeCellValue(focusNode, drow, lstColumns[i], i);
            }
            // Back to view mode; the node is focused only if it is not already focused.
            _status = OrderStatusEnum.Nothing;
            SetBarStatus(false);
            if (focusNode != null && !focusNode.Focused) tlView.FocusedNode = focusNode;
        }

        /// <summary>
        /// Fills one tree cell from the saved row. A plain column is copied directly, while a
        /// column with a field expression is re-read from the database by primary key.
        /// </summary>
        private void SetTreeCellValue(TreeListNode node, DataRow drow, BaseItemGridColumn baseItemGridColumn, int TreeColumnIndex)
        {
            //不需要获取引用项
            if (baseItemGridColumn.ColFieldName.Length == 0 || baseItemGridColumn.ColFieldName == baseItemGridColumn.ColName)
            {
                node.SetValue(TreeColumnIndex, drow[baseItemGridColumn.ColName]);
                return;
            }
            //需要调用引用项
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select "); strSql.Append(baseItemGridColumn.ColFieldName);
            strSql.Append(" from "); strSql.Append(_dalTable.TableName);
            strSql.Append(" where "); strSql.Append(_dalTable.PrimaryKey);
            strSql.Append("=");
            if (_dalTable.DataTable.Columns[_dalTable.PrimaryKey].DataType == typeof(string))
            {
                // String keys are quoted with single quotes doubled. Example: key O'1 becomes
                // 'O''1'; numeric keys are written as they are.
                strSql.Append("'" + drow[_dalTable.PrimaryKey].ToString().Replace("'", "''") + "'");
            }
            else strSql.Append(drow[_dalTable.PrimaryKey].ToString());
            try
            {
                node.SetValue(TreeColumnIndex, TALVITOR.Utility.TypeConvert.ToString(_dalTable.ExecuteScalar(strSql.ToString())));
            }
            catch (Exception ex)
            {
                // A failed lookup leaves the cell unchanged and only shows the error, so the save
                // itself still counts as done.
                MsgBox.ShowErrorMessage(ex.Message, "取值");
            }
        }

        protected virtual void UpdateDataTable()
        {
            // Writes the pending DataTable changes through the data-access object; it runs inside
            // SaveItem's transaction.
            _dalTable.UpdateRow();
        }

        /// <summary>
        /// Returns true when the caller may go on: while loading, when nothing changed, when not
        /// editing, or when the user declines to save. Otherwise it saves and returns whether the
        /// status went back to Nothing. A failed validation returns false, and exceptions reach the
        /// caller.
        /// </summary>
        private bool TrySaveItem()
        {
            if (_loading) return true;
            if (_hasChangeText && (_status == OrderStatusEnum.Add || _status == OrderStatusEnum.Edit))
            {
                if (MsgBox.ShowQuestionMessage("数据已经变更，是否要保存？", this.Text) == DialogResult.No) return true;
                SaveItem();
                return (_status == OrderStatusEnum.Nothing);
            }
            return true;
        }
        /// <summary>
        /// 设置数据项到数据行
        /// </summary>
        /// <param name="drow"></param>
        protected virtual void SetItemValueToDataRow(DataRow drow)
        {
            // Copies editor values into the row. Only direct children of Panel2 whose Name matches
            // a column are written, and all other controls are ignored.
            DataColumnCollection dcc = _dalTable.DataTable.Columns;
            Type datatype;
            CLButtonEdit ctlEdit;
            foreach (Control ctl in splitContainerControl1.Panel2.Controls)
            {
                if (ctl is CLButtonEdit)
                {
                    if (!dcc.Contains(ctl.Name)) continue;
                    datatype = dcc[ctl.Name].DataType;
                    ctlEdit = ctl as CLButtonEdit;
                    switch (ctlEdit.AsTextEditType)
                    {
                        case TextEditTypeEnum.TextEdit:
                        case TextEditTypeEnum.MemoEdit:
                            // Text is converted to the column's type; text editors bound to
                            // columns of any other type are left unwritten.
                            if (datatype == typeof(string)) drow[ctl.Name] = ctlEdit.Text;
                            else if (datatype==typeof(decimal)) drow[ctl.Name] = TALVITOR.Utility.TypeConvert.ToDecimal(ctlEdit.Text);
                            else if (datatype==typeof(int)) drow[ctl.Name] = TALVITOR.Utility.TypeConvert.ToInt(ctlEdit.Text);
                            else if (datatype == typeof(long)) drow[ctl.Name] = TALVITOR.Utility.TypeConvert.ToLng(ctlEdit.Text);
                            break;
                        case TextEditTypeEnum.ButtonEdit:
                            // Reference editors store the selected key, or DBNull when none is
                            // chosen; plain button editors store their text.
                            if (ctlEdit.ReferenceCode.Length>0)
                                drow[ctl.Name] = ctlEdit.KeyValue.Length == 0 ? DBNull.Value : (object)ctlEdit.KeyValue;
                            else drow[ctl.Name] = ctlEdit.Text;
                            break;
                        case TextEditTypeEnum.ComboBoxEdit:
                        case TextEditTypeEnum.ImageComboBoxEdit:
                            // An int column stores the selected index, where -1 becomes DBNull. A
                            // string column with a fixed list of ComboItem entries stores the
                            // selected item's code, and any other string combo stores its text.
                            if (datatype == typeof(int)) drow[ctl.Name] = ctlEdit.SelectedIndex < 0 ? DBNull.Value : (object)ctlEdit.SelectedIndex;
                            else if (datatype == typeof(string))
                            {
                                if (ctlEdit.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                                    && ctlEdit.Items.Count > 0 && ctlEdit.Items[0] is ComboItem)
                                {
                                    if (ctlEdit.Text.Length == 0) drow[ctl.Name] = DBNull.Value;
                                    else drow[ctl.Name] = (ctlEdit.SelectedItem as ComboItem).ItemCode;
                                }
                                else drow[ctl.Name] = ctlEdit.Text;
                            }
                            break;
                        case TextEditTypeEnum.DateEdit:
                            // Date editors go through the shared converter to a database date
                            // value.
                            drow[ctl.Name] = TALVITOR.Utility.TypeConvert.ToDBDateTime(ctlEdit.Text);
                            break;
                        default: drow[ctl.Name] = ctlEdit.Text; break;
                    }
                }
                else if (ctl is CLCheckBox)
                {
                    // Check boxes are written only to bool columns, and radio groups only to int
                    // columns, which store the selected index.
                    if (dcc.Contains(ctl.Name) && dcc[ctl.Name].DataType == typeof(bool))
                        drow[ctl.Name] = (ctl as CLCheckBox).Checked;
                }
                else if (ctl is CLRadioGroup)
                {
                    if (dcc.Contains(ctl.Name) && dcc[ctl.Name].DataType == typeof(int))
                        drow[ctl.Name] = (ctl as CLRadioGroup).SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 重新装载数据
        /// </summary>
        protected virtual void Rebound()
        {
            // Discards edits: the temporary code is released, and the focused row is reloaded from
            // the database, or a new add starts when nothing is focused.
            RemoveNewCode();
            if (tlView.FocusedNode == null)
            {
                AddItem();
                return;
            }
            LoadItem();
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        protected virtual void LoadItem()
        {
            // Also the path that finishes a cancelled add, since it releases any reserved code
            // before loading.
            RemoveNewCode();
            if (tlView.FocusedNode != null && tlView.FocusedNode.Tag != null)
            {
                // Suppresses change tracking while editors are filled, so loading a row does not
                // switch to Edit mode.
                _loading = true;
                try
                {
                    //获取主键，从数据库里重新取数据（缺点是故意不缓存数据对象），加载到页面控件
                    DataRow drow = _dalTable.LoadRow(tlView.FocusedNode.Tag.ToString());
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
                if (_multigrade)
                {
                    //数据行的第一列（主键）设置为由树型定位，不可修订
                    var ctl = splitContainerControl1.Panel2.Controls[lstColumns[0].ColName];//查找字段名应该和编辑项相同
                    // In tree mode, the key of a node with children is read-only, so its children
                    // keep a valid prefix; a leaf's key can still be changed and the node moved.
                    if (ctl != null && ctl is CLButtonEdit)
                    {
                        (ctl as CLButtonEdit).ReadOnly = (tlView.FocusedNode.Nodes.Count > 0);
                    }
                }
            }
            // Ends in view mode even when nothing is focused.
            _status = OrderStatusEnum.Nothing;
            SetBarStatus(false);
        }

        /// <summary>
        /// Fills the editors from a row, following the same name and type rules as
        /// SetItemValueToDataRow in reverse.
        /// </summary>
        protected virtual void LoadRowDataToForm(DataRow drow)
        {
            DataColumnCollection dcc = _dalTable.DataTable.Columns;
            Type datatype;
            CLButtonEdit ctlEdit;
            string strTime;
            foreach (Control ctl in splitContainerControl1.Panel2.Controls)
            {
                if (ctl is CLButtonEdit)
                {
                    if (!dcc.Contains(ctl.Name)) continue;
                    datatype = dcc[ctl.Name].DataType;
                    ctlEdit = ctl as CLButtonEdit;
                    switch (ctlEdit.AsTextEditType)
                    {
                        case TextEditTypeEnum.TextEdit:
                        case TextEditTypeEnum.MemoEdit:
                            // Decimals are shown with the editor's format string, and other types
                            // show empty text for DBNull.
                            if (datatype == typeof(string)) ctlEdit.Text =  TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]);
                            else if (datatype == typeof(decimal)) ctlEdit.Text = TALVITOR.Utility.TypeConvert.ToDecimal(drow[ctl.Name]).ToString(ctlEdit.FormatString);
                            else ctlEdit.Text = drow[ctl.Name] == DBNull.Value ? string.Empty : TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]);
                            break;
                        case TextEditTypeEnum.ButtonEdit:
                            // Reference editors resolve the stored key to their own display.
                            ctlEdit.PerformReferenceBaseItem(TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]));
                            break;
                        case TextEditTypeEnum.ComboBoxEdit:
                        case TextEditTypeEnum.ImageComboBoxEdit:
                            // Int columns select the stored index, where DBNull gives -1; coded
                            // string lists select the matching ComboItem by its code.
                            if (datatype == typeof(int)) ctlEdit.SelectedIndex = drow[ctl.Name] == DBNull.Value ? -1 :TALVITOR.Utility.TypeConvert.ToInt(drow[ctl.Name]);
                            else if (datatype == typeof(string))
                            {
                                if (ctlEdit.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                                    && ctlEdit.Items.Count > 0 && ctlEdit.Items[0] is ComboItem)
                                {
                                    if (drow[ctl.Name] == DBNull.Value) ctlEdit.Text = string.Empty;
                                    else ctlEdit.SelectComboItem(drow[ctl.Name].ToString());
                                }
                                else ctlEdit.Text = TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]);
                            }
                            break;
                        case TextEditTypeEnum.DateEdit:
                            // Dates are shown with the editor's format string, and DBNull gives
                            // empty text.
                            ctlEdit.Text = drow[ctl.Name] == DBNull.Value ? string.Empty : TALVITOR.Utility.TypeConvert.ToDate(drow[ctl.Name]).ToString(ctlEdit.FormatString);
                            break;
                        case TextEditTypeEnum.TimeEdit:
                            strTime = TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]);
                            // An empty time value is shown as midnight.
                            if (strTime.Length == 0) strTime = "00:00:00";
                            ctlEdit.EditValue = DateTime.Parse(strTime);
                            break;
                        case TextEditTypeEnum.LookUpEdit:
                            // Lookup editors take the raw column value as their edit value.
                            ctlEdit.EditValue = drow[ctl.Name];
                            break;
                        default:
                            ctlEdit.Text =  TALVITOR.Utility.TypeConvert.ToString(drow[ctl.Name]);
                            break;
                    }
                }
                else if (ctl is CLCheckBox)
                {
                    // Check boxes read bool columns, and radio groups read int columns as the
                    // selected index.
                    if (dcc.Contains(ctl.Name) && dcc[ctl.Name].DataType == typeof(bool))
                        (ctl as CLCheckBox).Checked =TALVITOR.Utility.TypeConvert.ToBool(drow[ctl.Name]);
                }
                else if (ctl is CLRadioGroup)
                {
                    if (dcc.Contains(ctl.Name) && dcc[ctl.Name].DataType == typeof(int))
                        (ctl as CLRadioGroup).SelectedIndex = TALVITOR.Utility.TypeConvert.ToInt(drow[ctl.Name]);
                }
            }
        }
        /// <summary>
        /// 刷新整个视图
        /// </summary>
        protected virtual void RefreshDataView()
        {
            // Suppresses focus-change loads and change tracking while the tree is rebuilt.
            _loading = true;
            try
            {
                //获取BLL表格对应的数据
                StringBuilder strColumn = new StringBuilder();
                // Builds the select list as "expression name" pairs, or just the name. Example:
                // ColFieldName "a.cname" with ColName "cname" gives "a.cname cname".
                for (int i = 0; i < lstColumns.Count; i++)
                {
                    if (strColumn.Length > 0) strColumn.Append(",");
                    if (lstColumns[i].ColFieldName.Length > 0) strColumn.Append(lstColumns[i].ColFieldName + " ");
                    strColumn.Append(lstColumns[i].ColName);
                }
                //根据树集合重新绑定
                DataTable dt= _dalTable.LoadDataList(strColumn.ToString(), lstColumns[0].ColFieldName.Length > 0 ? lstColumns[0].ColFieldName : lstColumns[0].ColName);
                // Rebuilds the tree from the table, nesting by code when in tree mode.
                tlView.FillTreeNode(string.Empty, lstColumns, dt, _multigrade);
            }
            catch
            {
                throw;
            }
            finally
            {
                _loading = false;
            }
            // After a rebuild, the focused node is loaded; an empty tree starts a new add, but
            // only for users allowed to edit.
            if (tlView.Nodes.Count > 0) LoadItem();
            else
            {
                if (_allowEdit)
                    AddItem();
            }
        }

        /// <summary>
        /// 判断是否存在上级编码
        /// </summary>
        /// <param name="code">编码</param>
        /// <param name="targetNode">目标节点</param>
        /// <returns>如果存在上级编码，返回上级编码的节点，如果不存在，返回空</returns>
        protected TreeListNode FindParentNode(string code, TreeListNode targetNode)
        {
            // Searches the children of targetNode, or the root nodes when it is null.
            TreeListNodes nodes = targetNode == null ? tlView.Nodes : targetNode.Nodes;
            int count = nodes.Count;
            // With no children at this level, targetNode itself is the deepest parent.
            if (count == 0) return targetNode;
            int nodeKeyLen = nodes[0].Tag.ToString().Length;
            // Siblings share one key length, read from the first child; if that length is not
            // shorter than the code, no child here can be a parent.
            if (nodeKeyLen >= code.Length) return targetNode;
            for (int i = 0; i < nodes.Count; i++)
            {
                // Descends into the child whose code equals the code's prefix of that length.
                // Example: for "010203", root "01" matches, then its child "0102", which has no
                // children, so "0102" is returned.
                if ((string)nodes[i].Tag == code.Substring(0, nodeKeyLen)) return FindParentNode(code, nodes[i]);
            }
            // No prefix matches at this level, so the code has no existing parent.
            return null;
        }

        /// <summary>
        /// 列设置
        /// </summary>
        protected virtual void SetColumnSettings()
        {
        }
        /// <summary>
        /// 打印处理
        /// </summary>
        protected virtual void Print()
        {
        }

        protected virtual void Export()
        {
            // The default file name is the form title.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName =this.Text;
            dlg.Filter = "Excel文件|*.xls|文本文件|*.txt|PDF文件|*.pdf|网页|*.htm";
            if (DialogResult.OK == dlg.ShowDialog())
            {
                // All nodes are expanded first so collapsed rows are exported too.
                tlView.ExpandAll();
                // FilterIndex is 1-based and follows the order of the filter string.
                switch (dlg.FilterIndex)
                {
                    case 1: tlView.ExportToXls(dlg.FileName); break;
                    case 2: tlView.ExportToText(dlg.FileName); break;
                    case 3: tlView.ExportToPdf(dlg.FileName); break;
                    case 4: tlView.ExportToHtml(dlg.FileName); break;
                }
            }
        }

        /// <summary>
        /// Hooked to every tracked editor: the first change made in view mode switches the form to
        /// Edit mode and marks the data as changed.
        /// </summary>
        protected void edit_TextChange(object sender, EventArgs e)
        {
            if (_loading) return;
            if (_allowEdit)
            {
                if (_status == OrderStatusEnum.Nothing) EditItem();
                if (!_hasChangeText) _hasChangeText = true;
            }
        }


        protected override bool BeforeSendTabByEnter()
        {
            // Enter on the editor marked as the last in the tab order, while adding or editing,
            // saves and then starts the next new row.
            if (this.ActiveControl != null && this.ActiveControl is CLButtonEdit && (this.ActiveControl as CLButtonEdit).TabEnd&& _status!= OrderStatusEnum.Nothing)
            {
                try
                {
                    SaveItem();
                    // Returns false in both cases to stop the focus moving on; a save left
                    // unfinished keeps the form in its current mode.
                    if (_status != OrderStatusEnum.Nothing) return false;
                    AddItem();
                    return false;
                }
                catch { throw; }
            }
            return true;
        }

        private void tlView_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Skipped while the form or the tree is filling, so rebuilding the tree does not load
            // rows one by one.
            if (_loading || tlView.IsLoading) return;
            bool _prevLoading = _loading;
            _loading = true;
            try
            {
                // Load errors are shown instead of thrown because this runs from a tree event.
                LoadItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
            finally {
                // The earlier loading state is put back.
                _loading = _prevLoading;
            }
        }

        private void BaseItemForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing is cancelled when the user asks to save and the save does not finish, or
                // when it throws.
                if (!TrySaveItem())
                {
                    e.Cancel = true;
                    return;
                }
                // A reserved code is released only when the form is really closing.
                RemoveNewCode();
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void tlView_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            try
            {
                // The same save prompt guards moving to another node; refusing focus keeps the
                // unsaved row on screen.
                if (!TrySaveItem())
                {
                    e.CanFocus = false;
                    return;
                }
            }
            catch(Exception ex)
            {
                e.CanFocus = false;
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }



        private void BaseItemForm_Load(object sender, EventArgs e)
        {
            //权限控制
            if (!_allowEdit)
            {
                // For read-only users, editors become read-only and every other non-label control
                // is disabled; only direct children of Panel2 are changed.
                foreach (Control ctl in splitContainerControl1.Panel2.Controls)
                     {
                    if (ctl is CLButtonEdit)
                        (ctl as CLButtonEdit).ReadOnly = true;
                    else if (!(ctl is CLLabel)) ctl.Enabled = false;
                }
                // Disables the editing buttons, which _allowEdit alone would not do before the
                // first SetBarStatus call.
                SetBarStatus(false);
            }
        }

        /// <summary>
        /// 向菜单增加自定义按钮
        /// </summary>
        /// <param name="itemName">显示标题</param>
        /// <param name="positionOfBarItem">插入到哪个按钮后面</param>
        /// <param name="beginGroup">该按钮是否放在开始一组</param>
        protected BarButtonItem AddNewBarItem(string itemName, BarItem positionOfBarItem, bool beginGroup)
        {
            BarButtonItem newBarItem = new BarButtonItem();
            //设置BarButtonItem属性
            newBarItem.Caption = itemName;
            // The id comes from the bar manager so it does not clash with the designer ids, and
            // the name is built from it.
            newBarItem.Id = barManager1.GetNewItemId();
            newBarItem.Name = "newBarItem_" + newBarItem.Id.ToString();
            //增加BarButtonItem到BarManager的items集合 
            barManager1.Items.Add(newBarItem);
            //插入到指定菜单
            if (positionOfBarItem != null)
            {
                // With no position given, the button is registered with the manager but not placed
                // on the toolbar.
                InsertBarItem(positionOfBarItem, newBarItem, beginGroup);
            }
            return newBarItem;
        }
        /// <summary>
        /// 将按钮插入到菜单栏的某个位置。
        /// </summary>
        /// <param name="positionOfBarItem">插入位置按钮</param>
        /// <param name="newBarItem">新按钮</param>
        /// <param name="beginGroup">是否重新分组</param>
        protected void InsertBarItem(BarItem positionOfBarItem, BarItem newBarItem, bool beginGroup)
        {
            // Finds the link whose item has the same id as the given button, and inserts at that
            // link's index, which puts the new link in front of it.
            int _positionId = positionOfBarItem == null ? -1 : positionOfBarItem.Id;
            int _positionIndex = -1;
            if (positionOfBarItem != null)
            {
                for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
                {
                    if (bar2.LinksPersistInfo[i].Item.Id == _positionId)
                    { _positionIndex = i; break; }
                }
            }
            // If the given button is not found on the toolbar, the new link is added at the end.
            if (_positionIndex == -1)
            {
                bar2.LinksPersistInfo.Add(new LinkPersistInfo(newBarItem, beginGroup));
            }
            else bar2.LinksPersistInfo.Insert(_positionIndex, new LinkPersistInfo(newBarItem, beginGroup));
        }

        /// <summary>
        /// 按标题获取按钮。
        /// </summary>
        /// <param name="barCaption">按钮的标题</param>
        protected BarButtonItem GetBarItemByCaption(string barCaption)
        {
            // Returns the first toolbar link with exactly this caption; null when none matches or
            // the item is not a BarButtonItem.
            for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
            {
                if (bar2.LinksPersistInfo[i].Item.Caption == barCaption)
                { return bar2.LinksPersistInfo[i].Item as BarButtonItem; }
            }
            return null;
        }

        protected void SyncBaseItemFromSourceDB(TALVITOR.DBUtility.DatabaseType sourceDBType)
        {
            List<string> strOption = new List<string>();
            strOption.Add("覆盖现有数据");
            strOption.Add("追加到现有数据");
            // The user chooses between the two import modes; cancelling does nothing.
            TALVITOR.Win.Reference.frmSelectOption selectOption = new TALVITOR.Win.Reference.frmSelectOption("选择引入模式", strOption);
            if (selectOption.ShowDialog() != DialogResult.OK) return;
            // Index 0, the first option, asks the data-access object to overwrite existing data,
            // and any other choice appends to it.
            _dalTable.SyncBaseItemFromSourceDB(sourceDBType,selectOption.SelectedIndex==0);
        }

    }
}
