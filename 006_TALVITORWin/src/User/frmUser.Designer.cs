namespace TALVITOR.Win.User
{
    partial class frmUser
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
            this.gvUser = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcUserCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAdd = new TALVITOR.Win.Forms.CLButton();
            this.btnSave = new TALVITOR.Win.Forms.CLButton();
            this.btnPassword = new TALVITOR.Win.Forms.CLButton();
            this.btnClose = new TALVITOR.Win.Forms.CLButton();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtUserCode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtUserName = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtPassword0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtPassword1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.chkStop = new TALVITOR.Win.Forms.CLCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStop.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.MainView = this.gvUser;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(330, 334);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUser});
            // 
            // gvUser
            // 
            this.gvUser.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcUserCode,
            this.gcUserName,
            this.gcStatus});
            this.gvUser.GridControl = this.grid;
            this.gvUser.IndicatorWidth = 30;
            this.gvUser.Name = "gvUser";
            this.gvUser.OptionsBehavior.Editable = false;
            this.gvUser.OptionsView.EnableAppearanceEvenRow = true;
            this.gvUser.OptionsView.ShowGroupPanel = false;
            this.gvUser.RowHeight = 23;
            this.gvUser.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvUser_FocusedRowChanged);
            // 
            // gcUserCode
            // 
            this.gcUserCode.Caption = "用户编码";
            this.gcUserCode.FieldName = "USERCODE";
            this.gcUserCode.Name = "gcUserCode";
            this.gcUserCode.Visible = true;
            this.gcUserCode.VisibleIndex = 0;
            this.gcUserCode.Width = 100;
            // 
            // gcUserName
            // 
            this.gcUserName.Caption = "用户名称";
            this.gcUserName.FieldName = "USERNAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.Visible = true;
            this.gcUserName.VisibleIndex = 1;
            this.gcUserName.Width = 130;
            // 
            // gcStatus
            // 
            this.gcStatus.Caption = "状态";
            this.gcStatus.FieldName = "STATUS";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.Visible = true;
            this.gcStatus.VisibleIndex = 2;
            this.gcStatus.Width = 50;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(484, 190);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(84, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新增(&A)";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(484, 221);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(84, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPassword
            // 
            this.btnPassword.Location = new System.Drawing.Point(484, 252);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(84, 25);
            this.btnPassword.TabIndex = 3;
            this.btnPassword.Text = "设置口令(&P)";
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(484, 300);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭(&X)";
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.chkStop);
            this.clGroupBox1.Controls.Add(this.txtPassword1);
            this.clGroupBox1.Controls.Add(this.txtPassword0);
            this.clGroupBox1.Controls.Add(this.txtUserName);
            this.clGroupBox1.Controls.Add(this.txtUserCode);
            this.clGroupBox1.Location = new System.Drawing.Point(348, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(220, 170);
            this.clGroupBox1.TabIndex = 5;
            this.clGroupBox1.Text = "用户信息";
            // 
            // txtUserCode
            // 
            this.txtUserCode.BackColor = System.Drawing.Color.Transparent;
            this.txtUserCode.Caption = "用户编码";
            this.txtUserCode.Location = new System.Drawing.Point(10, 30);
            this.txtUserCode.Name = "txtUserCode";
            this.txtUserCode.Size = new System.Drawing.Size(200, 20);
            this.txtUserCode.TabIndex = 0;
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.Transparent;
            this.txtUserName.Caption = "用户名称";
            this.txtUserName.Location = new System.Drawing.Point(10, 57);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(200, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // txtPassword0
            // 
            this.txtPassword0.PasswordChar = '*';
            this.txtPassword0.BackColor = System.Drawing.Color.Transparent;
            this.txtPassword0.Caption = "登录口令";
            this.txtPassword0.Location = new System.Drawing.Point(10, 84);
            this.txtPassword0.Name = "txtPassword0";
            this.txtPassword0.Size = new System.Drawing.Size(200, 20);
            this.txtPassword0.TabIndex = 2;
            // 
            // txtPassword1
            // 
            this.txtPassword1.PasswordChar = '*';
            this.txtPassword1.BackColor = System.Drawing.Color.Transparent;
            this.txtPassword1.Caption = "确认口令";
            this.txtPassword1.Location = new System.Drawing.Point(10, 111);
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.Size = new System.Drawing.Size(200, 20);
            this.txtPassword1.TabIndex = 3;
            // 
            // chkStop
            // 
            this.chkStop.Location = new System.Drawing.Point(8, 138);
            this.chkStop.Name = "chkStop";
            this.chkStop.Properties.Caption = "停用";
            this.chkStop.Size = new System.Drawing.Size(80, 19);
            this.chkStop.TabIndex = 4;
            // 
            // frmUser
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(578, 350);
            this.Controls.Add(this.clGroupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPassword);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户管理";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStop.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUser;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private TALVITOR.Win.Forms.CLButton btnAdd;
        private TALVITOR.Win.Forms.CLButton btnSave;
        private TALVITOR.Win.Forms.CLButton btnPassword;
        private TALVITOR.Win.Forms.CLButton btnClose;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtUserCode;
        private TALVITOR.Win.Forms.CLButtonEdit txtUserName;
        private TALVITOR.Win.Forms.CLButtonEdit txtPassword0;
        private TALVITOR.Win.Forms.CLButtonEdit txtPassword1;
        private TALVITOR.Win.Forms.CLCheckBox chkStop;
    }
}
