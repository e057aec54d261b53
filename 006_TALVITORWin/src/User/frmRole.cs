using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.User
{
    /// <summary>
    /// 角色管理：角色列表，新增、修改(frmRoleEditor)和删除角色
    /// </summary>
    public partial class frmRole : CLForm
    {
        private TALVITOR.DAL.User.Role _role;
        private DataTable _tblRole;

        public frmRole()
        {
            InitializeComponent();
            try
            {
                _role = new TALVITOR.DAL.User.Role();
                LoadRoles();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "角色管理");
                this.Close();
                this.Dispose();
            }
        }

        private void LoadRoles()
        {
            _tblRole = _role.LoadRoles();
            grid.DataSource = _tblRole;
        }

        /// <summary>
        /// The account and shop manager roles are built in and cannot be deleted.
        /// </summary>
        private bool IsManagerRole(string roleCode)
        {
            return roleCode.Equals(_role.ACCOUNT_MANAGER_NAME, StringComparison.OrdinalIgnoreCase)
                || roleCode.Equals(_role.SHOP_MANAGER_NAME, StringComparison.OrdinalIgnoreCase);
        }

        private void EditRole(DataRow rowRole)
        {
            frmRoleEditor frm = new frmRoleEditor(_role, _tblRole, rowRole);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The editor saves the role itself; the list is read again so it shows the stored
                // rows.
                LoadRoles();
            }
            frm.Dispose();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                EditRole(null);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            DataRow dr = gvRole.GetDataRow(gvRole.FocusedRowHandle);
            if (dr == null)
            {
                return;
            }
            try
            {
                EditRole(dr);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            if (grid.MouseRow >= 0)
            {
                btnModify_Click(sender, e);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataRow dr = gvRole.GetDataRow(gvRole.FocusedRowHandle);
            if (dr == null)
            {
                return;
            }
            string roleCode = TypeConvert.ToString(dr["ROLE_CODE"]);
            if (IsManagerRole(roleCode))
            {
                MsgBox.ShowErrorMessage("系统角色不能删除！", this.Text);
                return;
            }
            if (MsgBox.ShowQuestionMessage("确定要删除角色[" + TypeConvert.ToString(dr["ROLE_NAME"]) + "]吗？", this.Text) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                _role.DeleteRole(roleCode);
                LoadRoles();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
