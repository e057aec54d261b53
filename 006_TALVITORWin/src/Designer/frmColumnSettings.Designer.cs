namespace TALVITOR.Win.Designer
{
    partial class frmColumnSettings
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
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcVisible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFldCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWidth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.riWidth = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riOrder = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnUp = new TALVITOR.Win.Forms.CLButton();
            this.btnDown = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Location = new System.Drawing.Point(10, 12);
            this.grid.MainView = this.gvData;
            this.grid.Name = "grid";
            this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCheck,
            this.riWidth,
            this.riOrder});
            this.grid.Size = new System.Drawing.Size(440, 380);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            // 
            // gvData
            // 
            this.gvData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcVisible,
            this.gcFldCode,
            this.gcCaption,
            this.gcWidth,
            this.gcOrder});
            this.gvData.GridControl = this.grid;
            this.gvData.Name = "gvData";
            this.gvData.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvData.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvData.OptionsCustomization.AllowSort = false;
            this.gvData.OptionsView.ShowGroupPanel = false;
            // 
            // gcVisible
            // 
            this.gcVisible.Caption = "显示";
            this.gcVisible.ColumnEdit = this.riCheck;
            this.gcVisible.FieldName = "bvisible";
            this.gcVisible.Name = "gcVisible";
            this.gcVisible.Visible = true;
            this.gcVisible.VisibleIndex = 0;
            this.gcVisible.Width = 50;
            // 
            // gcFldCode
            // 
            this.gcFldCode.Caption = "栏目编码";
            this.gcFldCode.FieldName = "cfldcode";
            this.gcFldCode.Name = "gcFldCode";
            this.gcFldCode.OptionsColumn.AllowEdit = false;
            this.gcFldCode.Visible = true;
            this.gcFldCode.VisibleIndex = 1;
            this.gcFldCode.Width = 100;
            // 
            // gcCaption
            // 
            this.gcCaption.Caption = "栏目标题";
            this.gcCaption.FieldName = "ccaption";
            this.gcCaption.Name = "gcCaption";
            this.gcCaption.Visible = true;
            this.gcCaption.VisibleIndex = 2;
            this.gcCaption.Width = 150;
            // 
            // gcWidth
            // 
            this.gcWidth.Caption = "宽度";
            this.gcWidth.ColumnEdit = this.riWidth;
            this.gcWidth.FieldName = "icolwidth";
            this.gcWidth.Name = "gcWidth";
            this.gcWidth.Visible = true;
            this.gcWidth.VisibleIndex = 3;
            this.gcWidth.Width = 60;
            // 
            // gcOrder
            // 
            this.gcOrder.Caption = "排序";
            this.gcOrder.ColumnEdit = this.riOrder;
            this.gcOrder.FieldName = "corder";
            this.gcOrder.Name = "gcOrder";
            this.gcOrder.Visible = true;
            this.gcOrder.VisibleIndex = 4;
            this.gcOrder.Width = 70;
            // 
            // riWidth
            // 
            this.riWidth.MaxValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // riOrder
            // 
            this.riOrder.Items.AddRange(new object[] {
            "",
            "asc",
            "desc"});
            this.riOrder.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Location = new System.Drawing.Point(462, 12);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 25);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "上移(&U)";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Location = new System.Drawing.Point(462, 43);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 25);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "下移(&D)";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(462, 90);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 3;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(462, 121);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmColumnSettings
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(548, 404);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.grid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmColumnSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "栏目设置";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gcVisible;
        private DevExpress.XtraGrid.Columns.GridColumn gcFldCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcCaption;
        private DevExpress.XtraGrid.Columns.GridColumn gcWidth;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrder;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheck;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riWidth;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riOrder;
        private TALVITOR.Win.Forms.CLButton btnUp;
        private TALVITOR.Win.Forms.CLButton btnDown;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
