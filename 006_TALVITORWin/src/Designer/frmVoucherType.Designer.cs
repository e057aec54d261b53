namespace TALVITOR.Win.Designer
{
    partial class frmVoucherType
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVoucherType));
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.ipsncheck = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bpsncheck = new TALVITOR.Win.Forms.CLCheckBox();
            this.ipricestyle = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bdisableprintafterfinish = new TALVITOR.Win.Forms.CLCheckBox();
            this.bfinishflag = new TALVITOR.Win.Forms.CLCheckBox();
            this.bimagefromftp = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel4 = new TALVITOR.Win.Forms.CLLabel();
            this.bautocreatecode = new TALVITOR.Win.Forms.CLRadioGroup();
            this.lblPrefix3 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel17 = new TALVITOR.Win.Forms.CLLabel();
            this.lblPrefix2 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel15 = new TALVITOR.Win.Forms.CLLabel();
            this.lblPrefix1 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel14 = new TALVITOR.Win.Forms.CLLabel();
            this.lblPrefix0 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel12 = new TALVITOR.Win.Forms.CLLabel();
            this.cdateformat = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel11 = new TALVITOR.Win.Forms.CLLabel();
            this.ccodeprefix2 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ccodeprefix1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel6 = new TALVITOR.Win.Forms.CLLabel();
            this.iorderby = new TALVITOR.Win.Forms.CLRadioGroup();
            this.ballowchangecodebyuser = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel5 = new TALVITOR.Win.Forms.CLLabel();
            this.ballowreddata = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel3 = new TALVITOR.Win.Forms.CLLabel();
            this.balloweditimage = new TALVITOR.Win.Forms.CLCheckBox();
            this.bacccheck = new TALVITOR.Win.Forms.CLCheckBox();
            this.bwhcheck = new TALVITOR.Win.Forms.CLCheckBox();
            this.bautoaudit = new TALVITOR.Win.Forms.CLCheckBox();
            this.iserialstartid = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ccodeprefix0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cuserdefineprefix = new TALVITOR.Win.Forms.CLButtonEdit();
            this.iserialdecimal = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ballowprintbeforeaudit = new TALVITOR.Win.Forms.CLCheckBox();
            this.tlVoucherType = new TALVITOR.Win.Forms.CLTreeList();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clRadioGroup2 = new TALVITOR.Win.Forms.CLRadioGroup();
            this.clCheckBox5 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox6 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox7 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel7 = new TALVITOR.Win.Forms.CLLabel();
            this.clCheckBox8 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel8 = new TALVITOR.Win.Forms.CLLabel();
            this.clCheckBox9 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox10 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox11 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox12 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clCheckBox13 = new TALVITOR.Win.Forms.CLCheckBox();
            this.clLabel9 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel10 = new TALVITOR.Win.Forms.CLLabel();
            this.clButtonEdit1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit2 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit3 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit4 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit5 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit6 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clButtonEdit7 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabel();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bpsncheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdisableprintafterfinish.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bfinishflag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bimagefromftp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bautocreatecode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iorderby.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowchangecodebyuser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowreddata.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balloweditimage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bacccheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bwhcheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bautoaudit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowprintbeforeaudit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlVoucherType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clRadioGroup2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox13.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(439, 444);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "退出(&x)";
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnEnter.Location = new System.Drawing.Point(332, 444);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(83, 23);
            this.btnEnter.TabIndex = 9;
            this.btnEnter.Text = "保存(&S)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clTabControl1
            // 
            this.clTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clTabControl1.Location = new System.Drawing.Point(224, 35);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.clTabControl1.Size = new System.Drawing.Size(394, 402);
            this.clTabControl1.TabIndex = 8;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.ipsncheck);
            this.xtraTabPage1.Controls.Add(this.bpsncheck);
            this.xtraTabPage1.Controls.Add(this.ipricestyle);
            this.xtraTabPage1.Controls.Add(this.bdisableprintafterfinish);
            this.xtraTabPage1.Controls.Add(this.bfinishflag);
            this.xtraTabPage1.Controls.Add(this.bimagefromftp);
            this.xtraTabPage1.Controls.Add(this.clLabel4);
            this.xtraTabPage1.Controls.Add(this.bautocreatecode);
            this.xtraTabPage1.Controls.Add(this.lblPrefix3);
            this.xtraTabPage1.Controls.Add(this.clLabel17);
            this.xtraTabPage1.Controls.Add(this.lblPrefix2);
            this.xtraTabPage1.Controls.Add(this.clLabel15);
            this.xtraTabPage1.Controls.Add(this.lblPrefix1);
            this.xtraTabPage1.Controls.Add(this.clLabel14);
            this.xtraTabPage1.Controls.Add(this.lblPrefix0);
            this.xtraTabPage1.Controls.Add(this.clLabel12);
            this.xtraTabPage1.Controls.Add(this.cdateformat);
            this.xtraTabPage1.Controls.Add(this.clLabel11);
            this.xtraTabPage1.Controls.Add(this.ccodeprefix2);
            this.xtraTabPage1.Controls.Add(this.ccodeprefix1);
            this.xtraTabPage1.Controls.Add(this.clLabel6);
            this.xtraTabPage1.Controls.Add(this.iorderby);
            this.xtraTabPage1.Controls.Add(this.ballowchangecodebyuser);
            this.xtraTabPage1.Controls.Add(this.clLabel5);
            this.xtraTabPage1.Controls.Add(this.ballowreddata);
            this.xtraTabPage1.Controls.Add(this.clLabel3);
            this.xtraTabPage1.Controls.Add(this.balloweditimage);
            this.xtraTabPage1.Controls.Add(this.bacccheck);
            this.xtraTabPage1.Controls.Add(this.bwhcheck);
            this.xtraTabPage1.Controls.Add(this.bautoaudit);
            this.xtraTabPage1.Controls.Add(this.iserialstartid);
            this.xtraTabPage1.Controls.Add(this.ccodeprefix0);
            this.xtraTabPage1.Controls.Add(this.cuserdefineprefix);
            this.xtraTabPage1.Controls.Add(this.iserialdecimal);
            this.xtraTabPage1.Controls.Add(this.ballowprintbeforeaudit);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(387, 372);
            this.xtraTabPage1.Text = "基本信息";
            // 
            // ipsncheck
            // 
            this.ipsncheck.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ipsncheck.BackColor = System.Drawing.Color.Transparent;
            this.ipsncheck.Caption = "";
            this.ipsncheck.Location = new System.Drawing.Point(158, 101);
            this.ipsncheck.Name = "ipsncheck";
            this.ipsncheck.SelectedItem = null;
            this.ipsncheck.Size = new System.Drawing.Size(87, 20);
            this.ipsncheck.TabIndex = 51;
            this.ipsncheck.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipsncheck.Visible = false;
            // 
            // bpsncheck
            // 
            this.bpsncheck.Location = new System.Drawing.Point(11, 102);
            this.bpsncheck.Name = "bpsncheck";
            this.bpsncheck.Properties.Caption = "启动审核前业务员确认";
            this.bpsncheck.Size = new System.Drawing.Size(151, 19);
            this.bpsncheck.TabIndex = 50;
            this.bpsncheck.CheckedChanged += new System.EventHandler(this.bpsncheck_CheckedChanged);
            // 
            // ipricestyle
            // 
            this.ipricestyle.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ipricestyle.BackColor = System.Drawing.Color.Transparent;
            this.ipricestyle.Caption = "价格类型";
            this.ipricestyle.Location = new System.Drawing.Point(11, 77);
            this.ipricestyle.Name = "ipricestyle";
            this.ipricestyle.SelectedItem = null;
            this.ipricestyle.Size = new System.Drawing.Size(234, 20);
            this.ipricestyle.TabIndex = 49;
            this.ipricestyle.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // bdisableprintafterfinish
            // 
            this.bdisableprintafterfinish.Location = new System.Drawing.Point(116, 37);
            this.bdisableprintafterfinish.Name = "bdisableprintafterfinish";
            this.bdisableprintafterfinish.Properties.Caption = "完成后不允许打印";
            this.bdisableprintafterfinish.Size = new System.Drawing.Size(129, 19);
            this.bdisableprintafterfinish.TabIndex = 4;
            // 
            // bfinishflag
            // 
            this.bfinishflag.Location = new System.Drawing.Point(245, 37);
            this.bfinishflag.Name = "bfinishflag";
            this.bfinishflag.Properties.Caption = "单据需要完成";
            this.bfinishflag.Size = new System.Drawing.Size(101, 19);
            this.bfinishflag.TabIndex = 5;
            // 
            // bimagefromftp
            // 
            this.bimagefromftp.Location = new System.Drawing.Point(116, 55);
            this.bimagefromftp.Name = "bimagefromftp";
            this.bimagefromftp.Properties.Caption = "图片保存到FTP服务";
            this.bimagefromftp.Size = new System.Drawing.Size(129, 19);
            this.bimagefromftp.TabIndex = 7;
            // 
            // clLabel4
            // 
            this.clLabel4.Appearance.Options.UseTextOptions = true;
            this.clLabel4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel4.LineVisible = true;
            this.clLabel4.Location = new System.Drawing.Point(5, 175);
            this.clLabel4.Name = "clLabel4";
            this.clLabel4.Size = new System.Drawing.Size(382, 15);
            this.clLabel4.TabIndex = 29;
            this.clLabel4.Text = "编码属性";
            this.clLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // bautocreatecode
            // 
            this.bautocreatecode.Location = new System.Drawing.Point(11, 193);
            this.bautocreatecode.Name = "bautocreatecode";
            this.bautocreatecode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "自动生成单据编码"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "手动填写单据编码")});
            this.bautocreatecode.Size = new System.Drawing.Size(244, 26);
            this.bautocreatecode.TabIndex = 48;
            this.bautocreatecode.EditValueChanged += new System.EventHandler(this.bautocreatecode_EditValueChanged);
            // 
            // lblPrefix3
            // 
            this.lblPrefix3.Appearance.Options.UseTextOptions = true;
            this.lblPrefix3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblPrefix3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrefix3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrefix3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblPrefix3.Location = new System.Drawing.Point(262, 348);
            this.lblPrefix3.Name = "lblPrefix3";
            this.lblPrefix3.Size = new System.Drawing.Size(63, 20);
            this.lblPrefix3.TabIndex = 47;
            this.lblPrefix3.Text = "00000001";
            this.lblPrefix3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // clLabel17
            // 
            this.clLabel17.Appearance.Options.UseTextOptions = true;
            this.clLabel17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel17.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel17.Location = new System.Drawing.Point(250, 351);
            this.clLabel17.Name = "clLabel17";
            this.clLabel17.Size = new System.Drawing.Size(8, 14);
            this.clLabel17.TabIndex = 46;
            this.clLabel17.Text = "+";
            this.clLabel17.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblPrefix2
            // 
            this.lblPrefix2.Appearance.Options.UseTextOptions = true;
            this.lblPrefix2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblPrefix2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrefix2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrefix2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblPrefix2.Location = new System.Drawing.Point(182, 348);
            this.lblPrefix2.Name = "lblPrefix2";
            this.lblPrefix2.Size = new System.Drawing.Size(63, 20);
            this.lblPrefix2.TabIndex = 45;
            this.lblPrefix2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // clLabel15
            // 
            this.clLabel15.Appearance.Options.UseTextOptions = true;
            this.clLabel15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel15.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel15.Location = new System.Drawing.Point(170, 351);
            this.clLabel15.Name = "clLabel15";
            this.clLabel15.Size = new System.Drawing.Size(8, 14);
            this.clLabel15.TabIndex = 44;
            this.clLabel15.Text = "+";
            this.clLabel15.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblPrefix1
            // 
            this.lblPrefix1.Appearance.Options.UseTextOptions = true;
            this.lblPrefix1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblPrefix1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrefix1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrefix1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblPrefix1.Location = new System.Drawing.Point(101, 348);
            this.lblPrefix1.Name = "lblPrefix1";
            this.lblPrefix1.Size = new System.Drawing.Size(63, 20);
            this.lblPrefix1.TabIndex = 43;
            this.lblPrefix1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // clLabel14
            // 
            this.clLabel14.Appearance.Options.UseTextOptions = true;
            this.clLabel14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel14.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel14.Location = new System.Drawing.Point(89, 351);
            this.clLabel14.Name = "clLabel14";
            this.clLabel14.Size = new System.Drawing.Size(8, 14);
            this.clLabel14.TabIndex = 42;
            this.clLabel14.Text = "+";
            this.clLabel14.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblPrefix0
            // 
            this.lblPrefix0.Appearance.Options.UseTextOptions = true;
            this.lblPrefix0.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblPrefix0.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrefix0.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrefix0.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblPrefix0.Location = new System.Drawing.Point(20, 348);
            this.lblPrefix0.Name = "lblPrefix0";
            this.lblPrefix0.Size = new System.Drawing.Size(63, 20);
            this.lblPrefix0.TabIndex = 41;
            this.lblPrefix0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // clLabel12
            // 
            this.clLabel12.Appearance.Options.UseTextOptions = true;
            this.clLabel12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel12.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel12.LineVisible = true;
            this.clLabel12.Location = new System.Drawing.Point(5, 333);
            this.clLabel12.Name = "clLabel12";
            this.clLabel12.Size = new System.Drawing.Size(380, 17);
            this.clLabel12.TabIndex = 40;
            this.clLabel12.Text = "编码结果";
            this.clLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cdateformat
            // 
            this.cdateformat.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cdateformat.BackColor = System.Drawing.Color.Transparent;
            this.cdateformat.Caption = "";
            this.cdateformat.Location = new System.Drawing.Point(194, 290);
            this.cdateformat.Name = "cdateformat";
            this.cdateformat.SelectedItem = null;
            this.cdateformat.Size = new System.Drawing.Size(87, 20);
            this.cdateformat.TabIndex = 39;
            this.cdateformat.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cdateformat.Visible = false;
            this.cdateformat.SelectedIndexChanged += new System.EventHandler(this.cdateformat_SelectedIndexChanged);
            // 
            // clLabel11
            // 
            this.clLabel11.Appearance.Options.UseTextOptions = true;
            this.clLabel11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel11.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel11.Location = new System.Drawing.Point(231, 233);
            this.clLabel11.Name = "clLabel11";
            this.clLabel11.Size = new System.Drawing.Size(24, 14);
            this.clLabel11.TabIndex = 38;
            this.clLabel11.Text = "规则";
            this.clLabel11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ccodeprefix2
            // 
            this.ccodeprefix2.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ccodeprefix2.BackColor = System.Drawing.Color.Transparent;
            this.ccodeprefix2.Caption = "前缀3";
            this.ccodeprefix2.Location = new System.Drawing.Point(20, 290);
            this.ccodeprefix2.Name = "ccodeprefix2";
            this.ccodeprefix2.SelectedItem = null;
            this.ccodeprefix2.Size = new System.Drawing.Size(150, 20);
            this.ccodeprefix2.TabIndex = 37;
            this.ccodeprefix2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ccodeprefix2.SelectedIndexChanged += new System.EventHandler(this.ccodeprefix_SelectedIndexChanged);
            // 
            // ccodeprefix1
            // 
            this.ccodeprefix1.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ccodeprefix1.BackColor = System.Drawing.Color.Transparent;
            this.ccodeprefix1.Caption = "前缀2";
            this.ccodeprefix1.Location = new System.Drawing.Point(20, 268);
            this.ccodeprefix1.Name = "ccodeprefix1";
            this.ccodeprefix1.SelectedItem = null;
            this.ccodeprefix1.Size = new System.Drawing.Size(150, 20);
            this.ccodeprefix1.TabIndex = 36;
            this.ccodeprefix1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ccodeprefix1.SelectedIndexChanged += new System.EventHandler(this.ccodeprefix_SelectedIndexChanged);
            // 
            // clLabel6
            // 
            this.clLabel6.Appearance.Options.UseTextOptions = true;
            this.clLabel6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel6.LineVisible = true;
            this.clLabel6.Location = new System.Drawing.Point(5, 224);
            this.clLabel6.Name = "clLabel6";
            this.clLabel6.Size = new System.Drawing.Size(380, 17);
            this.clLabel6.TabIndex = 35;
            this.clLabel6.Text = "编码格式";
            this.clLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // iorderby
            // 
            this.iorderby.AutoSizeInLayoutControl = true;
            this.iorderby.Location = new System.Drawing.Point(11, 146);
            this.iorderby.Name = "iorderby";
            this.iorderby.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "单据编码顺序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "制单顺序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "业务时间顺序")});
            this.iorderby.Size = new System.Drawing.Size(330, 26);
            this.iorderby.TabIndex = 34;
            // 
            // ballowchangecodebyuser
            // 
            this.ballowchangecodebyuser.Location = new System.Drawing.Point(263, 196);
            this.ballowchangecodebyuser.Name = "ballowchangecodebyuser";
            this.ballowchangecodebyuser.Properties.Caption = "手动更改编码";
            this.ballowchangecodebyuser.Size = new System.Drawing.Size(110, 19);
            this.ballowchangecodebyuser.TabIndex = 33;
            // 
            // clLabel5
            // 
            this.clLabel5.Appearance.Options.UseTextOptions = true;
            this.clLabel5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel5.LineVisible = true;
            this.clLabel5.Location = new System.Drawing.Point(5, 127);
            this.clLabel5.Name = "clLabel5";
            this.clLabel5.Size = new System.Drawing.Size(384, 15);
            this.clLabel5.TabIndex = 30;
            this.clLabel5.Text = "单据导览顺序";
            this.clLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ballowreddata
            // 
            this.ballowreddata.Location = new System.Drawing.Point(245, 55);
            this.ballowreddata.Name = "ballowreddata";
            this.ballowreddata.Properties.Caption = "允许红字录入";
            this.ballowreddata.Size = new System.Drawing.Size(101, 19);
            this.ballowreddata.TabIndex = 8;
            // 
            // clLabel3
            // 
            this.clLabel3.Appearance.Options.UseTextOptions = true;
            this.clLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel3.LineVisible = true;
            this.clLabel3.Location = new System.Drawing.Point(5, 3);
            this.clLabel3.Name = "clLabel3";
            this.clLabel3.Size = new System.Drawing.Size(379, 15);
            this.clLabel3.TabIndex = 27;
            this.clLabel3.Text = "业务标识";
            this.clLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // balloweditimage
            // 
            this.balloweditimage.Location = new System.Drawing.Point(9, 55);
            this.balloweditimage.Name = "balloweditimage";
            this.balloweditimage.Properties.Caption = "进行图片管理";
            this.balloweditimage.Size = new System.Drawing.Size(98, 19);
            this.balloweditimage.TabIndex = 6;
            // 
            // bacccheck
            // 
            this.bacccheck.Location = new System.Drawing.Point(245, 19);
            this.bacccheck.Name = "bacccheck";
            this.bacccheck.Properties.Caption = "启用财务确认";
            this.bacccheck.Size = new System.Drawing.Size(101, 19);
            this.bacccheck.TabIndex = 2;
            // 
            // bwhcheck
            // 
            this.bwhcheck.Location = new System.Drawing.Point(116, 19);
            this.bwhcheck.Name = "bwhcheck";
            this.bwhcheck.Properties.Caption = "启用仓库确认";
            this.bwhcheck.Size = new System.Drawing.Size(98, 19);
            this.bwhcheck.TabIndex = 1;
            // 
            // bautoaudit
            // 
            this.bautoaudit.Location = new System.Drawing.Point(9, 19);
            this.bautoaudit.Name = "bautoaudit";
            this.bautoaudit.Properties.Caption = "单据自动审核";
            this.bautoaudit.Size = new System.Drawing.Size(96, 19);
            this.bautoaudit.TabIndex = 0;
            // 
            // iserialstartid
            // 
            this.iserialstartid.BackColor = System.Drawing.Color.Transparent;
            this.iserialstartid.Caption = "起始号";
            this.iserialstartid.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.iserialstartid.Location = new System.Drawing.Point(176, 312);
            this.iserialstartid.Name = "iserialstartid";
            this.iserialstartid.SelectedItem = null;
            this.iserialstartid.Size = new System.Drawing.Size(105, 20);
            this.iserialstartid.TabIndex = 16;
            this.iserialstartid.TextChange += new System.EventHandler(this.txtSerial_TextChange);
            // 
            // ccodeprefix0
            // 
            this.ccodeprefix0.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ccodeprefix0.BackColor = System.Drawing.Color.Transparent;
            this.ccodeprefix0.Caption = "前缀1";
            this.ccodeprefix0.Location = new System.Drawing.Point(20, 246);
            this.ccodeprefix0.Name = "ccodeprefix0";
            this.ccodeprefix0.SelectedItem = null;
            this.ccodeprefix0.Size = new System.Drawing.Size(150, 20);
            this.ccodeprefix0.TabIndex = 15;
            this.ccodeprefix0.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ccodeprefix0.SelectedIndexChanged += new System.EventHandler(this.ccodeprefix_SelectedIndexChanged);
            // 
            // cuserdefineprefix
            // 
            this.cuserdefineprefix.BackColor = System.Drawing.Color.Transparent;
            this.cuserdefineprefix.Caption = "";
            this.cuserdefineprefix.Location = new System.Drawing.Point(194, 268);
            this.cuserdefineprefix.Name = "cuserdefineprefix";
            this.cuserdefineprefix.SelectedItem = null;
            this.cuserdefineprefix.Size = new System.Drawing.Size(87, 20);
            this.cuserdefineprefix.TabIndex = 14;
            this.cuserdefineprefix.Visible = false;
            this.cuserdefineprefix.TextChange += new System.EventHandler(this.cuserdefineprefix_TextChange);
            // 
            // iserialdecimal
            // 
            this.iserialdecimal.BackColor = System.Drawing.Color.Transparent;
            this.iserialdecimal.Caption = "流水长度";
            this.iserialdecimal.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.iserialdecimal.Location = new System.Drawing.Point(2, 312);
            this.iserialdecimal.Name = "iserialdecimal";
            this.iserialdecimal.SelectedItem = null;
            this.iserialdecimal.Size = new System.Drawing.Size(169, 20);
            this.iserialdecimal.TabIndex = 13;
            this.iserialdecimal.TextChange += new System.EventHandler(this.txtSerial_TextChange);
            // 
            // ballowprintbeforeaudit
            // 
            this.ballowprintbeforeaudit.Location = new System.Drawing.Point(9, 37);
            this.ballowprintbeforeaudit.Name = "ballowprintbeforeaudit";
            this.ballowprintbeforeaudit.Properties.Caption = "审核前允许打印";
            this.ballowprintbeforeaudit.Size = new System.Drawing.Size(111, 19);
            this.ballowprintbeforeaudit.TabIndex = 3;
            // 
            // tlVoucherType
            // 
            this.tlVoucherType.Location = new System.Drawing.Point(3, 3);
            this.tlVoucherType.Name = "tlVoucherType";
            this.tlVoucherType.OptionsBehavior.Editable = false;
            this.tlVoucherType.OptionsBehavior.ImmediateEditor = false;
            this.tlVoucherType.OptionsBehavior.MoveOnEdit = false;
            this.tlVoucherType.OptionsSelection.InvertSelection = true;
            this.tlVoucherType.OptionsView.ShowVertLines = false;
            this.tlVoucherType.SelectImageList = this.imageList1;
            this.tlVoucherType.Size = new System.Drawing.Size(217, 464);
            this.tlVoucherType.TabIndex = 11;
            this.tlVoucherType.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlVoucherType_AfterFocusNode);
            this.tlVoucherType.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlVoucherType_AfterCollapse);
            this.tlVoucherType.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlVoucherType_AfterExpand);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder_stuffed.png");
            this.imageList1.Images.SetKeyName(1, "folder_modernist_opened.png");
            this.imageList1.Images.SetKeyName(2, "EditPageHF.png");
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel1.LineVisible = true;
            this.clLabel1.Location = new System.Drawing.Point(12, 169);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(368, 15);
            this.clLabel1.TabIndex = 35;
            this.clLabel1.Text = "编码格式";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clRadioGroup2
            // 
            this.clRadioGroup2.Location = new System.Drawing.Point(14, 91);
            this.clRadioGroup2.Name = "clRadioGroup2";
            this.clRadioGroup2.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "按单据编码顺序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "按制单顺序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "按业务发生时间顺序")});
            this.clRadioGroup2.Size = new System.Drawing.Size(386, 30);
            this.clRadioGroup2.TabIndex = 34;
            // 
            // clCheckBox5
            // 
            this.clCheckBox5.Location = new System.Drawing.Point(268, 144);
            this.clCheckBox5.Name = "clCheckBox5";
            this.clCheckBox5.Properties.Caption = "允许手动更改编码";
            this.clCheckBox5.Size = new System.Drawing.Size(122, 19);
            this.clCheckBox5.TabIndex = 33;
            // 
            // clCheckBox6
            // 
            this.clCheckBox6.Location = new System.Drawing.Point(140, 144);
            this.clCheckBox6.Name = "clCheckBox6";
            this.clCheckBox6.Properties.Caption = "自动填充单据编码";
            this.clCheckBox6.Size = new System.Drawing.Size(132, 19);
            this.clCheckBox6.TabIndex = 32;
            // 
            // clCheckBox7
            // 
            this.clCheckBox7.Location = new System.Drawing.Point(15, 144);
            this.clCheckBox7.Name = "clCheckBox7";
            this.clCheckBox7.Properties.Caption = "手动填写单据编码";
            this.clCheckBox7.Size = new System.Drawing.Size(131, 19);
            this.clCheckBox7.TabIndex = 31;
            // 
            // clLabel2
            // 
            this.clLabel2.Appearance.Options.UseTextOptions = true;
            this.clLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel2.LineVisible = true;
            this.clLabel2.Location = new System.Drawing.Point(12, 70);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(368, 15);
            this.clLabel2.TabIndex = 30;
            this.clLabel2.Text = "单据导览顺序";
            this.clLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel7
            // 
            this.clLabel7.Appearance.Options.UseTextOptions = true;
            this.clLabel7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel7.LineVisible = true;
            this.clLabel7.Location = new System.Drawing.Point(12, 125);
            this.clLabel7.Name = "clLabel7";
            this.clLabel7.Size = new System.Drawing.Size(368, 15);
            this.clLabel7.TabIndex = 29;
            this.clLabel7.Text = "编码属性";
            this.clLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clCheckBox8
            // 
            this.clCheckBox8.Location = new System.Drawing.Point(245, 46);
            this.clCheckBox8.Name = "clCheckBox8";
            this.clCheckBox8.Properties.Caption = "允许红字录入";
            this.clCheckBox8.Size = new System.Drawing.Size(103, 19);
            this.clCheckBox8.TabIndex = 28;
            // 
            // clLabel8
            // 
            this.clLabel8.Appearance.Options.UseTextOptions = true;
            this.clLabel8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel8.LineVisible = true;
            this.clLabel8.Location = new System.Drawing.Point(12, 5);
            this.clLabel8.Name = "clLabel8";
            this.clLabel8.Size = new System.Drawing.Size(368, 15);
            this.clLabel8.TabIndex = 27;
            this.clLabel8.Text = "业务标识";
            this.clLabel8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clCheckBox9
            // 
            this.clCheckBox9.Location = new System.Drawing.Point(23, 46);
            this.clCheckBox9.Name = "clCheckBox9";
            this.clCheckBox9.Properties.Caption = "审核前允许打印";
            this.clCheckBox9.Size = new System.Drawing.Size(112, 19);
            this.clCheckBox9.TabIndex = 26;
            // 
            // clCheckBox10
            // 
            this.clCheckBox10.Location = new System.Drawing.Point(137, 46);
            this.clCheckBox10.Name = "clCheckBox10";
            this.clCheckBox10.Properties.Caption = "进行图片管理";
            this.clCheckBox10.Size = new System.Drawing.Size(97, 19);
            this.clCheckBox10.TabIndex = 25;
            // 
            // clCheckBox11
            // 
            this.clCheckBox11.Location = new System.Drawing.Point(245, 21);
            this.clCheckBox11.Name = "clCheckBox11";
            this.clCheckBox11.Properties.Caption = "启用财务确认";
            this.clCheckBox11.Size = new System.Drawing.Size(103, 19);
            this.clCheckBox11.TabIndex = 24;
            // 
            // clCheckBox12
            // 
            this.clCheckBox12.Location = new System.Drawing.Point(137, 21);
            this.clCheckBox12.Name = "clCheckBox12";
            this.clCheckBox12.Properties.Caption = "启用仓库确认";
            this.clCheckBox12.Size = new System.Drawing.Size(101, 19);
            this.clCheckBox12.TabIndex = 23;
            // 
            // clCheckBox13
            // 
            this.clCheckBox13.Location = new System.Drawing.Point(23, 21);
            this.clCheckBox13.Name = "clCheckBox13";
            this.clCheckBox13.Properties.Caption = "单据自动审核";
            this.clCheckBox13.Size = new System.Drawing.Size(112, 19);
            this.clCheckBox13.TabIndex = 22;
            // 
            // clLabel9
            // 
            this.clLabel9.Appearance.Options.UseTextOptions = true;
            this.clLabel9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel9.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel9.Location = new System.Drawing.Point(20, 301);
            this.clLabel9.Name = "clLabel9";
            this.clLabel9.Size = new System.Drawing.Size(24, 14);
            this.clLabel9.TabIndex = 21;
            this.clLabel9.Text = "大小";
            this.clLabel9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel10
            // 
            this.clLabel10.Appearance.Options.UseTextOptions = true;
            this.clLabel10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel10.Location = new System.Drawing.Point(20, 274);
            this.clLabel10.Name = "clLabel10";
            this.clLabel10.Size = new System.Drawing.Size(24, 14);
            this.clLabel10.TabIndex = 20;
            this.clLabel10.Text = "位置";
            this.clLabel10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clButtonEdit1
            // 
            this.clButtonEdit1.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit1.Caption = "高";
            this.clButtonEdit1.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.clButtonEdit1.Location = new System.Drawing.Point(224, 309);
            this.clButtonEdit1.Name = "clButtonEdit1";
            this.clButtonEdit1.SelectedItem = null;
            this.clButtonEdit1.Size = new System.Drawing.Size(115, 21);
            this.clButtonEdit1.TabIndex = 19;
            // 
            // clButtonEdit2
            // 
            this.clButtonEdit2.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit2.Caption = "宽";
            this.clButtonEdit2.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.clButtonEdit2.Location = new System.Drawing.Point(95, 309);
            this.clButtonEdit2.Name = "clButtonEdit2";
            this.clButtonEdit2.SelectedItem = null;
            this.clButtonEdit2.Size = new System.Drawing.Size(115, 21);
            this.clButtonEdit2.TabIndex = 18;
            // 
            // clButtonEdit3
            // 
            this.clButtonEdit3.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit3.Caption = "顶";
            this.clButtonEdit3.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.clButtonEdit3.Location = new System.Drawing.Point(224, 282);
            this.clButtonEdit3.Name = "clButtonEdit3";
            this.clButtonEdit3.SelectedItem = null;
            this.clButtonEdit3.Size = new System.Drawing.Size(115, 21);
            this.clButtonEdit3.TabIndex = 17;
            // 
            // clButtonEdit4
            // 
            this.clButtonEdit4.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit4.Caption = "左";
            this.clButtonEdit4.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.clButtonEdit4.Location = new System.Drawing.Point(95, 282);
            this.clButtonEdit4.Name = "clButtonEdit4";
            this.clButtonEdit4.SelectedItem = null;
            this.clButtonEdit4.Size = new System.Drawing.Size(115, 21);
            this.clButtonEdit4.TabIndex = 16;
            // 
            // clButtonEdit5
            // 
            this.clButtonEdit5.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.clButtonEdit5.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit5.Caption = "前缀1";
            this.clButtonEdit5.Location = new System.Drawing.Point(25, 190);
            this.clButtonEdit5.Name = "clButtonEdit5";
            this.clButtonEdit5.SelectedItem = null;
            this.clButtonEdit5.Size = new System.Drawing.Size(175, 21);
            this.clButtonEdit5.TabIndex = 15;
            // 
            // clButtonEdit6
            // 
            this.clButtonEdit6.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit6.Caption = "默认值";
            this.clButtonEdit6.Location = new System.Drawing.Point(188, 228);
            this.clButtonEdit6.Name = "clButtonEdit6";
            this.clButtonEdit6.SelectedItem = null;
            this.clButtonEdit6.Size = new System.Drawing.Size(151, 21);
            this.clButtonEdit6.TabIndex = 14;
            // 
            // clButtonEdit7
            // 
            this.clButtonEdit7.BackColor = System.Drawing.Color.Transparent;
            this.clButtonEdit7.Caption = "显示顺序";
            this.clButtonEdit7.DataType = TALVITOR.Entity.DataTypeEnum.Int;
            this.clButtonEdit7.Location = new System.Drawing.Point(54, 228);
            this.clButtonEdit7.Name = "clButtonEdit7";
            this.clButtonEdit7.SelectedItem = null;
            this.clButtonEdit7.Size = new System.Drawing.Size(123, 21);
            this.clButtonEdit7.TabIndex = 13;
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.lblTitle.Appearance.BackColor2 = System.Drawing.Color.PowderBlue;
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Appearance.Options.UseBackColor = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblTitle.Location = new System.Drawing.Point(224, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(394, 30);
            this.lblTitle.TabIndex = 12;
            this.lblTitle.Text = "  请选择业务类型";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmVoucherType
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 476);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.tlVoucherType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVoucherType";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "业务类型属性设置";
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bpsncheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdisableprintafterfinish.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bfinishflag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bimagefromftp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bautocreatecode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iorderby.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowchangecodebyuser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowreddata.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balloweditimage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bacccheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bwhcheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bautoaudit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ballowprintbeforeaudit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlVoucherType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clRadioGroup2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clCheckBox13.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TALVITOR.Win.Forms.CLCheckBox ballowprintbeforeaudit;
        private TALVITOR.Win.Forms.CLCheckBox balloweditimage;
        private TALVITOR.Win.Forms.CLCheckBox bacccheck;
        private TALVITOR.Win.Forms.CLCheckBox bwhcheck;
        private TALVITOR.Win.Forms.CLCheckBox bautoaudit;
        private TALVITOR.Win.Forms.CLButtonEdit iserialstartid;
        private TALVITOR.Win.Forms.CLButtonEdit ccodeprefix0;
        private TALVITOR.Win.Forms.CLButtonEdit cuserdefineprefix;
        private TALVITOR.Win.Forms.CLButtonEdit iserialdecimal;
        private TALVITOR.Win.Forms.CLTreeList tlVoucherType;
        private TALVITOR.Win.Forms.CLLabel clLabel5;
        private TALVITOR.Win.Forms.CLLabel clLabel4;
        private TALVITOR.Win.Forms.CLCheckBox ballowreddata;
        private TALVITOR.Win.Forms.CLLabel clLabel6;
        private TALVITOR.Win.Forms.CLRadioGroup iorderby;
        private TALVITOR.Win.Forms.CLCheckBox ballowchangecodebyuser;
        private TALVITOR.Win.Forms.CLButtonEdit ccodeprefix2;
        private TALVITOR.Win.Forms.CLButtonEdit ccodeprefix1;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLRadioGroup clRadioGroup2;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox5;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox6;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox7;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLLabel clLabel7;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox8;
        private TALVITOR.Win.Forms.CLLabel clLabel8;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox9;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox10;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox11;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox12;
        private TALVITOR.Win.Forms.CLCheckBox clCheckBox13;
        private TALVITOR.Win.Forms.CLLabel clLabel9;
        private TALVITOR.Win.Forms.CLLabel clLabel10;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit1;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit2;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit3;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit4;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit5;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit6;
        private TALVITOR.Win.Forms.CLButtonEdit clButtonEdit7;
        private TALVITOR.Win.Forms.CLLabel lblPrefix0;
        private TALVITOR.Win.Forms.CLLabel clLabel12;
        private TALVITOR.Win.Forms.CLButtonEdit cdateformat;
        private TALVITOR.Win.Forms.CLLabel clLabel11;
        private TALVITOR.Win.Forms.CLLabel lblPrefix3;
        private TALVITOR.Win.Forms.CLLabel clLabel17;
        private TALVITOR.Win.Forms.CLLabel lblPrefix2;
        private TALVITOR.Win.Forms.CLLabel clLabel15;
        private TALVITOR.Win.Forms.CLLabel lblPrefix1;
        private TALVITOR.Win.Forms.CLLabel clLabel14;
        private TALVITOR.Win.Forms.CLRadioGroup bautocreatecode;
        private System.Windows.Forms.ImageList imageList1;
        private TALVITOR.Win.Forms.CLLabel lblTitle;
        private TALVITOR.Win.Forms.CLCheckBox bimagefromftp;
        private TALVITOR.Win.Forms.CLLabel clLabel3;
        private TALVITOR.Win.Forms.CLCheckBox bfinishflag;
        private TALVITOR.Win.Forms.CLCheckBox bdisableprintafterfinish;
        private TALVITOR.Win.Forms.CLButtonEdit ipricestyle;
        private TALVITOR.Win.Forms.CLCheckBox bpsncheck;
        private TALVITOR.Win.Forms.CLButtonEdit ipsncheck;
    }
}
