/*
 * Dialog that copies an existing query (账表) under a new name and adds a menu entry for the copy.
 * The constructor loads the source name and sub id; a sub id of "SP" selects the POS menu data
 * layer, and any other value selects the general menu layer. The parent-menu combo and lstMenu are
 * filled in the same order, so a combo index maps to a menu id. Choosing a parent fetches a new
 * menu id and order index. Confirm checks the inputs, then copies the query and creates the menu
 * inside transactions that are committed together or rolled back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItemChain;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 账表复制
    /// </summary>
    public class frmQueryCopy : CLForm
    {
        private System.ComponentModel.IContainer components = null;
        private CLGroupBox clGroupBox1;
        private CLButtonEdit txtSourceQueryName;
        private string _subId = string.Empty;
        private CLButton btnEnter;
        private CLButton btnCancel;
        private CLButtonEdit txtParentMenuId;
        private CLButtonEdit txtNewQueryName;
        private CLButtonEdit txtOrderIndex;
        private CLButtonEdit txtMenuId;
        private CLCheckBox buseinfranchisee;
        private CLCheckBox bbegingroup;
        private TALVITOR.DAL.Designer.Query _dalQuery;
        private TALVITOR.DAL.Sys.MenuItem _dalMenu;
        private POSMenuItem _dalPOSMenu;
        /// <summary>
        /// Menu ids in step with txtParentMenuId's items: index 0 is the derived root and later
        /// indexes are the loaded parent menus.
        /// </summary>
        private List<string> lstMenu;
        private int _sourceQueryId;
        private bool isPOS;

        /// <summary>
        /// 账表复制
        /// </summary>
        /// <param name="dalQuery"></param>
        /// <param name="sourceQueryId">账表在查询表的底层ID</param>
        public frmQueryCopy(int sourceQueryId, TALVITOR.DAL.Designer.Query dalQuery)
        {
            InitializeComponent();
            try
            {
                _sourceQueryId = sourceQueryId;
                _dalQuery = dalQuery;
                // If _init throws, for example because the source query is not found, the error is
                // shown and the form closes and disposes itself inside the constructor.
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clGroupBox1 = new CLGroupBox();
            this.txtParentMenuId = new CLButtonEdit();
            this.txtNewQueryName = new CLButtonEdit();
            this.txtOrderIndex = new CLButtonEdit();
            this.txtMenuId = new CLButtonEdit();
            this.txtSourceQueryName = new CLButtonEdit();
            this.btnEnter = new CLButton();
            this.btnCancel = new CLButton();
            this.buseinfranchisee = new CLCheckBox();
            this.bbegingroup = new CLCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buseinfranchisee.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtParentMenuId);
            this.clGroupBox1.Controls.Add(this.txtNewQueryName);
            this.clGroupBox1.Controls.Add(this.txtOrderIndex);
            this.clGroupBox1.Controls.Add(this.txtMenuId);
            this.clGroupBox1.Controls.Add(this.txtSourceQueryName);
            this.clGroupBox1.Location = new System.Drawing.Point(12, 3);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(333, 157);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "复制信息";
            // 
            // txtParentMenuId
            // 
            this.txtParentMenuId.AllowEmpty = false;
            this.txtParentMenuId.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.txtParentMenuId.BackColor = System.Drawing.Color.Transparent;
            this.txtParentMenuId.Caption = "所属目录";
            this.txtParentMenuId.Location = new System.Drawing.Point(18, 116);
            this.txtParentMenuId.Name = "txtParentMenuId";
            this.txtParentMenuId.Size = new System.Drawing.Size(297, 20);
            this.txtParentMenuId.TabIndex = 4;
            this.txtParentMenuId.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.txtParentMenuId.SelectedIndexChanged += new System.EventHandler(this.txtParentMenuId_SelectedIndexChanged);
            // 
            // txtNewQueryName
            // 
            this.txtNewQueryName.AllowEmpty = false;
            this.txtNewQueryName.BackColor = System.Drawing.Color.Transparent;
            this.txtNewQueryName.Caption = "新表名称";
            this.txtNewQueryName.EditValue = "";
            this.txtNewQueryName.Location = new System.Drawing.Point(18, 89);
            this.txtNewQueryName.Name = "txtNewQueryName";
            this.txtNewQueryName.Size = new System.Drawing.Size(297, 20);
            this.txtNewQueryName.TabIndex = 3;
            // 
            // txtOrderIndex
            // 
            this.txtOrderIndex.AllowEmpty = false;
            this.txtOrderIndex.BackColor = System.Drawing.Color.Transparent;
            this.txtOrderIndex.Caption = "顺序";
            this.txtOrderIndex.EditValue = "";
            this.txtOrderIndex.Location = new System.Drawing.Point(208, 62);
            this.txtOrderIndex.Name = "txtOrderIndex";
            this.txtOrderIndex.Size = new System.Drawing.Size(107, 20);
            this.txtOrderIndex.TabIndex = 2;
            // 
            // txtMenuId
            // 
            this.txtMenuId.BackColor = System.Drawing.Color.Transparent;
            this.txtMenuId.Caption = "菜单编码";
            this.txtMenuId.EditValue = "";
            this.txtMenuId.Location = new System.Drawing.Point(18, 62);
            this.txtMenuId.Name = "txtMenuId";
            this.txtMenuId.ReadOnly = true;
            this.txtMenuId.Size = new System.Drawing.Size(184, 20);
            this.txtMenuId.TabIndex = 1;
            this.txtMenuId.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            // 
            // txtSourceQueryName
            // 
            this.txtSourceQueryName.BackColor = System.Drawing.Color.Transparent;
            this.txtSourceQueryName.Caption = "来源账表";
            this.txtSourceQueryName.EditValue = "";
            this.txtSourceQueryName.Location = new System.Drawing.Point(18, 35);
            this.txtSourceQueryName.Name = "txtSourceQueryName";
            this.txtSourceQueryName.ReadOnly = true;
            this.txtSourceQueryName.Size = new System.Drawing.Size(297, 20);
            this.txtSourceQueryName.TabIndex = 0;
            this.txtSourceQueryName.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(355, 24);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 23);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(355, 53);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // buseinfranchisee
            // 
            this.buseinfranchisee.Location = new System.Drawing.Point(73, 165);
            this.buseinfranchisee.Name = "buseinfranchisee";
            this.buseinfranchisee.Properties.Caption = "加盟店菜单";
            this.buseinfranchisee.Size = new System.Drawing.Size(87, 19);
            this.buseinfranchisee.TabIndex = 6;
            // 
            // bbegingroup
            // 
            this.bbegingroup.Location = new System.Drawing.Point(14, 165);
            this.bbegingroup.Name = "bbegingroup";
            this.bbegingroup.Properties.Caption = "分组";
            this.bbegingroup.Size = new System.Drawing.Size(53, 19);
            this.bbegingroup.TabIndex = 5;
            // 
            // frmQueryCopy
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 187);
            this.Controls.Add(this.buseinfranchisee);
            this.Controls.Add(this.bbegingroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryCopy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "账表复制";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buseinfranchisee.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void _init()
        {
            string queryName, subId;
            _dalQuery.GetQueryNameAndSub(_sourceQueryId, out queryName, out subId);
            // An empty name means the source query was not found. The exception is caught by the
            // constructor.
            if (queryName.Length == 0)
            {
                throw new Exception("找不到来源查询表信息！");
            }
            _subId = subId;
            txtSourceQueryName.Text = queryName;
            txtNewQueryName.Text = queryName;
            // The "SP" test ignores case, so "sp" also takes the POS path.
            isPOS = _subId.Equals("SP", StringComparison.OrdinalIgnoreCase);
            string parentId = string.Empty;
            DataTable dtbPrant = null;
            if (isPOS)
            {
                // The POS menu layer is built on the query layer's connection, while the general
                // MenuItem is created without one.
                _dalPOSMenu = new POSMenuItem(_dalQuery.Connect);
                parentId = _dalPOSMenu.LoadMenuItemOfManager();
                dtbPrant = _dalPOSMenu.LoadQueryParentMenu(parentId);
                this.txtParentMenuId.Items.Add("门店账表");
                this.lstMenu = new List<string>();
                // The root id drops the last 2 characters of parentId here and the last 3 below.
                // For example, a 6-character parentId keeps its first 4 here. A parentId shorter
                // than that throws, which the constructor catches.
                this.lstMenu.Add(parentId.Substring(0, parentId.Length - 2));
                // lstMenu already holds the root id before SelectedIndex is set, so a
                // SelectedIndexChanged raised here finds index 0 filled.
                this.txtParentMenuId.SelectedIndex = 0;
                this.bbegingroup.Visible = true;
                this.buseinfranchisee.Visible = true;
            }
            else
            {
                _dalMenu = new TALVITOR.DAL.Sys.MenuItem();
                parentId = _dalMenu.LoadMenuItemOfManagerbySub(subId);
                dtbPrant = _dalMenu.LoadQueryParentMenu(parentId);
                this.txtParentMenuId.Items.Add("我的账表");
                this.lstMenu = new List<string>();
                this.lstMenu.Add(parentId.Substring(0, parentId.Length - 3));
                this.txtParentMenuId.SelectedIndex = 0;
            }
            // Each row is added to both lists in the same order, keeping the combo index and the
            // menu id aligned.
            foreach (DataRow row in dtbPrant.Rows)
            {
                lstMenu.Add(row["cmenuid"].ToString());
                this.txtParentMenuId.Items.Add(row["cmenuname"]);
            }

        }

        /// <summary>
        /// 选择所属目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtParentMenuId_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The selected index is looked up in lstMenu. An index out of range, such as -1,
                // throws and is shown as a 创建菜单ID error.
                string menuid = lstMenu[this.txtParentMenuId.SelectedIndex];
                if (isPOS)
                {
                    this.txtMenuId.Text = _dalPOSMenu.NewMenuID(menuid);
                    this.txtOrderIndex.Text = _dalPOSMenu.NewMenuOrderIndex(menuid).ToString();
                }
                else
                {
                    this.txtMenuId.Text = _dalMenu.NewMenuID(menuid);
                    this.txtOrderIndex.Text = _dalMenu.NewMenuOrderIndex(menuid).ToString();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "创建菜单ID");
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            // The checks run in order: menu id, non-empty name, a name different from the source,
            // then no menu with that name. Each failure shows a message and leaves the dialog
            // open.
            if (this.txtMenuId.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("菜单编码不能为空，请重新选择所属菜单！", this.Text);
                return;
            }
            if (this.txtNewQueryName.Text.Length == 0)
            {
                this.txtNewQueryName.Focus();
                MsgBox.ShowErrorMessage("请填写新账表名称！", this.Text);
                return;
            }
            // This comparison is exact and case-sensitive.
            if (this.txtNewQueryName.Text == this.txtSourceQueryName.Text)
            {
                this.txtNewQueryName.Focus();
                MsgBox.ShowErrorMessage("新的账表名称不能与来源账表冲突！", this.Text);
                return;
            }
            if (isPOS)
            {
                if (_dalPOSMenu.ExistsMenuName(this.txtMenuId.Text, this.txtNewQueryName.Text))
                {
                    this.txtNewQueryName.Focus();
                    MsgBox.ShowErrorMessage("已经存在名称为" + this.txtNewQueryName.Text + "的菜单，无法创建该账表！", this.Text);
                    return;
                }
            }
            else if (_dalMenu.ExistsMenuName(this.txtMenuId.Text, this.txtNewQueryName.Text))
            {
                this.txtNewQueryName.Focus();
                MsgBox.ShowErrorMessage("已经存在名称为" + this.txtNewQueryName.Text + "的菜单，无法创建该账表！", this.Text);
                return;
            }
            // A menu transaction is begun only on the non-POS path. The POS path opens only the
            // query transaction.
            _dalQuery.BeginTran();
            if (!isPOS)
            {
                _dalMenu.BeginTran();
            }
            try
            {
                int queryId = _dalQuery.CopyQuery(_sourceQueryId, this.txtNewQueryName.Text);
                // When CopyQuery returns 0 or less, no menu is created, but the commit and the
                // success message below still run.
                if (queryId > 0)
                {
                    if (isPOS)
                    {
                        _dalPOSMenu.CreatePOSMenu(this.txtMenuId.Text, this.txtNewQueryName.Text, true,
                        TypeConvert.ToInt(this.txtOrderIndex.Text), this.bbegingroup.Checked, this.buseinfranchisee.Checked);
                    }
                    else
                    {
                        _dalQuery.AyncOtherAccountQuery(_subId, this.txtNewQueryName.Text, false, false);
                        _dalMenu.CreateMyMenu(this.txtMenuId.Text, this.txtNewQueryName.Text, true,
                        5, this.bbegingroup.Checked, TypeConvert.ToInt(this.txtOrderIndex.Text));
                    }
                }
                // The query transaction is committed first, then the menu transaction for the
                // non-POS path.
                _dalQuery.CommitTran();
                if (!isPOS)
                {
                    _dalMenu.CommitTran();
                }
            }
            catch (Exception ex)
            {
                // On failure the menu transaction is rolled back before the query transaction. The
                // return keeps the dialog open so the user can retry or cancel.
                if (!isPOS)
                {
                    _dalMenu.RollbackTran();
                }
                _dalQuery.RollbackTran();
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
            MsgBox.ShowInformationMessage("复制单据到" + this.txtParentMenuId.Text + "完成！", this.Text);
            // Setting DialogResult closes a modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
