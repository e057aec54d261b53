/*
 * Edits one master-data record at a time through a CommonBaseItem data class, whose DataTable
 * columns match the names of the CLButtonEdit and CLCheckBox controls placed directly in the group
 * box or in its tab pages. LoadItem copies a row into those controls while _loading is set. User
 * edits fire change handlers that move _status from Nothing to Edit, and SaveItem copies the
 * controls back into a row and writes it inside a transaction. Every toolbar button goes through
 * btn_Click, and SetBarStatus recomputes button states from the editing flag and the permission
 * fields set in the constructor. When the table has an iauditing column, InitBaseItemPara turns on
 * an approve/reject flow shown on lblStatus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DAL.User;
using TALVITOR.Win;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Reference;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
namespace TALVITOR.Win.BaseItem
{
    /// <summary>
    /// 高级档案编辑基类，新样式
    /// 用法：继承后直接调用InitBaseItemPara（另外业务基类要包含CommonBalseItem类）
    /// </summary>
    public class AdvanceBaseItemFormEdit : CLForm
    {
        #region	成员变量

        /// <summary>
        /// 内部数据更新类
        /// </summary>
        protected CommonBaseItem _dalTable;

        /// <summary>
        /// 父亲档案，如ipccode,cpccode
        /// </summary>
        protected CLButtonEdit _txtParent;

        /// <summary>
        /// 上一次主键
        /// </summary>
        protected string _prePrimaryKeyValue = string.Empty;

        /// <summary>
        /// 是否数据变更了，更改了文本
        /// </summary>
        protected bool _hasChangeText;

        /// <summary>
        /// 是否读入数据中 
        /// </summary>
        private bool _loading;

        /// <summary>
        /// 菜单权限
        /// </summary>
        private string _menuId = string.Empty;

        /// <summary>
        ///是否可编辑，用于权限控制 
        /// </summary>
        protected bool _allowEdit = true;

        /// <summary>
        /// 是否允许审核，用于权限控制 
        /// </summary>
        protected bool _allowAuditing = true;

        /// <summary>
        /// 是否允许弃审，用于权限控制 
        /// </summary>
        protected bool _allowUnAuditing = true;

        /// <summary>
        /// 状态
        /// </summary>
        protected OrderStatusEnum _status = OrderStatusEnum.Nothing;

        /// <summary>
        /// 是否发生变更
        /// </summary>
        private bool _hadchanged = false;

        /// <summary>
        /// 是否自动审核
        /// </summary>
        protected bool _autoAudit = false;

        /// <summary>
        /// Designer container for components. Dispose releases it only when it was created.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Main container. Its direct children, and those of each tab page, are the only controls
        /// scanned for binding, validation, clearing and change tracking. Controls nested deeper
        /// are ignored.
        /// </summary>
        protected CLGroupBox clGroupBox1;
        /// <summary>
        /// Each page of this tab control is scanned the same way as the group box, so a derived
        /// form can add pages and they are bound without further code.
        /// </summary>
        protected CLTabControl tabControl;
        protected XtraTabPage xtraTabPage1;
        protected CLButton btnAdd;
        protected CLButton btnAddCopy;
        protected CLButton btnMoveFirst;
        protected CLButton btnUndo;
        protected CLButton btnSave;
        protected CLButton btnMovePrevious;
        protected CLButton btnMoveNext;
        protected CLButton btnMoveLast;
        protected CLButton btnExit;
        /// <summary>
        /// Hidden and disabled by the designer. InitBaseItemPara enables it only when the data
        /// table has an iauditing column, and SetBarStatus then shows it only outside editing.
        /// </summary>
        protected CLButton btnAuditing;
        /// <summary>
        /// Its Enabled property doubles as the flag for whether auditing is supported.
        /// SetAuditingShowStatus, ClearItem and SetItemValueToDataRow check it before touching
        /// audit state.
        /// </summary>
        protected CLLabelSimple lblStatus;

        #endregion

        /// <summary>
        /// 是否发生变更
        /// </summary>
        public bool ChangedData
        {
            // Set by a successful save or delete and cleared again when the form is first shown.
            // Callers can read it after the dialog closes to decide whether to refresh.
            get
            {
                return _hadchanged;
            }
        }

        #region 构造函数

        /// <summary>
        /// Designer-only path. _dalTable stays null and no permission check runs, so every _allow
        /// flag keeps its default of true.
        /// </summary>
        public AdvanceBaseItemFormEdit()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

        /// <summary>
        /// The data class is required because almost every method dereferences _dalTable. The
        /// permission check runs last, after the menu id it reads has been stored.
        /// </summary>
        public AdvanceBaseItemFormEdit(CommonBaseItem dalTable, string menuId)
            : this()
		{
            if (dalTable == null)
            {
                throw new Exception("请先初始化数据更新类！");
            }

			this._dalTable = dalTable;
            this._menuId = menuId;
            this._checkgrant();
		}

        /// <summary>
        /// 获取本菜单对应的授权列表
        /// </summary>
        protected virtual List<string> GetUserGrantOfMenu()
        {
            // Virtual so that a derived form can supply grants from elsewhere. The result is
            // checked for the literal entries "write", "audit" and "unau".
            Grant grant = new Grant();
            return grant.GetUserGrantOfMenu(LoginInformation.LoginUserId, LoginInformation.AccountCode, _menuId);
        }

        /// <summary>
        /// Narrows the three _allow flags from their default of true, and never widens them.
        /// Administrators skip the grant lookup but are still bound by the codingreadonly setting
        /// below.
        /// </summary>
        private void _checkgrant()
        {
            if (!LoginInformation.IsAdmin)
            {
                // For example, a grant list of only "write" leaves editing allowed but turns off
                // both audit and un-audit.
                List<string> grants = GetUserGrantOfMenu();

                if (!grants.Contains("write"))
                {
                    this._allowEdit = false;
                }
                if (!grants.Contains("audit"))
                {
                    this._allowAuditing = false;
                }
                if (!grants.Contains("unau"))
                {
                    this._allowUnAuditing = false;
                }
            }

            #region 如果是编码只读状态，那么所有都不能添加修改、以及审核
            //是否是编码只读状态
            if (PubConstant.AppSettingCache.Contains("codingreadonly"))
            {
                // Applies to every user, administrators included, and overrides whatever the grant
                // list allowed.
                _allowEdit = false;
                _allowAuditing = false;
                _allowUnAuditing = false;
            }
            #endregion
        }

        #endregion

        #region 方法

        /// <summary>
        /// 初始化档案参数
        /// </summary>
        protected void InitBaseItemPara()
        {
            // Auditing is switched on per table by the mere presence of the iauditing column.
            // Without it, the button and label stay hidden and all audit logic returns early.
            if (this._dalTable.DataTable.Columns.Contains("iauditing"))
            {
                this.btnAuditing.Enabled = this.btnAuditing.Visible = true;
                this.lblStatus.Enabled = this.lblStatus.Visible = true;
            }

            // Hooks only the controls that exist at this moment, so derived forms must create
            // their own controls, including those from CreateUserDefineItem, before calling this.
            // Calling it twice attaches every handler twice.
            SetTexChangeEvents(this.clGroupBox1.Controls);
            foreach (XtraTabPage page in this.tabControl.TabPages)
            {
                SetTexChangeEvents(page.Controls);
            }

            if (this._txtParent != null)
            {
                // Lets a change of parent record regenerate the code, since generated codes depend
                // on GetParentCode.
                _txtParent.AfterReference += new EventHandler(_txtParent_AfterReference);
            }
        }

        /// <summary>
        /// Regenerates the primary-key code after the parent control resolves a reference. It does
        /// nothing during a load or while no edit is in progress, so loading a record or setting
        /// the parent in AddItem(string) does not overwrite a code.
        /// </summary>
        void _txtParent_AfterReference(object sender, EventArgs e)
        {
            //如果修改明码时，重新生新编码
            if (_loading || _status == OrderStatusEnum.Nothing)
            {
                return;
            }
            if (_txtParent.KeyValue.Length > 0)
            {
                // The key control is looked up by the primary-key column name among the group
                // box's direct children only. A key control placed in a tab page is not found
                // here.
                CLButtonEdit txt = clGroupBox1.Controls[_dalTable.PrimaryKey] as CLButtonEdit;
                if (txt != null)
                {
                    // A new record always gets a fresh code. An existing record is recoded only
                    // when its code box is empty, so a saved code is not replaced just because the
                    // parent changed.
                    if ((_status == OrderStatusEnum.Add || (_status == OrderStatusEnum.Edit && txt.Text.Length == 0)))
                    {
                        NewCode();
                    }
                }
            }
        }

        /// <summary>
        /// 本函数为设置TextChange事件，以便数据变更时保存时提示
        /// </summary>
        /// <param name="controls"></param>
        private void SetTexChangeEvents(Control.ControlCollection controls)
        {
            // Only direct children are visited. Text boxes and check boxes mark the record as
            // changed through edit_TextChange, and grids through gridview_CellValueChanging.
            foreach (Control ctl in controls)
            {
                if (ctl is CLButtonEdit)
                {
                    (ctl as CLButtonEdit).TextChange += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLCheckBox)
                {
                    (ctl as CLCheckBox).CheckedChanged += new EventHandler(edit_TextChange);
                }
                else if (ctl is CLGrid)
                {
                    (((ctl as CLGrid).MainView) as GridView).CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridview_CellValueChanging);
                }
            }
        }

        /// <summary>
        /// 设置工具栏状态
        /// </summary>
        /// <param name="editing">是否编辑中</param>
        protected void SetBarStatus(bool editing)
        {
            // Adding stays available while editing, because btn_Click first offers to save through
            // TrySaveItem.
            this.btnAdd.Enabled = this.btnAddCopy.Enabled = this._allowEdit;
            this.btnSave.Enabled = this.btnUndo.Enabled = (editing && this._allowEdit);
            // The audit button's Enabled state is used as the "auditing supported" flag. It is
            // never cleared here, so only visibility changes with editing and rights.
            this.btnAuditing.Visible = this.btnAuditing.Enabled && !editing && (this._allowAuditing || this._allowUnAuditing);   //编辑过程中不能审核
            this.btnMoveFirst.Enabled = this.btnMovePrevious.Enabled = this.btnMoveNext.Enabled = this.btnMoveLast.Enabled = !editing;
            // Every call resets the change flag. Callers that switch into editing must therefore
            // set _hasChangeText after calling this, as edit_TextChange does.
            this._hasChangeText = false;
        }

        /// <summary>
        /// 设置审核状态
        /// </summary>
        /// <param name="drow">数据行</param>
        protected virtual void SetAuditingShowStatus(DataRow drow)
        {
            //取消审核状态，控制是否显示审核
             if (!this.lblStatus.Enabled)
             {
                 return;
             }

             // A null row counts as state 0, unaudited. This is how AddItem(string) and
             // AddCopyItem reset the display.
             int iVerifyState = 0;
             if (drow != null)
             {
                 iVerifyState = TypeConvert.ToInt(drow["iauditing"]);
             }
             // AuditingCode writes 1 for approved and -1 for rejected. Any value other than 0 or 1
             // therefore shows as rejected, and both non-zero states offer un-auditing.
             if (iVerifyState == 0)
             {
                 btnAuditing.Text = "审核(&A)";
                 lblStatus.Text = "未审核";
             }
             else if (iVerifyState == 1)
             {
                 btnAuditing.Text = "弃审(&U)";
                 lblStatus.Text = "已审核";
             }
             else
             {
                 btnAuditing.Text = "弃审(&U)";
                 lblStatus.Text = "未通过";
             }

             //指定了暂停启用的控件
             Control ctrlstop = clGroupBox1.Controls["bstopflag"];
             if (ctrlstop != null)
             {
                 // The stop flag can only be seen, and changed, on an approved record.
                 // SetItemValueToDataRow forces it to false when a record is added.
                 ctrlstop.Visible = iVerifyState == 1;
                 if (iVerifyState == 1 && ctrlstop is CLCheckBox) //审核既是可用
                 {
                     // Raising _loading keeps edit_TextChange from treating the programmatic
                     // Checked change as a user edit. The previous value is restored instead of
                     // false so that an enclosing load stays marked.
                     bool bStatusOld = this._loading;
                     this._loading = true;
                     (ctrlstop as CLCheckBox).Checked = TypeConvert.ToBool(drow["bstopflag"]);
                     this._loading = bStatusOld;
                 }
             }
        }
        #endregion

        #region -- 事件　--

        /// <summary>
        /// Re-entrancy guard: a second click that arrives while a handler is still running, for
        /// example while one of its message boxes is open, is ignored until the finally block
        /// clears the flag.
        /// </summary>
        private bool itemclicking = false; //会与下一个点击a冲突
        private void btn_Click(object sender, EventArgs e)
        {
            // Dispatch is by control Name, so a derived form can wire extra buttons with these
            // names to this handler.
            string btnName = (sender as Control).Name;
            if (itemclicking) return;
            itemclicking = true;
            try
            {
                switch (btnName)
                {
                    case "btnAdd": //添加
                        // Adding first resolves unsaved changes. If the user agrees to save but
                        // validation or the save fails, the new record is not started.
                        if (TrySaveItem())
                        {
                            AddItem();
                        }
                        break;
                    case "btnAddCopy":
                        if (TrySaveItem())
                        {
                            AddCopyItem();
                        }
                        break;
                    case "btnSave":
                        SaveItem();
                        break;
                    case "btnUndo":
                        Rebound();
                        break;
                    case "btnAuditing":
                        this.AuditingCode();
                        break;  
                    case "btnMoveFirst":
                        MoveToFirst();
                        break;
                    case "btnMovePrevious":
                        MoveToPrevious();
                        break;
                    case "btnMoveNext":
                        MoveToNext();
                        break;
                    case "btnMoveLast":
                        MoveToLast();
                        break;
                    case "btnExit": //退出
                        this.Close();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the actions, including a failed save that was rolled back,
                // ends up as an error box titled with the form caption. The form stays in its
                // current state.
                MsgBox.ShowErrorMessage(ex.Message, Text);
            }
            finally
            {
                itemclicking = false;
            }
        }

        /// <summary>
        /// 获取父明细
        /// </summary>
        /// <returns></returns>
        private string GetParentCode()
        {
            // With no parent control, an empty parent code is passed to the code generator.
            if (this._txtParent == null)
            {
                return string.Empty;
            }

            // A plain text parent gives its typed text. A reference parent gives its resolved key
            // value instead of the displayed text.
            if (this._txtParent.ReferenceCode.Length == 0)
            {
                return this._txtParent.Text;
            }
            else
            {
                return this._txtParent.KeyValue;
            }
        }

        /// <summary>
        /// Writes a generated code into the primary-key text box. This sets the control text and
        /// may therefore fire its change event. AddItem and AddCopyItem reset the change flag
        /// afterwards through SetBarStatus.
        /// </summary>
        protected virtual void NewCode()
        {
            Control ctrl = clGroupBox1.Controls[this._dalTable.PrimaryKey];
            if (ctrl != null)
            {
                ctrl.Text = this._dalTable.NewCode(GetParentCode());
            }
        }

        /// <summary>
        /// 从临时记录中删除新的编码，或者断线不保存下，临时Code文件中移除数据，否则无法重用编码
        ///此功能需要注意如果使用随笔录入功能，即使不新增数据，也必须调用本函数，否则将无法重用编码
        /// </summary>
        protected virtual void RemoveNewCode()
        {
            // Releases a code reserved by NewCode that was never saved. It is called on save,
            // load, undo and close so that the code can be issued again.
            this._dalTable.RemoveNewCode();
        }

        /// <summary>
        /// Hook for derived forms to fill defaults. It runs after the new code is generated and
        /// before the toolbar switches to editing.
        /// </summary>
        protected virtual void SetDefalultValue()
        {
        }

        /// <summary>
        /// 清空主键以外的所有值
        /// </summary>
        protected virtual void ClearItem()
        {
            // The parent selection is captured before clearing and restored afterwards, so
            // consecutive additions keep the same parent.
            string pcode = string.Empty;
            string pname = string.Empty;
            if (this._txtParent != null)
            {
                pcode = this._txtParent.KeyValue;
                pname = this._txtParent.Text;
            }
            ClearText(this.clGroupBox1.Controls);
            foreach (XtraTabPage page in this.tabControl.TabPages)
            {
                ClearText(page.Controls);
            }
            // Restoration depends on the parent's text, not its key. A parent with a key but no
            // text is left cleared.
            if (pname.Length > 0)
            {
                this._txtParent.KeyValue = pcode;
                this._txtParent.Text = pname;
            }

            #region 取消审核状态，控制是否显示审核
            if (lblStatus.Enabled)
            {
                btnAuditing.Text = "审核(&A)";
                lblStatus.Text = "未审核";
            }
            #endregion
        }

        private void ClearText(Control.ControlCollection controls)
        {
            foreach (Control ctl in controls)
            {
                // Only text-style controls are cleared. Check boxes and grids keep their last
                // values, and AddItem relies on SetDefalultValue to reset them where needed.
                if (ctl is CLButtonEdit)
                {
                    ctl.Text = string.Empty;
                    if ((ctl as CLButtonEdit).ReferenceCode.Length > 0)
                    {
                        (ctl as CLButtonEdit).KeyValue = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        public virtual void AddItem()
        {
            //据此进行添加，已获取默认编码
            ClearItem();
            // Clearing and generating the code can fire change events that move the status to
            // Edit. SetBarStatus then resets the change flag, and the status is set to Add last so
            // it wins.
            NewCode();
            SetDefalultValue();
            SetBarStatus(true);                         //切换工具栏
            _status = OrderStatusEnum.Add;          //切换到新加状态  
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        public virtual void AddItem(string parentCode)
        {
            // This overload needs a parent control. An empty parentCode keeps the parent that is
            // already shown.
            if (this._txtParent == null)
            {
                throw new Exception("你必须指定父亲档案的文本框！");
            }

            this._status = OrderStatusEnum.Nothing;         //该状态用于解决下面两句的产生点击后但清空明细事件导致编码变为新加的问题
            if (this._txtParent != null && parentCode.Length > 0)
            {
                if (this._txtParent.ReferenceCode.Length == 0)
                {
                    this._txtParent.Text = parentCode; //使用此种方法赋值时，其他对应的字段无法获取
                }
                else
                {
                    // Resolving through the reference also fills any fields that depend on the
                    // parent, which assigning Text alone does not.
                    this._txtParent.PerformReferenceBaseItem(parentCode);
                }
            }
            this.SetAuditingShowStatus(null);     //切换到未审核
            AddItem();
        }

        /// <summary>
        /// 新复制新建
        /// </summary>
        public virtual void AddCopyItem()
        {
            //据此进行添加，已获取默认编码
            NewCode();
            // Unlike AddItem, nothing is cleared, so every current field value is carried into the
            // new record and only the key code and defaults change.
            SetDefalultValue();
            SetBarStatus(true);                         //切换工具栏
            _status = OrderStatusEnum.Add;          //切换到新加状态  
            this.SetAuditingShowStatus(null);       //切换到未审核
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        private bool DeleteItem()
        {
            // Deletes the record last loaded or saved, identified by _prePrimaryKeyValue, and only
            // after confirmation.
            if (MsgBox.ShowQuestionMessage("你确定要删除吗?", "删除") == DialogResult.No)
            {
                return false;
            }

            return this.DeleteItem(_prePrimaryKeyValue);
        }

        public virtual bool DeleteItem(string primaryKeyValue)
        {
            // No reload follows. The caller decides what to show after the row is removed.
            _dalTable.DeleteRow(primaryKeyValue);
            this._hadchanged = true;
            return true;
        }

        /// <summary>
        /// 编辑档案，返回编辑状态
        /// </summary>
        public virtual void EditItem()
        {
            // Entered implicitly by the first user change. Navigation and auditing are disabled
            // until the record is saved or undone.
            this.SetBarStatus(true);
            _status = OrderStatusEnum.Edit;
        }

        /// <summary>
        /// 增加验证
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateItem()
        {
            // The group box is checked before the tab pages, and the first failure stops
            // validation with focus on that field.
            if(!this.ValidateItem(this.clGroupBox1.Controls))
            {
                return false;
            }
            foreach (XtraTabPage page in this.tabControl.TabPages)
            {
                if (!this.ValidateItem(page.Controls))
                {
                    return false;
                }
            }
            return true;
        }

        private bool ValidateItem(Control.ControlCollection controls)
        {
            CLButtonEdit txt = null;
            foreach (Control ctl in controls)
            {
                if (ctl is CLButtonEdit)
                {
                    txt = ctl as CLButtonEdit;
                    // Only CLButtonEdit controls with AllowEmpty false are checked, and whitespace
                    // counts as a value.
                    if (!txt.AllowEmpty && txt.Text.Length == 0)
                    {
                        MsgBox.ShowErrorMessage(txt.Caption + "不允许为空！", this.Text);
                        txt.Focus();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存档案
        /// </summary>
        /// <returns></returns>
        protected virtual void SaveItem()
        {
            // A validation failure returns without throwing and leaves _status unchanged.
            // TrySaveItem uses this to detect that the save did not happen.
            if (!this.ValidateItem())
            {
                return;
            }

            DataRow drow = null;
            //超级BOM里面有新增后要保存关系的关系的情况,在SetItemValueToDataRow的事件中有数据处理
            if (_status == OrderStatusEnum.Add)
            {
                // Adding creates a fresh row. Editing reuses the single loaded row at index 0, so
                // the table is expected to hold only the current record.
                drow = this._dalTable.AddRow();
            }
            else //编辑模式
            {
                //检查记录是否被删除等
                drow = (this._dalTable.DataTable.Rows.Count == 0 ? null : this._dalTable.DataTable.Rows[0]);
                if (drow == null)
                {
                    throw new Exception("记录已经不存在，可能已经被删除或者变更！");
                }
            }
            // Values are copied into the row before the transaction starts, so a rollback does not
            // undo them in the in-memory row.
            this.SetItemValueToDataRow(drow);

            this._dalTable.BeginTran();
            try
            {
                // Writing the record, releasing the reserved code and the optional auto-approval
                // all share one transaction, and a failure in any of them undoes the rest.
                this.UpdateItemToDB();
                this.RemoveNewCode();
                //自动审核
                if (this._autoAudit && this.btnAuditing.Enabled && TypeConvert.ToInt(_dalTable.RowMain["iauditing"]) == 0)         //为0才继续
                {
                    // Approval uses the key just written to the row, not _prePrimaryKeyValue,
                    // which still refers to the previous record at this point.
                    if (this._dalTable.AuditingCode(TypeConvert.ToString(drow[this._dalTable.PrimaryKey]), 1, LoginInformation.LoginUserShowName))
                    {
                        this.SetAuditingShowStatus(_dalTable.RowMain);    //设置审核状态
                    }
                }
                this._dalTable.CommitTran();
            }
            catch
            {
                this._dalTable.RollbackTran();
                // Rethrown after rollback. The form stays in Add or Edit, and the caller's catch
                // shows the message.
                throw;
            }
            // These updates run only after a successful commit, so a failed save leaves the
            // navigation key and the change flag untouched.
            _prePrimaryKeyValue = TypeConvert.ToString(drow[this._dalTable.PrimaryKey]);
            this._hadchanged = true;
            _status = OrderStatusEnum.Nothing;
            this.SetBarStatus(false);                       //设置工具栏
        }

        /// <summary>
        /// 保存到数据库
        /// </summary>
        protected virtual void UpdateItemToDB()
        {
            // Virtual so that derived forms can write extra tables inside the same transaction
            // opened by SaveItem.
            this._dalTable.UpdateRow();
        }

        /// <summary>
        /// 尝试保存
        /// </summary>
        /// <returns></returns>
        private bool TrySaveItem()
        {
            // During a load, no prompt is needed and the action goes ahead.
            if (_loading)
            {
                return true;
            }

            if (_hasChangeText)
            {
                if (_status == OrderStatusEnum.Add || _status == OrderStatusEnum.Edit)
                {
                    // Answering No discards the changes and lets the caller go on. Answering Yes
                    // saves, and a save that fails validation returns false so the caller stops.
                    DialogResult result = MsgBox.ShowQuestionMessage("数据已经变更，是否要保存？", this.Text);
                    if (result == DialogResult.No)
                    {
                        return true;
                    }
                    this.SaveItem();

                    // A successful save resets the status to Nothing. An early return from
                    // validation leaves Add or Edit, so this reports false.
                    return _status == OrderStatusEnum.Nothing;
                }
            }
            return true;
        }

        #region 审核与反审核

        /// <summary>
        /// 审核/弃审
        /// </summary>
        protected virtual void AuditingCode()
        {
            // Auditing needs a record that has been loaded or saved. In the middle of an add,
            // there is nothing to act on yet.
            if (this._dalTable.RowMain == null || this._prePrimaryKeyValue.Length == 0)
            {
                return;
            }

            // The stored value picks the action. 0 means approve now, and any other value, whether
            // approved (1) or rejected (-1), means un-audit.
            if (TypeConvert.ToInt(this._dalTable.RowMain["iauditing"]) == 0) //审核
            {
                if (!this._allowAuditing)
                {
                    MsgBox.ShowErrorMessage("你没有审核的权限！", "审核");
                    return;
                }

                //选择审核通过、不通过
                List<string> option = new List<string>(new string[] { "同意", "不同意" });
                frmSelectOption frm = new frmSelectOption("是否同意添加档案", option);
                // The option form may dispose itself during construction. In that case nothing is
                // shown and nothing changes.
                if (frm.IsDisposed)
                {
                    return;
                }

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Choice index 0 (agree) stores 1. Any other choice stores -1, which
                    // SetAuditingShowStatus displays as rejected.
                    int verifyState = frm.SelectedIndex == 0 ? 1 : -1;
                    if (this._dalTable.AuditingCode(this._prePrimaryKeyValue, verifyState, LoginInformation.LoginUserShowName))
                    {
                        // The display is refreshed from the data class's main row, which is
                        // expected to reflect the new state after a successful call.
                        this.SetAuditingShowStatus(this._dalTable.RowMain);
                    }
                }
            }
            else
            {
                if (!this._allowUnAuditing)
                {
                    MsgBox.ShowErrorMessage("你没有弃审的权限！", "弃审");
                    return;
                }

                if (MsgBox.ShowQuestionMessage("确定要进行弃审吗？", "弃审") == DialogResult.No)
                {
                    return;
                }

                //弃审空间给予处理
                if (this._dalTable.UnauditingCode(this._prePrimaryKeyValue))
                {
                    this.SetAuditingShowStatus(this._dalTable.RowMain);
                }
            }
        }
        #endregion

        /// <summary>
        /// 赋值给dataRow
        /// </summary>
        /// <param name="drow"></param>
        protected virtual void SetItemValueToDataRow(DataRow drow)
        {
            // Column mapping goes by control name, so a control whose name is not a column of the
            // data table is skipped.
            SetItemValueToDataRow(drow,this.clGroupBox1.Controls);
            foreach (XtraTabPage page in this.tabControl.TabPages)
            {
                SetItemValueToDataRow(drow, page.Controls);
            }

            //审核后不能弃审(改回来)，没法弃审
            if (this.lblStatus.Enabled && _status == OrderStatusEnum.Add)
            {
                // A newly added record always starts unapproved and in use (bstopflag 0, as the
                // lists filter it). Otherwise a record stopped before approval could not be edited
                // once approved.
                drow["iauditing"] = 0;
                drow["bstopflag"] = false; //未审核的状态下，此状态一定为启用。否则审核后禁用的情况下无法编辑处理了
            }
        }

        /// <summary>
        /// 子表赋值
        /// </summary>
        /// <param name="drow"></param>
        protected void SetItemValueToDataRow(DataRow drow, Control.ControlCollection controls)
        {
            #region [子表赋值]
            // Column presence and types are taken from the data class's table, so drow must share
            // that schema.
            DataColumnCollection dcol = _dalTable.DataTable.Columns;

            foreach (Control ctl in controls)
            {
                if (ctl is CLButtonEdit)
                {
                    if (!dcol.Contains(ctl.Name))
                    {
                        continue;
                    }

                    CLButtonEdit txt = ctl as CLButtonEdit;
                    // Disabled boxes are treated as read-only and never written back, even when
                    // they are bound to a column.
                    if (!txt.Enabled)
                    {
                        //有时Enabled=false，值依然会赋于控件对应的字段
                        continue;
                    }
                    Type fldType = dcol[ctl.Name].DataType;

                    switch (txt.AsTextEditType)
                    {
                        case TextEditTypeEnum.TextEdit:
                        case TextEditTypeEnum.MemoEdit:
                            // Text boxes write only string, decimal, int and long columns. For any
                            // other column type, such as DateTime, this case writes nothing.
                            if (fldType == typeof(string))
                            {
                                drow[ctl.Name] = txt.Text;
                            }
                            else if (fldType == typeof(decimal))
                            {
                                // Converted through TypeConvert, so for example "12.50" becomes
                                // 12.50m. What an unparsable text turns into depends on
                                // TypeConvert.
                                drow[ctl.Name] = TypeConvert.ToDecimal(txt.Text);
                            }
                            else if (fldType == typeof(int))
                            {
                                drow[ctl.Name] = TypeConvert.ToInt(txt.Text);
                            }
                            else if (fldType == typeof(long))
                            {
                                drow[ctl.Name] = TypeConvert.ToLng(txt.Text);
                            }
                            break;
                        case TextEditTypeEnum.ButtonEdit:
                            // A reference box without a display column stores the referenced key.
                            // An empty key is written as DBNull instead of an empty string.
                            if (txt.ReferenceCode.Length > 0 && txt.ReferenceDisplayColName.Length == 0)
                            {
                                //选择某个档案类型，替代textedit,保存的时候表字段也是取档案资料中对应的字段
                                drow[ctl.Name] = txt.KeyValue.Length == 0 ? (object)DBNull.Value : txt.KeyValue; //"" or DBNull.Value return false
                            }
                            else
                            {
                                drow[ctl.Name] = txt.Text;
                            }
                            break;
                        case TextEditTypeEnum.ComboBoxEdit:
                        case TextEditTypeEnum.ImageComboBoxEdit:
                            if (fldType == typeof(int))
                            {
                                // An int column stores the item position. Nothing selected (-1)
                                // becomes DBNull, and LoadRowDataToForm maps DBNull back to -1.
                                drow[ctl.Name] = txt.SelectedIndex < 0 ? (object)DBNull.Value : txt.SelectedIndex;
                            }
                            else if (fldType == typeof(string)) //也可以用comboitem用option[0]0，储存code
                            {
                                // A locked combo whose items are ComboItem objects stores the
                                // selected item's code instead of its caption. An empty text
                                // stores DBNull.
                                if (txt.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor && txt.Items.Count > 0 && txt.Items[0] is ComboItem)
                                {
                                    if (txt.Text.Length == 0)
                                    {
                                        drow[ctl.Name] = DBNull.Value;
                                    }
                                    else
                                    {
                                        drow[ctl.Name] = ((ComboItem)txt.SelectedItem).ItemCode;
                                    }
                                }
                                else
                                {
                                    drow[ctl.Name] = txt.Text;
                                }
                            }
                            break;
                        case TextEditTypeEnum.DateEdit: //会出现四舍五入的情况
                            // Dates go through ToDBDateTime from the displayed text, so the
                            // precision saved is the precision of the control's format.
                            drow[ctl.Name] = TypeConvert.ToDBDateTime(txt.Text);
                            break;
                        default:
                            // Other edit types, including TimeEdit, store the raw control text.
                            drow[ctl.Name] = txt.Text;
                            break;
                    }
                }
                else if (ctl is CLCheckBox && dcol.Contains(ctl.Name))
                {
                    // Check boxes are written only to bool columns. Any other column type is
                    // ignored.
                    if (dcol[ctl.Name].DataType == typeof(bool))
                    {
                        drow[ctl.Name] = (ctl as CLCheckBox).Checked;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 撤销编辑的内容，重绑数据
        /// </summary>
        protected virtual void Rebound()
        {
            //从临时记录中删除新的编码，或者断线不保存下，临时Code文件中移除数据，否则无法重用编码
            //此功能需要注意如果使用随笔录入功能，即使不新增数据，也必须调用本函数，否则将无法重用编码
            RemoveNewCode();

            //上一次主键为空，说明是新添，此时先撤销对应的业务主表在数据库中插入的记录
            if (_prePrimaryKeyValue.Length == 0)
            {
                // With no previous key, the form was never bound to a saved record. It falls back
                // to the last record, or to a blank new one when the table is empty.
                DataRow dr = this._dalTable.MoveToLastRow();
                if (dr != null)
                {
                    LoadItem(dr);
                }
                else
                {
                    this.AddItem();
                }
            }
            else
            {
                // Reloads the last loaded or saved record from the data class, discarding the
                // edits shown on screen.
                LoadItem(_prePrimaryKeyValue);
            }
        }

        /// <summary>
        /// 读取并加载档案
        /// </summary>
        /// <param name="primaryKeyValue">需要读取的档案的主键</param>
        public virtual void LoadItem(string primaryKeyValue)
        {
            // A key that cannot be found gives a null row, which LoadItem(DataRow) ignores, so the
            // screen keeps its current content.
            DataRow drow = this._dalTable.LoadRow(primaryKeyValue);
            this.LoadItem(drow);
        }

        /// <summary>
        /// 读取并加载档案
        /// </summary>
        /// <param name="drow">需要加载的档案数据行</param>
        public virtual void LoadItem(DataRow drow)
        {
            // The navigation helpers rely on this: moving past either end returns null and leaves
            // the current record displayed.
            if (drow == null)
            {
                return;
            }

            // Any code reserved for an unsaved new record is released before the screen is
            // replaced.
            this.RemoveNewCode();
            // Every programmatic change made to the controls during the load is ignored by the
            // change handlers while this flag is set.
            _loading = true;
            try
            {
                LoadRowDataToForm(drow);

                _prePrimaryKeyValue = drow[this._dalTable.PrimaryKey].ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Cleared even when binding throws, so later user edits are still tracked.
                _loading = false;
            }

            SetAuditingShowStatus(drow);

            // Leaves the form in browse mode with navigation enabled and the change flag cleared.
            _status = OrderStatusEnum.Nothing;
            SetBarStatus(false);
        }

        /// <summary>
        /// 移至第一个数据
        /// </summary>
        public void MoveToFirst()
        {
            DataRow drow = this._dalTable.MoveToFirstRow();
            this.LoadItem(drow);
        }

        /// <summary>
        /// 上一条
        /// </summary>
        public void MoveToPrevious()
        {
            // Previous and next are found relative to the currently shown key, so before any load
            // they start from an empty key.
            DataRow drow = this._dalTable.MoveToPreviousRow(this._prePrimaryKeyValue);
            this.LoadItem(drow);
        }

        /// <summary>
        /// 下一条
        /// </summary>
        public void MoveToNext()
        {
            DataRow drow = this._dalTable.MoveToNextRow(this._prePrimaryKeyValue);
            this.LoadItem(drow);
        }

        /// <summary>
        /// 移至最后一个数据
        /// </summary>
        public void MoveToLast()
        {
            DataRow drow = this._dalTable.MoveToLastRow();
            this.LoadItem(drow);
        }

        /// <summary>
        /// 从MDI加载数据到窗体
        /// </summary>
        /// <param name="drow">行</param>
        protected virtual void LoadRowDataToForm(DataRow drow)
        {
            LoadRowDataToForm(drow, this.clGroupBox1.Controls);
            // Tab pages are bound after the group box, so a tab control sharing a name with a
            // group box control is assigned last.
            for (int i = 0; i < this.tabControl.TabPages.Count; i++)
            {
                XtraTabPage page = this.tabControl.TabPages[i];
                LoadRowDataToForm(drow, page.Controls);
            }
        }

        /// <summary>
        /// 从MDI加载数据到wingItems
        /// </summary>
        /// <param name="drow">行</param>
        /// <param name="controls">容器</param>
        protected void LoadRowDataToForm(DataRow drow,Control.ControlCollection controls)
        {
            // As when saving, the control names are looked up in the data class's table while
            // values are read from drow, so both must share columns.
            DataColumnCollection dcol = _dalTable.DataTable.Columns;
            foreach (Control ctl in controls)
            {
                try
                {
                    if (ctl is CLButtonEdit)
                    {
                        if (!dcol.Contains(ctl.Name))
                        {
                            continue;
                        }
                        Type fldType = dcol[ctl.Name].DataType;
                        CLButtonEdit txt = ctl as CLButtonEdit;
                        switch (txt.AsTextEditType)
                        {
                            case TextEditTypeEnum.TextEdit:
                            case TextEditTypeEnum.MemoEdit:
                                if (drow[ctl.Name] == DBNull.Value)
                                {
                                    txt.EditValue = string.Empty;
                                }
                                else
                                {
                                    //注意格式话应该使用控件的设置格式化，drow不可能又保存了原始和格式化后的小数位
                                    if (txt.FormatType == FormatType.None)
                                    {
                                        // Unformatted and non-numeric formats take the raw value.
                                        // Only Numeric formats are converted to text.
                                        txt.EditValue = drow[ctl.Name];
                                    }
                                    else if (txt.FormatType == FormatType.Numeric)
                                    {
                                        // Numeric values are formatted with the control's own
                                        // format. For example, 12.5 with "0.00" shows as "12.50".
                                        txt.EditValue = TypeConvert.ToDecimal(drow[ctl.Name]).ToString(txt.FormatString);
                                    }
                                    else
                                    {
                                        txt.EditValue = drow[ctl.Name];
                                    }
                                }
                                break;
                            case TextEditTypeEnum.ButtonEdit:
                                if (txt.ReferenceCode.Length > 0)
                                {
                                    // Reference boxes are resolved through their reference with
                                    // the stored code, so dependent display fields are filled as
                                    // well. A DBNull value is passed as a string.
                                    txt.PerformReferenceBaseItem(TypeConvert.ToString(drow[ctl.Name]));
                                }
                                else
                                {
                                    txt.EditValue = drow[ctl.Name];
                                }
                                break;
                            case TextEditTypeEnum.ComboBoxEdit:
                            case TextEditTypeEnum.ImageComboBoxEdit:
                                if (fldType == typeof(int))
                                {
                                    // DBNull clears the selection (-1), mirroring how
                                    // SetItemValueToDataRow saves an empty selection.
                                    txt.SelectedIndex = drow[ctl.Name] == DBNull.Value ? -1 : TypeConvert.ToInt(drow[ctl.Name]);
                                }
                                else if (fldType == typeof(string))
                                {
                                    if (txt.TextEditStyle == TextEditStyles.DisableTextEditor && txt.Items.Count > 0 && txt.Items[0] is ComboItem)
                                    {
                                        if (drow[ctl.Name] == DBNull.Value)
                                        {
                                            txt.Text = string.Empty;
                                        }
                                        else
                                        {
                                            //选择code数据对应的选项(如果combo基于ComboItem定义items)
                                            txt.SelectComboItem(drow[ctl.Name].ToString());
                                        }
                                    }
                                    else
                                    {
                                        txt.Text = TypeConvert.ToString(drow[ctl.Name]);
                                    }
                                }
                                break;
                            case TextEditTypeEnum.DateEdit: //直接使用edvalue的话会出现不带时分秒的问题,drow值是带出秒的，中间有转换
                                // The text is formatted with the control's format string so that
                                // the time part in the row is shown only when the format includes
                                // it.
                                txt.Text = drow[ctl.Name] == DBNull.Value ? string.Empty : TypeConvert.ToDate(drow[ctl.Name]).ToString(txt.FormatString);
                                break;
                            case TextEditTypeEnum.TimeEdit:
                                string sTime = TypeConvert.ToString(drow[ctl.Name]);
                                if (sTime.Length == 0)
                                {
                                    sTime = "00:00:00";
                                }
                                // A stored time string is joined to a fixed date for the editor.
                                // For example, "08:30:00" becomes 2000-01-01 08:30:00, and an
                                // empty value becomes midnight.
                                txt.EditValue = DateTime.Parse("2000-01-01" + " " + sTime);
                                break;
                            default:
                                txt.Text = TypeConvert.ToString(drow[ctl.Name]);
                                break;
                        }
                    }
                    else if (ctl is CLCheckBox && dcol.Contains(ctl.Name))
                    {
                        if (dcol[ctl.Name].DataType == typeof(bool))
                        {
                            (ctl as CLCheckBox).Checked = TypeConvert.ToBool(drow[ctl.Name]);
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 创建用户自定义栏目
        /// </summary>
        protected void CreateUserDefineItem(DataTable tblUserDefine, Control ctlContainer)
        {
            // Builds one editor per definition row and adds it to the given container. The field
            // code becomes the control name, which is what binds it to a column.
            CLButtonEdit txt = null;
            int iCount = 0;
            foreach (DataRow row in tblUserDefine.Rows)
            {
                #region 创建控键
                txt = new CLButtonEdit();
                // Unrecognised type names fall back to plain string input. Numeric fields show up
                // to six decimals without trailing zeros.
                switch (row["cdatatype"].ToString())
                {
                    case "文本":
                        txt.DataType = DataTypeEnum.String;
                        break;
                    case "整型":
                        txt.DataType = DataTypeEnum.Int;
                        break;
                    case "数字":
                        txt.DataType = DataTypeEnum.Numeric;
                        txt.FormatString = "0.######";
                        break;
                    case "日期":
                        txt.AsTextEditType = TextEditTypeEnum.DateEdit;
                        txt.DataType = DataTypeEnum.DateTime;
                        break;
                    default:
                        txt.DataType = DataTypeEnum.String;
                        break;
                }
                // 0 means free input, 1 a reference to the table named in creftable, and 2 a fixed
                // list taken from creflist.
                int iSource = TypeConvert.ToInt(row["idatasource"]);
                if (iSource > 0)
                {
                    if (iSource == 1)
                    {
                        txt.AsTextEditType = TextEditTypeEnum.ButtonEdit;
                        txt.ReferenceCode = TypeConvert.ToString(row["creftable"]);
                    }
                    else if (iSource == 2)
                    {
                        string sValue = TypeConvert.ToString(row["creflist"]);
                        txt.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                        // A leading '|' makes the list editable, and splitting then yields an
                        // empty first item. For example, "|A|B" gives "", "A", "B", while "A|B"
                        // gives a locked list of "A" and "B".
                        if (sValue.StartsWith("|"))
                        {
                            txt.TextEditStyle = TextEditStyles.Standard;
                        }
                        else
                        {
                            txt.TextEditStyle = TextEditStyles.DisableTextEditor;
                        }
                        string[] aValues = sValue.Split(new char[] { '|' });
                        // The items are plain strings, not ComboItem objects, so these combos save
                        // and load their text, not a code.
                        txt.Items.AddRange(aValues);
                    }
                }

                txt.BackColor = Color.Transparent;
                txt.Caption = row["citemcaption"].ToString();
                txt.Name = row["cfldcode"].ToString();
                txt.Size = new Size(172, 21);
                //当前行数
                if (iCount % 2 == 1)
                {
                    txt.Location = new Point(198, 15 + (iCount / 2) * 27);
                }
                else
                {
                    txt.Location = new Point(4, 15 + (iCount / 2) * 27);
                }
                ctlContainer.Controls.Add(txt);
                iCount += 1;
                #endregion
            }
        }

        /// <summary>
        /// Turns the first user change into edit mode. EditItem runs before the flag is set because
        /// its SetBarStatus call clears the flag. Users without edit rights can type without the
        /// form ever entering Edit.
        /// </summary>
        protected void edit_TextChange(object sender, EventArgs e)
        {
            if (_loading)
            {
                return;
            }

            if (this._allowEdit)
            {
                if (_status == OrderStatusEnum.Nothing)
                {
                    EditItem();
                }

                if (!_hasChangeText)
                {
                    _hasChangeText = true;
                }
            }
        }

        /// <summary>
        /// Same rules as edit_TextChange, applied to grid cell edits.
        /// </summary>
        protected void gridview_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (_loading)
            {
                return;
            }

            if (this._allowEdit)
            {
                if (_status == OrderStatusEnum.Nothing)    
                {
                    EditItem();
                }

                if (!_hasChangeText)
                {
                    _hasChangeText = true;
                }
            }
        }

        private void gridview_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
        }

        /// <summary>
        /// Closing offers to save pending changes. A failed or invalid save, or any exception,
        /// cancels the close so that the data is not lost silently.
        /// </summary>
        private void AdvanceBaseItemFormEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!this.TrySaveItem())
                {
                    e.Cancel = true;
                    return;
                }

                // Releases a reserved but unsaved code so that it can be issued again later.
                this.RemoveNewCode(); //从临时记录中删除新的编码，或者断线不保存下，临时Code文件中移除数据，否则无法重用编码
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                e.Cancel = true;
            }
        }

        private void AdvanceBaseItemFormEdit_Shown(object sender, EventArgs e)
        {
            // Any change flagged before the form appeared, for example by a save done during
            // setup, is not reported through ChangedData.
            _hadchanged = false;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the : contents of this method with the code editor.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposes designer components only when called from Dispose and not from a finalizer,
			// then lets the base form release its controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Every toolbar button shares btn_Click. The audit button and status
		/// label start hidden and disabled until InitBaseItemPara finds an iauditing column.
		/// </summary>
		private void InitializeComponent()
		{
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.lblStatus = new TALVITOR.Win.Forms.CLLabelSimple();
            this.tabControl = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.btnAdd = new TALVITOR.Win.Forms.CLButton();
            this.btnAddCopy = new TALVITOR.Win.Forms.CLButton();
            this.btnMoveFirst = new TALVITOR.Win.Forms.CLButton();
            this.btnUndo = new TALVITOR.Win.Forms.CLButton();
            this.btnSave = new TALVITOR.Win.Forms.CLButton();
            this.btnMovePrevious = new TALVITOR.Win.Forms.CLButton();
            this.btnMoveNext = new TALVITOR.Win.Forms.CLButton();
            this.btnMoveLast = new TALVITOR.Win.Forms.CLButton();
            this.btnExit = new TALVITOR.Win.Forms.CLButton();
            this.btnAuditing = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox1.Controls.Add(this.lblStatus);
            this.clGroupBox1.Controls.Add(this.tabControl);
            this.clGroupBox1.Location = new System.Drawing.Point(2, 3);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(330, 293);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "资料";
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Enabled = false;
            this.lblStatus.ForeColor = System.Drawing.Color.Blue;
            this.lblStatus.Location = new System.Drawing.Point(281, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(41, 12);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "未审核";
            this.lblStatus.Visible = false;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(3, 60);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.xtraTabPage1;
            this.tabControl.Size = new System.Drawing.Size(324, 230);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(317, 200);
            this.xtraTabPage1.Text = "基本信息";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(337, 21);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(63, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加(&A)";
            this.btnAdd.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnAddCopy
            // 
            this.btnAddCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddCopy.Location = new System.Drawing.Point(337, 45);
            this.btnAddCopy.Name = "btnAddCopy";
            this.btnAddCopy.Size = new System.Drawing.Size(63, 23);
            this.btnAddCopy.TabIndex = 2;
            this.btnAddCopy.Text = "复制添加";
            this.btnAddCopy.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnMoveFirst
            // 
            this.btnMoveFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveFirst.Location = new System.Drawing.Point(337, 153);
            this.btnMoveFirst.Name = "btnMoveFirst";
            this.btnMoveFirst.Size = new System.Drawing.Size(63, 23);
            this.btnMoveFirst.TabIndex = 4;
            this.btnMoveFirst.Text = "首个";
            this.btnMoveFirst.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUndo.Location = new System.Drawing.Point(337, 70);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(63, 23);
            this.btnUndo.TabIndex = 5;
            this.btnUndo.Text = "放弃(&U)";
            this.btnUndo.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(337, 95);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnMovePrevious
            // 
            this.btnMovePrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMovePrevious.Location = new System.Drawing.Point(337, 178);
            this.btnMovePrevious.Name = "btnMovePrevious";
            this.btnMovePrevious.Size = new System.Drawing.Size(63, 23);
            this.btnMovePrevious.TabIndex = 7;
            this.btnMovePrevious.Text = "上一个";
            this.btnMovePrevious.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnMoveNext
            // 
            this.btnMoveNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveNext.Location = new System.Drawing.Point(337, 203);
            this.btnMoveNext.Name = "btnMoveNext";
            this.btnMoveNext.Size = new System.Drawing.Size(63, 23);
            this.btnMoveNext.TabIndex = 8;
            this.btnMoveNext.Text = "下一个";
            this.btnMoveNext.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnMoveLast
            // 
            this.btnMoveLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveLast.Location = new System.Drawing.Point(337, 228);
            this.btnMoveLast.Name = "btnMoveLast";
            this.btnMoveLast.Size = new System.Drawing.Size(63, 23);
            this.btnMoveLast.TabIndex = 9;
            this.btnMoveLast.Text = "末个";
            this.btnMoveLast.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(337, 267);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(63, 23);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "退出(&X)";
            this.btnExit.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnAuditing
            // 
            this.btnAuditing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAuditing.Enabled = false;
            this.btnAuditing.Location = new System.Drawing.Point(337, 124);
            this.btnAuditing.Name = "btnAuditing";
            this.btnAuditing.Size = new System.Drawing.Size(63, 23);
            this.btnAuditing.TabIndex = 11;
            this.btnAuditing.Text = "审核(&A)";
            this.btnAuditing.Visible = false;
            this.btnAuditing.Click += new System.EventHandler(this.btn_Click);
            // 
            // AdvanceBaseItemFormEdit
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 298);
            this.Controls.Add(this.btnAuditing);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnMoveLast);
            this.Controls.Add(this.btnMoveNext);
            this.Controls.Add(this.btnMovePrevious);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnMoveFirst);
            this.Controls.Add(this.btnAddCopy);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvanceBaseItemFormEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmAdvanceBaseItemEdit";
            this.Shown += new System.EventHandler(this.AdvanceBaseItemFormEdit_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvanceBaseItemFormEdit_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
