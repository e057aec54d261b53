namespace TALVITOR.Win.SysMessage
{
    partial class frmCreateMessageByUser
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

        private void InitializeComponent()
        {
            this.clGroupBox3 = new TALVITOR.Win.Forms.CLGroupBox();
            this.chkSelectAll = new TALVITOR.Win.Forms.CLCheckBox();
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gridUser = new TALVITOR.Win.Forms.CLGrid();
            this.gvUser = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridRole = new TALVITOR.Win.Forms.CLGrid();
            this.gvRole = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.txtUserList = new TALVITOR.Win.Forms.CLButtonEdit();
            this.irelationtype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.crelationtext = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.ccontext = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmaker = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ctitle = new TALVITOR.Win.Forms.CLButtonEdit();
            this.dcreatedate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).BeginInit();
            this.clGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox3
            // 
            this.clGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.clGroupBox3.Controls.Add(this.chkSelectAll);
            this.clGroupBox3.Controls.Add(this.clTabControl1);
            this.clGroupBox3.Location = new System.Drawing.Point(2, 4);
            this.clGroupBox3.Name = "clGroupBox3";
            this.clGroupBox3.Size = new System.Drawing.Size(202, 348);
            this.clGroupBox3.TabIndex = 24;
            this.clGroupBox3.Text = "发送消息对象";
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Location = new System.Drawing.Point(140, 26);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Properties.Caption = "所有";
            this.chkSelectAll.Size = new System.Drawing.Size(50, 19);
            this.chkSelectAll.TabIndex = 28;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // clTabControl1
            // 
            this.clTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clTabControl1.Location = new System.Drawing.Point(5, 25);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.clTabControl1.Size = new System.Drawing.Size(192, 321);
            this.clTabControl1.TabIndex = 53;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gridUser);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(185, 291);
            this.xtraTabPage1.Text = "用户";
            // 
            // gridUser
            // 
            this.gridUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUser.Location = new System.Drawing.Point(0, 0);
            this.gridUser.MainView = this.gvUser;
            this.gridUser.Name = "gridUser";
            this.gridUser.Size = new System.Drawing.Size(185, 291);
            this.gridUser.TabIndex = 39;
            this.gridUser.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUser});
            // 
            // gvUser
            // 
            this.gvUser.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn3});
            this.gvUser.GridControl = this.gridUser;
            this.gvUser.Name = "gvUser";
            this.gvUser.OptionsView.ShowGroupPanel = false;
            this.gvUser.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvUser_CellValueChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "用户";
            this.gridColumn1.FieldName = "cusername";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 102;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "用户id";
            this.gridColumn3.FieldName = "iuserid";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridRole);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(185, 291);
            this.xtraTabPage2.Text = "角色";
            // 
            // gridRole
            // 
            this.gridRole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRole.Location = new System.Drawing.Point(0, 0);
            this.gridRole.MainView = this.gvRole;
            this.gridRole.Name = "gridRole";
            this.gridRole.Size = new System.Drawing.Size(185, 291);
            this.gridRole.TabIndex = 40;
            this.gridRole.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRole});
            // 
            // gvRole
            // 
            this.gvRole.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn6});
            this.gvRole.GridControl = this.gridRole;
            this.gvRole.Name = "gvRole";
            this.gvRole.OptionsView.ShowGroupPanel = false;
            this.gvRole.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvUser_CellValueChanged);
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "角色";
            this.gridColumn4.FieldName = "crolename";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 0;
            this.gridColumn4.Width = 102;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "角色编码";
            this.gridColumn6.FieldName = "crolecode";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox1.Controls.Add(this.clLabel2);
            this.clGroupBox1.Controls.Add(this.txtUserList);
            this.clGroupBox1.Controls.Add(this.irelationtype);
            this.clGroupBox1.Controls.Add(this.crelationtext);
            this.clGroupBox1.Controls.Add(this.clLabel1);
            this.clGroupBox1.Controls.Add(this.ccontext);
            this.clGroupBox1.Controls.Add(this.cmaker);
            this.clGroupBox1.Controls.Add(this.ctitle);
            this.clGroupBox1.Controls.Add(this.dcreatedate);
            this.clGroupBox1.Location = new System.Drawing.Point(207, 5);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(479, 308);
            this.clGroupBox1.TabIndex = 25;
            this.clGroupBox1.Text = "消息内容";
            // 
            // clLabel2
            // 
            this.clLabel2.Appearance.Options.UseTextOptions = true;
            this.clLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel2.Location = new System.Drawing.Point(23, 37);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(48, 14);
            this.clLabel2.TabIndex = 55;
            this.clLabel2.Text = "发送对象";
            this.clLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtUserList
            // 
            this.txtUserList.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.txtUserList.BackColor = System.Drawing.Color.Transparent;
            this.txtUserList.Caption = "";
            this.txtUserList.Location = new System.Drawing.Point(80, 37);
            this.txtUserList.Name = "txtUserList";
            this.txtUserList.ReadOnly = true;
            this.txtUserList.SelectedItem = null;
            this.txtUserList.Size = new System.Drawing.Size(378, 44);
            this.txtUserList.TabIndex = 54;
            this.txtUserList.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.txtUserList.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // irelationtype
            // 
            this.irelationtype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.irelationtype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.irelationtype.BackColor = System.Drawing.Color.Transparent;
            this.irelationtype.Caption = "联查";
            this.irelationtype.Location = new System.Drawing.Point(21, 274);
            this.irelationtype.Name = "irelationtype";
            this.irelationtype.SelectedItem = null;
            this.irelationtype.Size = new System.Drawing.Size(119, 20);
            this.irelationtype.TabIndex = 52;
            this.irelationtype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.irelationtype.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.irelationtype.Visible = false;
            // 
            // crelationtext
            // 
            this.crelationtext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.crelationtext.BackColor = System.Drawing.Color.Transparent;
            this.crelationtext.Caption = "";
            this.crelationtext.EditValue = "";
            this.crelationtext.Location = new System.Drawing.Point(146, 274);
            this.crelationtext.Name = "crelationtext";
            this.crelationtext.SelectedItem = null;
            this.crelationtext.Size = new System.Drawing.Size(225, 20);
            this.crelationtext.TabIndex = 51;
            this.crelationtext.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.crelationtext.Visible = false;
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.Location = new System.Drawing.Point(23, 139);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(48, 14);
            this.clLabel1.TabIndex = 8;
            this.clLabel1.Text = "消息内容";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ccontext
            // 
            this.ccontext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ccontext.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.ccontext.BackColor = System.Drawing.Color.Transparent;
            this.ccontext.Caption = "";
            this.ccontext.Location = new System.Drawing.Point(21, 161);
            this.ccontext.Name = "ccontext";
            this.ccontext.SelectedItem = null;
            this.ccontext.Size = new System.Drawing.Size(440, 133);
            this.ccontext.TabIndex = 7;
            // 
            // cmaker
            // 
            this.cmaker.BackColor = System.Drawing.Color.Transparent;
            this.cmaker.Caption = "发布人";
            this.cmaker.EditValue = "";
            this.cmaker.Location = new System.Drawing.Point(256, 87);
            this.cmaker.Name = "cmaker";
            this.cmaker.ReadOnly = true;
            this.cmaker.SelectedItem = null;
            this.cmaker.Size = new System.Drawing.Size(201, 20);
            this.cmaker.TabIndex = 6;
            this.cmaker.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            // 
            // ctitle
            // 
            this.ctitle.BackColor = System.Drawing.Color.Transparent;
            this.ctitle.Caption = "消息标题";
            this.ctitle.EditValue = "";
            this.ctitle.Location = new System.Drawing.Point(21, 113);
            this.ctitle.Name = "ctitle";
            this.ctitle.SelectedItem = null;
            this.ctitle.Size = new System.Drawing.Size(437, 20);
            this.ctitle.TabIndex = 1;
            // 
            // dcreatedate
            // 
            this.dcreatedate.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.DateEdit;
            this.dcreatedate.BackColor = System.Drawing.Color.Transparent;
            this.dcreatedate.Caption = "发布日期";
            this.dcreatedate.EditValue = "";
            this.dcreatedate.Location = new System.Drawing.Point(21, 87);
            this.dcreatedate.Name = "dcreatedate";
            this.dcreatedate.ReadOnly = true;
            this.dcreatedate.SelectedItem = null;
            this.dcreatedate.Size = new System.Drawing.Size(212, 20);
            this.dcreatedate.TabIndex = 0;
            this.dcreatedate.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEnter.Appearance.Options.UseFont = true;
            this.btnEnter.Location = new System.Drawing.Point(475, 322);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(89, 23);
            this.btnEnter.TabIndex = 26;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(587, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "退出(&X)";
            // 
            // frmCreateMessageByUser
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 354);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox3);
            this.Controls.Add(this.clGroupBox1);
            this.Name = "frmCreateMessageByUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "手工创建消息";
            this.Shown += new System.EventHandler(this.frmCreateMessageByUser_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).EndInit();
            this.clGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox3;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLButtonEdit ccontext;
        private TALVITOR.Win.Forms.CLButtonEdit cmaker;
        private TALVITOR.Win.Forms.CLButtonEdit ctitle;
        private TALVITOR.Win.Forms.CLButtonEdit dcreatedate;
        private TALVITOR.Win.Forms.CLButtonEdit irelationtype;
        private TALVITOR.Win.Forms.CLButtonEdit crelationtext;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLCheckBox chkSelectAll;
        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TALVITOR.Win.Forms.CLGrid gridUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUser;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private TALVITOR.Win.Forms.CLGrid gridRole;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRole;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLButtonEdit txtUserList;
    }
}
