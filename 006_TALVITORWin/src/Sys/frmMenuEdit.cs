/*
 * Dialog that creates a new menu folder under a parent code or edits an existing one, and exposes
 * the entered code, name and order to the caller after it closes with OK. The constructor picks
 * the mode. A non-empty menu id loads that row and locks the code box, while an empty id asks the
 * data layer for a new code under the parent. Confirm validates, then saves through the same
 * data-access object inside a transaction. The read-only state of the code box is what later tells
 * validation and saving which mode is active.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Sys
{
    public partial class frmMenuEdit : CLForm
    {
        /// <summary>
        /// One instance serves loading, code generation and the transactional save, so the
        /// transaction begun on confirm runs on this object.
        /// </summary>
        private TALVITOR.DAL.Sys.MenuItem _dalMenu;

        /// <summary>
        /// 菜单的顺序
        /// </summary>
        public int OrderIndex
        {
            get { return iorder.Text.ToInt(); }
        }

        /// <summary>
        /// 获取生成的菜单编码
        /// </summary>
        public string MenuId
        {
            get { return cmenuid.Text; }
        }

        /// <summary>
        /// 获取菜单名称
        /// </summary>
        public string MenuName
        {
            get { return cmenuname.Text; }
        }

        /// <summary>
        /// Create mode: passing an empty menu id makes the main constructor generate a new code.
        /// </summary>
        public frmMenuEdit(string menuParentId) : this(menuParentId, string.Empty)
        {
        }

        /// <summary>
        /// Kept for ValidateData, which checks a new code's length and prefix against it.
        /// </summary>
        private string _menuParentId = string.Empty;
        public frmMenuEdit(string menuParentId,string menuId)
        {
            InitializeComponent();

            try
            {
                this._dalMenu = new TALVITOR.DAL.Sys.MenuItem();
                _menuParentId = menuParentId;

                // menuId must not be null, since its Length is read directly. If no row is found,
                // name and order keep their designer defaults, but the code stays locked.
                if (menuId.Length > 0)
                {
                    cmenuid.Text = menuId;
                    cmenuid.ReadOnly = true;
                    bbegingroup.Enabled = false;
                    DataTable dtData = _dalMenu.LoadMenuItem(menuId);
                    if (dtData.Rows.Count > 0)
                    {
                        iorder.Text = dtData.Rows[0]["iorder"].ToInt().ToString();
                        cmenuname.Text = dtData.Rows[0]["cmenuname"].ToString();
                        bbegingroup.Checked = (dtData.Rows[0]["bbegingroup"]).ToBool();
                    }
                    this.Text = "修改目录";

                }
                else
                {
                    cmenuid.Text = this._dalMenu.NewMenuID(menuParentId);
                    iorder.Text = "0";
                    this.Text = "创建目录";
                }
            }
            catch(Exception ex)
            {
                // A failure here only shows the error, and the form opens with whatever fields
                // were already filled.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private bool ValidateData()
        {
            // A locked code belongs to an existing menu, so only new codes are checked.
            if (!cmenuid.ReadOnly)
            {
                // A code is the parent code plus two characters, as MenuItem.NewMenuID makes it. For
                // example, parent "11" requires four characters starting with "11", and an empty
                // parent accepts any two characters.
                if (cmenuid.Text.Length != _menuParentId.Length + 2)
                {
                    cmenuid.Focus();
                    MsgBox.ShowErrorMessage("菜单编码长度必须为" + (_menuParentId.Length + 2).ToString() + "位！", this.Text);
                    return false;
                }
                if (!cmenuid.Text.StartsWith(_menuParentId))
                {
                    cmenuid.Focus();
                    MsgBox.ShowErrorMessage("菜单编码必须以" + _menuParentId + "为前缀！", this.Text);
                    return false;
                }
            }

            // Runs in both modes. Only an empty name is rejected; a name of spaces passes.
            if (cmenuname.Text.Length == 0)
            {
                cmenuname.Focus();
                MsgBox.ShowErrorMessage("菜单名称不允许为空！", this.Text);
                return false;
            }
            return true;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateData())
                {
                    return;
                }

                this._dalMenu.BeginTran();
                try
                {
                    if (cmenuid.ReadOnly)
                    {
                        // Edit mode updates only name and order; the group check box is disabled
                        // in this mode.
                        _dalMenu.ModifyMyMenu(cmenuid.Text, cmenuname.Text, iorder.Text.ToInt());
                    }
                    else
                    {
                        _dalMenu.CreateMyMenu(cmenuid.Text, cmenuname.Text, false, 1, bbegingroup.Checked,iorder.Text.ToInt());
                    }

                    // The commit comes before DialogResult is set, so the caller gets OK only
                    // after the write is committed. On failure the transaction is rolled back and
                    // the exception rethrown to the outer handler, which shows it and keeps the
                    // dialog open.
                    this._dalMenu.CommitTran();
                }
                catch
                {
                    this._dalMenu.RollbackTran();
                    throw;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
