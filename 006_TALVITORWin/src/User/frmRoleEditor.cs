/*
 * A dialog for adding or editing one role (code, name and memo) in a role DataTable. The
 * constructor picks the mode: with no row the fields start empty, and with a row they are filled
 * from it. On confirm, ValidateData runs first. btnEnter_Click then writes the fields into the
 * row, creating and adding a new row when none exists, and hands the table to the role data object
 * to save. A failed save rolls back every pending change in the table.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.User
{
    public class frmRoleEditor : CLForm
    {
        private System.ComponentModel.IContainer components;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private CLButtonEdit cmemo;
        private CLButtonEdit crolename;
        private CLButtonEdit crolecode;
        private CLButton btnEnter;
        /// <summary>
        /// Closes the dialog through its Cancel DialogResult, so it needs no click handler.
        /// </summary>
        private CLButton clButton2;
        private TALVITOR.DAL.User.Role _role;
        /// <summary>
        /// Null means add mode until a save creates the row.
        /// </summary>
        private System.Data.DataRow _rowRole;
        private System.Data.DataTable _tblRole;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.cmemo = new TALVITOR.Win.Forms.CLButtonEdit();
            this.crolename = new TALVITOR.Win.Forms.CLButtonEdit();
            this.crolecode = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clButton2 = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.cmemo);
            this.clGroupBox1.Controls.Add(this.crolename);
            this.clGroupBox1.Controls.Add(this.crolecode);
            this.clGroupBox1.Location = new System.Drawing.Point(10, 7);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(304, 165);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "角色信息";
            // 
            // cmemo
            // 
            this.cmemo.BackColor = System.Drawing.Color.Transparent;
            this.cmemo.Caption = "备注      ";
            this.cmemo.Location = new System.Drawing.Point(32, 91);
            this.cmemo.Name = "cmemo";
            this.cmemo.SelectedItem = null;
            this.cmemo.Size = new System.Drawing.Size(238, 20);
            this.cmemo.TabIndex = 2;
            // 
            // crolename
            // 
            this.crolename.BackColor = System.Drawing.Color.Transparent;
            this.crolename.Caption = "角色名称  ";
            this.crolename.Location = new System.Drawing.Point(32, 65);
            this.crolename.Name = "crolename";
            this.crolename.SelectedItem = null;
            this.crolename.Size = new System.Drawing.Size(238, 20);
            this.crolename.TabIndex = 1;
            // 
            // crolecode
            // 
            this.crolecode.BackColor = System.Drawing.Color.Transparent;
            this.crolecode.Caption = "角色编码  ";
            this.crolecode.Location = new System.Drawing.Point(32, 39);
            this.crolecode.Name = "crolecode";
            this.crolecode.SelectedItem = null;
            this.crolecode.Size = new System.Drawing.Size(238, 20);
            this.crolecode.TabIndex = 0;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(329, 26);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(84, 25);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clButton2
            // 
            this.clButton2.DialogResult = DialogResult.Cancel;
            this.clButton2.Location = new System.Drawing.Point(329, 57);
            this.clButton2.Name = "clButton2";
            this.clButton2.Size = new System.Drawing.Size(84, 25);
            this.clButton2.TabIndex = 2;
            this.clButton2.Text = "取消(&C)";
            // 
            // frmRoleEditor
            // 
            this.Appearance.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 180);
            this.Controls.Add(this.clButton2);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRoleEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "角色编辑";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// This constructor loads the role table itself, as frmRole does, so a role added from it
        /// is checked against the saved codes and stored.
        /// </summary>
        public frmRoleEditor()
        {
            InitializeComponent();
            _role = new TALVITOR.DAL.User.Role();
            _tblRole = _role.LoadRoles();
            AddNew();
        }

        /// <summary>
        /// A null rowRole opens the dialog in add mode; otherwise the given row is edited in place
        /// and must belong to tblRole.
        /// </summary>
        public frmRoleEditor(TALVITOR.DAL.User.Role dalRole, System.Data.DataTable tblRole,  System.Data.DataRow rowRole)
        {
            InitializeComponent();
            _role = dalRole;
            _tblRole = tblRole;
            if (rowRole == null)
            {
                AddNew();
            }
            else
            {
                _rowRole = rowRole;
                Modify();
            }
        }

        private void AddNew()
        {
            this.crolecode.Text = this.crolename.Text = this.cmemo.Text = string.Empty;
        }

        private void Modify()
        {
            this.crolecode.Text = TypeConvert.ToString(_rowRole["crolecode"]);
            this.crolename.Text = TypeConvert.ToString(_rowRole["crolename"]);
            this.cmemo.Text = TypeConvert.ToString(_rowRole["cmemo"]);

            // Roles whose code equals either manager name, ignoring case, keep their code and name
            // fixed; only the memo stays editable.
            if (crolecode.Text.Equals(_role.ACCOUNT_MANAGER_NAME, StringComparison.OrdinalIgnoreCase) || 
                crolecode.Text.Equals(_role.SHOP_MANAGER_NAME,StringComparison.OrdinalIgnoreCase))
            {
                this.crolecode.ReadOnly = true;
                this.crolename.ReadOnly = true;
            }
            else
            {
                // Both flags are set on each call so the fields' read-only state always matches
                // the loaded code.
                this.crolename.ReadOnly = false;
                this.crolecode.ReadOnly = false;
            }
        }

        private bool ValidateData()
        {
            if (this.crolecode.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage(this.crolecode.Caption + "不能为空！", this.Text);
                this.crolecode.Focus();
                return false;
            }

            if (this.crolename.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage(this.crolename.Caption + "不能为空！", this.Text);
                this.crolename.Focus();
                return false;
            }

            // The row's own saved code is excluded, so an edit that keeps code "A" uses the filter
            // crolecode<>'A' and crolecode='A', which matches no other row. Single quotes are
            // doubled to stay literal inside the Select filter.
            string strRoleCode = (_rowRole == null ? string.Empty : TypeConvert.ToString(_rowRole["crolecode"]));
            if (_tblRole.Select("crolecode<>'" + strRoleCode.Replace("'", "''") + "' and crolecode='" + this.crolecode.Text.Replace("'", "''") + "'").Length > 0)
            {
                MsgBox.ShowErrorMessage("已经存在相同的角色编码！", this.Text);
                this.crolecode.Focus();
                return false;
            }

            return true;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (!ValidateData()) return;

            try
            {
                if (_rowRole == null)
                {
                    // The new row is added to the table before its values are set, so the save
                    // sees it as an added row.
                    _rowRole = _tblRole.NewRow();
                    _tblRole.Rows.Add(_rowRole);
                }
                _rowRole["crolecode"] = this.crolecode.Text;
                _rowRole["crolename"] = this.crolename.Text;
                _rowRole["cmemo"] = this.cmemo.Text;
                _role.UpdateRole(_rowRole.Table);
                // Marks the saved state as current, so a later RejectChanges cannot undo this
                // save.
                _tblRole.AcceptChanges();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Rejecting removes a row added in this attempt, leaving it Detached. Clearing
                // _rowRole then makes the next attempt create a fresh row, and the text boxes keep
                // the user's input.
                _tblRole.RejectChanges();
                if (_rowRole != null && _rowRole.RowState == DataRowState.Detached) _rowRole = null;
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
