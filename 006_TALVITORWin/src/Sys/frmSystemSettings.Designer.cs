namespace TALVITOR.Win.Sys
{
    partial class frmSystemSettings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.cunitcode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cunittaxno = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cunitperson = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cunitphone = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cunitaddress = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cunitname = new TALVITOR.Win.Forms.CLButtonEdit();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox3 = new TALVITOR.Win.Forms.CLGroupBox();
            this.bHadPOSModule = new TALVITOR.Win.Forms.CLCheckBox();
            this.bCustomerAutoAuditWhenSave = new TALVITOR.Win.Forms.CLCheckBox();
            this.bInventoryAutoAuditWhenSave = new TALVITOR.Win.Forms.CLCheckBox();
            this.bPersonAutoAuditWhenSave = new TALVITOR.Win.Forms.CLCheckBox();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.cappcaption = new TALVITOR.Win.Forms.CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bHadPOSModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCustomerAutoAuditWhenSave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bInventoryAutoAuditWhenSave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bPersonAutoAuditWhenSave.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clTabControl1
            // 
            this.clTabControl1.Location = new System.Drawing.Point(3, 4);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage2;
            this.clTabControl1.Size = new System.Drawing.Size(452, 241);
            this.clTabControl1.TabIndex = 3;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage1});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.cappcaption);
            this.xtraTabPage2.Controls.Add(this.cunitcode);
            this.xtraTabPage2.Controls.Add(this.cunittaxno);
            this.xtraTabPage2.Controls.Add(this.cunitperson);
            this.xtraTabPage2.Controls.Add(this.cunitphone);
            this.xtraTabPage2.Controls.Add(this.cunitaddress);
            this.xtraTabPage2.Controls.Add(this.cunitname);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(445, 211);
            this.xtraTabPage2.Text = "基本信息";
            // 
            // cunitcode
            // 
            this.cunitcode.BackColor = System.Drawing.Color.Transparent;
            this.cunitcode.Caption = "企业编码";
            this.cunitcode.Location = new System.Drawing.Point(42, 117);
            this.cunitcode.Name = "cunitcode";
            this.cunitcode.SelectedItem = null;
            this.cunitcode.Size = new System.Drawing.Size(323, 20);
            this.cunitcode.TabIndex = 3;
            // 
            // cunittaxno
            // 
            this.cunittaxno.BackColor = System.Drawing.Color.Transparent;
            this.cunittaxno.Caption = "纳税人识别号";
            this.cunittaxno.Location = new System.Drawing.Point(17, 91);
            this.cunittaxno.Name = "cunittaxno";
            this.cunittaxno.SelectedItem = null;
            this.cunittaxno.Size = new System.Drawing.Size(346, 20);
            this.cunittaxno.TabIndex = 2;
            // 
            // cunitperson
            // 
            this.cunitperson.BackColor = System.Drawing.Color.Transparent;
            this.cunitperson.Caption = "法人代表";
            this.cunitperson.Location = new System.Drawing.Point(42, 143);
            this.cunitperson.Name = "cunitperson";
            this.cunitperson.SelectedItem = null;
            this.cunitperson.Size = new System.Drawing.Size(160, 20);
            this.cunitperson.TabIndex = 4;
            // 
            // cunitphone
            // 
            this.cunitphone.BackColor = System.Drawing.Color.Transparent;
            this.cunitphone.Caption = "联系电话";
            this.cunitphone.Location = new System.Drawing.Point(208, 143);
            this.cunitphone.Name = "cunitphone";
            this.cunitphone.SelectedItem = null;
            this.cunitphone.Size = new System.Drawing.Size(157, 20);
            this.cunitphone.TabIndex = 5;
            // 
            // cunitaddress
            // 
            this.cunitaddress.BackColor = System.Drawing.Color.Transparent;
            this.cunitaddress.Caption = "企业地址";
            this.cunitaddress.Location = new System.Drawing.Point(42, 169);
            this.cunitaddress.Name = "cunitaddress";
            this.cunitaddress.SelectedItem = null;
            this.cunitaddress.Size = new System.Drawing.Size(323, 20);
            this.cunitaddress.TabIndex = 6;
            // 
            // cunitname
            // 
            this.cunitname.BackColor = System.Drawing.Color.Transparent;
            this.cunitname.Caption = "企业名称";
            this.cunitname.Location = new System.Drawing.Point(42, 65);
            this.cunitname.Name = "cunitname";
            this.cunitname.SelectedItem = null;
            this.cunitname.Size = new System.Drawing.Size(323, 20);
            this.cunitname.TabIndex = 1;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.groupBox3);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(445, 211);
            this.xtraTabPage1.Text = "业务参数";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.bHadPOSModule);
            this.groupBox3.Controls.Add(this.bCustomerAutoAuditWhenSave);
            this.groupBox3.Controls.Add(this.bInventoryAutoAuditWhenSave);
            this.groupBox3.Controls.Add(this.bPersonAutoAuditWhenSave);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(439, 201);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.Text = "业务开关";
            // 
            // bHadPOSModule
            // 
            this.bHadPOSModule.Location = new System.Drawing.Point(10, 105);
            this.bHadPOSModule.Name = "bHadPOSModule";
            this.bHadPOSModule.Properties.Caption = "是否启用零售模块";
            this.bHadPOSModule.Size = new System.Drawing.Size(124, 19);
            this.bHadPOSModule.TabIndex = 3;
            // 
            // bCustomerAutoAuditWhenSave
            // 
            this.bCustomerAutoAuditWhenSave.Location = new System.Drawing.Point(10, 80);
            this.bCustomerAutoAuditWhenSave.Name = "bCustomerAutoAuditWhenSave";
            this.bCustomerAutoAuditWhenSave.Properties.Caption = "新增往来单位档案后自动审核";
            this.bCustomerAutoAuditWhenSave.Size = new System.Drawing.Size(182, 19);
            this.bCustomerAutoAuditWhenSave.TabIndex = 2;
            // 
            // bInventoryAutoAuditWhenSave
            // 
            this.bInventoryAutoAuditWhenSave.Location = new System.Drawing.Point(10, 55);
            this.bInventoryAutoAuditWhenSave.Name = "bInventoryAutoAuditWhenSave";
            this.bInventoryAutoAuditWhenSave.Properties.Caption = "新增存货档案后自动审核";
            this.bInventoryAutoAuditWhenSave.Size = new System.Drawing.Size(156, 19);
            this.bInventoryAutoAuditWhenSave.TabIndex = 1;
            // 
            // bPersonAutoAuditWhenSave
            // 
            this.bPersonAutoAuditWhenSave.Location = new System.Drawing.Point(10, 30);
            this.bPersonAutoAuditWhenSave.Name = "bPersonAutoAuditWhenSave";
            this.bPersonAutoAuditWhenSave.Properties.Caption = "新增人员档案后自动审核";
            this.bPersonAutoAuditWhenSave.Size = new System.Drawing.Size(156, 19);
            this.bPersonAutoAuditWhenSave.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(249, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 27);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(140, 251);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(91, 27);
            this.btnEnter.TabIndex = 5;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // cappcaption
            // 
            this.cappcaption.BackColor = System.Drawing.Color.Transparent;
            this.cappcaption.Caption = "软件标题";
            this.cappcaption.Location = new System.Drawing.Point(42, 22);
            this.cappcaption.Name = "cappcaption";
            this.cappcaption.SelectedItem = null;
            this.cappcaption.Size = new System.Drawing.Size(323, 20);
            this.cappcaption.TabIndex = 0;
            // 
            // frmSystemSettings
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 290);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSystemSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bHadPOSModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCustomerAutoAuditWhenSave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bInventoryAutoAuditWhenSave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bPersonAutoAuditWhenSave.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLGroupBox groupBox3;
        private TALVITOR.Win.Forms.CLCheckBox bPersonAutoAuditWhenSave;
        private TALVITOR.Win.Forms.CLCheckBox bInventoryAutoAuditWhenSave;
        private TALVITOR.Win.Forms.CLCheckBox bCustomerAutoAuditWhenSave;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private TALVITOR.Win.Forms.CLButtonEdit cunitcode;
        private TALVITOR.Win.Forms.CLButtonEdit cunittaxno;
        private TALVITOR.Win.Forms.CLButtonEdit cunitperson;
        private TALVITOR.Win.Forms.CLButtonEdit cunitphone;
        private TALVITOR.Win.Forms.CLButtonEdit cunitaddress;
        private TALVITOR.Win.Forms.CLButtonEdit cunitname;
        private TALVITOR.Win.Forms.CLCheckBox bHadPOSModule;
        private TALVITOR.Win.Forms.CLButtonEdit cappcaption;
    }
}
