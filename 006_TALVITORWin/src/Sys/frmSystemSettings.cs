/*
 * Shows the application settings in a dialog and writes them back in one transaction. The
 * constructor opens the connection, fills the controls through LoadSettings and closes the
 * connection again. Each value is read and written with a first key of "AA" or "OT", and check
 * boxes are stored as "1" or "0". The retail check box is shown only when a "PO" menu name exists.
 * Saving a change to it also sets that menu's stop flag and asks the user to log in again. Every
 * error is reported in a message box rather than thrown out of the form.
 */
using System;
using System.Windows.Forms;

using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;

namespace TALVITOR.Win.Sys
{
    /// <summary>
    /// 模块界面---系统设置---系统参数设置
    /// </summary>
    public partial class frmSystemSettings : CLForm
    {
        /// <summary>
        /// 对象关联
        /// </summary>
        AppSetting cls;

        /// <summary>
        /// 构造
        /// </summary>
        public frmSystemSettings()
        {
            // This must run before LoadSettings, because it creates the controls that receive the
            // loaded values.
            InitializeComponent();

            cls = new AppSetting();

            // bOpen stays false if Open throws, so the finally block closes only a connection this
            // constructor actually opened.
            bool bOpen = false;
            try
            {
                bOpen = cls.Connect.Open();

                //  装载参数
                LoadSettings();
            }
            catch (Exception err)
            {
                // A load failure does not stop the form from being built; any field not reached
                // yet keeps its designer state.
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
            finally
            {
                if (bOpen)
                {
                    cls.Connect.Close();
                }
            }
        }

        /// <summary>
        /// 装载参数
        /// </summary>
        private void LoadSettings()
        {
            //  可选的单位信息

            cappcaption.Text = cls.GetValue("AA", "cappcaption");
            cunitname.Text = cls.GetValue("AA", "cunitname");
            cunittaxno.Text = cls.GetValue("OT", "cunittaxno");
            cunitcode.Text = cls.GetValue("OT", "cunitcode");
            cunitperson.Text = cls.GetValue("OT", "cunitperson");
            cunitphone.Text = cls.GetValue("OT", "cunitphone");
            cunitaddress.Text = cls.GetValue("OT", "cunitaddress");

            //  业务开关

            string cvalue;

            cvalue = cls.GetValue("OT", "bPersonAutoAuditWhenSave");
            // Only a value that converts to exactly 1 checks the box; for example, "0" or an empty
            // value leaves it unchecked.
            bPersonAutoAuditWhenSave.Checked = (TypeConvert.ToInt(cvalue) == 1);

            cvalue = cls.GetValue("OT", "bInventoryAutoAuditWhenSave");
            bInventoryAutoAuditWhenSave.Checked = (TypeConvert.ToInt(cvalue) == 1);

            cvalue = cls.GetValue("OT", "bCustomerAutoAuditWhenSave");
            bCustomerAutoAuditWhenSave.Checked = (TypeConvert.ToInt(cvalue) == 1);

            //  是否启用零售模块

            TALVITOR.DAL.Sys.MenuItem clMenuItem = new TALVITOR.DAL.Sys.MenuItem();

            string mname = clMenuItem.GetMenuName("PO");        /* 零售管理模块 */

            // An empty menu name hides the check box, and SaveSettings tests Visible, so the
            // retail flag is then never written.
            if (mname.Length > 0)
            {
                cvalue = cls.GetValue("AA", "bHadPOSModule");
                bHadPOSModule.Checked = (TypeConvert.ToInt(cvalue) == 1);
            }
            else
            {
                bHadPOSModule.Visible = false;
            }
        }

        /// <summary>
        /// 保存参数设置
        /// </summary>
        private void SaveSettings()
        {
            // This is set only when the retail flag write reports success, so the re-login notice
            // follows a real change.
            bool bModRestart = false;

            // All SetValue calls below share this transaction; any exception rolls back every one
            // of them.
            cls.BeginTran();

            try         
            {
                cls.SetValue("AA", "cappcaption", cappcaption.Text);                 //  启动时登录界面标题
                cls.SetValue("AA", "cunitname", cunitname.Text);                     //  企业名称

                cls.SetValue("OT", "cunittaxno", cunittaxno.Text);                   //  纳税人识别号
                cls.SetValue("OT", "cunitcode", cunitcode.Text);                     //  企业编码
                cls.SetValue("OT", "cunitperson", cunitperson.Text);                 //  企业代表
                cls.SetValue("OT", "cunitphone", cunitphone.Text);                   //  企业电话
                cls.SetValue("OT", "cunitaddress", cunitaddress.Text);               //  企业地址

                cls.SetValue("OT", "bPersonAutoAuditWhenSave", bPersonAutoAuditWhenSave.Checked ? "1" : "0");
                cls.SetValue("OT", "bInventoryAutoAuditWhenSave", bInventoryAutoAuditWhenSave.Checked ? "1" : "0");
                cls.SetValue("OT", "bCustomerAutoAuditWhenSave", bCustomerAutoAuditWhenSave.Checked ? "1" : "0");

                if (bHadPOSModule.Visible)
                {
                    // The menu stop flag is the inverse of the box: checked means the "PO" menu is
                    // not stopped.
                    if (cls.SetValue("AA", "bHadPOSModule", bHadPOSModule.Checked ? "1" : "0"))
                    {
                        TALVITOR.DAL.Sys.MenuItem clMenuItem = new TALVITOR.DAL.Sys.MenuItem();

                        clMenuItem.SetMenudStopFlag("PO", "零售管理", !bHadPOSModule.Checked);

                        bModRestart = true;
                    }
                }

                //  提交
                cls.CommitTran();
            }
            catch
            {
                //  回滚
                cls.RollbackTran();
                // The exception is rethrown so btnEnter_Click shows it and the dialog stays open.
                throw;
            }

            if (bModRestart)
            {
                // The notice is shown only after the commit has succeeded.
                MsgBox.ShowInformationMessage("你" + (bHadPOSModule.Checked ? "启动" : "停用") + "了零售模块，必须要重新登录软件后才能生效！", "模块设置");
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();

                // This is reached only when SaveSettings returned without throwing.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }
    }
}
