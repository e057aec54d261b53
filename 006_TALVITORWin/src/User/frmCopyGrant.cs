using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.User
{
    /// <summary>
    /// 复制权限：选择权限的来源角色或用户
    /// </summary>
    public partial class frmCopyGrant : CLForm
    {
        private DataTable _tblRoles, _tblUsers;
        private bool _copySourceIsUser = false;
        private int _sourceUserId = 0;
        private string _sourceRoleCode = string.Empty;

        /// <summary>
        /// 来源是用户(否则是角色)
        /// </summary>
        public bool CopySourceIsUser
        {
            get { return _copySourceIsUser; }
        }

        /// <summary>
        /// 来源用户的ID
        /// </summary>
        public int SourceUserID
        {
            get { return _sourceUserId; }
        }

        /// <summary>
        /// 来源角色的编码
        /// </summary>
        public string SourceRoleCode
        {
            get { return _sourceRoleCode; }
        }

        public frmCopyGrant()
        {
            InitializeComponent();
            try
            {
                TALVITOR.DAL.User.Grant dalGrant = new TALVITOR.DAL.User.Grant();
                _tblRoles = dalGrant.LoadRoles();
                _tblUsers = dalGrant.LoadUsers(false);
                ShowSourceList();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "复制权限");
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// The list shows roles (code, name) or users (code, name) as the radio says.
        /// </summary>
        private void ShowSourceList()
        {
            bool isUser = rgSource.SelectedIndex == 1;
            gcCode.FieldName = isUser ? "cusercode" : "crolecode";
            gcName.FieldName = isUser ? "cusername" : "crolename";
            grid.DataSource = isUser ? _tblUsers : _tblRoles;
        }

        private void rgSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSourceList();
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            if (grid.MouseRow >= 0)
            {
                btnEnter_Click(sender, e);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            DataRow dr = gvSource.GetDataRow(gvSource.FocusedRowHandle);
            if (dr == null)
            {
                MsgBox.ShowErrorMessage("请选择复制权限的来源！", this.Text);
                return;
            }
            _copySourceIsUser = rgSource.SelectedIndex == 1;
            if (_copySourceIsUser)
            {
                _sourceUserId = TypeConvert.ToInt(dr["iuserid"]);
            }
            else
            {
                _sourceRoleCode = TypeConvert.ToString(dr["crolecode"]);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
