using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.User
{
    /// <summary>
    /// 用户管理：用户列表，新增、修改、停用用户和设置口令
    /// </summary>
    public partial class frmUser : CLForm
    {
        private TALVITOR.DAL.User.UserUpdate _dalUser;
        private DataTable _tblUser;
        /// <summary>
        /// 正在编辑的用户ID，0表示新增
        /// </summary>
        private int _editUserId = 0;

        public frmUser()
        {
            InitializeComponent();
            try
            {
                _dalUser = new TALVITOR.DAL.User.UserUpdate();
                LoadUsers(0);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "用户管理");
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Stopped users are listed too, so they can be started again.
        /// </summary>
        private void LoadUsers(int focusUserId)
        {
            _tblUser = _dalUser.LoadUsers(true);
            grid.DataSource = _tblUser;
            for (int i = 0; i < _tblUser.Rows.Count; i++)
            {
                if (TypeConvert.ToInt(_tblUser.Rows[i]["USERID"]) == focusUserId)
                {
                    gvUser.FocusedRowHandle = i;
                }
            }
            ShowFocusedUser();
        }

        private void ShowFocusedUser()
        {
            DataRow dr = gvUser.GetDataRow(gvUser.FocusedRowHandle);
            txtPassword0.Text = txtPassword1.Text = string.Empty;
            if (dr == null)
            {
                AddNew();
                return;
            }
            _editUserId = TypeConvert.ToInt(dr["USERID"]);
            txtUserCode.Text = TypeConvert.ToString(dr["USERCODE"]);
            txtUserName.Text = TypeConvert.ToString(dr["USERNAME"]);
            chkStop.Checked = TypeConvert.ToInt(dr["STATUS"]) != 1;
        }

        private void AddNew()
        {
            _editUserId = 0;
            txtUserCode.Text = txtUserName.Text = txtPassword0.Text = txtPassword1.Text = string.Empty;
            chkStop.Checked = false;
            txtUserCode.Focus();
        }

        private bool ValidatePassword()
        {
            if (txtPassword0.Text != txtPassword1.Text)
            {
                MsgBox.ShowErrorMessage("口令确认错误，请重新输入！", this.Text);
                txtPassword0.Focus();
                return false;
            }
            return true;
        }

        private void SaveUser()
        {
            if (txtUserCode.Text.Length == 0 || txtUserName.Text.Length == 0)
            {
                throw new Exception("用户编码和用户名称不能为空！");
            }
            if (_dalUser.ExistUserCode(txtUserCode.Text, _editUserId))
            {
                throw new Exception("已经存在相同的用户编码！");
            }
            if (_dalUser.ExistUserName(txtUserName.Text, _editUserId))
            {
                throw new Exception("已经存在相同的用户名称！");
            }
            DataRow row = _editUserId == 0 ? _dalUser.AddUser() : _dalUser.LoadUser(_editUserId);
            if (row == null)
            {
                throw new Exception("用户已经不存在，请刷新！");
            }
            row["USERCODE"] = txtUserCode.Text;
            row["USERNAME"] = txtUserName.Text;
            row["STATUS"] = chkStop.Checked ? 0 : 1;
            _dalUser.UpdateUser();
            // A new user gets its id back from the insert; the password is set after that.
            int userId = TypeConvert.ToInt(row["USERID"]);
            if (_editUserId == 0 && txtPassword0.Text.Length > 0)
            {
                _dalUser.ChangePassword(userId, txtPassword0.Text);
            }
            LoadUsers(userId);
        }

        private void gvUser_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ShowFocusedUser();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddNew();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (_editUserId == 0 && !ValidatePassword())
            {
                return;
            }
            try
            {
                SaveUser();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnPassword_Click(object sender, EventArgs e)
        {
            if (_editUserId == 0)
            {
                MsgBox.ShowErrorMessage("请先选择或保存用户！", this.Text);
                return;
            }
            if (!ValidatePassword())
            {
                return;
            }
            try
            {
                _dalUser.ChangePassword(_editUserId, txtPassword0.Text);
                txtPassword0.Text = txtPassword1.Text = string.Empty;
                MsgBox.ShowInformationMessage("用户[" + txtUserName.Text + "]的口令已经设置。", this.Text);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
