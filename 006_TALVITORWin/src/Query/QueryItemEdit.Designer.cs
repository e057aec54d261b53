namespace TALVITOR.Win.Query
{
    partial class QueryItemEdit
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.clGroupBox3 = new TALVITOR.Win.Forms.CLGroupBox();
            this.cdatagrant = new TALVITOR.Win.Forms.CLButtonEdit();
            this.creferfilter = new TALVITOR.Win.Forms.CLButtonEdit();
            this.creferqry = new TALVITOR.Win.Forms.CLButtonEdit();
            this.irefertype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.creferqry_hr = new TALVITOR.Win.Forms.CLButtonEdit();
            this.creferlist = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.busuallyfilter = new TALVITOR.Win.Forms.CLCheckBox();
            this.cdefaultvalue = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bwholeshow = new TALVITOR.Win.Forms.CLCheckBox();
            this.cfilter0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtFilterOperation = new TALVITOR.Win.Forms.CLButtonEdit();
            this.rgfiltertype = new TALVITOR.Win.Forms.CLRadioGroup();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.ineedsum = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cgroupby = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cfldproperty = new TALVITOR.Win.Forms.CLButtonEdit();
            this.iorderindex = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cordertype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.itextalign = new TALVITOR.Win.Forms.CLButtonEdit();
            this.icolpos = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cformat = new TALVITOR.Win.Forms.CLButtonEdit();
            this.idatatype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ctblcode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ccaption = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cfldcode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bsysflag = new TALVITOR.Win.Forms.CLCheckBox();
            this.bmustsel = new TALVITOR.Win.Forms.CLCheckBox();
            this.buse = new TALVITOR.Win.Forms.CLCheckBox();
            this.bformula = new TALVITOR.Win.Forms.CLCheckBox();
            this.bfilterbyuser = new TALVITOR.Win.Forms.CLCheckBox();
            this.bselect = new TALVITOR.Win.Forms.CLCheckBox();
            this.bvisible = new TALVITOR.Win.Forms.CLCheckBox();
            this.cformula = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cqryfield = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ipricetype = new TALVITOR.Win.Forms.CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).BeginInit();
            this.clGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.busuallyfilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bwholeshow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgfiltertype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsysflag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmustsel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bformula.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bfilterbyuser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bselect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bvisible.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox3
            // 
            this.clGroupBox3.Controls.Add(this.ipricetype);
            this.clGroupBox3.Controls.Add(this.cdatagrant);
            this.clGroupBox3.Controls.Add(this.creferfilter);
            this.clGroupBox3.Controls.Add(this.creferqry);
            this.clGroupBox3.Controls.Add(this.irefertype);
            this.clGroupBox3.Controls.Add(this.creferqry_hr);
            this.clGroupBox3.Controls.Add(this.creferlist);
            this.clGroupBox3.Location = new System.Drawing.Point(283, 203);
            this.clGroupBox3.Name = "clGroupBox3";
            this.clGroupBox3.Size = new System.Drawing.Size(239, 161);
            this.clGroupBox3.TabIndex = 17;
            this.clGroupBox3.Text = "参照与数据权限";
            // 
            // cdatagrant
            // 
            this.cdatagrant.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cdatagrant.BackColor = System.Drawing.Color.Transparent;
            this.cdatagrant.Caption = "数据权限";
            this.cdatagrant.Location = new System.Drawing.Point(5, 109);
            this.cdatagrant.Name = "cdatagrant";
            this.cdatagrant.SelectedItem = null;
            this.cdatagrant.Size = new System.Drawing.Size(221, 20);
            this.cdatagrant.TabIndex = 19;
            this.cdatagrant.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cdatagrant.TextChange += new System.EventHandler(this.txt_TextChange);
            this.cdatagrant.SelectedIndexChanged += new System.EventHandler(this.cdatagrant_SelectedIndexChanged);
            // 
            // creferfilter
            // 
            this.creferfilter.BackColor = System.Drawing.Color.Transparent;
            this.creferfilter.Caption = "参照筛选";
            this.creferfilter.EditValue = "";
            this.creferfilter.Location = new System.Drawing.Point(5, 82);
            this.creferfilter.Name = "creferfilter";
            this.creferfilter.SelectedItem = null;
            this.creferfilter.Size = new System.Drawing.Size(221, 20);
            this.creferfilter.TabIndex = 18;
            this.creferfilter.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // creferqry
            // 
            this.creferqry.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.creferqry.BackColor = System.Drawing.Color.Transparent;
            this.creferqry.Caption = "参照档案";
            this.creferqry.Location = new System.Drawing.Point(5, 55);
            this.creferqry.Name = "creferqry";
            this.creferqry.SelectedItem = null;
            this.creferqry.Size = new System.Drawing.Size(221, 20);
            this.creferqry.TabIndex = 15;
            this.creferqry.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.creferqry.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // irefertype
            // 
            this.irefertype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.irefertype.BackColor = System.Drawing.Color.Transparent;
            this.irefertype.Caption = "参照类型";
            this.irefertype.Location = new System.Drawing.Point(5, 28);
            this.irefertype.Name = "irefertype";
            this.irefertype.SelectedItem = null;
            this.irefertype.Size = new System.Drawing.Size(221, 20);
            this.irefertype.TabIndex = 14;
            this.irefertype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.irefertype.SelectedIndexChanged += new System.EventHandler(this.irefertype_SelectedIndexChanged);
            // 
            // creferqry_hr
            // 
            this.creferqry_hr.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.creferqry_hr.BackColor = System.Drawing.Color.Transparent;
            this.creferqry_hr.Caption = "人事档案";
            this.creferqry_hr.Location = new System.Drawing.Point(5, 55);
            this.creferqry_hr.Name = "creferqry_hr";
            this.creferqry_hr.SelectedItem = null;
            this.creferqry_hr.Size = new System.Drawing.Size(221, 20);
            this.creferqry_hr.TabIndex = 20;
            this.creferqry_hr.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.creferqry_hr.Visible = false;
            this.creferqry_hr.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // creferlist
            // 
            this.creferlist.BackColor = System.Drawing.Color.Transparent;
            this.creferlist.Caption = "参照列表";
            this.creferlist.EditValue = "";
            this.creferlist.Location = new System.Drawing.Point(5, 55);
            this.creferlist.Name = "creferlist";
            this.creferlist.SelectedItem = null;
            this.creferlist.Size = new System.Drawing.Size(221, 20);
            this.creferlist.TabIndex = 17;
            this.creferlist.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.busuallyfilter);
            this.clGroupBox2.Controls.Add(this.cdefaultvalue);
            this.clGroupBox2.Controls.Add(this.bwholeshow);
            this.clGroupBox2.Controls.Add(this.cfilter0);
            this.clGroupBox2.Controls.Add(this.txtFilterOperation);
            this.clGroupBox2.Controls.Add(this.rgfiltertype);
            this.clGroupBox2.Enabled = false;
            this.clGroupBox2.Location = new System.Drawing.Point(5, 203);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(272, 161);
            this.clGroupBox2.TabIndex = 16;
            this.clGroupBox2.Text = "条件列属性";
            // 
            // busuallyfilter
            // 
            this.busuallyfilter.Location = new System.Drawing.Point(93, 2);
            this.busuallyfilter.Name = "busuallyfilter";
            this.busuallyfilter.Properties.Caption = "常用条件列";
            this.busuallyfilter.Size = new System.Drawing.Size(85, 19);
            this.busuallyfilter.TabIndex = 18;
            this.busuallyfilter.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // cdefaultvalue
            // 
            this.cdefaultvalue.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cdefaultvalue.BackColor = System.Drawing.Color.Transparent;
            this.cdefaultvalue.Caption = "默认值  ";
            this.cdefaultvalue.Location = new System.Drawing.Point(8, 135);
            this.cdefaultvalue.Name = "cdefaultvalue";
            this.cdefaultvalue.SelectedItem = null;
            this.cdefaultvalue.Size = new System.Drawing.Size(257, 20);
            this.cdefaultvalue.TabIndex = 19;
            this.cdefaultvalue.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // bwholeshow
            // 
            this.bwholeshow.Location = new System.Drawing.Point(184, 2);
            this.bwholeshow.Name = "bwholeshow";
            this.bwholeshow.Properties.Caption = "整行显示";
            this.bwholeshow.Size = new System.Drawing.Size(83, 19);
            this.bwholeshow.TabIndex = 18;
            this.bwholeshow.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // cfilter0
            // 
            this.cfilter0.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.cfilter0.BackColor = System.Drawing.Color.Transparent;
            this.cfilter0.Caption = "条件描述";
            this.cfilter0.Location = new System.Drawing.Point(9, 93);
            this.cfilter0.Name = "cfilter0";
            this.cfilter0.SelectedItem = null;
            this.cfilter0.Size = new System.Drawing.Size(256, 39);
            this.cfilter0.TabIndex = 17;
            this.cfilter0.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // txtFilterOperation
            // 
            this.txtFilterOperation.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtFilterOperation.BackColor = System.Drawing.Color.Transparent;
            this.txtFilterOperation.Caption = "筛选类型";
            this.txtFilterOperation.Location = new System.Drawing.Point(9, 66);
            this.txtFilterOperation.Name = "txtFilterOperation";
            this.txtFilterOperation.SelectedItem = null;
            this.txtFilterOperation.Size = new System.Drawing.Size(256, 20);
            this.txtFilterOperation.TabIndex = 16;
            this.txtFilterOperation.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtFilterOperation.SelectedIndexChanged += new System.EventHandler(this.txtFilterOperation_SelectedIndexChanged);
            // 
            // rgfiltertype
            // 
            this.rgfiltertype.Location = new System.Drawing.Point(5, 28);
            this.rgfiltertype.Name = "rgfiltertype";
            this.rgfiltertype.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("where", "汇总前条件(where)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("having", "汇总后条件(having)")});
            this.rgfiltertype.Size = new System.Drawing.Size(262, 32);
            this.rgfiltertype.TabIndex = 0;
            this.rgfiltertype.EditValueChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.ineedsum);
            this.clGroupBox1.Controls.Add(this.cgroupby);
            this.clGroupBox1.Controls.Add(this.cfldproperty);
            this.clGroupBox1.Controls.Add(this.iorderindex);
            this.clGroupBox1.Controls.Add(this.cordertype);
            this.clGroupBox1.Controls.Add(this.itextalign);
            this.clGroupBox1.Location = new System.Drawing.Point(5, 112);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(517, 85);
            this.clGroupBox1.TabIndex = 15;
            this.clGroupBox1.Text = "显示列属性";
            // 
            // ineedsum
            // 
            this.ineedsum.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ineedsum.BackColor = System.Drawing.Color.Transparent;
            this.ineedsum.Caption = "汇总类型";
            this.ineedsum.Location = new System.Drawing.Point(352, 55);
            this.ineedsum.Name = "ineedsum";
            this.ineedsum.SelectedItem = null;
            this.ineedsum.Size = new System.Drawing.Size(152, 20);
            this.ineedsum.TabIndex = 17;
            this.ineedsum.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ineedsum.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // cgroupby
            // 
            this.cgroupby.BackColor = System.Drawing.Color.Transparent;
            this.cgroupby.Caption = "属性备注";
            this.cgroupby.EditValue = "";
            this.cgroupby.Location = new System.Drawing.Point(177, 55);
            this.cgroupby.Name = "cgroupby";
            this.cgroupby.SelectedItem = null;
            this.cgroupby.Size = new System.Drawing.Size(169, 20);
            this.cgroupby.TabIndex = 16;
            // 
            // cfldproperty
            // 
            this.cfldproperty.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cfldproperty.BackColor = System.Drawing.Color.Transparent;
            this.cfldproperty.Caption = "列属性";
            this.cfldproperty.Location = new System.Drawing.Point(14, 55);
            this.cfldproperty.Name = "cfldproperty";
            this.cfldproperty.SelectedItem = null;
            this.cfldproperty.Size = new System.Drawing.Size(149, 20);
            this.cfldproperty.TabIndex = 15;
            this.cfldproperty.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cfldproperty.SelectedIndexChanged += new System.EventHandler(this.cfldproperty_SelectedIndexChanged);
            // 
            // iorderindex
            // 
            this.iorderindex.BackColor = System.Drawing.Color.Transparent;
            this.iorderindex.Caption = "排序顺序";
            this.iorderindex.EditValue = "";
            this.iorderindex.Location = new System.Drawing.Point(352, 28);
            this.iorderindex.Name = "iorderindex";
            this.iorderindex.SelectedItem = null;
            this.iorderindex.Size = new System.Drawing.Size(152, 20);
            this.iorderindex.TabIndex = 14;
            this.iorderindex.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // cordertype
            // 
            this.cordertype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cordertype.BackColor = System.Drawing.Color.Transparent;
            this.cordertype.Caption = "排序";
            this.cordertype.Location = new System.Drawing.Point(202, 28);
            this.cordertype.Name = "cordertype";
            this.cordertype.SelectedItem = null;
            this.cordertype.Size = new System.Drawing.Size(144, 20);
            this.cordertype.TabIndex = 13;
            this.cordertype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cordertype.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // itextalign
            // 
            this.itextalign.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.itextalign.BackColor = System.Drawing.Color.Transparent;
            this.itextalign.Caption = "对齐";
            this.itextalign.Location = new System.Drawing.Point(28, 28);
            this.itextalign.Name = "itextalign";
            this.itextalign.SelectedItem = null;
            this.itextalign.Size = new System.Drawing.Size(135, 20);
            this.itextalign.TabIndex = 12;
            this.itextalign.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.itextalign.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // icolpos
            // 
            this.icolpos.BackColor = System.Drawing.Color.Transparent;
            this.icolpos.Caption = "显示顺序";
            this.icolpos.EditValue = "";
            this.icolpos.Location = new System.Drawing.Point(394, 87);
            this.icolpos.Name = "icolpos";
            this.icolpos.SelectedItem = null;
            this.icolpos.Size = new System.Drawing.Size(115, 20);
            this.icolpos.TabIndex = 13;
            this.icolpos.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // cformat
            // 
            this.cformat.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cformat.BackColor = System.Drawing.Color.Transparent;
            this.cformat.Caption = "显示格式";
            this.cformat.Location = new System.Drawing.Point(225, 87);
            this.cformat.Name = "cformat";
            this.cformat.SelectedItem = null;
            this.cformat.Size = new System.Drawing.Size(152, 20);
            this.cformat.TabIndex = 12;
            this.cformat.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // idatatype
            // 
            this.idatatype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.idatatype.BackColor = System.Drawing.Color.Transparent;
            this.idatatype.Caption = "数据类型";
            this.idatatype.Location = new System.Drawing.Point(5, 87);
            this.idatatype.Name = "idatatype";
            this.idatatype.SelectedItem = null;
            this.idatatype.Size = new System.Drawing.Size(195, 20);
            this.idatatype.TabIndex = 11;
            this.idatatype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.idatatype.SelectedIndexChanged += new System.EventHandler(this.idatatype_SelectedIndexChanged);
            // 
            // ctblcode
            // 
            this.ctblcode.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ctblcode.BackColor = System.Drawing.Color.Transparent;
            this.ctblcode.Caption = "来源表";
            this.ctblcode.Location = new System.Drawing.Point(19, 60);
            this.ctblcode.Name = "ctblcode";
            this.ctblcode.SelectedItem = null;
            this.ctblcode.Size = new System.Drawing.Size(181, 20);
            this.ctblcode.TabIndex = 9;
            this.ctblcode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ctblcode.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // ccaption
            // 
            this.ccaption.AllowEmpty = false;
            this.ccaption.BackColor = System.Drawing.Color.Transparent;
            this.ccaption.Caption = "列名称";
            this.ccaption.EditValue = "";
            this.ccaption.Location = new System.Drawing.Point(237, 33);
            this.ccaption.Name = "ccaption";
            this.ccaption.SelectedItem = null;
            this.ccaption.Size = new System.Drawing.Size(272, 20);
            this.ccaption.TabIndex = 8;
            this.ccaption.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // cfldcode
            // 
            this.cfldcode.AllowEmpty = false;
            this.cfldcode.BackColor = System.Drawing.Color.Transparent;
            this.cfldcode.Caption = "列编码";
            this.cfldcode.EditValue = "";
            this.cfldcode.Location = new System.Drawing.Point(19, 33);
            this.cfldcode.Name = "cfldcode";
            this.cfldcode.SelectedItem = null;
            this.cfldcode.Size = new System.Drawing.Size(181, 20);
            this.cfldcode.TabIndex = 7;
            this.cfldcode.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // bsysflag
            // 
            this.bsysflag.Location = new System.Drawing.Point(455, 6);
            this.bsysflag.Name = "bsysflag";
            this.bsysflag.Properties.Caption = "系统项目";
            this.bsysflag.Size = new System.Drawing.Size(75, 19);
            this.bsysflag.TabIndex = 6;
            this.bsysflag.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // bmustsel
            // 
            this.bmustsel.Location = new System.Drawing.Point(405, 6);
            this.bmustsel.Name = "bmustsel";
            this.bmustsel.Properties.Caption = "必选";
            this.bmustsel.Size = new System.Drawing.Size(50, 19);
            this.bmustsel.TabIndex = 4;
            this.bmustsel.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // buse
            // 
            this.buse.Location = new System.Drawing.Point(296, 6);
            this.buse.Name = "buse";
            this.buse.Properties.Caption = "启用";
            this.buse.Size = new System.Drawing.Size(50, 19);
            this.buse.TabIndex = 3;
            this.buse.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // bformula
            // 
            this.bformula.Location = new System.Drawing.Point(138, 6);
            this.bformula.Name = "bformula";
            this.bformula.Properties.Caption = "公式列";
            this.bformula.Size = new System.Drawing.Size(62, 19);
            this.bformula.TabIndex = 2;
            this.bformula.CheckedChanged += new System.EventHandler(this.bformula_CheckedChanged);
            // 
            // bfilterbyuser
            // 
            this.bfilterbyuser.Location = new System.Drawing.Point(69, 6);
            this.bfilterbyuser.Name = "bfilterbyuser";
            this.bfilterbyuser.Properties.Caption = "条件列";
            this.bfilterbyuser.Size = new System.Drawing.Size(63, 19);
            this.bfilterbyuser.TabIndex = 1;
            this.bfilterbyuser.CheckedChanged += new System.EventHandler(this.bfilterbyuser_CheckedChanged);
            // 
            // bselect
            // 
            this.bselect.Location = new System.Drawing.Point(7, 6);
            this.bselect.Name = "bselect";
            this.bselect.Properties.Caption = "显示列";
            this.bselect.Size = new System.Drawing.Size(70, 19);
            this.bselect.TabIndex = 0;
            this.bselect.CheckedChanged += new System.EventHandler(this.bselect_CheckedChanged);
            // 
            // bvisible
            // 
            this.bvisible.Location = new System.Drawing.Point(346, 6);
            this.bvisible.Name = "bvisible";
            this.bvisible.Properties.Caption = "显示";
            this.bvisible.Size = new System.Drawing.Size(59, 19);
            this.bvisible.TabIndex = 5;
            this.bvisible.CheckedChanged += new System.EventHandler(this.txt_TextChange);
            // 
            // cformula
            // 
            this.cformula.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.cformula.BackColor = System.Drawing.Color.Transparent;
            this.cformula.Caption = "计算公式";
            this.cformula.Location = new System.Drawing.Point(225, 60);
            this.cformula.Name = "cformula";
            this.cformula.SelectedItem = null;
            this.cformula.Size = new System.Drawing.Size(284, 20);
            this.cformula.TabIndex = 14;
            this.cformula.Visible = false;
            this.cformula.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cformula_ButtonClicked);
            this.cformula.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // cqryfield
            // 
            this.cqryfield.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.cqryfield.BackColor = System.Drawing.Color.Transparent;
            this.cqryfield.Caption = "来源字段";
            this.cqryfield.Location = new System.Drawing.Point(225, 60);
            this.cqryfield.Name = "cqryfield";
            this.cqryfield.SelectedItem = null;
            this.cqryfield.Size = new System.Drawing.Size(284, 20);
            this.cqryfield.TabIndex = 10;
            this.cqryfield.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cqryfield_ButtonClicked);
            this.cqryfield.TextChange += new System.EventHandler(this.txt_TextChange);
            // 
            // ipricetype
            // 
            this.ipricetype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ipricetype.BackColor = System.Drawing.Color.Transparent;
            this.ipricetype.Caption = "价格类型";
            this.ipricetype.Location = new System.Drawing.Point(5, 135);
            this.ipricetype.Name = "ipricetype";
            this.ipricetype.SelectedItem = null;
            this.ipricetype.Size = new System.Drawing.Size(221, 20);
            this.ipricetype.TabIndex = 21;
            this.ipricetype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ipricetype.Visible = false;
            // 
            // QueryItemEdit
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.Controls.Add(this.clGroupBox3);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.Controls.Add(this.icolpos);
            this.Controls.Add(this.cformat);
            this.Controls.Add(this.idatatype);
            this.Controls.Add(this.ctblcode);
            this.Controls.Add(this.ccaption);
            this.Controls.Add(this.cfldcode);
            this.Controls.Add(this.bsysflag);
            this.Controls.Add(this.bmustsel);
            this.Controls.Add(this.buse);
            this.Controls.Add(this.bformula);
            this.Controls.Add(this.bfilterbyuser);
            this.Controls.Add(this.bselect);
            this.Controls.Add(this.bvisible);
            this.Controls.Add(this.cformula);
            this.Controls.Add(this.cqryfield);
            this.Name = "QueryItemEdit";
            this.Size = new System.Drawing.Size(526, 369);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox3)).EndInit();
            this.clGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.busuallyfilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bwholeshow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgfiltertype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsysflag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmustsel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bformula.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bfilterbyuser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bselect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bvisible.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLCheckBox bselect;
        private TALVITOR.Win.Forms.CLCheckBox bfilterbyuser;
        private TALVITOR.Win.Forms.CLCheckBox bformula;
        private TALVITOR.Win.Forms.CLCheckBox buse;
        private TALVITOR.Win.Forms.CLCheckBox bmustsel;
        private TALVITOR.Win.Forms.CLCheckBox bvisible;
        private TALVITOR.Win.Forms.CLCheckBox bsysflag;
        private TALVITOR.Win.Forms.CLButtonEdit cfldcode;
        private TALVITOR.Win.Forms.CLButtonEdit ccaption;
        private TALVITOR.Win.Forms.CLButtonEdit cqryfield;
        private TALVITOR.Win.Forms.CLButtonEdit ctblcode;
        private TALVITOR.Win.Forms.CLButtonEdit cformat;
        private TALVITOR.Win.Forms.CLButtonEdit idatatype;
        private TALVITOR.Win.Forms.CLButtonEdit icolpos;
        private TALVITOR.Win.Forms.CLButtonEdit cformula;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit cgroupby;
        private TALVITOR.Win.Forms.CLButtonEdit iorderindex;
        private TALVITOR.Win.Forms.CLButtonEdit cordertype;
        private TALVITOR.Win.Forms.CLButtonEdit itextalign;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox3;
        private TALVITOR.Win.Forms.CLRadioGroup rgfiltertype;
        private TALVITOR.Win.Forms.CLButtonEdit cfldproperty;
        private TALVITOR.Win.Forms.CLButtonEdit cdefaultvalue;
        private TALVITOR.Win.Forms.CLCheckBox bwholeshow;
        private TALVITOR.Win.Forms.CLButtonEdit cfilter0;
        private TALVITOR.Win.Forms.CLButtonEdit txtFilterOperation;
        private TALVITOR.Win.Forms.CLButtonEdit irefertype;
        private TALVITOR.Win.Forms.CLButtonEdit cdatagrant;
        private TALVITOR.Win.Forms.CLButtonEdit creferfilter;
        private TALVITOR.Win.Forms.CLButtonEdit creferlist;
        private TALVITOR.Win.Forms.CLButtonEdit creferqry;
        private TALVITOR.Win.Forms.CLButtonEdit ineedsum;
        private TALVITOR.Win.Forms.CLButtonEdit creferqry_hr;
        private TALVITOR.Win.Forms.CLCheckBox busuallyfilter;
        private TALVITOR.Win.Forms.CLButtonEdit ipricetype;
    }
}
