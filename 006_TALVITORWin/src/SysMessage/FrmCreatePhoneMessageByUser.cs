/*
 * Queues text messages to one of three recipient kinds: every member, a comma-separated list of
 * typed phone numbers, or a contact group picked from a list loaded when the form is built.
 * btnEnter_Click validates the input, asks for confirmation, then passes the text and an optional
 * send time to DAL.Msg.PhoneMessage. Typed numbers are created one by one inside a transaction,
 * while the other two kinds each use one batch call that returns a count. After any successful run
 * the hascreate flag makes closing the form report DialogResult.OK to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.SysMessage
{
    public partial class frmCreatePhoneMessageByUser : CLForm
    {
        // 是否已经创建了新的短邮件
        bool hascreate = false;

        /// <summary>
        /// 初始化 frmCreatePhoneMessageByUser 类的新实例
        /// </summary>
        public frmCreatePhoneMessageByUser()
        {
            InitializeComponent();

            // If loading the groups fails, the error is shown and the form still opens with an
            // empty group list.
            try
            {
                DAL.Msg.PhoneMessage pm = new DAL.Msg.PhoneMessage();
                DataTable dt = pm.LoadPersonGroup();

                foreach (DataRow dr in dt.Rows)
                {
                    // Only the first column of each returned row becomes a combo item, and its
                    // text is later passed back as the group name.
                    this.cmbPersonGroup.Items.Add(dr[0]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "初始化", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void rbObject1_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts the phone box disabled, so it is editable only while the
            // specified-phones option is selected.
            this.txtPhone.Enabled = this.rbObject1.Checked;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Checks run in this order, and the first failure focuses the offending control; a
            // message of only spaces passes, because only Length is tested.
            if (this.txtMessage.Text.Length == 0)
            {
                MessageBox.Show("请输入短信内容！", "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtMessage.Focus();
                return;
            }

            if (this.rbObject1.Checked && this.txtPhone.Text.Length == 0)
            {
                MessageBox.Show("请输入手机号码！", "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtPhone.Focus();
                return;
            }

            // The combo is a DropDownList, so its Text stays empty until an item is chosen.
            if (this.rbObject2.Checked && this.cmbPersonGroup.Text.Length == 0)
            {
                MessageBox.Show("请选择要发送的通讯组！", "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.cmbPersonGroup.Focus();
                return;
            }

            //生成手机短信
            DAL.Msg.PhoneMessage dalPhoneMessage = null;

            List<string> mobileList = null;

            if (this.rbObject1.Checked)
            {
                mobileList = new List<string>();

                // Numbers are split on ',' only, trimmed, and blanks and exact repeats are
                // dropped: " 138, ,138,139" becomes ["138", "139"].
                string[] mobiles = this.txtPhone.Text.Split(',');

                foreach (string mobile in mobiles)
                {
                    string newMobile = mobile.Trim();

                    if (newMobile.Length > 0 && !mobileList.Contains(newMobile))
                    {
                        mobileList.Add(newMobile);
                    }
                }

                // Input such as ", ," passes the earlier length check but yields an empty list
                // here.
                if (mobileList.Count == 0)
                {
                    MessageBox.Show("没有可以发送的手机号码！", "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtPhone.Focus();
                    return;
                }
            }

            // The default button is No, so pressing Enter at this prompt cancels.
            if (MessageBox.Show("确定要开始创建短信吗？", "创建短信", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // An empty string is passed when "send now" is chosen; otherwise the picker's text is
            // passed in its "yyyy-MM-dd HH:mm" format.
            string date = string.Empty;

            if (this.rbDate1.Checked)
            {
                date = this.dSendDate.Text;
            }

            // Disabled during the work so a second click cannot start another run, and re-enabled
            // in finally even when creation fails.
            this.btnEnter.Enabled = false;

            try
            {
                //循环生成短信
                if (dalPhoneMessage == null)
                {
                    dalPhoneMessage = new DAL.Msg.PhoneMessage();
                }

                if (this.rbObject1.Checked)
                {
                    // Either every typed number gets a message or none does: any failure rolls
                    // back and rethrows to the outer catch, which shows the error.
                    dalPhoneMessage.BeginTran();
                    try
                    {
                        foreach (string mobile in mobileList)
                        {
                            dalPhoneMessage.CreateMessage(date, this.txtMessage.Text, mobile);
                        }

                        dalPhoneMessage.CommitTran();
                        // The count reported is the number of distinct numbers, not the number of
                        // entries typed.
                        MessageBox.Show("成功创建短信" + mobileList.Count.ToString() + "条！", "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {
                        dalPhoneMessage.RollbackTran();
                        throw;
                    }
                }
                else if (this.rbObject0.Checked)
                {
                    int count = dalPhoneMessage.BatchCreateMemberMessage(date, this.txtMessage.Text);
                    MessageBox.Show("成功创建短信" + count.ToString() + "条！", "创建会员短信", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (this.rbObject2.Checked)
                {
                    int count = dalPhoneMessage.BatchCreatePersonGroupMessage(this.cmbPersonGroup.Text, date, this.txtMessage.Text);
                    MessageBox.Show("成功创建短信" + count.ToString() + "条！", "创建联系人短信", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Returning here skips the flag and the clearing below, so the user's input stays
                // for a retry.
                MessageBox.Show(ex.Message, "创建短信", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                this.btnEnter.Enabled = true;
            }

            // Once set, the flag stays true for the life of the form, even if later runs fail.
            this.hascreate = true;            

            // Only the two text boxes are cleared; the recipient option, group and time choice are
            // kept for the next message.
            this.txtPhone.Text = string.Empty;
            this.txtMessage.Text = string.Empty;
        }

        private void frmCreatePhoneMessageByUser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This overrides the Cancel result set by btnCancel, so the caller sees OK whenever at
            // least one run succeeded.
            if (this.hascreate)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void rbObject2_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbPersonGroup.Visible = this.rbObject2.Checked;
        }
    }
}
