/*
 * Lets a role or user be granted menu functions and the operations on each function, optionally
 * per account set. All menus live in one cached cross table, with one row per menu and one column
 * per operation. A cell holds the check mark, an empty string, or DBNull when the operation does
 * not apply, and the menu tree only filters that table into the grid by id prefix. Focusing a role
 * or user stamps its stored grants into the table and accepts changes, so any later edit shows up
 * in GetChanges. In edit mode, clicks and the select buttons change cells and push selection up
 * through parent menu rows, and SaveGrant writes only the changed rows in one transaction. Moving
 * focus, changing the account and closing all go through TrySaveGrant first, which asks to save
 * and keeps the user in place when saving fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Data;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DBUtility;

#region 
namespace TALVITOR.Win.User
{
    /// <summary>
    /// 权限分配窗体
    /// </summary>
    public partial class frmGrant : TALVITOR.Win.Forms.CLForm
    {
        /// <summary>
        /// Marker written into granted operation cells; SelectGrantItem and gridView1_RowCellStyle
        /// compare against the same literal, so all three must change together.
        /// </summary>
        private const string SELECTED_CHAR = "√";
        private TALVITOR.DAL.User.Grant _dalGrant;
        /// <summary>
        /// Cross table of every menu keyed by cmenuid, loaded once per refresh and shared by every
        /// filter of the menu tree; its row changes since the last AcceptChanges are exactly what
        /// SaveGrant writes.
        /// </summary>
        private DataTable _tblSysGrants;
        /// <summary>
        /// Field names of the operation columns shown for the current filter, kept in the same
        /// order as the items of chkGrantFuns so that index i in one matches index i in the other.
        /// </summary>
        private List<string> lstGrantFuns;
        private EditStatusType _editStatus = EditStatusType.Browse;
        /// <summary>
        /// Read once at start; when false, role grants are loaded and saved with an empty account
        /// code instead of the selected account.
        /// </summary>
        private bool _existAccountInRoleGrant;
        /// <summary>
        /// Account code in force when the table was last loaded, so edits are saved under the
        /// account they were made for even after the combo has moved on.
        /// </summary>
        private string _grantAccountCode = string.Empty;
        public frmGrant()
        {
            // The wait dialog is stopped in finally, so a failed load still removes it; the error
            // is shown rather than thrown.
            MsgBox.CreateWaitDialog("正在加载权限", "请耐心等待...");
            try
            {
                InitializeComponent();
                this._init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void _init()
        {
            this._dalGrant = new TALVITOR.DAL.User.Grant();
            this._existAccountInRoleGrant = this._dalGrant.ExistAccountCodeInRoleGrant();

            // RefreshList runs before the handlers below are attached, so the account it selects
            // in LoadAccounts does not raise barAccount_EditValueChanged during start-up.
            this.RefreshList();

            this.tlRoleAndUser.BeforeFocusNode +=
                new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(
                this.tlRoleAndUser_BeforeFocusNode);
            this.barAccount.EditValueChanged += 
                new EventHandler(barAccount_EditValueChanged);

            this.gridView1.CellValueChanging +=
                new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView1_CellValueChanging);
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void RefreshList()
        {
            // Dropping the cached table makes LoadSystemGrantsCross reload it from the database;
            // while it is null, an account change raised by LoadAccounts finds nothing to save and
            // skips LoadUserGrant.
            if (this._tblSysGrants != null)
            {
                this._tblSysGrants.Dispose();
                this._tblSysGrants = null;
            }

            this.LoadAccounts();

            this.LoadRoleAndUser();

            this.LoadMenuDirectory();

            // An empty prefix shows every end-level function.
            this.LoadSystemGrantsCross(string.Empty);
        }

        /// <summary>
        /// Fills the account combo with "[code]name" items and selects the one whose code equals
        /// the login account. With no login account, or when it equals PubConstant.DataDBName, the
        /// label and combo are hidden and left empty, so GetAccountCode returns an empty string.
        /// </summary>
        private void LoadAccounts()
        {
            if (LoginInformation.AccountCode.Length == 0 ||
                LoginInformation.AccountCode == TALVITOR.DBUtility.PubConstant.DataDBName)
            {
                this.barListItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.barAccount.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                return;
            }

            DataTable dtAccounts = _dalGrant.LoadAccounts();
            string accountCode = LoginInformation.AccountCode;
            this.cmbAccount.Items.Clear();
            string strAccountItem;
            foreach (DataRow rwAccount in dtAccounts.Rows)
            {
                strAccountItem =
                    "[" + rwAccount["cacccode"].ToString() + "]" +
                    rwAccount["caccname"].ToString();
                this.cmbAccount.Items.Add(strAccountItem);
                // If no row matches the login account, EditValue keeps its earlier value.
                if (rwAccount["cacccode"].ToString().Equals(accountCode))
                    this.barAccount.EditValue = strAccountItem;
            }
        }

        #region 权限列表
        /// <summary>
        /// 加載角色和用戶的列表
        /// </summary>
        private void LoadRoleAndUser()
        {
            tlRoleAndUser.BeginUnboundLoad();
            try
            {
                // The two level-0 captions set here are what LoadUserGrant, SaveGrant and
                // CopyGrant compare against to tell a role from a user, so they must stay in step.
                this.tlRoleAndUser.Nodes.Clear();
                DevExpress.XtraTreeList.Nodes.TreeListNode newNode =
                    tlRoleAndUser.AppendNode(new object[] { "角色" }, -1);
                DataTable dtRoles = _dalGrant.LoadRoles();

                foreach (DataRow rowRole in dtRoles.Rows)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode chileNode =
                        tlRoleAndUser.AppendNode(new object[] { rowRole["crolename"] }, newNode);
                    // Role nodes carry the role code as Tag and user nodes the numeric user id;
                    // later code reads Tag as a string for roles and converts it to int for users.
                    chileNode.Tag = rowRole["crolecode"];
                }

                newNode =
                tlRoleAndUser.AppendNode(new object[] { "用户" }, -1);
                DataTable dtUsers = _dalGrant.LoadUsers(false);
                foreach (DataRow rowUser in dtUsers.Rows)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode chileNode =
                        tlRoleAndUser.AppendNode(
                        new object[] { "[" + rowUser["cusercode"] + "]" + 
                        rowUser["cusername"] }, newNode);
                    chileNode.Tag = rowUser["iuserid"];
                }
                this.tlRoleAndUser.ExpandAll();
            }
            catch
            {
                throw;
            }
            finally
            {
                // EndUnboundLoad in finally keeps the tree unlocked even when a load fails and the
                // error is rethrown.
                tlRoleAndUser.EndUnboundLoad();
            }
        }

        /// <summary>
        /// 加載菜單目錄
        /// </summary>
        private void LoadMenuDirectory()
        {
            tlMenu.BeginUnboundLoad();
            try
            {
                DataTable dtModule = this._dalGrant.LoadModule();
                DataTable dtMenu = this._dalGrant.LoadMenuDirectory();
                // Reuses the designer's single root node; its empty-string Tag makes
                // tlMenu_FocusedNodeChanged filter with an empty prefix, which shows all
                // functions.
                DevExpress.XtraTreeList.Nodes.TreeListNode rootNode = this.tlMenu.Nodes[0];
                rootNode.Tag = string.Empty;
                rootNode.Nodes.Clear();
                DevExpress.XtraTreeList.Nodes.TreeListNode moduleNode = null;
                DataRow[] rowsMenu;
                foreach (DataRow rowModule in dtModule.Rows)
                {
                    moduleNode = tlMenu.AppendNode(new object[] { rowModule["cmenuname"] }, rootNode);
                    moduleNode.Tag = rowModule["cmenuid"];
                    // Every menu whose id starts with the module id, sorted by id so a parent
                    // comes right before its descendants, which the overload below relies on.
                    rowsMenu = dtMenu.Select(
                        "cmenuid like '" + rowModule["cmenuid"].ToString() + "%'",
                        "cmenuid");
                    LoadMenuDirectory(rowsMenu, moduleNode);
                }
                rootNode.Expanded = true;
            }
            catch { throw; }
            finally
            {
                tlMenu.EndUnboundLoad();
            }
        }

        /// <summary>
        /// 加載菜單目錄
        /// </summary>
        /// <param name="rowsMenu">菜單節點行</param>
        /// <param name="parentNode">父節點</param>
        private void LoadMenuDirectory(DataRow[] rowsMenu, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            string mid = string.Empty;
            DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
            foreach (DataRow rowMenu in rowsMenu)
            {
                mid = TypeConvert.ToString(rowMenu["cmenuid"]);
                // node is the last appended node; climb while its id is at least as long as the
                // new one. Example under module "01" with rows "0101", "010101", "0102": "0101"
                // goes under the module, "010101" under "0101", and for "0102" the climb passes
                // "010101" and "0101" (lengths 6 and 4, not shorter than 4) up to the module node
                // "01", whose id is a prefix, so "0102" joins the module.
                while (node != null && node.Tag.ToString().Length >= mid.Length)
                    node = node.ParentNode;
                // The first row meets a null node and is attached directly under parentNode.
                if (node == null)
                    node = tlMenu.AppendNode(new object[] { rowMenu["cmenuname"] }, parentNode);
                else
                {
                    // A row whose id does not extend the node reached by the climb is skipped, and
                    // node stays where it was for the next row.
                    if (mid.IndexOf(node.Tag.ToString()) != 0)
                        continue;
                    node = tlMenu.AppendNode(new object[] { rowMenu["cmenuname"] }, node);
                }
                // Tag holds the full id, which the climb compares lengths and prefixes against.
                node.Tag = mid;
            }
        }
        #endregion

        #region 賦權功能
        /// <summary>
        /// 加載功能的交叉表
        /// </summary>
        /// <param name="parentMenuId">父菜單</param>
        private void LoadSystemGrantsCross(string parentMenuId)
        {
            if (this._tblSysGrants == null)
            {
                // Always loads the full table whatever prefix is asked for; later calls only
                // refilter it.
                this._tblSysGrants = this._dalGrant.LoadSystemGrantsCross(string.Empty);
                // The key lets LoadUserGrant and UpdateParentMenuGrantItem reach a menu row with
                // Rows.Find.
                this._tblSysGrants.PrimaryKey = new DataColumn[] { this._tblSysGrants.Columns["cmenuid"] };
            }

            // Only end-level rows under the prefix, without the admin row, reach the grid; parent
            // rows stay in the table and change only through UpdateParentMenuGrantItem. The view
            // shares rows with the table, so grid edits are pending changes of _tblSysGrants and
            // survive switching menus.
            DataView dvSysGrants =
                new DataView(this._tblSysGrants,
                "cmenuid like '" + parentMenuId + "%' and bendgrade=1 and cmenuid<>'admin'",
                "cmenuid", DataViewRowState.CurrentRows);
            this.gridGrant.DataSource = dvSysGrants;

            // The checklist and lstGrantFuns are rebuilt together, each shown operation column
            // adding one checked item and one field name at the same position.
            this.chkGrantFuns.Items.Clear();
            if (this.lstGrantFuns == null)
                this.lstGrantFuns = new List<string>();
            else
                this.lstGrantFuns.Clear();
            DevExpress.XtraGrid.Columns.GridColumn column;
            string fieldName;
            bool visible;
            int j = 0;
            for (int i = 0; i < this.gridView1.Columns.Count; i++)
            {
                column = this.gridView1.Columns[i];
                fieldName = column.FieldName;
                // Grid columns with no field in the table are hidden; the key and flag columns
                // keep the designer's visibility.
                if (!this._tblSysGrants.Columns.Contains(fieldName))
                {
                    column.Visible = false;
                    continue;
                }
                else if (fieldName == "cmenuid"
                    || fieldName == "cmenuname"
                    || fieldName == "cparentmenuid"
                    || fieldName == "bselected"
                    || fieldName == "bendgrade")
                    continue;
                // An operation column is shown only if some row in the current view has a
                // non-DBNull value in it; if every filtered menu holds DBNull under audit, audit
                // is hidden and left out of the default list. An empty view hides every operation
                // column.
                visible = false;
                for (j = 0; j < this.gridView1.DataRowCount; j++)
                    if (this.gridView1.GetRowCellValue(j, column) != System.DBNull.Value)
                    {
                        visible = true;
                        break;
                    }
                column.Visible = visible;
                if (!visible)
                    continue;
                column.VisibleIndex = i;
                this.chkGrantFuns.Items.Add(column.Caption, true);
                this.lstGrantFuns.Add(fieldName);
            }
        }

        /// <summary>
        /// 選擇或取消所有權限
        /// </summary>
        /// <param name="selected">選擇</param>
        private void SelectAllGrants(bool selected)
        {
            // Resets the whole table, not only the filtered view. DBNull cells are left alone so
            // not-applicable operations stay shaded.
            foreach (DataColumn column in this._tblSysGrants.Columns)
            {
                if (column.ColumnName == "cmenuid" ||
                    column.ColumnName == "cmenuname" ||
                    column.ColumnName == "cparentmenuid" ||
                    column.ColumnName == "bendgrade")
                    continue;
                if (column.ColumnName == "bselected")
                {
                    foreach (DataRow row in this._tblSysGrants.Rows)
                    {
                        if (row[column] != System.DBNull.Value)
                            row[column] = selected;
                    }
                }
                else
                {
                    foreach (DataRow row in this._tblSysGrants.Rows)
                    {
                        if (row[column] != System.DBNull.Value)
                            row[column] = (selected ? SELECTED_CHAR : string.Empty);
                    }
                }
            }
            // Accepting makes the reset the new baseline, so GetChanges does not take it for user
            // edits.
            this._tblSysGrants.AcceptChanges();
        }

        /// <summary>
        /// 讀取賬號的編碼
        /// </summary>
        /// <returns>賬號編碼</returns>
        private string GetAccountCode()
        {
            // A null EditValue, as when the combo is hidden, gives an empty code.
            if (this.barAccount.EditValue != null)
                return StringHelper.GetCodeFromComboString(this.barAccount.EditValue.ToString());
            return string.Empty;
        }

        /// <summary>
        /// 加載角色或用戶的權限
        /// </summary>
        private void LoadUserGrant()
        {
            // Captured before the level check, so focusing a root node still records the current
            // account.
            this._grantAccountCode = this.GetAccountCode();
            // Root nodes are the captions, not subjects, so nothing is loaded and the table keeps
            // its previous contents.
            if (this.tlRoleAndUser.FocusedNode == null
                || this.tlRoleAndUser.FocusedNode.Level == 0)
                return;
            DataTable dtUserGrant = null;
            string accountCode = string.Empty;
            if (this.tlRoleAndUser.FocusedNode.ParentNode.GetDisplayText(0) == "角色")
            {
                // Role grants use the account only when roles are stored per account; users always
                // do. The manager button is offered for users only.
                if (this._existAccountInRoleGrant)
                    accountCode = this.GetAccountCode();
                dtUserGrant = _dalGrant.LoadRoleGrant(tlRoleAndUser.FocusedNode.Tag.ToString(), accountCode);
                this.barAccManager.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                accountCode = this.GetAccountCode();
                dtUserGrant = _dalGrant.LoadUserGrant(TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag), accountCode);
                this.barAccManager.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }

            // A grant on the admin menu marks an account manager: every applicable cell is ticked
            // and the start button is disabled.
            if (dtUserGrant.Select("cmenuid='admin'").Length > 0)
            {
                this.barAccManager.Caption = "取消账套主管";
                this.SelectAllGrants(true);
                this.btnStartGrant.Enabled = false;
                this.btnStartGrant.Text = "用户为账套主管";
            }
            else
            {
                // Clearing everything first means only the loaded grants end up ticked.
                this.SelectAllGrants(false);
                this.barAccManager.Caption = "设置为账套主管";
                this.btnStartGrant.Enabled = true;
                this.btnStartGrant.Text = "开始授权";
                DataRow rwSysGrant = null;
                foreach (DataRow rowUserGrant in dtUserGrant.Rows)
                {
                    // Consecutive grant rows for the same menu reuse the last Find; a menu missing
                    // from the table is skipped and the next row searches again.
                    if (rwSysGrant == null
                        || !rwSysGrant["cmenuid"].ToString().Equals(rowUserGrant["cmenuid"].ToString()))
                    {
                        rwSysGrant = this._tblSysGrants.Rows.Find(rowUserGrant["cmenuid"]);
                        if (rwSysGrant == null)
                            continue;
                    }
                    // For an end-level menu each grant row names one operation column in coperate,
                    // which is ticked and the menu marked selected; a coperate naming no column is
                    // ignored. For a parent menu any grant row only marks it selected.
                    if (TypeConvert.ToBool(rwSysGrant["bendgrade"]))
                    {
                        string coperate = rowUserGrant["coperate"].ToString();
                        if (this._tblSysGrants.Columns.Contains(coperate))
                        {
                            rwSysGrant[coperate] = SELECTED_CHAR;
                            if (!TypeConvert.ToBool(rwSysGrant["bselected"]))
                                rwSysGrant["bselected"] = true;
                        }
                    }
                    else
                        rwSysGrant["bselected"] = true;
                }
            }
            // Makes the loaded grants the baseline, so a later save sends only what the user
            // changes.
            this._tblSysGrants.AcceptChanges();
        }

        /// <summary>
        /// 創建權限字符串數組
        /// </summary>
        /// <param name="rowGrant">權限數據行</param>
        /// <returns>權限字符串數組</returns>
        private List<string> CreateGrantString(DataRow rowGrant)
        {
            List<string> lstGrants = new List<string>();
            // An end-level row yields the names of every non-key column holding a non-empty value:
            // with read and write ticked and audit empty, the list is read, write. A parent row
            // yields one empty string when selected and an empty list when not.
            if (TypeConvert.ToBool(rowGrant["bendgrade"]))
            {
                string colName;
                foreach (DataColumn column in rowGrant.Table.Columns)
                {
                    if (rowGrant[column] != System.DBNull.Value
                        && rowGrant[column].ToString().Length != 0)
                    {
                        colName = column.ColumnName;
                        if (colName == "cmenuid"
                            || colName == "cparentmenuid"
                            || colName == "cmenuname"
                            || colName == "bselected"
                            || colName == "bendgrade")
                            continue;
                        lstGrants.Add(colName);
                    }
                }
            }
            else if (TypeConvert.ToBool(rowGrant["bselected"]))
                lstGrants.Add(string.Empty);
            return lstGrants;
        }

        /// <summary>
        /// 保存權限
        /// </summary>
        /// <returns>是否保存成功</returns>
        private bool SaveGrant()
        {
            // With no subject focused or no pending change there is nothing to write, which counts
            // as success.
            if (this.tlRoleAndUser.FocusedNode == null
                || this.tlRoleAndUser.FocusedNode.Level == 0)
                return true;
            DataTable dtGrantChanged = this._tblSysGrants.GetChanges();
            if (dtGrantChanged == null || dtGrantChanged.Rows.Count == 0)
                return true;
            MsgBox.CreateWaitDialog("正在保存权限", "请耐心等待...");
            // The finally below stops the wait dialog on every exit path, including the early
            // return inside try.
            _dalGrant.BeginTran();
            try
            {
                string accountCode = string.Empty;
                if (this.tlRoleAndUser.FocusedNode.ParentNode.GetDisplayText(0) == "角色")
                {
                    // Saves under the account captured by LoadUserGrant, not the combo's current
                    // value; roles use it only when roles are stored per account.
                    if (this._existAccountInRoleGrant)
                        accountCode = this._grantAccountCode;
                    string roleCode = this.tlRoleAndUser.FocusedNode.Tag.ToString();
                    foreach (DataRow rowChanged in dtGrantChanged.Rows)
                        _dalGrant.UpdateRoleMenuGrant(accountCode, roleCode,
                            rowChanged["cmenuid"].ToString(), this.CreateGrantString(rowChanged));
                }
                else
                {
                    accountCode = this._grantAccountCode;
                    int userId = TypeConvert.ToInt(this.tlRoleAndUser.FocusedNode.Tag);
                    // A user id of 0 writes nothing; the transaction is rolled back and the
                    // changes stay pending since AcceptChanges is not reached.
                    if (userId == 0)
                    {
                        _dalGrant.RollbackTran();
                        return true;
                    }
                    foreach (DataRow rowChanged in dtGrantChanged.Rows)
                        _dalGrant.UpdateUserMenuGrant(accountCode, userId, rowChanged["cmenuid"].ToString(),
                            this.CreateGrantString(rowChanged));
                }
                _dalGrant.CommitTran();
                // Accepting only after commit makes the saved state the new baseline; on failure
                // the changes stay pending so the user can retry.
                this._tblSysGrants.AcceptChanges();
            }
            catch (Exception ex)
            {
                _dalGrant.RollbackTran();
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return false;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
            return true;
        }

        /// <summary>
        /// 嘗試保存權限
        /// </summary>
        /// <param name="RefreshGrantAfterSave">保存後是否刷新</param>
        /// <returns>是否成功(用戶沒有拒絕保存算成功)</returns>
        private bool TrySaveGrant(bool RefreshGrantAfterSave)
        {
            try
            {
                if (this._tblSysGrants != null
                    && this._tblSysGrants.GetChanges() != null)
                {
                    // Any answer other than No saves, and a failed save tells the caller to stop.
                    // After No nothing is saved; with RefreshGrantAfterSave the grants are then
                    // reloaded, which replaces the unsaved edits.
                    if (MsgBox.ShowQuestionMessage("权限已经发生变更，是否要保存？",
                        "权限") != DialogResult.No && !this.SaveGrant())
                        return false;
                    // Called from BeforeFocusNode, this reloads the still-focused subject and
                    // resets the table baseline before focus moves on.
                    if (RefreshGrantAfterSave)
                        this.LoadUserGrant();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 複製權限
        /// </summary>
        private void CopyGrant()
        {
            if (this.tlRoleAndUser.FocusedNode == null
                || this.tlRoleAndUser.FocusedNode.Level == 0)
                return;
            frmCopyGrant frmCopy = new frmCopyGrant();
            // Returns without copying if the dialog is already disposed once constructed; only an
            // OK result goes on.
            if (frmCopy.IsDisposed)
                return;
            if (frmCopy.ShowDialog() != DialogResult.OK)
                return;
            // Copies use the combo's current account, unlike SaveGrant.
            string accountCode = this.GetAccountCode();
            MsgBox.CreateWaitDialog("正在复制权限", "请耐心等待...");
            _dalGrant.BeginTran();
            try
            {
                if (this.tlRoleAndUser.FocusedNode.ParentNode.GetDisplayText(0) == "角色")
                {
                    // Self-copy is checked only where source and target are of the same kind; its
                    // exception goes through the catch, which rolls back and reports.
                    if (frmCopy.CopySourceIsUser)
                        this._dalGrant.CopyRoleGrantFromUser(accountCode,
                            tlRoleAndUser.FocusedNode.Tag.ToString(), frmCopy.SourceUserID);
                    else
                    {
                        if (tlRoleAndUser.FocusedNode.Tag.ToString().Equals(frmCopy.SourceRoleCode))
                            throw new Exception("不能自己复制自己！");
                        this._dalGrant.CopyRoleGrantFromRole(accountCode,
                            tlRoleAndUser.FocusedNode.Tag.ToString(), frmCopy.SourceRoleCode);
                    }
                }
                else
                {
                    if (frmCopy.CopySourceIsUser)
                    {
                        if (TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag) == frmCopy.SourceUserID)
                            throw new Exception("不能自己复制自己！");
                        this._dalGrant.CopyUserGrantFromUser(accountCode,
                            TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag), frmCopy.SourceUserID);
                    }
                    else
                    {
                        this._dalGrant.CopyUserGrantFromRole(accountCode,
                            TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag), frmCopy.SourceRoleCode);
                        // The user is put in the role it copies its grants from.
                        TALVITOR.DAL.User.UserUpdate dalUser = new TALVITOR.DAL.User.UserUpdate();
                        // Deleting before adding means the add starts with no existing link
                        // between this user and the source role.
                        dalUser.DeleteUserRole(TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag), frmCopy.SourceRoleCode);
                        dalUser.AddUserRole(TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag), frmCopy.SourceRoleCode);
                    }
                }
                this._dalGrant.CommitTran();
            }
            catch (Exception ex)
            {
                this._dalGrant.RollbackTran();
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
            // Reloading shows the copied grants and resets the table baseline, replacing any
            // unsaved edits.
            this.LoadUserGrant();
        }

        /// <summary>
        /// 設置賬套管理
        /// </summary>
        private void SetAccManager()
        {
            string accountCode = this.GetAccountCode();
            // The caption set by LoadUserGrant holds the state: any caption other than the "set"
            // text means the user is currently account manager, so the action clears the user's
            // menu grants for the account. Errors reach the catch in barManager1_ItemClick.
            if (this.barAccManager.Caption != "设置为账套主管")
            {
                if (MsgBox.ShowQuestionMessage(
                        "确定要取消用户的账套主管权限吗?",
                        this.barAccManager.Caption) == DialogResult.No)
                    return;
                this._dalGrant.ClearUserMenuGrant(accountCode,
                    TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag));
            }
            else
            {
                if (MsgBox.ShowQuestionMessage(
                       "确定要设置用户为账套主管吗?",
                       barAccManager.Caption) == DialogResult.No)
                    return;
                this._dalGrant.GrantUserForAccManager(accountCode,
            TypeConvert.ToInt(tlRoleAndUser.FocusedNode.Tag));
            }
            // Reloading updates the caption, start button and table from the new state.
            this.LoadUserGrant();
        }
        #endregion

        /// <summary>
        /// 設置窗體的狀態
        /// </summary>
        /// <param name="editStatus">編輯狀態</param>
        private void SetFormStatus(EditStatusType editStatus)
        {
            // The grid's Editable flag set here also gates clGrid1_MouseClick and the select
            // column's editor, so browse mode blocks every change from the grid.
            if (editStatus == EditStatusType.Browse)
            {
                this.panGrant.Visible = false;
                this.btnStartGrant.Visible = true;
                this.gridView1.OptionsBehavior.Editable = false;
            }
            else
            {
                this.panGrant.Visible = true;
                this.btnStartGrant.Visible = false;
                this.gridView1.OptionsBehavior.Editable = true;
            }
            this._editStatus = editStatus;
        }

        /// <summary>
        /// 選擇反向選擇所有功能
        /// </summary>
        private void SelectReverseGrantItem()
        {
            bool selected;
            for (int i = 0; i < this.gridView1.DataRowCount; i++)
            {
                // Flips each row in the current view, then applies the default operations to its
                // new state; rows outside the filter are untouched.
                selected = !TypeConvert.ToBool(this.gridView1.GetRowCellValue(i, "bselected"));
                this.gridView1.SetRowCellValue(i, "bselected", selected);
                this.SelectGrantItem(i, selected);
            }
            // Closes any open editor so the grid shows the written values.
            this.gridGrant.FinishEditing();
        }

        /// <summary>
        /// 選擇或取消所有的功能模塊
        /// </summary>
        /// <param name="selected">選中</param>
        private void SelectGrantItem(bool selected)
        {
            for (int i = 0; i < this.gridView1.DataRowCount; i++)
            {
                // bselected is written only when it differs, but the operations are reapplied to
                // every row.
                if (TypeConvert.ToBool(this.gridView1.GetRowCellValue(i, "bselected")) != selected)
                    this.gridView1.SetRowCellValue(i, "bselected", selected);
                this.SelectGrantItem(i, selected);
            }
            this.gridGrant.FinishEditing();
        }

        /// <summary>
        /// 選擇或取消一個功能模塊
        /// </summary>
        /// <param name="rowHandle">行號</param>
        /// <param name="selected">選中</param>
        private void SelectGrantItem(int rowHandle, bool selected)
        {
            DataRow gridViewRow = this.gridView1.GetDataRow(rowHandle);
            gridViewRow.BeginEdit();
            // Walks lstGrantFuns and chkGrantFuns together by index. A non-DBNull cell is ticked
            // only when selecting and its default item is checked, otherwise cleared: with read
            // checked and write unchecked, selecting a row ticks read and clears write. Cells are
            // written only when their value differs.
            for (int i = 0; i < this.lstGrantFuns.Count; i++)
            {
                string colName = this.lstGrantFuns[i];
                object o = gridViewRow[colName];
                if (o != System.DBNull.Value)
                {
                    if (this.chkGrantFuns.Items[i].CheckState == CheckState.Checked && selected)
                    {
                        if (o.ToString() != "√")
                            gridViewRow[colName] = "√";
                    }
                    else
                    {
                        if (o.ToString() != string.Empty)
                            gridViewRow[colName] = string.Empty;
                    }
                }
            }

            // The row's flag is set before climbing, so UpdateParentMenuGrantItem does not count
            // this row as a still-selected sibling.
            gridViewRow["bselected"] = selected;
            gridViewRow.EndEdit();
            this.UpdateParentMenuGrantItem(TypeConvert.ToString(gridViewRow["cparentmenuid"]), selected);
        }

        /// <summary>
        /// Carries a selection change up the parent chain. Selecting marks each ancestor not yet
        /// selected; deselecting clears a parent only when none of its other children is still
        /// selected. The climb stops at a missing row, at a parent already in the wanted state, or
        /// at a row whose cparentmenuid equals its own cmenuid. Example: deselecting "010101" under
        /// "0101" clears "0101" only if no other row with parent "0101" has bselected=1.
        /// </summary>
        private void UpdateParentMenuGrantItem(string parentMenuId, bool selected)
        {
            DataRow rwMenu = this._tblSysGrants.Rows.Find(parentMenuId);
            if (rwMenu == null
                || TypeConvert.ToBool(rwMenu["bselected"]) == selected)
                return;
            // The parent row itself is excluded because a row can name itself as parent, as the
            // check below allows.
            if (!selected)
                if (this._tblSysGrants.Select(
                "cparentmenuid='" + parentMenuId + "' and cmenuid<>'" + parentMenuId + "' and bselected=1",
                                    string.Empty,
                DataViewRowState.CurrentRows).Length > 0)
                    return;
            rwMenu["bselected"] = selected;
            if (TypeConvert.ToString(rwMenu["cparentmenuid"]) !=
                TypeConvert.ToString(rwMenu["cmenuid"]))
                this.UpdateParentMenuGrantItem(TypeConvert.ToString(rwMenu["cparentmenuid"]), selected);
        }

        /// <summary>
        /// 單元格改變狀態時，使"√"能顯示為藍色
        /// </summary>
        /// <param name="sender">事件來源</param>
        /// <param name="e">事件參數</param>
        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            object objValue = this.gridView1.GetRowCellValue(e.RowHandle, e.Column);
            // A null value is left unstyled; DBNull marks an operation that does not apply to the
            // menu and is shaded gray; ticked cells are drawn in blue.
            if (objValue == null)
                return;
            if (objValue == System.DBNull.Value)
            {
                e.Appearance.BackColor = System.Drawing.Color.DarkGray;
                return;
            }
            if (objValue.ToString() == "√")
                e.Appearance.ForeColor = System.Drawing.Color.Blue;
        }

        /// <summary>
        /// 網格單擊事件(用於權限分配的修改)
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件參數</param>
        private void clGrid1_MouseClick(object sender, MouseEventArgs e)
        {
            // Operation columns are not editable, so in edit mode a click toggles them here
            // instead.
            if (!gridView1.OptionsBehavior.Editable)
                return;
            // Converts the cursor position to grid coordinates to find the clicked row and column.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = this.gridView1.
                CalcHitInfo((sender as Control).PointToClient(Control.MousePosition));
            if (downHitInfo.Column == null)
            {
                return;
            }

            string clumFieldName = downHitInfo.Column.FieldName;
            // Acts only on data rows in non-editable columns other than the name column; the
            // select column is editable and goes through gridView1_CellValueChanging instead.
            if (downHitInfo.RowHandle >= 0 && downHitInfo.Column != null
                && !downHitInfo.Column.OptionsColumn.AllowEdit
                && !clumFieldName.Equals(this.cmenuname.FieldName, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    object cellValue =
                        this.gridView1.GetRowCellValue(downHitInfo.RowHandle, downHitInfo.Column);
                    if (cellValue == null)
                    {
                        return;
                    }
                    // DBNull cells do not apply and ignore clicks; an empty cell is ticked and
                    // anything else cleared.
                    if (cellValue != System.DBNull.Value)
                    {
                        bool selected = false;
                        if (cellValue.ToString().Length == 0)
                        {
                            this.gridView1.SetRowCellValue(downHitInfo.RowHandle, downHitInfo.Column, SELECTED_CHAR);
                            selected = true;
                        }
                        else
                            this.gridView1.SetRowCellValue(downHitInfo.RowHandle, downHitInfo.Column, string.Empty);
                        bool anySelected = false;
                        string temp;
                        // Looks for another ticked operation among the shown ones in the same row.
                        for (int i = 0; i < this.lstGrantFuns.Count; i++)
                        {
                            temp = this.lstGrantFuns[i];
                            if (clumFieldName == temp)
                                continue;

                            cellValue =
                                this.gridView1.GetRowCellValue(downHitInfo.RowHandle, temp);
                            if (TypeConvert.ToString(cellValue) == SELECTED_CHAR)
                            {
                                anySelected = true;
                                break;
                            }
                        }
                        // The row stays selected while any operation is ticked. Parents change
                        // only when this click decides the row alone: ticking the first operation
                        // propagates true, clearing the last propagates false, and with another
                        // operation still ticked the parents are left as they are.
                        this.gridView1.GetDataRow(downHitInfo.RowHandle)["bselected"] =
                            selected || anySelected;
                        this.gridGrant.FinishEditing();
                        if (!anySelected)
                            this.UpdateParentMenuGrantItem(TypeConvert.ToString(
                                this.gridView1.GetDataRow(downHitInfo.RowHandle)["cparentmenuid"]),
                                selected);
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.ShowErrorMessage(ex.Message, this.Text);
                }
            }
        }

        /// <summary>
        /// 菜單目錄獲得焦點的事件
        /// </summary>
        /// <param name="sender">事件的源</param>
        /// <param name="e">事件參數</param>
        private void tlMenu_FocusedNodeChanged(object sender,
            DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                // Refilters the cached table by the node's id prefix; unsaved edits are kept since
                // the table is not reloaded.
                this.LoadSystemGrantsCross(e.Node.Tag.ToString());
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// 點擊開啟授權按鈕
        /// </summary>
        /// <param name="sender">事件的源</param>
        /// <param name="e">事件參數</param>
        private void btnStartGrant_Click(object sender, EventArgs e)
        {
            // Root captions are not subjects, so editing needs a role or user focused.
            if (this.tlRoleAndUser.FocusedNode.Level == 0)
            {
                MsgBox.ShowErrorMessage("请选择要设置的角色或者用户！", this.Text);
                return;
            }
            this.SetFormStatus(EditStatusType.Edit);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to browse and reloads from the database, replacing the edits with the
                // stored grants.
                this.SetFormStatus(EditStatusType.Browse);
                this.LoadUserGrant();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays in edit mode when saving fails, so the edits remain for another try.
                if (this.SaveGrant())
                    this.SetFormStatus(EditStatusType.Browse);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// 賬套發生變動時
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件參數</param>
        private void barAccount_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Pending edits are offered for saving under the account they were loaded for; the
                // new account is loaded only when that step returns true and the table exists.
                if (this.TrySaveGrant(false) && this._tblSysGrants != null)
                    this.LoadUserGrant();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// 在角色或用戶發生變動之前
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件參數</param>
        private void tlRoleAndUser_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            // Blocking the focus change keeps unsaved edits tied to the subject they were made
            // for.
            if (!this.TrySaveGrant(true))
                e.CanFocus = false;
        }

        private void frmGrant_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A failed save cancels closing so the edits are not lost.
            if (!this.TrySaveGrant(false))
                e.Cancel = true;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectGrantItem(true);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "选择权限");
            }
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectGrantItem(false);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "选择权限");
            }
        }

        private void btnSelectReverse_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectReverseGrantItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "选择权限");
            }
        }

        /// <summary>
        /// The select column is the only column the designer leaves editable; changing it applies
        /// the default operations to the row and updates its parents, with e.Value holding the new
        /// value.
        /// </summary>
        private void gridView1_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "bselected")
            {
                try
                {
                    this.SelectGrantItem(e.RowHandle, TypeConvert.ToBool(e.Value));
                }
                catch (Exception ex)
                {
                    MsgBox.ShowErrorMessage(ex.Message, "选择权限");
                }
            }
        }

        /// <summary>
        /// Loads the newly focused subject's grants into the table; for a root node LoadUserGrant
        /// returns early.
        /// </summary>
        private void tlRoleAndUser_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                this.LoadUserGrant();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Dispatches toolbar clicks by item name; any error from an action is shown here.
        /// </summary>
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                switch (e.Item.Name)
                {
                    case "barRole":
                        frmRole frmRole = new frmRole();
                        if (frmRole.IsDisposed)
                            return;
                        frmRole.ShowDialog();
                        // Roles or users may have changed in the dialog, so the tree is rebuilt.
                        this.LoadRoleAndUser();
                        break;
                    case "barUser":
                        frmUser frmUser = new frmUser();
                        if (frmUser.IsDisposed)
                            return;
                        frmUser.ShowDialog();
                        this.LoadRoleAndUser();
                        break;
                    case "barRefresh":
                        // Reloads accounts, tree, menus and the cross table; it does not call
                        // LoadUserGrant itself.
                        this.RefreshList();
                        break;
                    case "barCopyGrant":
                        this.CopyGrant();
                        break;
                    case "barAccManager":
                        this.SetAccManager();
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
    #endregion
}
