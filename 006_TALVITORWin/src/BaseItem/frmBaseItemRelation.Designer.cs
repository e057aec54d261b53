namespace TALVITOR.Win.BaseItem
{
    partial class frmBaseItemRelation
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSave = new DevExpress.XtraBars.BarButtonItem();
            this.barBetachAdjust = new DevExpress.XtraBars.BarButtonItem();
            this.barInsertRow = new DevExpress.XtraBars.BarButtonItem();
            this.barCopyRow = new DevExpress.XtraBars.BarButtonItem();
            this.barRemoveRow = new DevExpress.XtraBars.BarButtonItem();
            this.barClearRows = new DevExpress.XtraBars.BarButtonItem();
            this.barBetachAddRows = new DevExpress.XtraBars.BarButtonItem();
            this.barSetColumn = new DevExpress.XtraBars.BarButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barSearch = new DevExpress.XtraBars.BarButtonItem();
            this.barPrintview = new DevExpress.XtraBars.BarButtonItem();
            this.barPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barExport = new DevExpress.XtraBars.BarButtonItem();
            this.barExit = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.rbMode = new TALVITOR.Win.Forms.CLRadioGroup();
            this.split1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.tlParent = new TALVITOR.Win.Forms.CLTreeList();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cm = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_AdjustmentBatch = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeInv = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeInvClass = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeCusClass = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeShop = new System.Windows.Forms.ToolStripMenuItem();
            this.m_changeperson = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangeInv = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangInvClass = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangeCusClass = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangeShop = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAndChangePerson = new System.Windows.Forms.ToolStripMenuItem();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabelSimple();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split1)).BeginInit();
            this.split1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlParent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.cm.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSave,
            this.barBetachAdjust,
            this.barInsertRow,
            this.barRemoveRow,
            this.barClearRows,
            this.barBetachAddRows,
            this.barSetColumn,
            this.barRefresh,
            this.barSearch,
            this.barPrintview,
            this.barPrint,
            this.barExit,
            this.barCopyRow,
            this.barExport});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 14;
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBetachAdjust),
            new DevExpress.XtraBars.LinkPersistInfo(this.barInsertRow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCopyRow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRemoveRow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barClearRows),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBetachAddRows),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSetColumn, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrintview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barSave
            // 
            this.barSave.Caption = "保存";
            this.barSave.Id = 0;
            this.barSave.Name = "barSave";
            // 
            // barBetachAdjust
            // 
            this.barBetachAdjust.Caption = "批量调整";
            this.barBetachAdjust.Id = 1;
            this.barBetachAdjust.Name = "barBetachAdjust";
            // 
            // barInsertRow
            // 
            this.barInsertRow.Caption = "增行";
            this.barInsertRow.Id = 2;
            this.barInsertRow.Name = "barInsertRow";
            // 
            // barCopyRow
            // 
            this.barCopyRow.Caption = "复制为新行";
            this.barCopyRow.Id = 12;
            this.barCopyRow.Name = "barCopyRow";
            // 
            // barRemoveRow
            // 
            this.barRemoveRow.Caption = "删行";
            this.barRemoveRow.Id = 3;
            this.barRemoveRow.Name = "barRemoveRow";
            // 
            // barClearRows
            // 
            this.barClearRows.Caption = "清除";
            this.barClearRows.Id = 4;
            this.barClearRows.Name = "barClearRows";
            // 
            // barBetachAddRows
            // 
            this.barBetachAddRows.Caption = "批增";
            this.barBetachAddRows.Id = 5;
            this.barBetachAddRows.Name = "barBetachAddRows";
            // 
            // barSetColumn
            // 
            this.barSetColumn.Caption = "栏目";
            this.barSetColumn.Id = 6;
            this.barSetColumn.Name = "barSetColumn";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 7;
            this.barRefresh.Name = "barRefresh";
            // 
            // barSearch
            // 
            this.barSearch.Caption = "过滤";
            this.barSearch.Id = 8;
            this.barSearch.Name = "barSearch";
            // 
            // barPrintview
            // 
            this.barPrintview.Caption = "预览";
            this.barPrintview.Id = 9;
            this.barPrintview.Name = "barPrintview";
            // 
            // barPrint
            // 
            this.barPrint.Caption = "打印";
            this.barPrint.Id = 10;
            this.barPrint.Name = "barPrint";
            // 
            // barExport
            // 
            this.barExport.Caption = "导出";
            this.barExport.Id = 13;
            this.barExport.Name = "barExport";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 11;
            this.barExit.Name = "barExit";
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
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(792, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 398);
            this.barDockControlBottom.Size = new System.Drawing.Size(792, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 372);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(792, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 372);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.lblTitle);
            this.clPanel1.Controls.Add(this.rbMode);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 26);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(792, 57);
            this.clPanel1.TabIndex = 18;
            // 
            // rbMode
            // 
            this.rbMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMode.Location = new System.Drawing.Point(687, 5);
            this.rbMode.Name = "rbMode";
            this.rbMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "新增模式"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "浏览模式")});
            this.rbMode.Size = new System.Drawing.Size(100, 47);
            this.rbMode.TabIndex = 14;
            this.rbMode.SelectedIndexChanged += new System.EventHandler(this.rbMode_SelectedIndexChanged);
            // 
            // split1
            // 
            this.split1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split1.Location = new System.Drawing.Point(0, 83);
            this.split1.Name = "split1";
            this.split1.Panel1.Controls.Add(this.tlParent);
            this.split1.Panel1.Text = "Panel1";
            this.split1.Panel2.Controls.Add(this.grid);
            this.split1.Panel2.Text = "Panel2";
            this.split1.Size = new System.Drawing.Size(792, 315);
            this.split1.SplitterPosition = 314;
            this.split1.TabIndex = 24;
            this.split1.Text = "splitContainerControl1";
            // 
            // tlParent
            // 
            this.tlParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlParent.Location = new System.Drawing.Point(0, 0);
            this.tlParent.Name = "tlParent";
            this.tlParent.OptionsBehavior.Editable = false;
            this.tlParent.OptionsLayout.AddNewColumns = false;
            this.tlParent.OptionsView.AutoWidth = false;
            this.tlParent.OptionsView.EnableAppearanceEvenRow = true;
            this.tlParent.Size = new System.Drawing.Size(314, 315);
            this.tlParent.TabIndex = 0;
            this.tlParent.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.tlParent_BeforeFocusNode);
            this.tlParent.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlParent_AfterFocusNode);
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MainView = this.gvData;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(472, 315);
            this.grid.TabIndex = 20;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            this.grid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            // 
            // gvData
            // 
            this.gvData.GridControl = this.grid;
            this.gvData.Name = "gvData";
            this.gvData.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvData.OptionsSelection.MultiSelect = true;
            this.gvData.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gvData.OptionsView.ColumnAutoWidth = false;
            this.gvData.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 23;
            this.gvData.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gvData_ValidatingEditor);
            // 
            // cm
            // 
            this.cm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AdjustmentBatch,
            this.m_changeInv,
            this.m_changeCustomer,
            this.m_changeInvClass,
            this.m_changeCusClass,
            this.m_changeShop,
            this.m_changeperson,
            this.toolStripSeparator1,
            this.m_Copy,
            this.m_CopyAndChangeInv,
            this.m_CopyAndChangCustomer,
            this.m_CopyAndChangInvClass,
            this.m_CopyAndChangeCusClass,
            this.m_CopyAndChangeShop,
            this.m_CopyAndChangePerson});
            this.cm.Name = "cm";
            this.cm.Size = new System.Drawing.Size(179, 318);
            this.cm.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cm_ItemClicked);
            // 
            // m_AdjustmentBatch
            // 
            this.m_AdjustmentBatch.Name = "m_AdjustmentBatch";
            this.m_AdjustmentBatch.Size = new System.Drawing.Size(178, 22);
            this.m_AdjustmentBatch.Text = "批调价格";
            // 
            // m_changeInv
            // 
            this.m_changeInv.Name = "m_changeInv";
            this.m_changeInv.Size = new System.Drawing.Size(178, 22);
            this.m_changeInv.Text = "批改存货";
            // 
            // m_changeCustomer
            // 
            this.m_changeCustomer.Name = "m_changeCustomer";
            this.m_changeCustomer.Size = new System.Drawing.Size(178, 22);
            this.m_changeCustomer.Text = "批改客户";
            // 
            // m_changeInvClass
            // 
            this.m_changeInvClass.Name = "m_changeInvClass";
            this.m_changeInvClass.Size = new System.Drawing.Size(178, 22);
            this.m_changeInvClass.Text = "批改存货分类";
            // 
            // m_changeCusClass
            // 
            this.m_changeCusClass.Name = "m_changeCusClass";
            this.m_changeCusClass.Size = new System.Drawing.Size(178, 22);
            this.m_changeCusClass.Text = "批改客户分类";
            // 
            // m_changeShop
            // 
            this.m_changeShop.Name = "m_changeShop";
            this.m_changeShop.Size = new System.Drawing.Size(178, 22);
            this.m_changeShop.Text = "批改门店";
            // 
            // m_changeperson
            // 
            this.m_changeperson.Name = "m_changeperson";
            this.m_changeperson.Size = new System.Drawing.Size(178, 22);
            this.m_changeperson.Text = "批改业务员";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // m_Copy
            // 
            this.m_Copy.Name = "m_Copy";
            this.m_Copy.Size = new System.Drawing.Size(178, 22);
            this.m_Copy.Text = "批量复制为新条目";
            // 
            // m_CopyAndChangeInv
            // 
            this.m_CopyAndChangeInv.Name = "m_CopyAndChangeInv";
            this.m_CopyAndChangeInv.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangeInv.Text = "复制并变更存货";
            // 
            // m_CopyAndChangCustomer
            // 
            this.m_CopyAndChangCustomer.Name = "m_CopyAndChangCustomer";
            this.m_CopyAndChangCustomer.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangCustomer.Text = "复制并变更客户";
            // 
            // m_CopyAndChangInvClass
            // 
            this.m_CopyAndChangInvClass.Name = "m_CopyAndChangInvClass";
            this.m_CopyAndChangInvClass.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangInvClass.Text = "复制并变更存货分类";
            // 
            // m_CopyAndChangeCusClass
            // 
            this.m_CopyAndChangeCusClass.Name = "m_CopyAndChangeCusClass";
            this.m_CopyAndChangeCusClass.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangeCusClass.Text = "复制并变更客户分类";
            // 
            // m_CopyAndChangeShop
            // 
            this.m_CopyAndChangeShop.Name = "m_CopyAndChangeShop";
            this.m_CopyAndChangeShop.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangeShop.Text = "复制并变更门店";
            // 
            // m_CopyAndChangePerson
            // 
            this.m_CopyAndChangePerson.Name = "m_CopyAndChangePerson";
            this.m_CopyAndChangePerson.Size = new System.Drawing.Size(178, 22);
            this.m_CopyAndChangePerson.Text = "复制并变更业务员";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("黑体", 15F);
            this.lblTitle.Location = new System.Drawing.Point(367, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 20);
            this.lblTitle.TabIndex = 15;
            this.lblTitle.Text = "title";
            // 
            // frmBaseItemRelation
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 420);
            this.Controls.Add(this.split1);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "frmBaseItemRelation";
            this.Text = "frmBaseItemRelation";
            this.Load += new System.EventHandler(this.frmBaseItemRelation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.split1)).EndInit();
            this.split1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlParent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.cm.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barSetColumn;
        private DevExpress.XtraBars.BarButtonItem barRefresh;
        private DevExpress.XtraBars.BarButtonItem barSearch;
        private DevExpress.XtraBars.BarButtonItem barPrintview;
        private DevExpress.XtraBars.BarButtonItem barPrint;
        private DevExpress.XtraBars.BarButtonItem barExport;
        protected DevExpress.XtraEditors.SplitContainerControl split1;
        protected TALVITOR.Win.Forms.CLTreeList tlParent;
        protected DevExpress.XtraBars.BarButtonItem barSave;
        protected DevExpress.XtraBars.BarButtonItem barBetachAdjust;
        protected DevExpress.XtraBars.BarButtonItem barInsertRow;
        protected DevExpress.XtraBars.BarButtonItem barRemoveRow;
        protected DevExpress.XtraBars.BarButtonItem barClearRows;
        protected DevExpress.XtraBars.BarButtonItem barBetachAddRows;
        protected DevExpress.XtraBars.BarButtonItem barExit;
        protected DevExpress.XtraBars.BarButtonItem barCopyRow;
        protected TALVITOR.Win.Forms.CLGrid grid;
        protected TALVITOR.Win.Forms.CLRadioGroup rbMode;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvData;
        protected TALVITOR.Win.Forms.CLPanel clPanel1;
        private System.Windows.Forms.ContextMenuStrip cm;
        private System.Windows.Forms.ToolStripMenuItem m_AdjustmentBatch;
        private System.Windows.Forms.ToolStripMenuItem m_changeInv;
        private System.Windows.Forms.ToolStripMenuItem m_changeCustomer;
        private System.Windows.Forms.ToolStripMenuItem m_changeInvClass;
        private System.Windows.Forms.ToolStripMenuItem m_changeCusClass;
        private System.Windows.Forms.ToolStripMenuItem m_changeShop;
        private System.Windows.Forms.ToolStripMenuItem m_changeperson;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_Copy;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangeInv;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangCustomer;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangInvClass;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangeCusClass;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangeShop;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAndChangePerson;
        protected TALVITOR.Win.Forms.CLLabelSimple lblTitle;
    }
}
