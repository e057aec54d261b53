namespace TALVITOR.Win.Query
{
    partial class QueryTableEdit
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.clGroupBox3 = new TALVITOR.Win.Forms.CLGroupBox();
            this.lblInnerjion = new TALVITOR.Win.Forms.CLLabel();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.bmustsel = new TALVITOR.Win.Forms.CLCheckBox();
            this.crelationfilter = new TALVITOR.Win.Forms.CLButtonEdit();
            this.csubfld2 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.csubfld1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.csubfld0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cprimaryfld2 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cprimaryfld1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cprimaryfld0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabel3 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.chkIncludeSub = new TALVITOR.Win.Forms.CLCheckBox();
            this.chkIncludePrimary = new TALVITOR.Win.Forms.CLCheckBox();
            this.csubtblalias = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cprimarytblalias = new TALVITOR.Win.Forms.CLButtonEdit();
            this.csubtbl = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cprimarytbl = new TALVITOR.Win.Forms.CLButtonEdit();
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox3 ) ).BeginInit();
            this.clGroupBox3.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox2 ) ).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.bmustsel.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox1 ) ).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.chkIncludeSub.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.chkIncludePrimary.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox3
            // 
            this.clGroupBox3.Controls.Add( this.lblInnerjion );
            this.clGroupBox3.Location = new System.Drawing.Point( 13, 285 );
            this.clGroupBox3.Name = "clGroupBox3";
            this.clGroupBox3.Size = new System.Drawing.Size( 497, 76 );
            this.clGroupBox3.TabIndex = 16;
            this.clGroupBox3.Text = "关联语句";
            // 
            // lblInnerjion
            // 
            this.lblInnerjion.Appearance.Options.UseTextOptions = true;
            this.lblInnerjion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblInnerjion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblInnerjion.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblInnerjion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblInnerjion.Location = new System.Drawing.Point( 5, 26 );
            this.lblInnerjion.Name = "lblInnerjion";
            this.lblInnerjion.Size = new System.Drawing.Size( 487, 45 );
            this.lblInnerjion.TabIndex = 15;
            this.lblInnerjion.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add( this.bmustsel );
            this.clGroupBox2.Controls.Add( this.crelationfilter );
            this.clGroupBox2.Controls.Add( this.csubfld2 );
            this.clGroupBox2.Controls.Add( this.csubfld1 );
            this.clGroupBox2.Controls.Add( this.csubfld0 );
            this.clGroupBox2.Controls.Add( this.cprimaryfld2 );
            this.clGroupBox2.Controls.Add( this.cprimaryfld1 );
            this.clGroupBox2.Controls.Add( this.cprimaryfld0 );
            this.clGroupBox2.Controls.Add( this.clLabel3 );
            this.clGroupBox2.Controls.Add( this.clLabel1 );
            this.clGroupBox2.Location = new System.Drawing.Point( 13, 134 );
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size( 497, 145 );
            this.clGroupBox2.TabIndex = 13;
            this.clGroupBox2.Text = "关联列";
            // 
            // bmustsel
            // 
            this.bmustsel.Location = new System.Drawing.Point( 59, 2 );
            this.bmustsel.Name = "bmustsel";
            this.bmustsel.Properties.Caption = "必选表(一定会创建到查询语句中)";
            this.bmustsel.Size = new System.Drawing.Size( 215, 19 );
            this.bmustsel.TabIndex = 2;
            this.bmustsel.CheckedChanged += new System.EventHandler( this.txt_TextChange );
            // 
            // crelationfilter
            // 
            this.crelationfilter.BackColor = System.Drawing.Color.Transparent;
            this.crelationfilter.Caption = "其他条件";
            this.crelationfilter.EditValue = "";
            this.crelationfilter.Location = new System.Drawing.Point( 23, 117 );
            this.crelationfilter.Name = "crelationfilter";
            this.crelationfilter.SelectedItem = null;
            this.crelationfilter.Size = new System.Drawing.Size( 387, 20 );
            this.crelationfilter.TabIndex = 6;
            this.crelationfilter.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // csubfld2
            // 
            this.csubfld2.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.csubfld2.BackColor = System.Drawing.Color.Transparent;
            this.csubfld2.Caption = "";
            this.csubfld2.Location = new System.Drawing.Point( 256, 93 );
            this.csubfld2.Name = "csubfld2";
            this.csubfld2.SelectedItem = null;
            this.csubfld2.Size = new System.Drawing.Size( 154, 20 );
            this.csubfld2.TabIndex = 5;
            this.csubfld2.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.csubfld2.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // csubfld1
            // 
            this.csubfld1.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.csubfld1.BackColor = System.Drawing.Color.Transparent;
            this.csubfld1.Caption = "";
            this.csubfld1.Location = new System.Drawing.Point( 256, 70 );
            this.csubfld1.Name = "csubfld1";
            this.csubfld1.SelectedItem = null;
            this.csubfld1.Size = new System.Drawing.Size( 154, 20 );
            this.csubfld1.TabIndex = 3;
            this.csubfld1.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.csubfld1.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // csubfld0
            // 
            this.csubfld0.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.csubfld0.BackColor = System.Drawing.Color.Transparent;
            this.csubfld0.Caption = "";
            this.csubfld0.Location = new System.Drawing.Point( 256, 47 );
            this.csubfld0.Name = "csubfld0";
            this.csubfld0.SelectedItem = null;
            this.csubfld0.Size = new System.Drawing.Size( 154, 20 );
            this.csubfld0.TabIndex = 1;
            this.csubfld0.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.csubfld0.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // cprimaryfld2
            // 
            this.cprimaryfld2.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.cprimaryfld2.BackColor = System.Drawing.Color.Transparent;
            this.cprimaryfld2.Caption = "关联3";
            this.cprimaryfld2.Location = new System.Drawing.Point( 42, 93 );
            this.cprimaryfld2.Name = "cprimaryfld2";
            this.cprimaryfld2.SelectedItem = null;
            this.cprimaryfld2.Size = new System.Drawing.Size( 181, 20 );
            this.cprimaryfld2.TabIndex = 4;
            this.cprimaryfld2.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.cprimaryfld2.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // cprimaryfld1
            // 
            this.cprimaryfld1.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.cprimaryfld1.BackColor = System.Drawing.Color.Transparent;
            this.cprimaryfld1.Caption = "关联2";
            this.cprimaryfld1.Location = new System.Drawing.Point( 42, 70 );
            this.cprimaryfld1.Name = "cprimaryfld1";
            this.cprimaryfld1.SelectedItem = null;
            this.cprimaryfld1.Size = new System.Drawing.Size( 181, 20 );
            this.cprimaryfld1.TabIndex = 2;
            this.cprimaryfld1.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.cprimaryfld1.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // cprimaryfld0
            // 
            this.cprimaryfld0.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.cprimaryfld0.BackColor = System.Drawing.Color.Transparent;
            this.cprimaryfld0.Caption = "关联1";
            this.cprimaryfld0.Location = new System.Drawing.Point( 42, 47 );
            this.cprimaryfld0.Name = "cprimaryfld0";
            this.cprimaryfld0.SelectedItem = null;
            this.cprimaryfld0.Size = new System.Drawing.Size( 181, 20 );
            this.cprimaryfld0.TabIndex = 0;
            this.cprimaryfld0.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.field_ButtonClicked );
            this.cprimaryfld0.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // clLabel3
            // 
            this.clLabel3.Appearance.Options.UseTextOptions = true;
            this.clLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel3.Location = new System.Drawing.Point( 307, 27 );
            this.clLabel3.Name = "clLabel3";
            this.clLabel3.Size = new System.Drawing.Size( 48, 14 );
            this.clLabel3.TabIndex = 1;
            this.clLabel3.Text = "关联表列";
            this.clLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.Location = new System.Drawing.Point( 130, 27 );
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size( 36, 14 );
            this.clLabel1.TabIndex = 0;
            this.clLabel1.Text = "主表列";
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add( this.chkIncludeSub );
            this.clGroupBox1.Controls.Add( this.chkIncludePrimary );
            this.clGroupBox1.Location = new System.Drawing.Point( 13, 69 );
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size( 497, 59 );
            this.clGroupBox1.TabIndex = 12;
            this.clGroupBox1.Text = "包含行";
            // 
            // chkIncludeSub
            // 
            this.chkIncludeSub.Location = new System.Drawing.Point( 142, 31 );
            this.chkIncludeSub.Name = "chkIncludeSub";
            this.chkIncludeSub.Properties.Caption = "包含关联表所有行";
            this.chkIncludeSub.Size = new System.Drawing.Size( 132, 19 );
            this.chkIncludeSub.TabIndex = 1;
            this.chkIncludeSub.CheckedChanged += new System.EventHandler( this.txt_TextChange );
            // 
            // chkIncludePrimary
            // 
            this.chkIncludePrimary.Location = new System.Drawing.Point( 15, 31 );
            this.chkIncludePrimary.Name = "chkIncludePrimary";
            this.chkIncludePrimary.Properties.Caption = "包含主表所有行";
            this.chkIncludePrimary.Size = new System.Drawing.Size( 112, 19 );
            this.chkIncludePrimary.TabIndex = 0;
            this.chkIncludePrimary.CheckedChanged += new System.EventHandler( this.txt_TextChange );
            // 
            // csubtblalias
            // 
            this.csubtblalias.BackColor = System.Drawing.Color.Transparent;
            this.csubtblalias.Caption = "关联表别名";
            this.csubtblalias.EditValue = "";
            this.csubtblalias.Location = new System.Drawing.Point( 214, 39 );
            this.csubtblalias.Name = "csubtblalias";
            this.csubtblalias.SelectedItem = null;
            this.csubtblalias.Size = new System.Drawing.Size( 193, 20 );
            this.csubtblalias.TabIndex = 11;
            this.csubtblalias.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // cprimarytblalias
            // 
            this.cprimarytblalias.BackColor = System.Drawing.Color.Transparent;
            this.cprimarytblalias.Caption = "主表别名";
            this.cprimarytblalias.EditValue = "";
            this.cprimarytblalias.Location = new System.Drawing.Point( 226, 12 );
            this.cprimarytblalias.Name = "cprimarytblalias";
            this.cprimarytblalias.SelectedItem = null;
            this.cprimarytblalias.Size = new System.Drawing.Size( 181, 20 );
            this.cprimarytblalias.TabIndex = 10;
            this.cprimarytblalias.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // csubtbl
            // 
            this.csubtbl.AllowEmpty = false;
            this.csubtbl.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.csubtbl.BackColor = System.Drawing.Color.Transparent;
            this.csubtbl.Caption = "关联表";
            this.csubtbl.Location = new System.Drawing.Point( 13, 39 );
            this.csubtbl.Name = "csubtbl";
            this.csubtbl.SelectedItem = null;
            this.csubtbl.Size = new System.Drawing.Size( 181, 20 );
            this.csubtbl.TabIndex = 9;
            this.csubtbl.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.csubtbl_ButtonClicked );
            this.csubtbl.TextChange += new System.EventHandler( this.txt_TextChange );
            this.csubtbl.ValidateTextChanged += new System.ComponentModel.CancelEventHandler( this.csubtbl_ValidateTextChanged );
            // 
            // cprimarytbl
            // 
            this.cprimarytbl.AllowEmpty = false;
            this.cprimarytbl.BackColor = System.Drawing.Color.Transparent;
            this.cprimarytbl.Caption = "主  表";
            this.cprimarytbl.EditValue = "";
            this.cprimarytbl.Location = new System.Drawing.Point( 13, 12 );
            this.cprimarytbl.Name = "cprimarytbl";
            this.cprimarytbl.SelectedItem = null;
            this.cprimarytbl.Size = new System.Drawing.Size( 181, 20 );
            this.cprimarytbl.TabIndex = 8;
            this.cprimarytbl.TextChange += new System.EventHandler( this.txt_TextChange );
            // 
            // QueryTableEdit
            // 
            this.Appearance.Font = new System.Drawing.Font( "宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 134 ) ) );
            this.Appearance.Options.UseFont = true;
            this.Controls.Add( this.clGroupBox3 );
            this.Controls.Add( this.clGroupBox2 );
            this.Controls.Add( this.clGroupBox1 );
            this.Controls.Add( this.csubtblalias );
            this.Controls.Add( this.cprimarytblalias );
            this.Controls.Add( this.csubtbl );
            this.Controls.Add( this.cprimarytbl );
            this.Name = "QueryTableEdit";
            this.Size = new System.Drawing.Size( 526, 369 );
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox3 ) ).EndInit();
            this.clGroupBox3.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox2 ) ).EndInit();
            this.clGroupBox2.ResumeLayout( false );
            this.clGroupBox2.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.bmustsel.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clGroupBox1 ) ).EndInit();
            this.clGroupBox1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.chkIncludeSub.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.chkIncludePrimary.Properties ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion
    }
}
