namespace TALVITOR.Win.Sys
{
    partial class frmDataGrantAccredit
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
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.txtUser = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbGrants = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.tlGrantData = new TALVITOR.Win.Forms.CLTreeList();
            this.tcItemValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcRead = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcWrite = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkAccreditAll = new TALVITOR.Win.Forms.CLCheckBox();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectAllRead = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectNone = new TALVITOR.Win.Forms.CLButton();
            this.btnSelectAllWrite = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlGrantData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAccreditAll.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox1.Controls.Add(this.txtUser);
            this.clGroupBox1.Controls.Add(this.cmbGrants);
            this.clGroupBox1.Location = new System.Drawing.Point(4, 7);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(274, 87);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "授权对象";
            // 
            // txtUser
            // 
            this.txtUser.BackColor = System.Drawing.Color.Transparent;
            this.txtUser.Caption = "授权用户";
            this.txtUser.Location = new System.Drawing.Point(15, 29);
            this.txtUser.Name = "txtUser";
            this.txtUser.ReadOnly = true;
            this.txtUser.SelectedItem = null;
            this.txtUser.Size = new System.Drawing.Size(200, 20);
            this.txtUser.TabIndex = 4;
            this.txtUser.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            // 
            // cmbGrants
            // 
            this.cmbGrants.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbGrants.BackColor = System.Drawing.Color.Transparent;
            this.cmbGrants.Caption = "授权对象";
            this.cmbGrants.Location = new System.Drawing.Point(15, 56);
            this.cmbGrants.Name = "cmbGrants";
            this.cmbGrants.SelectedItem = null;
            this.cmbGrants.Size = new System.Drawing.Size(200, 20);
            this.cmbGrants.TabIndex = 3;
            this.cmbGrants.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbGrants.SelectedIndexChanged += new System.EventHandler(this.cmbGrants_SelectedIndexChanged);
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox2.Controls.Add(this.tlGrantData);
            this.clGroupBox2.Controls.Add(this.chkAccreditAll);
            this.clGroupBox2.Location = new System.Drawing.Point(3, 99);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(380, 255);
            this.clGroupBox2.TabIndex = 1;
            // 
            // tlGrantData
            // 
            this.tlGrantData.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tcItemValue,
            this.tcRead,
            this.tcWrite});
            this.tlGrantData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlGrantData.Location = new System.Drawing.Point(2, 23);
            this.tlGrantData.Name = "tlGrantData";
            this.tlGrantData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.tlGrantData.Size = new System.Drawing.Size(376, 230);
            this.tlGrantData.TabIndex = 1;
            this.tlGrantData.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tlGrantData_CellValueChanging);
            // 
            // tcItemValue
            // 
            this.tcItemValue.Caption = "数据对象";
            this.tcItemValue.FieldName = "数据对象";
            this.tcItemValue.Name = "tcItemValue";
            this.tcItemValue.OptionsColumn.AllowEdit = false;
            this.tcItemValue.Visible = true;
            this.tcItemValue.VisibleIndex = 0;
            this.tcItemValue.Width = 220;
            // 
            // tcRead
            // 
            this.tcRead.Caption = "可读";
            this.tcRead.ColumnEdit = this.repositoryItemCheckEdit1;
            this.tcRead.FieldName = "bread";
            this.tcRead.Name = "tcRead";
            this.tcRead.Visible = true;
            this.tcRead.VisibleIndex = 1;
            this.tcRead.Width = 89;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // tcWrite
            // 
            this.tcWrite.Caption = "可写";
            this.tcWrite.ColumnEdit = this.repositoryItemCheckEdit1;
            this.tcWrite.FieldName = "bwrite";
            this.tcWrite.Name = "tcWrite";
            this.tcWrite.Visible = true;
            this.tcWrite.VisibleIndex = 2;
            this.tcWrite.Width = 90;
            // 
            // chkAccreditAll
            // 
            this.chkAccreditAll.Location = new System.Drawing.Point(4, 3);
            this.chkAccreditAll.Name = "chkAccreditAll";
            this.chkAccreditAll.Properties.Caption = "授权所有";
            this.chkAccreditAll.Size = new System.Drawing.Size(71, 19);
            this.chkAccreditAll.TabIndex = 0;
            this.chkAccreditAll.CheckedChanged += new System.EventHandler(this.chkAccreditAll_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(293, 55);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(293, 18);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(79, 23);
            this.btnEnter.TabIndex = 3;
            this.btnEnter.Text = "授权(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnSelectAllRead
            // 
            this.btnSelectAllRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAllRead.Location = new System.Drawing.Point(10, 356);
            this.btnSelectAllRead.Name = "btnSelectAllRead";
            this.btnSelectAllRead.Size = new System.Drawing.Size(52, 20);
            this.btnSelectAllRead.TabIndex = 5;
            this.btnSelectAllRead.Text = "全可读";
            this.btnSelectAllRead.Click += new System.EventHandler(this.btnSelectAllRead_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectNone.Location = new System.Drawing.Point(125, 356);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(52, 20);
            this.btnSelectNone.TabIndex = 6;
            this.btnSelectNone.Text = "全不选";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAllWrite
            // 
            this.btnSelectAllWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAllWrite.Location = new System.Drawing.Point(68, 356);
            this.btnSelectAllWrite.Name = "btnSelectAllWrite";
            this.btnSelectAllWrite.Size = new System.Drawing.Size(52, 20);
            this.btnSelectAllWrite.TabIndex = 7;
            this.btnSelectAllWrite.Text = "全可写";
            this.btnSelectAllWrite.Click += new System.EventHandler(this.btnSelectAllWrite_Click);
            // 
            // frmDataGrantAccredit
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 377);
            this.Controls.Add(this.btnSelectAllWrite);
            this.Controls.Add(this.btnSelectNone);
            this.Controls.Add(this.btnSelectAllRead);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.Name = "frmDataGrantAccredit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据权限授权";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlGrantData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAccreditAll.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLButtonEdit txtUser;
        private TALVITOR.Win.Forms.CLButtonEdit cmbGrants;
        private TALVITOR.Win.Forms.CLCheckBox chkAccreditAll;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLTreeList tlGrantData;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcItemValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcRead;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcWrite;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TALVITOR.Win.Forms.CLButton btnSelectAllRead;
        private TALVITOR.Win.Forms.CLButton btnSelectNone;
        private TALVITOR.Win.Forms.CLButton btnSelectAllWrite;
    }
}
