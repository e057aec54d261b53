namespace TALVITOR.Win.Query
{
    partial class frmRefSourceTable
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
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.txtFind = new TALVITOR.Win.Forms.CLTextBox();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTableName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTableNameCN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.SuspendLayout();
            // 
            // clLabel1
            // 
            this.clLabel1.Location = new System.Drawing.Point(10, 13);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(36, 14);
            this.clLabel1.TabIndex = 0;
            this.clLabel1.Text = "查找";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(48, 10);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(220, 20);
            this.txtFind.TabIndex = 1;
            this.txtFind.EditValueChanged += new System.EventHandler(this.txtFind_EditValueChanged);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Location = new System.Drawing.Point(10, 38);
            this.grid.MainView = this.gvData;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(330, 330);
            this.grid.TabIndex = 2;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gvData
            // 
            this.gvData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTableName,
            this.gcTableNameCN});
            this.gvData.GridControl = this.grid;
            this.gvData.Name = "gvData";
            this.gvData.OptionsBehavior.Editable = false;
            this.gvData.OptionsView.ShowGroupPanel = false;
            // 
            // gcTableName
            // 
            this.gcTableName.Caption = "表名";
            this.gcTableName.FieldName = "TableName";
            this.gcTableName.Name = "gcTableName";
            this.gcTableName.Visible = true;
            this.gcTableName.VisibleIndex = 0;
            this.gcTableName.Width = 130;
            // 
            // gcTableNameCN
            // 
            this.gcTableNameCN.Caption = "中文名";
            this.gcTableNameCN.FieldName = "TableNameCN";
            this.gcTableNameCN.Name = "gcTableNameCN";
            this.gcTableNameCN.Visible = true;
            this.gcTableNameCN.VisibleIndex = 1;
            this.gcTableNameCN.Width = 170;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(350, 38);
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
            this.btnCancel.Location = new System.Drawing.Point(350, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmRefSourceTable
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 378);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.clLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRefSourceTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "来源表选择";
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLTextBox txtFind;
        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gcTableName;
        private DevExpress.XtraGrid.Columns.GridColumn gcTableNameCN;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
