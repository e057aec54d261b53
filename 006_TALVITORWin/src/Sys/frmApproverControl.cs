/*
 * Modal dialog that asks for an approver's name and password. It fills the approver combo with
 * names for the given approver style. On confirm, it asks the data layer for the grant table,
 * stores it in tblApproverGrant and closes with DialogResult.OK. F12 switches the label between
 * the main and detail messages and resizes the dialog to fit.
 */
using System;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DAL.Sys;
using System.Data;

namespace TALVITOR.Win.Sys
{
    /// <summary>
    /// 审批控制
    /// </summary>
    public partial class frmApproverControl : CLForm
    {
        /// <summary>
        /// Passes the same message as both main and detail text, so pressing F12 shows no different
        /// text.
        /// </summary>
        public frmApproverControl(string message, string caption, string approverStyle)
            :this(message, message, caption, approverStyle)
        { }

        private string _approverStyle = string.Empty;
        private string msg = string.Empty;
        private string msg_detail = string.Empty;
        /// <summary>
        /// 需要指定审批人
        /// </summary>
        /// <param name="messageMain">主错误信息</param>
        /// <param name="messageDetail">详细错误信息</param>
        /// <param name="caption"></param>
        public frmApproverControl(string messageMain, string messageDetail, string caption, string approverStyle)
        {
            InitializeComponent();
            // msg is kept so the F12 handler can tell which text is currently shown.
            this.msg = this.lblMsg.Text = messageMain;
            this.msg_detail = messageDetail;
            this.Text = caption;
            this._approverStyle = approverStyle;
            try
            {
                _init();
            }
            catch (Exception ex)
            {
                // If loading fails, the error is shown and the dialog is closed and disposed
                // inside its own constructor.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        private void _init()
        {
            _initFormSize();

            _dalApprover = new TALVITOR.DAL.Sys.Approver();
            DataTable dtApprover = _dalApprover.LoadApprovers(_approverStyle);
            // Only the first column of each row becomes a combo item.
            foreach (DataRow dr in dtApprover.Rows)
                this.txtApprover.Items.Add(dr[0]);

        }

        private void _initFormSize()
        {
            // The height is 190 plus the label height, so a longer message makes the dialog
            // taller. The width is left unchanged.
            this.Size = new System.Drawing.Size(this.Width, 190 + this.lblMsg.Height);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {            
            // Only the approver is required here; an empty password is still passed on.
            if (txtApprover.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请选择审批人！", this.Text);
                return;
            }
           
            try
            {
                // tblApproverGrant is set only when the lookup succeeds. Any exception leaves the
                // dialog open with no DialogResult set.
                tblApproverGrant = _dalApprover.GetApproverGrant(_approverStyle, txtApprover.Text, txtPassword.Text);
            }
            catch (Exception exp)
            {
                MsgBox.ShowErrorMessage(exp.Message, this.Text);
                return;
            }
            // Callers should check for OK before reading tblApproverGrant.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 审批人授权信息
        /// </summary>
        public DataTable tblApproverGrant;
        private TALVITOR.DAL.Sys.Approver _dalApprover; 

        private void frmApproverControl_KeyUp(object sender, KeyEventArgs e)
        {
            // The form receives this key because KeyPreview is enabled.
            if (Keys.F12 == e.KeyCode)
            {
                if (this.lblMsg.Text == this.msg)
                    this.lblMsg.Text = this.msg_detail;
                else
                    this.lblMsg.Text = this.msg;

                // Resizes after the text changes, since the two messages can differ in height.
                _initFormSize();
            }
        }
    }
}
