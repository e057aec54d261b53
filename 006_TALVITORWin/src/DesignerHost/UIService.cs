using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设计器的界面服务：消息和对话框以设计面板所在的窗体为主窗口
    /// </summary>
    public class UIService : IUIService
    {
        private DesignerPanel _panel;
        private Hashtable _styles = new Hashtable();

        public UIService(DesignerPanel panel)
        {
            _panel = panel;
            _styles["DialogFont"] = panel.Font;
            _styles["HighlightColor"] = System.Drawing.SystemColors.Highlight;
        }

        public IDictionary Styles
        {
            get { return _styles; }
        }

        public bool CanShowComponentEditor(object component)
        {
            return false;
        }

        public IWin32Window GetDialogOwnerWindow()
        {
            return _panel.FindForm();
        }

        public void SetUIDirty()
        {
        }

        public bool ShowComponentEditor(object component, IWin32Window parent)
        {
            return false;
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(GetDialogOwnerWindow());
        }

        public void ShowError(string message)
        {
            MessageBox.Show(GetDialogOwnerWindow(), message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowError(Exception ex)
        {
            ShowError(ex.Message);
        }

        public void ShowError(Exception ex, string message)
        {
            ShowError(message + Environment.NewLine + ex.Message);
        }

        public void ShowMessage(string message)
        {
            ShowMessage(message, string.Empty);
        }

        public void ShowMessage(string message, string caption)
        {
            MessageBox.Show(GetDialogOwnerWindow(), message, caption);
        }

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(GetDialogOwnerWindow(), message, caption, buttons);
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            return false;
        }
    }
}
