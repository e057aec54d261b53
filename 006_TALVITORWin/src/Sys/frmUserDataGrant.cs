/*
 * Lets an operator view and grant per-user data permissions. The constructor loads the grant
 * categories into cmbGrants, keeping each category's id in lstGrant at the same index, and loads
 * the users into the left grid. Changing the focused user or the selected category reloads the
 * right grid with that user's grant items for that category. Toolbar clicks are dispatched by item
 * name: open the grant dialog, grant to every user who has no grant in one transaction, refresh,
 * or close. Any error from these actions is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;
using DevExpress.XtraEditors;
using TALVITOR.DAL.User;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;

namespace TALVITOR.Win.Sys
{
    /// <summary>
    /// 用户数据权限授权
    /// </summary>
    public partial class frmUserDataGrant : CLForm
    {
        #region 构造

        public frmUserDataGrant()
        {
            InitializeComponent();

            // A loading failure is reported in a message box rather than thrown, so the form is
            // still created, with empty lists.
            try
            {
                _dalGrant = new DataItemGrant(); ;
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// The combo items and lstGrant are filled in the same loop, so a combo index is also the
        /// index of that category's id in lstGrant. Every lookup by cmbGrants.SelectedIndex depends
        /// on this pairing.
        /// </summary>
        private void _init()
        {
            // 权限类别列表,控件数据源
            lstGrant = new List<string>();
            DataTable dtTmp = _dalGrant.LoadDataGrants(0, true);
            foreach (DataRow dr in dtTmp.Rows)
            {
                cmbGrants.Items.Add(dr["cgrantname"]);
                lstGrant.Add(TypeConvert.ToString(dr["cgrantid"]));
            }

            Grant dal = new Grant();

            // tblUser is kept in a field because GrantAllData loops over its rows, not over the
            // grid.
            tblUser = dal.LoadUsers(false);
            gridUser.DataSource = tblUser;
        }
        #endregion

        #region 载入用户授权项目
        /// <summary>
        /// 载入用户授权项目
        /// </summary>
        private void LoadUserGrantItems()
        {
            // 数据表为空时,退出
            if (gvUser.FocusedRowHandle == -1 || cmbGrants.SelectedIndex == -1) return;

            try
            {
                // The old table is disposed and its columns are cleared before the new table is
                // bound, so the view builds its columns from the new table.
                if (gridGrantItem.DataSource != null)
                {
                    (gridGrantItem.DataSource as DataTable).Dispose();
                    gridGrantItem.DataSource = null;
                    gvGrantItem.Columns.Clear();
                }

                // For example, a focused user with iuserid 5 and combo index 2 are queried
                // together with the grant id stored in lstGrant[2].
                DataTable tbl = _dalGrant.LoadUserDataGrantListCN(TypeConvert.ToInt(gvUser.GetFocusedRowCellValue("iuserid")), lstGrant[cmbGrants.SelectedIndex]);

                gridGrantItem.DataSource = tbl;                
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }        
        #endregion

        #region 事件
        private void gvUser_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            LoadUserGrantItems();
        }

        private void cmbGrants_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUserGrantItems();
        }
        #endregion

        #region 按钮事件

        /// <summary>
        /// 授权查看
        /// </summary>
        private void AccreditGrant()
        {
            if (gvUser.FocusedRowHandle == -1 || cmbGrants.SelectedIndex == -1) return;

            frmDataGrantAccredit f = new frmDataGrantAccredit(_dalGrant, TypeConvert.ToInt(gvUser.GetFocusedRowCellValue("iuserid")), gvUser.GetFocusedRowCellDisplayText("cusername"), lstGrant[cmbGrants.SelectedIndex]);
            // If the dialog disposed itself while it was being constructed, it is not shown.
            if(f.IsDisposed)return;

            if (f.ShowDialog() == DialogResult.OK)
            {
                LoadUserGrantItems();
            }
        }


        /// <summary>
        /// 对所有未授权的用户授权
        /// </summary>
        private void GrantAllData()
        {
            if (cmbGrants.SelectedIndex == -1)return;
            if (MsgBox.ShowQuestionMessage("确定要对所有未授权的用户进行授权？", this.Text) != DialogResult.Yes) return;

            string sGrantId = lstGrant[cmbGrants.SelectedIndex];

            // One transaction covers every check and insert. If any step throws, all inserts from
            // this run are rolled back.
            _dalGrant.BeginTran();

            try
            {
                // 循环所有用户
                foreach (DataRow dr in tblUser.Rows)
                {
                    // 没有授权的进行授权
                    if (!_dalGrant.CheckUserHadDataGrant(TypeConvert.ToInt(dr["iuserid"]), sGrantId))
                    {
                        // Each user with no grant for this category gets a grant with "*" and both
                        // flags set to true. Users who already have a grant are left unchanged.
                        _dalGrant.InsertUserDataGrant(TypeConvert.ToInt(dr["iuserid"]), sGrantId,"*",true, true);
                    }
 
                }

                _dalGrant.CommitTran();
            }
            catch
            {
                _dalGrant.RollbackTran();
                // The rethrow lets barManager1_ItemClick show the error, and the reload below is
                // skipped.
                throw;
            }

            LoadUserGrantItems();
        }

        #endregion 

        #region 变量、外部属性等
        private DataItemGrant _dalGrant = null;
        List<string> lstGrant;
        DataTable tblUser; 
        #endregion

        private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Cases are matched on the bar item's Name. A name that matches no case does
                // nothing.
                switch (e.Item.Name)
                {
                    case "barAccredit":
                        AccreditGrant();
                        break;
                    case "barGrantAllData":
                        GrantAllData();
                        break;
                    case "barRefresh":
                        LoadUserGrantItems();
                        break;
                    case "barExit":
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
}
}
