/*
 * Central place for the wait dialog and the message boxes of the WinForms client. One static
 * WaitDialogForm is shared by the wait-dialog methods: CreateWaitDialog opens it,
 * ChangeWaitDialogMessage updates its caption and StopWaitDialog hides, disposes and clears it.
 * The error, warning, information and stop boxes first call StopWaitDialog, so a busy dialog is
 * closed before the modal box appears; the question boxes leave it open. Each box uses the custom
 * frmMessageBox when PubConstant.IsPOS is true and the standard MessageBox otherwise. The input
 * and timed-wait helpers show their own modal forms and report the DialogResult or, for input, the
 * entered text through a ref argument.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using TALVITOR.Entity;

namespace TALVITOR.Win
{
    public class MsgBox
    {
        /// <summary>
        /// The one wait dialog, null when none is open; because it is static, at most one can exist
        /// at a time.
        /// </summary>
        private static WaitDialogForm waitform;

        /// <summary>
        /// Opens the wait dialog with the given caption and a fixed busy title. Returns false
        /// without change when a dialog is already visible, so a second caller does not stack
        /// another; a dialog that still exists but is hidden is disposed and replaced.
        /// </summary>
        public static bool CreateWaitDialog(string Message)
        {
            if (waitform != null)
            {
                //防止窗体重复创建
                if (waitform.Visible)
                    return false;
                //窗体已经灭掉，但是 waitForm != null
                waitform.Dispose();
                // Clearing the field makes the next step build a new form instead of reusing the
                // disposed one.
                waitform = null;
            }

            if (waitform == null)
            {
                waitform = new WaitDialogForm(Message, "系统正在忙，请等待...");
            }

            else
            {
                waitform.SetCaption(Message);
                waitform.BringToFront();
            }

            // Show is modeless, so the caller keeps running its work while the dialog stays up
            // until StopWaitDialog.
            waitform.Show();
            
            return true;
        }

        /// <summary>
        /// 创建等待窗口
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static bool CreateWaitDialog(string Message,string title)
        {
            // Same rules as the one-argument overload, but the caller supplies the title instead
            // of the fixed busy text.
            if (waitform != null)
            {
                //防止窗体重复创建
                if (waitform.Visible)
                    return false;
                //窗体已经灭掉，但是 waitForm != null
                waitform.Dispose();
                waitform = null;
            }

            if (waitform == null)
            {
                waitform = new WaitDialogForm(Message, title);
            }
            else
            {
                waitform.SetCaption(Message);
                waitform.BringToFront();
            }
            waitform.Show();
            return true;
        }

        /// <summary>
        /// Does nothing when no dialog is open, so it can be called after StopWaitDialog without a
        /// check.
        /// </summary>
        public static void ChangeWaitDialogMessage(string Message)
        {
            if (waitform != null)
            {
                waitform.SetCaption(Message);
            }
        }


        /// <summary>
        /// Does nothing when no dialog is open; afterwards CreateWaitDialog builds a fresh form.
        /// </summary>
        public static void StopWaitDialog()
        {
            if (waitform != null)
            {
                waitform.Hide();
                waitform.Dispose();
                waitform = null;
                
            }
        }

        /// <summary>
        /// 显示错误消息。如果内容为空则不显示任何该消息。
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        public static void ShowErrorMessage(string Message, string Title)
        {
            // An empty message shows nothing and leaves any wait dialog open; Message must not be
            // null, since Length is read directly.
            if (Message.Length == 0)
                return;
            // The wait dialog is closed before the modal box opens, so the busy dialog does not
            // remain up while the user reads the message.
            StopWaitDialog();
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // If the form disposed itself while being constructed, nothing is shown and
                    // the error is dropped.
                    if (msgBox.IsDisposed)
                        return;
                    msgBox.ShowDialog();
            }
            else
            {
                MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 警告消息提示框
        /// </summary>
        /// <param name="Message">消息</param> 
        /// <param name="Title">标题</param>
        public static void ShowWarningMessage(string Message, string Title)
        {
            StopWaitDialog();
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    msgBox.ShowDialog();
            }
            else
            {
                MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 提示消息框
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        public static void ShowInformationMessage(string Message, string Title)
        {
            StopWaitDialog();
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    msgBox.ShowDialog();
            }
            else
            {
                MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 停止符消息框
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        public static void ShowStopMessage(string Message, string Title)
        {
            // Uses the same Hand icon as ShowErrorMessage but has no empty-message check, so an
            // empty text still opens a box.
            StopWaitDialog();
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    msgBox.ShowDialog();
            }
            else
            {
                MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 询问消息框
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        public static DialogResult ShowQuestionMessage(string Message, string Title)
        {
            // Returns the user's choice, Yes or No; MessageBoxDefaultButton.Button2 marks No as
            // the default button. The wait dialog is not closed here.
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    return msgBox.ShowDialog();
            }
            else
            {
                return MessageBox.Show(Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// 询问消息框
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        /// <param name="defaultButton"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestionMessage(string Message, string Title, MessageBoxDefaultButton defaultButton)
        {
            // Same as the two-argument overload, except the caller picks whether Yes or No is the
            // default.
            if (DBUtility.PubConstant.IsPOS)
            {
                    frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
                    return msgBox.ShowDialog();
            }
            else
            {
                return MessageBox.Show(Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
            }
        }

        /// <summary>
        ///专门为POS提供的方法，提供Question弹出框，并提供选择参数
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Title"></param>
        /// <param name="defaultButton"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestionMessageInPOS(string Message, string Title, MessageBoxDefaultButton defaultButton)
        {
            // Uses frmMessageBox whatever the value of IsPOS.
            frmMessageBox msgBox = new frmMessageBox(Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
            return msgBox.ShowDialog();
        }

        /// <summary>
        /// 输入文本框
        /// </summary>
        /// <param name="Content">原始默认参数。</param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public static DialogResult ShowInputForm(ref string Content, string Title)
        {
            // Edits the value as DataTypeEnum.String; Content is both the initial text and, on OK,
            // the result.
            InputSingleTextForm inputForm = new InputSingleTextForm(Title, Content, DataTypeEnum.String);
            DialogResult dr = inputForm.ShowDialog();
            // Only OK writes back; Cancel or closing the form leaves the caller's Content as it
            // was passed in.
            if (dr == DialogResult.OK)
            {
                Content = inputForm.InputText;
            }
            return dr;
        }

        /// <summary>
        /// 输入文本框
        /// </summary>
        /// <param name="Content">原始默认参数。</param>
        /// <param name="Title"></param>
        /// <param name="dataType">改变控件的类型</param>
        /// <returns></returns>
        public static DialogResult ShowInputForm(ref string Content, string Title, DataTypeEnum dataType)
        {
            // dataType is handed to InputSingleTextForm; otherwise this matches the other overload
            // and replaces Content only on OK.
            InputSingleTextForm singleTextForm = new InputSingleTextForm(Title, Content, dataType);
            DialogResult dr = singleTextForm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Content = singleTextForm.InputText;
            }
            return dr;
        }

        /// <summary>
        /// 身份验证失败后弹出销毁窗口
        /// </summary>
        public static void CreateTimeWaitFormForRegisterError()
        {
            // Fixed failure text with a time value of 10.
            CreateTimeWaitForm("身份验证失败,程序将自动退出！", 10);
        }

        /// <summary>
        /// 弹出销毁窗口。确切的说是一个提示框。
        /// </summary>
        /// <param name="message"></param>
        /// <param name="time"></param>
        public static void CreateTimeWaitForm(string message,int time)
        {
            // Zero or negative times fall back to 10; for example, time -3 is shown as 10.
            if (time <= 0)
            {
                time = 10;
            }
            frmTimeWaitBox timeWaitForm = new frmTimeWaitBox(message, time);
            // If the form disposed itself during construction, ShowDialog is skipped.
            if (timeWaitForm.IsDisposed)
                return;
            timeWaitForm.ShowDialog();
        }
    }
}
