/*
 * Lets the logged-in user write a message and send it to chosen users and roles. _init loads the
 * user and role tables, keys them and binds them to the two grids with a selection column, and
 * AddMessage then fills the header fields and clears every selection. Ticking rows in either grid
 * rebuilds the read-only recipient summary. The confirm button expands ticked roles into their
 * member users, drops duplicates and creates one message per user over one connection. The second
 * constructor preselects users and, when given any, makes the form close with OK after sending
 * instead of resetting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using DevExpress.XtraGrid.Columns;
using TALVITOR.DAL;
using TALVITOR.DBUtility;
using TALVITOR.Report;
using TALVITOR.Utility;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace TALVITOR.Win.SysMessage
{
    public partial class frmCreateMessageByUser : CLForm
    {
        private TALVITOR.DAL.Msg.SystemMessageTemplate _dalMsgTemplate;
        private TALVITOR.DAL.Msg.MessgeHelper _dalMsgHelper;
        private DataTable _tblUser;
        private DataTable _tblRole;
        /// <summary>
        /// When true, a successful send closes the dialog with OK; otherwise the form confirms and
        /// resets for another message. Only the second constructor sets it, and only when it
        /// receives at least one user id.
        /// </summary>
        private bool _exitAfterCreateMessage = false;

        /// <summary>
        /// Load errors are shown in a message box, but the form is still constructed.
        /// </summary>
        public frmCreateMessageByUser()
        {
            InitializeComponent();
            try
            {
                _init();
                AddMessage();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Caption, title and context are applied only when lstUser has at least one id; empty
        /// strings keep the values AddMessage set.
        /// </summary>
        public frmCreateMessageByUser(List<int> lstUser,string caption,string defaultTitle,string defaultContext)
        {
            InitializeComponent();
            try
            {
                _init();
                AddMessage();
                if (lstUser != null && lstUser.Count > 0)
                {
                    foreach (int iuserid in lstUser)
                    {
                        // Find works because _init made iuserid the primary key; ids with no
                        // matching user are skipped.
                        DataRow row = _tblUser.Rows.Find(iuserid);
                        if (row != null)
                        {
                            row["bselected"] = true;
                        }
                    }
                    // false because the flags were written straight into the DataRows, so no grid
                    // edit is pending.
                    RebuildUserList(false);
                    if (caption.Length > 0)
                    {
                        this.Text = caption;
                    }
                    if (defaultTitle.Length > 0)
                    {
                        ctitle.Text = defaultTitle;
                    }
                    if (defaultContext.Length > 0)
                    {
                        ccontext.Text = defaultContext;
                    }
                    _exitAfterCreateMessage = true;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void _init()
        {
            irelationtype.Items.AddRange(new object[] { "不联查", "功能菜单", "业务单据", "基础档案", "查询报表" });
            irelationtype.SelectedIndex = 0;

            _dalMsgTemplate = new TALVITOR.DAL.Msg.SystemMessageTemplate();
            _dalMsgHelper = new TALVITOR.DAL.Msg.MessgeHelper(_dalMsgTemplate.Connect);

            _tblRole = _dalMsgTemplate.LoadRoles();
            _tblUser = _dalMsgTemplate.LoadUsers();
            _tblRole.Columns.Add("ccondition", typeof(string));
            _tblUser.Columns.Add("ccondition", typeof(string));

            // These keys back the Rows.Find lookup in the constructor; duplicate codes or ids in
            // the loaded data would make this assignment throw.
            _tblRole.PrimaryKey = new DataColumn[] { _tblRole.Columns["crolecode"] };
            _tblUser.PrimaryKey = new DataColumn[] { _tblUser.Columns["iuserid"] };

            gridUser.DataSource = _tblUser;
            gridRole.DataSource = _tblRole;

            // AddMessage and every later bselected filter rely on both tables having a bselected
            // column once this step has run.
            gridUser.CreateSelectColumnToGrid(true);
            gridRole.CreateSelectColumnToGrid(true);
        }
        /// <summary>
        /// Runs once after construction and again after each send that does not close the form.
        /// </summary>
        private void AddMessage()
        {
            dcreatedate.Text = _dalMsgTemplate.ServerTime;
            cmaker.Text = LoginInformation.LoginUserShowName;
            ctitle.Text = "来自[" + LoginInformation.LoginUserShowName + "]的消息";
            ccontext.Text = string.Empty;

            foreach (DataRow row in _tblRole.Rows)
            {
                row["bselected"] = false;
            }
            foreach (DataRow row in _tblUser.Rows)
            {
                row["bselected"] = false;
            }
            txtUserList.Text = string.Empty;
        }

        /// <summary>
        /// Both grid views share this handler.
        /// </summary>
        private void gvUser_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                // true commits the pending cell edit first, so the tick the user just made is
                // read.
                RebuildUserList(true);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Joins ticked user names and then role names with commas; for example, users A and B plus
        /// role R give "A,B,R". btnEnter treats an empty result as no recipient chosen.
        /// </summary>
        private void RebuildUserList(bool needFinishEditing) 
        {
            if (needFinishEditing)
            {
                gridRole.FinishEditing();
                gridUser.FinishEditing();
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < gvUser.RowCount; i++)
            {
                if (TALVITOR.Utility.TypeConvert.ToBool(gvUser.GetRowCellValue(i, "bselected")))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(gvUser.GetRowCellDisplayText(i, "cusername"));
                }
            }
            for (int i = 0; i < gvRole.RowCount; i++)
            {
                if (TALVITOR.Utility.TypeConvert.ToBool(gvRole.GetRowCellValue(i, "bselected")))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(gvRole.GetRowCellDisplayText(i, "crolename"));
                }
            }
            txtUserList.Text = sb.ToString();
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {            
            // Only the grid on the current tab is changed; tab 0 is users, any other index is
            // roles. Unchecking clears every row in that grid.
            DevExpress.XtraGrid.Views.Grid.GridView view = clTabControl1.SelectedTabPageIndex == 0 ? gvUser : gvRole;
            for( int i=0;i<view.RowCount ;i++)
            {
                view.SetRowCellValue(i, "bselected", chkSelectAll.Checked);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // The checks run in this order and stop at the first failure; title and content also
            // get focus.
            if (txtUserList.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请选择消息发送对象！", this.Text);
                return;
            }
            if (ctitle.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请输入消息标题！", this.Text);
                ctitle.Focus();
                return;
            }
            if( ccontext.Text.Length==0){
                MsgBox.ShowErrorMessage("请输入消息内容！", this.Text);
                ccontext.Focus();
                return;
            }

            try
            {
                List<int> lstUser = new List<int>();
                DataRow [] ary = _tblUser.Select("bselected=1");
                foreach (DataRow dr in ary)
                {
                    lstUser.Add(TypeConvert.ToInt(dr["iuserid"]));
                }
                ary = _tblRole.Select("bselected=1");
                // Each ticked role is expanded into its users. Ids already in the list are
                // skipped, so a user who is ticked directly and is also in a ticked role gets one
                // message; for example, users {3} plus role members {3,5} give {3,5}.
                if (ary.Length > 0) 
                {
                    TALVITOR.DAL.User.UserInfo dalUser = new TALVITOR.DAL.User.UserInfo();
                    foreach (DataRow dr in ary)
                    {
                        List<int> list = dalUser.LoadRoleUserList(dr["crolecode"].ToString());
                        foreach (int iUserId in list)
                        {
                            if (!lstUser.Contains(iUserId))
                            {
                                lstUser.Add(iUserId);
                            };
                        }
                    }
                }

                // bOpened records whether this call opened the connection, so the finally block
                // closes it only in that case and leaves a connection that was already open as it
                // was.
                bool bOpened = _dalMsgHelper.Connect.Open();
                try
                {
                    foreach (int iUserID in lstUser)
                    {
                        // Creates one message per user id, passing empty strings and 0 for the
                        // remaining arguments.
                        _dalMsgHelper.CreateMessage(ctitle.Text,ccontext.Text,string.Empty,0,string.Empty,
                            string.Empty, string.Empty, iUserID);
                    }
                }
                catch { throw; }
                finally
                {
                    if (bOpened)
                    {
                        _dalMsgHelper.Connect.Close();
                    }
                }

                if (_exitAfterCreateMessage)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else 
                {
                    MsgBox.ShowInformationMessage("消息创建成功！", this.Text);
                    AddMessage();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Returns ids of the directly ticked users only; roles are not expanded here.
        /// </summary>
        public List<int> GetSelectUserList() 
        {
            List<int> ret = new List<int>();
            DataRow[] ary = _tblUser.Select("bselected=1");
            foreach(DataRow dr in ary)
            {
                ret.Add(TypeConvert.ToInt(dr["iuserid"]));
            }
            return ret;
        }
        /// <summary>
        /// Returns the codes of ticked roles, read from crolecode.
        /// </summary>
        public List<string> GetSelectRoleList()
        {
            List<string> ret = new List<string>();
            DataRow[] ary = _tblRole.Select("bselected=1");
            foreach (DataRow dr in ary)
            {
                ret.Add(TypeConvert.ToString(dr["crolecode"]));
            }
            return ret;
        }

        private void frmCreateMessageByUser_Shown(object sender, EventArgs e)
        {
            // Puts the cursor in the content box once the form is visible, since the title is
            // already filled.
            ccontext.Focus();
        }
    }
}
