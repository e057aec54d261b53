using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.DAL.Designer;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerWorkFlow
{
    /// <summary>
    /// 打开流程：列出当前用户设计的流程，返回所选流程的编号
    /// </summary>
    public partial class frmOpenWorkFlow : CLForm
    {
        private int _flowId = 0;

        /// <summary>
        /// 所选流程的编号
        /// </summary>
        public int FlowId
        {
            get { return _flowId; }
        }

        public frmOpenWorkFlow(WorkFlow dalFlow)
        {
            InitializeComponent();
            try
            {
                DataTable tblFlow = dalFlow.LoadWorkFlowListForDesigner(LoginInformation.LoginUserId);
                // With nothing to open the dialog is not shown at all.
                if (tblFlow.Rows.Count == 0)
                {
                    throw new Exception("没有可以打开的流程，请先新增流程！");
                }
                grid.DataSource = tblFlow;
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "打开流程");
                this.Close();
                this.Dispose();
            }
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            if (grid.MouseRow >= 0)
            {
                btnEnter_Click(sender, e);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            DataRow dr = gvFlow.GetDataRow(gvFlow.FocusedRowHandle);
            if (dr == null)
            {
                MsgBox.ShowErrorMessage("请选择要打开的流程！", this.Text);
                return;
            }
            _flowId = TypeConvert.ToInt(dr["iflowid"]);
            this.DialogResult = DialogResult.OK;
        }
    }
}
