/*
 * Edits message templates on top of BaseItemForm: each template is either a polling message driven
 * by an SQL query or a trigger message raised by an action on a base archive or a voucher. The
 * recipients are users and roles, each with an optional condition. _init loads the lookup lists
 * and the user and role tables once. LoadRowDataToForm copies a stored row and its recipient links
 * into the controls, and SetItemValueToDataRow writes them back. UpdateDataTable and DeleteItem
 * run the main-table write and the recipient-link writes inside one transaction on the shared
 * data-access object. The trigger-time combo and lstAction are rebuilt together, so an index in
 * one always names the same action in the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;

/*
 * 系统消息模板
 */

using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;
using TALVITOR.Win.BaseItem;
using TALVITOR.Win.Forms;

using TALVITOR.DAL;
using TALVITOR.DAL.Msg;


namespace TALVITOR.Win.SysMessage
{
    /// <summary>
    /// 系统消息模板
    /// </summary>
    public class frmSystemMessageTemplate : BaseItemForm
    {
        #region Construction
        /// <summary>
        /// Builds the controls only; _init does not run, so _dalMsg, _tblUser, _tblRole and
        /// lstAction stay null with this constructor.
        /// </summary>
        public frmSystemMessageTemplate()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Any exception from _init is shown in a message box rather than rethrown, so the form can
        /// still open with only part of its setup done.
        /// </summary>
        public frmSystemMessageTemplate(string menuId)
            : base(menuId)
        {
            InitializeComponent();
            try
            {
                _init();

            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Order matters here: lstAction must exist before _inittrigger clears and fills it, and
        /// both recipient tables need their extra column and primary keys before the grids bind to
        /// them.
        /// </summary>
        private void _init()
        {
            IsMultiGradeBaseItem = false;
            InitBaseItemPara("系统消息模板");

            // Shared with _inittrigger, which fills it in step with the ctriggertime items.
            lstAction = new List<DataActionEnum>();

            // Index 0 does no data access, which matters if the change handler runs here, because
            // _dalMsg is only assigned further down.
            irelationtype.Items.AddRange(new object[]{"不联查","功能菜单","业务单据","基础档案","查询报表","自定义"});
            irelationtype.SelectedIndex = 0;

            ctriggerobjname0.Items.AddRange(new object[]{"存货档案","往来单位档案","人员档案","门店档案"});

            _inittrigger();

            lstColumns = new List<BaseItemGridColumn>();
            lstColumns.Add(new BaseItemGridColumn("citemcode", "编码", 60));
            lstColumns.Add(new BaseItemGridColumn("citemname", "模板名称", 150));
            // The fourth argument is an SQL expression for the list column: iitemtype 0 shows as
            // polling and any other value shows as trigger.
            lstColumns.Add(new BaseItemGridColumn("iitemtype", "模板类型", 80,"case when iitemtype=0 then '轮询' else '触发' end"));
            lstColumns.Add(new BaseItemGridColumn("bstopflag", "停用", 50, "case when bstopflag=1 then '是' else '' end"));



            // The same instance serves as the base form's table object, so the BaseData casts in
            // UpdateDataTable and DeleteItem open transactions on the object that also writes the
            // role and user links.
            _dalMsg = new SystemMessageTemplate();
            _dalTable = _dalMsg;

            DataTable dtab = _dalMsg.LoadSub();
            foreach (DataRow drow in dtab.Rows)
            {
                // Each item reads "[first column]second column", for example "[01]Sales"; the key
                // is later read back from this text through GetKeyFromComboItem.
                csubid.Items.Add("[" + drow[0].ToString() + "]" + drow[1].ToString());
            }

            _tblRole = _dalMsg.LoadRoles();
            _tblUser = _dalMsg.LoadUsers();
            // ccondition exists only on the client side. It holds each recipient's condition
            // between loading a template and saving it.
            _tblRole.Columns.Add("ccondition", typeof(string));
            _tblUser.Columns.Add("ccondition", typeof(string));

            // The keys let LoadRowDataToForm match stored links with Rows.Find. Setting them fails
            // if the loaded data repeats a role code or user id.
            _tblRole.PrimaryKey = new DataColumn[] { _tblRole.Columns["crolecode"] };
            _tblUser.PrimaryKey = new DataColumn[] { _tblUser.Columns["iuserid"] };

            gridUser.DataSource = _tblUser;
            gridRole.DataSource = _tblRole;

            gridUser.CreateSelectColumnToGrid(true);
            gridRole.CreateSelectColumnToGrid(true);

            RefreshDataView();
        }

        /// <summary>
        /// Fills the trigger-time combo and lstAction in the same order, so combo index i always
        /// maps to lstAction[i]. For example, on the voucher branch index 8 "财务确认" maps to
        /// FinanceConfirm. SetItemValueToDataRow depends on this pairing.
        /// </summary>
        private void _inittrigger()
        {
            ctriggertime.Items.Clear();
            lstAction.Clear();

            // An index of -1, meaning no selection, is treated the same as the base-archive
            // choice.
            if (itriggerobjtype.SelectedIndex <= 0)
            {
                ctriggerobjname0.Visible = true;
                ctriggerobjname1.Visible = false;

                // Base archives get five actions: insert, update, audit, unaudit and delete.
                ctriggertime.Items.AddRange(new object[] { "新增", "修改", "审核", "弃审", "删除" });
                
                lstAction.AddRange(new DataActionEnum[] { 
                    DataActionEnum.Insert,
                    DataActionEnum.Update,
                    DataActionEnum.Audit,
                    DataActionEnum.UnAudit,
                    DataActionEnum.Delete });
            }
            else
            {
                ctriggerobjname1.Visible = true;
                ctriggerobjname0.Visible = false;

                // Vouchers get the same five actions plus five voucher-only ones, ten in all.
                ctriggertime.Items.AddRange(new object[]{"新增","修改","审核","弃审","删除","完成","重启",
                    "仓库确认","财务确认","业务员确认"});
                lstAction.AddRange(new DataActionEnum[]{ 
                    DataActionEnum.Insert,
                    DataActionEnum.Update,
                    DataActionEnum.Audit,
                    DataActionEnum.UnAudit,
                    DataActionEnum.Delete,
                    DataActionEnum.Complete,
                    DataActionEnum.Restart,
                    DataActionEnum.StockConfirm,
                    DataActionEnum.FinanceConfirm,
                    DataActionEnum.SalesConfirm
                });
            }
            // Keeps a valid index after each rebuild, so the lstAction lookup on save has a
            // matching entry.
            ctriggertime.SelectedIndex = 0;
        }

        #endregion

        #region BaseItemForm抽象方法的实现
        protected override void ClearItem()
        {
            // Clears the base fields first; the recipient selections are then reset to match an
            // empty item.
            base.ClearItem();

            //资料重置
            foreach (DataRow drow in _tblRole.Rows)
            {
                drow["bselected"] = false;
                drow["ccondition"] = DBNull.Value;
            }
            foreach (DataRow drow in _tblUser.Rows)
            {
                drow["bselected"] = false;
                drow["ccondition"] = DBNull.Value;
            }

            txtUserList.Text = string.Empty;

            // Accepting the reset means GetChanges in UpdateDataTable later sees only the edits
            // the user makes after this point.
            _tblRole.AcceptChanges();
            _tblUser.AcceptChanges();
        }
        /// <summary>
        /// 保存资料之前进行验证
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateItem()
        {
            // Base checks come first; a false result from any step stops validation at the first
            // failing field, which also gets focus.
            if (!base.ValidateItem())
            {
                return false;
            }
            //完成表格编辑
            if (!gridUser.FinishEditing())
            {
                // Both grids must commit any cell still being edited, or a just-ticked selection
                // would not yet be in the table when it is counted below.
                return false;
            }
            if (!gridRole.FinishEditing())
            {
                return false;
            }

            //自定义消息
            if (iitemtype.SelectedIndex == 0)
            {
                //检查查询语句
                if (csql.Text.Length == 0)
                {
                    // Polling templates need a query, because the messages come from its results.
                    MsgBox.ShowErrorMessage("请输入查询的sql语句！", this.Text);
                    csql.Focus();
                    return false;
                }
            }
            else
            {
                //触发器消息
                if (itriggerobjtype.SelectedIndex <= 0)
                {
                    // The base-archive and voucher branches check different editors, because only
                    // the one for the chosen object type is visible.
                    if (ctriggerobjname0.Text.Length == 0)
                    {
                        MsgBox.ShowErrorMessage("请选择触发的基础档案对象！", this.Text);
                        ctriggerobjname0.Focus();
                        return false;
                    }
                }
                else
                {
                    if (ctriggerobjname1.Text.Length == 0)
                    {
                        MsgBox.ShowErrorMessage("请选择触发的业务对象！", this.Text);
                        ctriggerobjname1.Focus();
                        return false;
                    }
                }
                // A trigger template also needs an action time; its index is later looked up in
                // lstAction.
                if (ctriggertime.Text.Length == 0)
                {
                    MsgBox.ShowErrorMessage("请选择发生时刻！", this.Text);
                    ctriggertime.Focus();
                    return false;
                }
            }

            if (cmsgformat.Text.Length == 0)
            {
                // Every template type needs message text.
                MsgBox.ShowErrorMessage("请输入消息内容！", this.Text);
                cmsgformat.Focus();
                return false;
            }
           
            //检查是否选择了用户或者角色
            if (_tblUser.Select("bselected=1").Length == 0 &&
                _tblRole.Select("bselected=1").Length == 0)
            {
                // At least one user or one role must be ticked; a template with conditions but no
                // ticked recipient is rejected.
                MsgBox.ShowErrorMessage("请选择消息发送的用户或者角色！", this.Text);
                return false;
            }

            


            return true;
        }
        /// <summary>
        /// 在新增模式下获取新码之后填充字段的默认值。
        /// </summary>
        protected override void SetItemValueToDataRow(DataRow drow)
        {
            // Runs after the base has copied the common fields; this adds the module key and the
            // fields that depend on the template type.
            base.SetItemValueToDataRow(drow);

            // Stores only the key part of the "[key]name" item, not the display text.
            drow["csubid"] = csubid.GetKeyFromComboItem(csubid.Text);


            // Only the fields of the chosen type are written; the other type's columns keep
            // whatever the row already held, except ctablename, which is always set.
            if (iitemtype.SelectedIndex == 0)
            {
                //自定义消息
                drow["igrouptype"] = igrouptype.SelectedIndex;
                drow["csql"] = csql.Text;
                drow["cidfieldname"] = cidfieldname.Text;
                drow["ctablename"] = string.Empty;
            }
            else
            {
                //触发器消息
                drow["itriggerobjtype"] = Math.Max(itriggerobjtype.SelectedIndex, 0);
                drow["ctriggerobjname"] = itriggerobjtype.SelectedIndex <= 0 ? ctriggerobjname0.Text : ctriggerobjname1.Text;
                drow["ctriggertime"] = ctriggertime.Text;
                // Uses the lstAction list that pairs with the combo; for example, index 2 "审核"
                // stores (int)DataActionEnum.Audit.
                drow["itriggertime"] = (int)lstAction[ctriggertime.SelectedIndex];

                // The table the trigger watches: a fixed name for the four base archives, or a
                // name resolved by the data layer for a voucher type.
                string tableNmae = string.Empty;
                if (itriggerobjtype.SelectedIndex <= 0)
                {
                    //基础档案
                    switch (ctriggerobjname0.Text)
                    {
                        // These labels must match the ones added to ctriggerobjname0 in _init;
                        // text that matches none leaves the table name empty.
                        case "存货档案":
                            tableNmae = "inventory";
                            break;
                        case "往来单位档案":
                            tableNmae = "customer";
                            break;
                        case "人员档案":
                            tableNmae = "person";
                            break;
                        case "门店档案":
                            tableNmae = "shop";
                            break;
                    }
                }
                else
                {
                    //业务单据
                    tableNmae = _dalMsg.GetVoucherTableName(ctriggerobjname1.Text);
                }
                // Empty for a base-archive name outside the four known labels.
                drow["ctablename"] = tableNmae;

            }

            //硬连接
            string keyField = string.Empty;
            // Only relation types 2 (voucher) and 3 (base archive) produce a key field; types 0,
            // 1, 4 and 5 store an empty crelationfield.
            switch (irelationtype.SelectedIndex)
            {
                case 2:
                    //业务单据
                    keyField = _dalMsg.GetVoucherPrimaryField(crelationtext.Text);
                    break;
                case 3:
                    //基础档案
                    switch (crelationtext.Text)
                    {
                        // Same labels as the combo filled in irelationtype_SelectedIndexChanged
                        // case 3; each maps to that archive's code column.
                        case "存货档案":
                            keyField = "cinvcode";
                            break;
                        case "往来单位档案":
                            keyField = "ccuscode";
                            break;
                        case "人员档案":
                            keyField = "cpsncode";
                            break;
                        case "门店档案":
                            keyField = "cshopcode";
                            break;
                    }
                    break;


            }
            drow["crelationfield"] = keyField;

        }
        /// <summary>
        /// 将行数据填充到表单中
        /// </summary>
        /// <param name="drow"></param>
        protected override void LoadRowDataToForm(DataRow drow)
        {
            // The base fills the common controls, including iitemtype, before the branches below
            // read its selected index.
            base.LoadRowDataToForm(drow);
            csubid.SelectComboItem(TypeConvert.ToString(drow["csubid"]));
            // Resolves the stored relation text through the reference lookup only when the editor
            // is in button/reference mode with a reference code, as set for the menu relation
            // type.
            if (crelationtext.AsTextEditType == TextEditTypeEnum.ButtonEdit && crelationtext.ReferenceCode.Length > 0)
            {
                crelationtext.PerformReferenceBaseItem(TypeConvert.ToString(drow["crelationtext"]));
            }

            //类型处理
            if (iitemtype.SelectedIndex == 0)
            {
                igrouptype.SelectedIndex = TypeConvert.ToInt(drow["igrouptype"]);
                csql.Text = TypeConvert.ToString(drow["csql"]);
                cidfieldname.Text = TypeConvert.ToString(drow["cidfieldname"]);
            }
            else
            {
                // Changing this index makes _inittrigger rebuild the trigger-time items, so
                // ctriggertime is filled only afterwards.
                itriggerobjtype.SelectedIndex = TypeConvert.ToInt(drow["itriggerobjtype"]);
                if (itriggerobjtype.SelectedIndex == 0)
                {
                    ctriggerobjname0.Text = TypeConvert.ToString(drow["ctriggerobjname"]);
                }
                else
                {
                    ctriggerobjname1.Text = TypeConvert.ToString(drow["ctriggerobjname"]);
                }

                // Selects the stored action by its text among the items just rebuilt for the
                // loaded object type.
                ctriggertime.Text = TypeConvert.ToString(drow["ctriggertime"]);
            }

            //重置
            foreach (DataRow tmpDrow in _tblRole.Rows)
            {
                // Clears any selections left from the previously shown template before marking
                // this template's recipients.
                tmpDrow["bselected"] = false;
                tmpDrow["ccondition"] = DBNull.Value;
            }
            foreach (DataRow tmpDrow in _tblUser.Rows)
            {
                tmpDrow["bselected"] = false;
                tmpDrow["ccondition"] = DBNull.Value;
            }

            // The rows returned here carry iuserid and are matched against _tblUser; a user id
            // missing from _tblUser is skipped.
            DataTable lstRoles = _dalMsg.LoadTemplateUsers(drow["citemcode"].ToString());
            foreach (DataRow srcDrow in lstRoles.Rows)
            {
                DataRow drowUser = _tblUser.Rows.Find(srcDrow["iuserid"]);
                if (drowUser != null)
                {
                    drowUser["bselected"] = true;
                    drowUser["ccondition"] = srcDrow["ccondition"];
                }
            }
            // These rows carry crolecode and are matched against _tblRole in the same way.
            DataTable lstUsers = _dalMsg.LoadTemplateRoles(drow["citemcode"].ToString());
            foreach (DataRow srcDrow in lstUsers.Rows)
            {
                DataRow drowRole = _tblRole.Rows.Find(srcDrow["crolecode"]);
                if (drowRole != null)
                {
                    drowRole["bselected"] = true;
                    drowRole["ccondition"] = srcDrow["ccondition"];
                }
            }

            // Makes the loaded selections the baseline, so UpdateDataTable rewrites links only
            // when the user changes a grid afterwards.
            _tblRole.AcceptChanges();
            _tblUser.AcceptChanges();
            // false skips FinishEditing, because nothing is being edited while a row loads.
            RebuildUserList(false);
        }

        /// <summary>
        /// Saves the main row, then rewrites each recipient-link set only if that table has pending
        /// changes. On any failure the whole transaction is rolled back and the exception is
        /// rethrown.
        /// </summary>
        protected override void UpdateDataTable()
        {
            //将当前数据加入事务队列中
            ((BaseData)_dalTable).BeginTran();
            try
            {
                //1. 基础资料表
                base.UpdateDataTable();


                //2. 角色权限表
                if (_tblRole.GetChanges() != null)
                {
                    // In edit mode the old links of the focused template are deleted first; a new
                    // template has no links to delete. Every ticked row is then inserted again, so
                    // the stored set matches the grid.
                    if (this._status == OrderStatusEnum.Edit)
                    {
                        _dalMsg.ClearTemplateRoles(tlView.FocusedNode.Tag.ToString());
                    }
                    foreach (DataRow OrderRow in _tblRole.Rows)
                    {
                        if (TypeConvert.ToBool(OrderRow["bselected"]))
                        {
                            // The condition text is passed in both of the last two argument
                            // positions.
                            _dalMsg.InsertTemplateRole(citemcode.Text,
                               OrderRow["crolecode"].ToString(),
                                TypeConvert.ToString(OrderRow["ccondition"]),            //占位
                                TypeConvert.ToString(OrderRow["ccondition"])            //占位
                                );
                        }
                    }
                }

                //3. 用户权限表
                if (_tblUser.GetChanges() != null)
                {
                    if (this._status == OrderStatusEnum.Edit)
                    {
                        _dalMsg.ClearTemplateUsers(tlView.FocusedNode.Tag.ToString());
                    }
                    foreach (DataRow OrderRow in _tblUser.Rows)
                    {
                        if (TypeConvert.ToBool(OrderRow["bselected"]))
                        {
                            // User links store the numeric user id converted with
                            // TypeConvert.ToInt.
                            _dalMsg.InsertTemplateUser(citemcode.Text,
                               TypeConvert.ToInt(OrderRow["iuserid"]),
                                TypeConvert.ToString(OrderRow["ccondition"]),            //占位
                                TypeConvert.ToString(OrderRow["ccondition"])            //占位
                                );
                        }
                    }
                }
                ((BaseData)_dalTable).CommitTran();
            }
            catch
            {
                ((BaseData)_dalTable).RollbackTran();
                // Rethrown after the rollback so the caller still sees the failure.
                throw;
            }

        }
        /// <summary>
        /// Deletes the template and both of its link sets in one transaction, so they are removed
        /// together or not at all.
        /// </summary>
        protected override void DeleteItem(object primaryKeyValue)
        {
            ((BaseData)_dalTable).BeginTran();
            try
            {
                base.DeleteItem(primaryKeyValue);
                _dalMsg.ClearTemplateRoles(primaryKeyValue.ToString());
                _dalMsg.ClearTemplateUsers(primaryKeyValue.ToString());
                ((BaseData)_dalTable).CommitTran();
            }
            catch
            {
                ((BaseData)_dalTable).RollbackTran();
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Builds the read-only recipient summary: ticked user names first, then ticked role names,
        /// joined by commas. For example, users A and B with role R give "A,B,R". It reads display
        /// text from the grid views, so it covers the rows those views show.
        /// </summary>
        private void RebuildUserList(bool needFinishEditing)
        {
            if (needFinishEditing)
            {
                // Called from the cell-change handler; committing the edit first makes the
                // just-changed cell count.
                gridRole.FinishEditing();
                gridUser.FinishEditing();
            }

            StringBuilder sbUsers = new StringBuilder();
            for (int i = 0; i < gvUser.RowCount; i++)
            {
                if (TypeConvert.ToBool(gvUser.GetRowCellValue(i, "bselected")))
                {
                    if (sbUsers.Length > 0)
                    {
                        sbUsers.Append(",");
                    }
                    sbUsers.Append(gvUser.GetRowCellDisplayText(i, "cusername"));
                }
            }
            for (int i = 0; i < gvRole.RowCount; i++)
            {
                if (TypeConvert.ToBool(gvRole.GetRowCellValue(i, "bselected")))
                {
                    if (sbUsers.Length > 0)
                    {
                        sbUsers.Append(",");
                    }
                    sbUsers.Append(gvRole.GetRowCellDisplayText(i, "crolename"));
                }
            }

            txtUserList.Text = sbUsers.ToString();
        }

        #region 控件及资料表

        /// <summary>
        /// The same object as _dalTable; it loads the lookups and writes the template's role and
        /// user links.
        /// </summary>
        SystemMessageTemplate _dalMsg;

        /// <summary>
        /// One row per user with bselected and ccondition; it is bound to gridUser and keyed by
        /// iuserid.
        /// </summary>
        DataTable _tblUser;
        /// <summary>
        /// One row per role, keyed by crolecode and bound to gridRole.
        /// </summary>
        DataTable _tblRole;
        #endregion

        /// <summary>
        /// Shows only the panel for the chosen template type; both panels sit at the same location.
        /// </summary>
        private void iitemtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (iitemtype.SelectedIndex == 0)
            {
                panType0.Visible = true;
                panType1.Visible = false;
            }
            else
            {
                panType1.Visible = true;
                panType0.Visible = false;
            }
        }

        private void igrouptype_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the action list for the new object type and resets the selected time to the
        /// first entry.
        /// </summary>
        private void itriggerobjtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            _inittrigger();
        }

        /// <summary>
        /// Used by both grids, so any cell change refreshes the recipient summary.
        /// </summary>
        private void gvRole_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                RebuildUserList(true);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// Also used by both grids. The first edit while the form is idle switches it into edit
        /// mode and marks the item as changed.
        /// </summary>
        private void gvRole_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                if (this._allowEdit)
                {
                    if (this._status == OrderStatusEnum.Nothing)
                    {
                        this.EditItem();
                    }
                    if (!_hasChangeText)
                    {
                        _hasChangeText = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void irelationtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means no relation, so the relation editor is hidden.
            crelationtext.Visible = irelationtype.SelectedIndex > 0;
            switch (irelationtype.SelectedIndex)
            {
                case 1:
                    //功能菜单
                    crelationtext.AsTextEditType = TextEditTypeEnum.ButtonEdit;
                    crelationtext.TextEditStyle = TextEditStyles.Standard;
                    crelationtext.ReferenceCode = "ref_menu";
                    // Filters the menu reference to active menus of the chosen module; single
                    // quotes in the key are doubled, so a key like O'K becomes 'O''K'.
                    crelationtext.ReferenceFilterSql = "bstopflag=0 and csubid='" + (csubid.GetKeyFromComboItem(csubid.Text) ?? string.Empty).Replace("'", "''") + "'";
                    break;
                case 2:
                    //业务单据
                    crelationtext.AsTextEditType = TextEditTypeEnum.LookUpEdit;
                    crelationtext.TextEditStyle = TextEditStyles.DisableTextEditor;

                    // An empty row is appended so the lookup also offers a blank choice; the first
                    // column serves as both display and value.
                    DataTable dtab = _dalMsg.LoadVoucherTypes();
                    DataRow dRow = dtab.NewRow();
                    dtab.Rows.Add(dRow);
                    DataView dvw = new DataView(dtab);
                    (crelationtext.TextEditControl as LookUpEdit).Properties.DisplayMember = dtab.Columns[0].ColumnName;
                    (crelationtext.TextEditControl as LookUpEdit).Properties.ValueMember = dtab.Columns[0].ColumnName;
                    (crelationtext.TextEditControl as LookUpEdit).Properties.DataSource = dvw;
                    (crelationtext.TextEditControl as LookUpEdit).Properties.NullText = string.Empty;
                    break;
                case 3:
                    //基础档案
                    crelationtext.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                    crelationtext.TextEditStyle = TextEditStyles.DisableTextEditor;
                    // These labels must match the switch in SetItemValueToDataRow for a key field
                    // to be stored.
                    crelationtext.Items.Clear();
                    crelationtext.Items.AddRange(new object[]{"存货档案","往来单位档案","人员档案","门店档案"});
                    break;
                case 4:
                    //查询报表
                    crelationtext.AsTextEditType = TextEditTypeEnum.TextEdit;
                    crelationtext.TextEditStyle = TextEditStyles.Standard;
                    break;
                case 5:
                    //自定义
                    crelationtext.AsTextEditType = TextEditTypeEnum.TextEdit;
                    crelationtext.TextEditStyle = TextEditStyles.Standard;
                    break;
            }
        }

        /// <summary>
        /// Keeps the menu reference filter tied to the currently selected module.
        /// </summary>
        private void csubid_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (irelationtype.SelectedIndex == 1)
            {
                //功能菜单
                crelationtext.ReferenceFilterSql = "bstopflag=0 and csubid='" + (csubid.GetKeyFromComboItem(csubid.Text) ?? string.Empty).Replace("'", "''") + "'";
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base release
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panType1 = new TALVITOR.Win.Forms.CLPanel();
            this.ctriggertime = new TALVITOR.Win.Forms.CLButtonEdit();
            this.itriggerobjtype = new TALVITOR.Win.Forms.CLRadioGroup();
            this.ctriggerobjname1 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.ctriggerobjname0 = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cidfieldname = new TALVITOR.Win.Forms.CLButtonEdit();
            this.bstopflag = new TALVITOR.Win.Forms.CLCheckBox();
            this.lblTerm = new TALVITOR.Win.Forms.CLLabel();
            this.citemname = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabelSimple2 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.clLabelSimple3 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.clLabelSimple1 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.panType0 = new TALVITOR.Win.Forms.CLPanel();
            this.csql = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clLabelSimple4 = new TALVITOR.Win.Forms.CLLabelSimple();
            this.igrouptype = new TALVITOR.Win.Forms.CLRadioGroup();
            this.crelationtext = new TALVITOR.Win.Forms.CLButtonEdit();
            this.iitemtype = new TALVITOR.Win.Forms.CLRadioGroup();
            this.clButton1 = new TALVITOR.Win.Forms.CLButton();
            this.csubid = new TALVITOR.Win.Forms.CLButtonEdit();
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gridUser = new TALVITOR.Win.Forms.CLGrid();
            this.gvUser = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridRole = new TALVITOR.Win.Forms.CLGrid();
            this.gvRole = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.citemcode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmsgformat = new TALVITOR.Win.Forms.CLButtonEdit();
            this.irelationtype = new TALVITOR.Win.Forms.CLButtonEdit();
            this.txtUserList = new TALVITOR.Win.Forms.CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panType1)).BeginInit();
            this.panType1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.itriggerobjtype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bstopflag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panType0)).BeginInit();
            this.panType0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.igrouptype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iitemtype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.txtUserList);
            this.splitContainerControl1.Panel2.Controls.Add(this.irelationtype);
            this.splitContainerControl1.Panel2.Controls.Add(this.cmsgformat);
            this.splitContainerControl1.Panel2.Controls.Add(this.crelationtext);
            this.splitContainerControl1.Panel2.Controls.Add(this.citemcode);
            this.splitContainerControl1.Panel2.Controls.Add(this.clTabControl1);
            this.splitContainerControl1.Panel2.Controls.Add(this.csubid);
            this.splitContainerControl1.Panel2.Controls.Add(this.clButton1);
            this.splitContainerControl1.Panel2.Controls.Add(this.bstopflag);
            this.splitContainerControl1.Panel2.Controls.Add(this.lblTerm);
            this.splitContainerControl1.Panel2.Controls.Add(this.citemname);
            this.splitContainerControl1.Panel2.Controls.Add(this.clLabelSimple2);
            this.splitContainerControl1.Panel2.Controls.Add(this.clLabelSimple3);
            this.splitContainerControl1.Panel2.Controls.Add(this.iitemtype);
            this.splitContainerControl1.Panel2.Controls.Add(this.panType0);
            this.splitContainerControl1.Panel2.Controls.Add(this.panType1);
            // 
            // panType1
            // 
            this.panType1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panType1.Controls.Add(this.ctriggertime);
            this.panType1.Controls.Add(this.itriggerobjtype);
            this.panType1.Controls.Add(this.ctriggerobjname1);
            this.panType1.Controls.Add(this.ctriggerobjname0);
            this.panType1.Location = new System.Drawing.Point(15, 88);
            this.panType1.Name = "panType1";
            this.panType1.Size = new System.Drawing.Size(285, 155);
            this.panType1.TabIndex = 44;
            this.panType1.Visible = false;
            // 
            // ctriggertime
            // 
            this.ctriggertime.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ctriggertime.BackColor = System.Drawing.Color.Transparent;
            this.ctriggertime.Caption = "发生时刻";
            this.ctriggertime.Location = new System.Drawing.Point(15, 87);
            this.ctriggertime.Name = "ctriggertime";
            this.ctriggertime.SelectedItem = null;
            this.ctriggertime.Size = new System.Drawing.Size(245, 20);
            this.ctriggertime.TabIndex = 4;
            this.ctriggertime.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ctriggertime.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // itriggerobjtype
            // 
            this.itriggerobjtype.Location = new System.Drawing.Point(18, 23);
            this.itriggerobjtype.Name = "itriggerobjtype";
            this.itriggerobjtype.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "基础档案"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "业务单据")});
            this.itriggerobjtype.Size = new System.Drawing.Size(250, 26);
            this.itriggerobjtype.TabIndex = 1;
            this.itriggerobjtype.SelectedIndexChanged += new System.EventHandler(this.itriggerobjtype_SelectedIndexChanged);
            // 
            // ctriggerobjname1
            // 
            this.ctriggerobjname1.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ButtonEdit;
            this.ctriggerobjname1.BackColor = System.Drawing.Color.Transparent;
            this.ctriggerobjname1.Caption = "单据类型";
            this.ctriggerobjname1.Location = new System.Drawing.Point(15, 61);
            this.ctriggerobjname1.Name = "ctriggerobjname1";
            this.ctriggerobjname1.ReferenceCode = "ref_ds_vouchertype";
            this.ctriggerobjname1.ReferenceDisplayColName = "cvouchername";
            this.ctriggerobjname1.SelectedItem = null;
            this.ctriggerobjname1.Size = new System.Drawing.Size(245, 20);
            this.ctriggerobjname1.TabIndex = 3;
            this.ctriggerobjname1.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ctriggerobjname1.Visible = false;
            // 
            // ctriggerobjname0
            // 
            this.ctriggerobjname0.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.ctriggerobjname0.BackColor = System.Drawing.Color.Transparent;
            this.ctriggerobjname0.Caption = "档案对象";
            this.ctriggerobjname0.Location = new System.Drawing.Point(15, 61);
            this.ctriggerobjname0.Name = "ctriggerobjname0";
            this.ctriggerobjname0.SelectedItem = null;
            this.ctriggerobjname0.Size = new System.Drawing.Size(245, 20);
            this.ctriggerobjname0.TabIndex = 2;
            this.ctriggerobjname0.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ctriggerobjname0.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // cidfieldname
            // 
            this.cidfieldname.BackColor = System.Drawing.Color.Transparent;
            this.cidfieldname.Caption = "ID字段(唯一)";
            this.cidfieldname.EditValue = "";
            this.cidfieldname.Location = new System.Drawing.Point(8, 126);
            this.cidfieldname.Name = "cidfieldname";
            this.cidfieldname.SelectedItem = null;
            this.cidfieldname.Size = new System.Drawing.Size(166, 20);
            this.cidfieldname.TabIndex = 2;
            this.cidfieldname.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // bstopflag
            // 
            this.bstopflag.Location = new System.Drawing.Point(277, 10);
            this.bstopflag.Name = "bstopflag";
            this.bstopflag.Properties.Caption = "停用";
            this.bstopflag.Size = new System.Drawing.Size(54, 19);
            this.bstopflag.TabIndex = 39;
            // 
            // lblTerm
            // 
            this.lblTerm.Appearance.Options.UseTextOptions = true;
            this.lblTerm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTerm.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTerm.Location = new System.Drawing.Point(15, 362);
            this.lblTerm.Name = "lblTerm";
            this.lblTerm.Size = new System.Drawing.Size(48, 14);
            this.lblTerm.TabIndex = 37;
            this.lblTerm.Text = "发送对象";
            this.lblTerm.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // citemname
            // 
            this.citemname.AllowEmpty = false;
            this.citemname.BackColor = System.Drawing.Color.Transparent;
            this.citemname.Caption = "模板名称";
            this.citemname.EditValue = "";
            this.citemname.Location = new System.Drawing.Point(9, 62);
            this.citemname.Name = "citemname";
            this.citemname.SelectedItem = null;
            this.citemname.Size = new System.Drawing.Size(309, 20);
            this.citemname.TabIndex = 2;
            this.citemname.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // clLabelSimple2
            // 
            this.clLabelSimple2.AutoSize = true;
            this.clLabelSimple2.Location = new System.Drawing.Point(8, 289);
            this.clLabelSimple2.Name = "clLabelSimple2";
            this.clLabelSimple2.Size = new System.Drawing.Size(53, 12);
            this.clLabelSimple2.TabIndex = 42;
            this.clLabelSimple2.Text = "消息格式";
            // 
            // clLabelSimple3
            // 
            this.clLabelSimple3.AutoSize = true;
            this.clLabelSimple3.Location = new System.Drawing.Point(76, 339);
            this.clLabelSimple3.Name = "clLabelSimple3";
            this.clLabelSimple3.Size = new System.Drawing.Size(305, 12);
            this.clLabelSimple3.TabIndex = 43;
            this.clLabelSimple3.Text = "(如果短信内容包含查询的结果列，描述如下：[字段名])";
            // 
            // clLabelSimple1
            // 
            this.clLabelSimple1.AutoSize = true;
            this.clLabelSimple1.Location = new System.Drawing.Point(6, 64);
            this.clLabelSimple1.Name = "clLabelSimple1";
            this.clLabelSimple1.Size = new System.Drawing.Size(53, 12);
            this.clLabelSimple1.TabIndex = 3;
            this.clLabelSimple1.Text = "查询语句";
            // 
            // panType0
            // 
            this.panType0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panType0.Controls.Add(this.csql);
            this.panType0.Controls.Add(this.clLabelSimple4);
            this.panType0.Controls.Add(this.cidfieldname);
            this.panType0.Controls.Add(this.clLabelSimple1);
            this.panType0.Controls.Add(this.igrouptype);
            this.panType0.Location = new System.Drawing.Point(15, 88);
            this.panType0.Name = "panType0";
            this.panType0.Size = new System.Drawing.Size(285, 155);
            this.panType0.TabIndex = 40;
            // 
            // csql
            // 
            this.csql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csql.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.csql.BackColor = System.Drawing.Color.Transparent;
            this.csql.Caption = "";
            this.csql.Location = new System.Drawing.Point(59, 60);
            this.csql.Name = "csql";
            this.csql.SelectedItem = null;
            this.csql.Size = new System.Drawing.Size(223, 61);
            this.csql.TabIndex = 50;
            this.csql.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // clLabelSimple4
            // 
            this.clLabelSimple4.AutoSize = true;
            this.clLabelSimple4.Location = new System.Drawing.Point(180, 131);
            this.clLabelSimple4.Name = "clLabelSimple4";
            this.clLabelSimple4.Size = new System.Drawing.Size(341, 12);
            this.clLabelSimple4.TabIndex = 44;
            this.clLabelSimple4.Text = "(可以在查询语句中加入>[ID字段]条件,以达到增量查询的目的)";
            // 
            // igrouptype
            // 
            this.igrouptype.Location = new System.Drawing.Point(5, 5);
            this.igrouptype.Name = "igrouptype";
            this.igrouptype.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "条件式消息(当查询语句执行有结果，立刻创建消息）"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "内容式消息(根据查询结果的内容，逐条创建消息)")});
            this.igrouptype.Size = new System.Drawing.Size(308, 51);
            this.igrouptype.TabIndex = 0;
            this.igrouptype.SelectedIndexChanged += new System.EventHandler(this.igrouptype_SelectedIndexChanged);
            // 
            // crelationtext
            // 
            this.crelationtext.BackColor = System.Drawing.Color.Transparent;
            this.crelationtext.Caption = "";
            this.crelationtext.EditValue = "";
            this.crelationtext.Location = new System.Drawing.Point(136, 249);
            this.crelationtext.Name = "crelationtext";
            this.crelationtext.SelectedItem = null;
            this.crelationtext.Size = new System.Drawing.Size(225, 20);
            this.crelationtext.TabIndex = 3;
            this.crelationtext.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // iitemtype
            // 
            this.iitemtype.Location = new System.Drawing.Point(20, 7);
            this.iitemtype.Name = "iitemtype";
            this.iitemtype.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "轮询式自建消息"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "触发式自建消息")});
            this.iitemtype.Size = new System.Drawing.Size(250, 26);
            this.iitemtype.TabIndex = 35;
            this.iitemtype.SelectedIndexChanged += new System.EventHandler(this.iitemtype_SelectedIndexChanged);
            // 
            // clButton1
            // 
            this.clButton1.Location = new System.Drawing.Point(10, 313);
            this.clButton1.Name = "clButton1";
            this.clButton1.Size = new System.Drawing.Size(65, 23);
            this.clButton1.TabIndex = 45;
            this.clButton1.Text = "创建向导";
            // 
            // csubid
            // 
            this.csubid.AllowEmpty = false;
            this.csubid.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.csubid.BackColor = System.Drawing.Color.Transparent;
            this.csubid.Caption = "模块";
            this.csubid.Location = new System.Drawing.Point(136, 39);
            this.csubid.Name = "csubid";
            this.csubid.SelectedItem = null;
            this.csubid.Size = new System.Drawing.Size(182, 20);
            this.csubid.TabIndex = 1;
            this.csubid.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.csubid.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.csubid.SelectedIndexChanged += new System.EventHandler(this.csubid_SelectedIndexChanged);
            // 
            // clTabControl1
            // 
            this.clTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clTabControl1.Location = new System.Drawing.Point(9, 382);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.clTabControl1.Size = new System.Drawing.Size(286, 15);
            this.clTabControl1.TabIndex = 48;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gridUser);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(279, 0);
            this.xtraTabPage1.Text = "用户";
            // 
            // gridUser
            // 
            this.gridUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUser.Location = new System.Drawing.Point(0, 0);
            this.gridUser.MainView = this.gvUser;
            this.gridUser.Name = "gridUser";
            this.gridUser.Size = new System.Drawing.Size(279, 0);
            this.gridUser.TabIndex = 39;
            this.gridUser.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUser});
            // 
            // gvUser
            // 
            this.gvUser.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
            this.gvUser.GridControl = this.gridUser;
            this.gvUser.Name = "gvUser";
            this.gvUser.OptionsView.ShowGroupPanel = false;
            this.gvUser.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvRole_CellValueChanged);
            this.gvUser.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvRole_CellValueChanging);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "用户";
            this.gridColumn1.FieldName = "cusername";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 102;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "条件";
            this.gridColumn2.FieldName = "ccondition";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 277;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "用户id";
            this.gridColumn3.FieldName = "iuserid";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridRole);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(279, 0);
            this.xtraTabPage2.Text = "角色";
            // 
            // gridRole
            // 
            this.gridRole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRole.Location = new System.Drawing.Point(0, 0);
            this.gridRole.MainView = this.gvRole;
            this.gridRole.Name = "gridRole";
            this.gridRole.Size = new System.Drawing.Size(279, 0);
            this.gridRole.TabIndex = 40;
            this.gridRole.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRole});
            // 
            // gvRole
            // 
            this.gvRole.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.gvRole.GridControl = this.gridRole;
            this.gvRole.Name = "gvRole";
            this.gvRole.OptionsView.ShowGroupPanel = false;
            this.gvRole.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvRole_CellValueChanged);
            this.gvRole.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvRole_CellValueChanging);
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "角色";
            this.gridColumn4.FieldName = "crolename";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 0;
            this.gridColumn4.Width = 102;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "条件";
            this.gridColumn5.FieldName = "ccondition";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 1;
            this.gridColumn5.Width = 277;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "角色编码";
            this.gridColumn6.FieldName = "crolecode";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // citemcode
            // 
            this.citemcode.AllowEmpty = false;
            this.citemcode.BackColor = System.Drawing.Color.Transparent;
            this.citemcode.Caption = "模板编码";
            this.citemcode.EditValue = "";
            this.citemcode.Location = new System.Drawing.Point(9, 39);
            this.citemcode.Name = "citemcode";
            this.citemcode.SelectedItem = null;
            this.citemcode.Size = new System.Drawing.Size(121, 20);
            this.citemcode.TabIndex = 0;
            this.citemcode.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // cmsgformat
            // 
            this.cmsgformat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmsgformat.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.MemoEdit;
            this.cmsgformat.BackColor = System.Drawing.Color.Transparent;
            this.cmsgformat.Caption = "";
            this.cmsgformat.Location = new System.Drawing.Point(78, 286);
            this.cmsgformat.Name = "cmsgformat";
            this.cmsgformat.SelectedItem = null;
            this.cmsgformat.Size = new System.Drawing.Size(222, 50);
            this.cmsgformat.TabIndex = 49;
            this.cmsgformat.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // irelationtype
            // 
            this.irelationtype.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.irelationtype.BackColor = System.Drawing.Color.Transparent;
            this.irelationtype.Caption = "联查";
            this.irelationtype.Location = new System.Drawing.Point(11, 249);
            this.irelationtype.Name = "irelationtype";
            this.irelationtype.SelectedItem = null;
            this.irelationtype.Size = new System.Drawing.Size(119, 20);
            this.irelationtype.TabIndex = 50;
            this.irelationtype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.irelationtype.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.irelationtype.SelectedIndexChanged += new System.EventHandler(this.irelationtype_SelectedIndexChanged);
            // 
            // txtUserList
            // 
            this.txtUserList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserList.BackColor = System.Drawing.Color.Transparent;
            this.txtUserList.Caption = "";
            this.txtUserList.EditValue = "";
            this.txtUserList.Location = new System.Drawing.Point(78, 359);
            this.txtUserList.Name = "txtUserList";
            this.txtUserList.ReadOnly = true;
            this.txtUserList.SelectedItem = null;
            this.txtUserList.Size = new System.Drawing.Size(219, 20);
            this.txtUserList.TabIndex = 51;
            this.txtUserList.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.txtUserList.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // frmSystemMessageTemplate
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 491);
            this.Name = "frmSystemMessageTemplate";
            this.Text = "frmSystemMessageTemplate";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panType1)).EndInit();
            this.panType1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.itriggerobjtype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bstopflag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panType0)).EndInit();
            this.panType0.ResumeLayout(false);
            this.panType0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.igrouptype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iitemtype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRole)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private TALVITOR.Win.Forms.CLPanel panType1;
        /// <summary>
        /// Its items are rebuilt by _inittrigger in the same order as lstAction.
        /// </summary>
        private TALVITOR.Win.Forms.CLButtonEdit ctriggertime;
        /// <summary>
        /// Shares its location with ctriggerobjname0; only the editor for the current object type
        /// is visible.
        /// </summary>
        private TALVITOR.Win.Forms.CLButtonEdit ctriggerobjname1;
        private TALVITOR.Win.Forms.CLButtonEdit ctriggerobjname0;
        private TALVITOR.Win.Forms.CLRadioGroup itriggerobjtype;
        private TALVITOR.Win.Forms.CLCheckBox bstopflag;
        private TALVITOR.Win.Forms.CLLabel lblTerm;
        private TALVITOR.Win.Forms.CLButtonEdit citemname;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple2;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple3;
        private TALVITOR.Win.Forms.CLPanel panType0;
        private TALVITOR.Win.Forms.CLButtonEdit cidfieldname;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple1;
        private TALVITOR.Win.Forms.CLRadioGroup igrouptype;
        private TALVITOR.Win.Forms.CLRadioGroup iitemtype;
        private TALVITOR.Win.Forms.CLLabelSimple clLabelSimple4;
        private TALVITOR.Win.Forms.CLButton clButton1;
        private TALVITOR.Win.Forms.CLButtonEdit crelationtext;
        private TALVITOR.Win.Forms.CLButtonEdit csubid;
        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TALVITOR.Win.Forms.CLGrid gridUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUser;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private TALVITOR.Win.Forms.CLGrid gridRole;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRole;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        /// <summary>
        /// Its text is the template code used as the key for newly inserted role and user links.
        /// </summary>
        private TALVITOR.Win.Forms.CLButtonEdit citemcode;
        private TALVITOR.Win.Forms.CLButtonEdit cmsgformat;
        private TALVITOR.Win.Forms.CLButtonEdit csql;
        private TALVITOR.Win.Forms.CLButtonEdit irelationtype;
        /// <summary>
        /// Read-only summary filled by RebuildUserList and cleared by ClearItem.
        /// </summary>
        private TALVITOR.Win.Forms.CLButtonEdit txtUserList;

        #endregion

        /// <summary>
        /// Maps each ctriggertime index to the action stored as itriggertime; it is valid only
        /// after _init has run.
        /// </summary>
        private List<DataActionEnum> lstAction;
    }
}
