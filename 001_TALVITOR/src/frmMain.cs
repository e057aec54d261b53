using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win;
using TALVITOR.Win.Common;
using TALVITOR.Win.Forms;

namespace TALVITOR
{
    /// <summary>
    /// 主窗体：每个模块一个菜单(按用户授权的菜单生成)，桌面为我的桌面流程
    /// </summary>
    public class frmMain : CLForm
    {
        private BarManager barManager;
        private Bar barMainMenu;

        public frmMain()
        {
            InitializeComponent();
            this.Text = "TALVITOR - " + LoginInformation.AccountName + " - " + LoginInformation.LoginUserShowName;
            DataTable tblModule = new Grant().LoadModule();
            foreach (ModuleEnum module in Enum.GetValues(typeof(ModuleEnum)))
            {
                // FunHelper.StartModule reads the sub id from the first two characters of the name.
                string subId = ModuleHelper.GetSubId(module);
                DataRow[] rows = tblModule.Select("cmenuid='" + subId + "'");
                if (subId.Length < 2 || rows.Length == 0)
                {
                    continue;
                }
                BarSubItem subItem = new BarSubItem(barManager, TypeConvert.ToString(rows[0]["cmenuname"]));
                subItem.Name = subId;
                subItem.Id = barManager.GetNewItemId();
                barMainMenu.LinksPersistInfo.Add(new LinkPersistInfo(subItem));
                LoadModuleMenu(subId);
            }
            ShowDesktop();
        }

        /// <summary>
        /// (重新)加载模块的菜单；用户没有该模块的菜单时不显示该模块
        /// </summary>
        public void LoadModuleMenu(string subId)
        {
            BarSubItem subItem = null;
            foreach (BarItem item in barManager.Items)
            {
                if (item is BarSubItem && item.Name == subId)
                {
                    subItem = item as BarSubItem;
                    break;
                }
            }
            if (subItem == null)
            {
                return;
            }
            subItem.LinksPersistInfo.Clear();
            try
            {
                FunHelper.StartModule(subItem);
                subItem.Visibility = BarItemVisibility.Always;
            }
            catch
            {
                subItem.Visibility = BarItemVisibility.Never;
            }
        }

        private void ShowDesktop()
        {
            try
            {
                WorkFlowApply dalFlow = new WorkFlowApply(WorkFlowType.MY_DESKTOP);
                DataTable tblFlow = dalFlow.LoadWorkFlowList(LoginInformation.LoginUserId, false);
                DesktopFlow desktop = new DesktopFlow(dalFlow, tblFlow.Rows.Count > 0 ? TypeConvert.ToInt(tblFlow.Rows[0]["FLOW_ID"]) : 0);
                if (desktop.IsDisposed)
                {
                    return;
                }
                // The desktop is the first MDI child; menu forms open over it.
                CLForm frmDesktop = new CLForm();
                frmDesktop.Text = "我的桌面";
                frmDesktop.ControlBox = false;
                desktop.Dock = DockStyle.Fill;
                frmDesktop.Controls.Add(desktop);
                frmDesktop.MdiParent = this;
                frmDesktop.WindowState = FormWindowState.Maximized;
                frmDesktop.Show();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "我的桌面");
            }
        }

        private void barManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only menu commands (buttons named by their menu id) are run; sub-menus just open.
            if (!(e.Item is BarButtonItem) || e.Item.Name == null || e.Item.Name.Length < 2)
            {
                return;
            }
            RunMenu(e.Item.Name, e.Item.Caption);
        }

        /// <summary>
        /// 打开菜单
        /// </summary>
        public static void RunMenu(string menuId, string caption)
        {
            try
            {
                FunHelper.RunMethodByCommand(menuId.Substring(0, 2), 1, menuId, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                // The form is built by reflection, so its own error is the innermost exception.
                while (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                MsgBox.ShowErrorMessage(ex.Message, caption);
            }
        }

        private void InitializeComponent()
        {
            this.barManager = new BarManager();
            this.barMainMenu = new Bar();
            this.barManager.BeginInit();
            this.SuspendLayout();
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "MainMenu";
            this.barMainMenu.DockStyle = BarDockStyle.Top;
            this.barMainMenu.Text = "主菜单";
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new Bar[] { this.barMainMenu });
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.Form = this;
            this.barManager.ItemClick += new ItemClickEventHandler(this.barManager_ItemClick);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.IsMdiContainer = true;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.WindowState = FormWindowState.Maximized;
            this.barManager.EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 我的桌面：点击流程中的菜单项时打开该菜单
    /// </summary>
    public class DesktopFlow : TALVITOR.Win.DesignerWorkFlow.WorkFlowApplyBase
    {
        public DesktopFlow(WorkFlowApply dalFlow, int flowId)
            : base(dalFlow, flowId)
        {
        }

        protected override void RunMenu(string menuId)
        {
            frmMain.RunMenu(menuId, menuId);
        }
    }
}
