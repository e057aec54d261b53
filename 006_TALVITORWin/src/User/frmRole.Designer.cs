namespace TALVITOR.Win.User
{
    partial class frmRole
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
            this.gvRole = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRoleCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAdd = new TALVITOR.Win.Forms.CLButton();
            this.btnModify = new TALVITOR.Win.Forms.CLButton();
            this.btnDelete = new TALVITOR.Win.Forms.CLButton();
            this.btnClose = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.MainView = this.gvRole;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(400, 340);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRole});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gvRole
            // 
            this.gvRole.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRoleCode,
            this.gcRoleName,
            this.gcMemo});
            this.gvRole.GridControl = this.grid;
            this.gvRole.IndicatorWidth = 30;
            this.gvRole.Name = "gvRole";
            this.gvRole.OptionsBehavior.Editable = false;
            this.gvRole.OptionsView.EnableAppearanceEvenRow = true;
            this.gvRole.OptionsView.ShowGroupPanel = false;
            this.gvRole.RowHeight = 23;
            // 
            // gcRoleCode
            // 
            this.gcRoleCode.Caption = "角色编码";
            this.gcRoleCode.FieldName = "ROLE_CODE";
            this.gcRoleCode.Name = "gcRoleCode";
            this.gcRoleCode.Visible = true;
            this.gcRoleCode.VisibleIndex = 0;
            this.gcRoleCode.Width = 90;
            // 
            // gcRoleName
            // 
            this.gcRoleName.Caption = "角色名称";
            this.gcRoleName.FieldName = "ROLE_NAME";
            this.gcRoleName.Name = "gcRoleName";
            this.gcRoleName.Visible = true;
            this.gcRoleName.VisibleIndex = 1;
            this.gcRoleName.Width = 130;
            // 
            // gcMemo
            // 
            this.gcMemo.Caption = "备注";
            this.gcMemo.FieldName = "DESCRIPTION";
            this.gcMemo.Name = "gcMemo";
            this.gcMemo.Visible = true;
            this.gcMemo.VisibleIndex = 2;
            this.gcMemo.Width = 140;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(418, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(84, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新增(&A)";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(418, 39);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(84, 25);
            this.btnModify.TabIndex = 2;
            this.btnModify.Text = "修改(&M)";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(418, 70);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(84, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "删除(&D)";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(418, 120);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭(&X)";
            // 
            // frmRole
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(520, 360);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRole";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "角色管理";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRole;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoleCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoleName;
        private DevExpress.XtraGrid.Columns.GridColumn gcMemo;
        private TALVITOR.Win.Forms.CLButton btnAdd;
        private TALVITOR.Win.Forms.CLButton btnModify;
        private TALVITOR.Win.Forms.CLButton btnDelete;
        private TALVITOR.Win.Forms.CLButton btnClose;
    }
}
