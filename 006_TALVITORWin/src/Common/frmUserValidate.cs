/*
 * A modal dialog that asks for a user code and password and, once accepted, exposes the
 * authenticated user's code, display name and internal id. The constructor fills the user combo
 * from the loaded user table, optionally limited to a list of allowed codes. Clicking the confirm
 * button runs CheckLogin, which verifies the password and reads the user's row. The click handler
 * then applies the code-range check and, when a menu id was supplied, a menu grant check before
 * returning DialogResult.OK. Cancel closes the dialog through the button's DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TALVITOR.DAL.User;
using TALVITOR.Utility;
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Common
{
    /// <summary>
    /// 用户身份认证窗口
    /// </summary>
    public class frmUserValidate : TALVITOR.Win.Forms.CLForm
    {
        private System.ComponentModel.IContainer components;

        private TALVITOR.Win.Forms.CLButtonEdit txtUser;
        private TALVITOR.Win.Forms.CLButtonEdit txtPassword;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;


        #region 属性

        /// <summary>
        /// An empty menu id, which the one-argument constructor passes, skips the grant check in
        /// btnEnter_Click.
        /// </summary>
        private string _menuId = string.Empty;
        private string _grantName = string.Empty;
        /// <summary>
        /// CheckLogin sets these result fields as soon as verification succeeds, even if a later
        /// check in btnEnter_Click rejects the user, so read them only after the dialog returns OK.
        /// </summary>
        private string _loginUserCode = string.Empty;
        /// <summary>
        /// 认证通过返回的用户编码
        /// </summary>
        public string LoginUserCode
        {
            get
            {
                return _loginUserCode;
            }
        }

        private string _loginUserShowName = string.Empty;
        /// <summary>
        /// 认证通过返回的用户工号和姓名
        /// </summary>
        public string LoginUserShowName
        {
            get { return _loginUserShowName; }
        }

        private int _loginUserId;
        /// <summary>
        /// 认证通过返回的用户内码
        /// </summary>
        public int LoginUserId
        {
            get { return _loginUserId; }
        }

        private UserInfo _user = null;
        /// <summary>
        /// Null means any user may be chosen; otherwise only these codes are offered and accepted.
        /// </summary>
        private List<string> _lstUserCode = null;

        #endregion

        #region 构造

        /// <summary>
        /// 构造(没有权限限制)
        /// </summary>
        /// <param name="caption">标题</param>
        public frmUserValidate(string caption)
            : this(caption, string.Empty, string.Empty)
        { }

        /// <summary>
        /// 构造(有权限，没有用户范围限制)
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="menuId">菜单内码</param>
        /// <param name="grantName">权限名</param>
        public frmUserValidate(string caption, string menuId, string grantName)
            : this(caption, menuId, grantName, null)
        { }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="menuId">菜单内码</param>
        /// <param name="grantName">权限名</param>
        /// <param name="lstUserCode">用户工号范围</param>
        public frmUserValidate(string caption, string menuId, string grantName, List<string> lstUserCode)
        {
            InitializeComponent();

            try
            {
                // An empty caption keeps the designer title.
                if (caption.Length > 0)
                    this.Text = caption;
                _lstUserCode = lstUserCode;
                _menuId = menuId;
                _grantName = grantName;
                _user = new UserInfo();
                DataTable dt = _user.LoadUsers(false);
                foreach (DataRow dr in dt.Rows)
                {
                    // With lstUserCode {"A01","B02"}, only rows whose cusercode is A01 or B02 are
                    // added, and codes in the list but absent from the table never appear.
                    if (lstUserCode == null || lstUserCode.Contains(dr["cusercode"].ToString()))
                        txtUser.Items.Add(dr["cusercode"]);
                }
                // With exactly one allowed code, it is filled in so the user only types the
                // password.
                if (lstUserCode != null && lstUserCode.Count == 1)
                    txtUser.Text = lstUserCode[0];
            }
            catch (Exception ex)
            {
                // Any failure while loading users is reported, and the form is closed and disposed
                // before the caller shows it.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 验证用户输入的信息是否合法
        /// </summary>
        /// <returns></returns>
        private bool CheckLogin()
        {
            if (txtUser.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请输入登录的用户工号！", "登录");
                txtUser.Focus();
                return false;
            }
            // The password is verified before the row is read, and one message covers both an
            // unknown user and a wrong password.
            if (!VerifyUser())
            {
                MsgBox.ShowErrorMessage("用户不存在,或者密码验证不通过！", "登录");
                return false;
            }

            #region 显示用户

            DataTable dtUser = _user.LoadUser(txtUser.Text);
            if (dtUser == null)
            {
                MsgBox.ShowErrorMessage("用户不存在！", "登录");
                return false;
            }
            DataRow row = dtUser.Rows[0];
            // A user that passes the password check but has the stop flag set is still refused.
            if (TypeConvert.ToBool(row["bstopflag"]))
            {
                MsgBox.ShowErrorMessage("用户已被注销，无法登录！", "登录");
                return false;
            }
            // These assignments are what LoginUserCode, LoginUserShowName and LoginUserId return
            // to the caller.
            _loginUserCode = TypeConvert.ToString(row["cusercode"]);
            _loginUserShowName = TypeConvert.ToString(row["cusername"]);
            _loginUserId = TypeConvert.ToInt(row["iuserid"]);

            #endregion

            return true;
        }

        /// <summary>
        /// 验证用户合法性
        /// </summary>
        /// <returns></returns>
        private bool VerifyUser()
        {
            // This repeats CheckLogin's empty check so the method also holds when called on its
            // own.
            if (txtUser.Text.Length == 0)
                return false;

            return _user.Verify(txtUser.Text, txtPassword.Text);
        }

        #endregion

        #region 界面操作

        private void btnEnter_Click(object sender, EventArgs e)
        {
            
            try
            {
                if (CheckLogin())
                {
                    // The range check uses the code read back from the database row, not the raw
                    // text typed into the combo.
                    if (_lstUserCode != null && !_lstUserCode.Contains(_loginUserCode))
                    {
                        txtUser.Focus();
                        MsgBox.ShowErrorMessage("你选择的用户不合法！", this.Text);
                        return;
                    }
                    // The grant is looked up by the internal id from CheckLogin, so this step must
                    // run after CheckLogin succeeds.
                    if (_menuId.Length > 0 && !Grant.HasMenuGrant(_loginUserId, _menuId, _grantName, false))
                    {
                        txtUser.Focus();
                        MsgBox.ShowErrorMessage("你选择的用户没有足够的权限！", this.Text);
                        return;
                    }
                    // Setting DialogResult lets a ShowDialog caller see OK. Every failed check
                    // above returns early and leaves the dialog open for another try.
                    this.DialogResult = DialogResult.OK;
                    this.Close();

                }
                else
                {
                    txtUser.Focus();
                }
            }
            catch (Exception ex)
            {
                // Errors from verification or grant lookup are shown, and the dialog stays open.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
        }

        #endregion

        #region 自动生成的代码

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtUser = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtPassword = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUser
            // 
            this.txtUser.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtUser.BackColor = System.Drawing.Color.Transparent;
            this.txtUser.Caption = "用户  ";
            this.txtUser.Location = new System.Drawing.Point(41, 38);
            this.txtUser.Name = "txtUser";
            this.txtUser.SelectedItem = null;
            this.txtUser.Size = new System.Drawing.Size(189, 20);
            this.txtUser.TabIndex = 2;
            this.txtUser.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.Color.Transparent;
            this.txtPassword.Caption = "口令  ";
            this.txtPassword.Location = new System.Drawing.Point(41, 65);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.SelectedItem = null;
            this.txtPassword.Size = new System.Drawing.Size(189, 20);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtUser);
            this.clGroupBox1.Controls.Add(this.txtPassword);
            this.clGroupBox1.Location = new System.Drawing.Point(9, 11);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(281, 106);
            this.clGroupBox1.TabIndex = 4;
            this.clGroupBox1.Text = "请输入用户和口令";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(143, 130);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(50, 130);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(86, 27);
            this.btnEnter.TabIndex = 6;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // frmUserValidate
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 172);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserValidate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户身份认证";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
