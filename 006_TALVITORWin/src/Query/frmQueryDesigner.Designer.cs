namespace TALVITOR.Win.Query
{
    partial class frmQueryDesigner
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
            this.tabDesigner = new TALVITOR.Win.Forms.CLTabControl();
            this.pageItem = new DevExpress.XtraTab.XtraTabPage();
            this.pnlpageItem = new TALVITOR.Win.Forms.CLPanel();
            this.btnAddItem = new TALVITOR.Win.Forms.CLButton();
            this.btnDeleteItem = new TALVITOR.Win.Forms.CLButton();
            this.btnSaveItem = new TALVITOR.Win.Forms.CLButton();
            this.gridItem = new TALVITOR.Win.Forms.CLGrid();
            this.gvItem = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFldCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.queryItemEdit1 = new TALVITOR.Win.Query.QueryItemEdit();
            this.pageTable = new DevExpress.XtraTab.XtraTabPage();
            this.pnlpageTable = new TALVITOR.Win.Forms.CLPanel();
            this.btnAddTable = new TALVITOR.Win.Forms.CLButton();
            this.btnDeleteTable = new TALVITOR.Win.Forms.CLButton();
            this.btnSaveTable = new TALVITOR.Win.Forms.CLButton();
            this.gridTable = new TALVITOR.Win.Forms.CLGrid();
            this.gvTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTblName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTblAlias = new DevExpress.XtraGrid.Columns.GridColumn();
            this.queryTableEdit1 = new TALVITOR.Win.Query.QueryTableEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabDesigner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlpageItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlpageTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTable)).BeginInit();
            this.tabDesigner.SuspendLayout();
            this.pageItem.SuspendLayout();
            this.pageTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDesigner
            // 
            this.tabDesigner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabDesigner.Location = new System.Drawing.Point(6, 6);
            this.tabDesigner.Name = "tabDesigner";
            this.tabDesigner.SelectedTabPage = this.pageItem;
            this.tabDesigner.Size = new System.Drawing.Size(888, 474);
            this.tabDesigner.TabIndex = 0;
            this.tabDesigner.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageItem,
            this.pageTable});
            // 
            // pageItem
            // 
            this.pageItem.Controls.Add(this.queryItemEdit1);
            this.pageItem.Controls.Add(this.gridItem);
            this.pageItem.Controls.Add(this.pnlpageItem);
            this.pageItem.Name = "pageItem";
            this.pageItem.Size = new System.Drawing.Size(882, 444);
            this.pageItem.Text = "栏目";
            // 
            // pnlpageItem
            // 
            this.pnlpageItem.Controls.Add(this.btnAddItem);
            this.pnlpageItem.Controls.Add(this.btnDeleteItem);
            this.pnlpageItem.Controls.Add(this.btnSaveItem);
            this.pnlpageItem.Location = new System.Drawing.Point(0, 0);
            this.pnlpageItem.Name = "pnlpageItem";
            this.pnlpageItem.Size = new System.Drawing.Size(220, 34);
            this.pnlpageItem.TabIndex = 0;
            // 
            // btnAddItem
            // 
            this.btnAddItem.Location = new System.Drawing.Point(4, 5);
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.Size = new System.Drawing.Size(68, 24);
            this.btnAddItem.TabIndex = 0;
            this.btnAddItem.Text = "新增";
            this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
            // 
            // btnDeleteItem
            // 
            this.btnDeleteItem.Location = new System.Drawing.Point(76, 5);
            this.btnDeleteItem.Name = "btnDeleteItem";
            this.btnDeleteItem.Size = new System.Drawing.Size(68, 24);
            this.btnDeleteItem.TabIndex = 1;
            this.btnDeleteItem.Text = "删除";
            this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItem_Click);
            // 
            // btnSaveItem
            // 
            this.btnSaveItem.Location = new System.Drawing.Point(148, 5);
            this.btnSaveItem.Name = "btnSaveItem";
            this.btnSaveItem.Size = new System.Drawing.Size(68, 24);
            this.btnSaveItem.TabIndex = 2;
            this.btnSaveItem.Text = "保存";
            this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
            // 
            // gridItem
            // 
            this.gridItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.gridItem.Location = new System.Drawing.Point(0, 34);
            this.gridItem.MainView = this.gvItem;
            this.gridItem.Name = "gridItem";
            this.gridItem.Size = new System.Drawing.Size(220, 410);
            this.gridItem.TabIndex = 1;
            this.gridItem.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvItem});
            // 
            // gvItem
            // 
            this.gvItem.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFldCode,
            this.gcCaption});
            this.gvItem.GridControl = this.gridItem;
            this.gvItem.Name = "gvItem";
            this.gvItem.OptionsBehavior.Editable = false;
            this.gvItem.OptionsView.ShowGroupPanel = false;
            this.gvItem.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvItem_FocusedRowChanged);
            // 
            // gcFldCode
            // 
            this.gcFldCode.Caption = "编码";
            this.gcFldCode.FieldName = "cfldcode";
            this.gcFldCode.Name = "gcFldCode";
            this.gcFldCode.Visible = true;
            this.gcFldCode.VisibleIndex = 0;
            this.gcFldCode.Width = 80;
            // 
            // gcCaption
            // 
            this.gcCaption.Caption = "标题";
            this.gcCaption.FieldName = "ccaption";
            this.gcCaption.Name = "gcCaption";
            this.gcCaption.Visible = true;
            this.gcCaption.VisibleIndex = 1;
            this.gcCaption.Width = 110;
            // 
            // queryItemEdit1
            // 
            this.queryItemEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.queryItemEdit1.Location = new System.Drawing.Point(224, 0);
            this.queryItemEdit1.Name = "queryItemEdit1";
            this.queryItemEdit1.Size = new System.Drawing.Size(658, 444);
            this.queryItemEdit1.TabIndex = 2;
            // 
            // pageTable
            // 
            this.pageTable.Controls.Add(this.queryTableEdit1);
            this.pageTable.Controls.Add(this.gridTable);
            this.pageTable.Controls.Add(this.pnlpageTable);
            this.pageTable.Name = "pageTable";
            this.pageTable.Size = new System.Drawing.Size(882, 444);
            this.pageTable.Text = "来源表";
            // 
            // pnlpageTable
            // 
            this.pnlpageTable.Controls.Add(this.btnAddTable);
            this.pnlpageTable.Controls.Add(this.btnDeleteTable);
            this.pnlpageTable.Controls.Add(this.btnSaveTable);
            this.pnlpageTable.Location = new System.Drawing.Point(0, 0);
            this.pnlpageTable.Name = "pnlpageTable";
            this.pnlpageTable.Size = new System.Drawing.Size(220, 34);
            this.pnlpageTable.TabIndex = 0;
            // 
            // btnAddTable
            // 
            this.btnAddTable.Location = new System.Drawing.Point(4, 5);
            this.btnAddTable.Name = "btnAddTable";
            this.btnAddTable.Size = new System.Drawing.Size(68, 24);
            this.btnAddTable.TabIndex = 0;
            this.btnAddTable.Text = "新增";
            this.btnAddTable.Click += new System.EventHandler(this.btnAddTable_Click);
            // 
            // btnDeleteTable
            // 
            this.btnDeleteTable.Location = new System.Drawing.Point(76, 5);
            this.btnDeleteTable.Name = "btnDeleteTable";
            this.btnDeleteTable.Size = new System.Drawing.Size(68, 24);
            this.btnDeleteTable.TabIndex = 1;
            this.btnDeleteTable.Text = "删除";
            this.btnDeleteTable.Click += new System.EventHandler(this.btnDeleteTable_Click);
            // 
            // btnSaveTable
            // 
            this.btnSaveTable.Location = new System.Drawing.Point(148, 5);
            this.btnSaveTable.Name = "btnSaveTable";
            this.btnSaveTable.Size = new System.Drawing.Size(68, 24);
            this.btnSaveTable.TabIndex = 2;
            this.btnSaveTable.Text = "保存";
            this.btnSaveTable.Click += new System.EventHandler(this.btnSaveTable_Click);
            // 
            // gridTable
            // 
            this.gridTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.gridTable.Location = new System.Drawing.Point(0, 34);
            this.gridTable.MainView = this.gvTable;
            this.gridTable.Name = "gridTable";
            this.gridTable.Size = new System.Drawing.Size(220, 410);
            this.gridTable.TabIndex = 1;
            this.gridTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTable});
            // 
            // gvTable
            // 
            this.gvTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTblName,
            this.gcTblAlias});
            this.gvTable.GridControl = this.gridTable;
            this.gvTable.Name = "gvTable";
            this.gvTable.OptionsBehavior.Editable = false;
            this.gvTable.OptionsView.ShowGroupPanel = false;
            this.gvTable.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTable_FocusedRowChanged);
            // 
            // gcTblName
            // 
            this.gcTblName.Caption = "来源表";
            this.gcTblName.FieldName = "ctblnamecn";
            this.gcTblName.Name = "gcTblName";
            this.gcTblName.Visible = true;
            this.gcTblName.VisibleIndex = 0;
            this.gcTblName.Width = 120;
            // 
            // gcTblAlias
            // 
            this.gcTblAlias.Caption = "别名";
            this.gcTblAlias.FieldName = "ctblalias";
            this.gcTblAlias.Name = "gcTblAlias";
            this.gcTblAlias.Visible = true;
            this.gcTblAlias.VisibleIndex = 1;
            this.gcTblAlias.Width = 70;
            // 
            // queryTableEdit1
            // 
            this.queryTableEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.queryTableEdit1.Location = new System.Drawing.Point(224, 0);
            this.queryTableEdit1.Name = "queryTableEdit1";
            this.queryTableEdit1.Size = new System.Drawing.Size(658, 444);
            this.queryTableEdit1.TabIndex = 2;
            this.queryTableEdit1.UpdatedItem += new System.EventHandler(this.queryTableEdit1_UpdatedItem);
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(734, 488);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(819, 488);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmQueryDesigner
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(900, 520);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.tabDesigner);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryDesigner";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "账表设计";
            ((System.ComponentModel.ISupportInitialize)(this.tabDesigner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlpageItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlpageTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTable)).EndInit();
            this.tabDesigner.ResumeLayout(false);
            this.pageItem.ResumeLayout(false);
            this.pageTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLTabControl tabDesigner;
        private DevExpress.XtraTab.XtraTabPage pageItem;
        private TALVITOR.Win.Forms.CLPanel pnlpageItem;
        private TALVITOR.Win.Forms.CLButton btnAddItem;
        private TALVITOR.Win.Forms.CLButton btnDeleteItem;
        private TALVITOR.Win.Forms.CLButton btnSaveItem;
        private TALVITOR.Win.Forms.CLGrid gridItem;
        private DevExpress.XtraGrid.Views.Grid.GridView gvItem;
        private DevExpress.XtraGrid.Columns.GridColumn gcFldCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcCaption;
        private TALVITOR.Win.Query.QueryItemEdit queryItemEdit1;
        private DevExpress.XtraTab.XtraTabPage pageTable;
        private TALVITOR.Win.Forms.CLPanel pnlpageTable;
        private TALVITOR.Win.Forms.CLButton btnAddTable;
        private TALVITOR.Win.Forms.CLButton btnDeleteTable;
        private TALVITOR.Win.Forms.CLButton btnSaveTable;
        private TALVITOR.Win.Forms.CLGrid gridTable;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTable;
        private DevExpress.XtraGrid.Columns.GridColumn gcTblName;
        private DevExpress.XtraGrid.Columns.GridColumn gcTblAlias;
        private TALVITOR.Win.Query.QueryTableEdit queryTableEdit1;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
