/*
 * Lets the user pick business-data categories and base-code tables from two grids, set a date
 * range, and save the chosen data to one XML file. On construction, _init loads both lists through
 * a DataItemIO and binds them to the grids. The select-all and clear buttons write the bselected
 * cell of each row. btnEnter_Click checks both dates, ends grid editing, then calls ExportData,
 * which collects the checked rows, asks for a file path, fills a DataSet over a connection it
 * opens itself, and writes it out. Any error is shown in a message box instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using TALVITOR.DAL;
using TALVITOR.DBUtility;
using TALVITOR.DAL.Sys;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;



namespace TALVITOR.Win.DBIO
{
    public partial class frmExportData : CLForm
    {
        /// <summary>
        /// Created once in _init. ExportData reuses it both to load data and for the connection it
        /// opens and closes.
        /// </summary>
        private DataItemIO _dalIO;
    

        public frmExportData()
        {
            InitializeComponent();

            // Load failures are reported rather than thrown, so the form is still created,
            // possibly with empty grids.
            try
            {
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void _init()
        {
            // Index 1 is the current-month option. When this changes the index, the already
            // attached handler fills both date boxes.
            this.rgFilterType.SelectedIndex = 1;

            _dalIO = new DataItemIO();
            DataTable dt = _dalIO.LoadOperateListForExport();
            gridOP.DataSource = dt;

            dt = _dalIO.LoadBaseCodeListForExport();
            gridBase.DataSource = dt;

            // Both grids are bound before these calls. The buttons and ExportData later read and
            // write the bselected field of their rows.
            this.gridOP.CreateSelectColumnToGrid(false);
            this.gridBase.CreateSelectColumnToGrid(false);            
        }

        private void btnExportSetting_Click(object sender, EventArgs e)
        {
            try
            {
                frmExportDataSetting fm = new frmExportDataSetting();
                // A settings form that is already disposed once constructed is not shown.
                if (fm.IsDisposed) return;
                fm.ShowDialog();

            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void rgFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rgFilterType.SelectedIndex == 0)     //本日
            {
                // Both ends of the range become the login date.
                this.txtStartDate.Text = this.txtEndDate.Text = LoginInformation.LoginDate.ToString("yyyy-MM-dd");
            }
            else if (this.rgFilterType.SelectedIndex == 1)  //本月
            {
                this.txtStartDate.Text = LoginInformation.LoginDate.ToString("yyyy-MM-01");
                // The first-of-month text is parsed back, moved one month forward and one day
                // back, giving the last day of the month. For a 30-day month that is day 30; for
                // February it is day 28 or 29.
                this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
            }

            // The dates can be typed only for index 2, the custom range. The other options keep
            // their computed values locked.
            this.txtStartDate.ReadOnly = this.txtEndDate.ReadOnly = (this.rgFilterType.SelectedIndex != 2);
        }

        private void btnSelectAllOP_Click(object sender, EventArgs e)
        {
            // Row handles 0 to RowCount-1 address the rows of the view.
            for (int i=0;i<this.gvOP.RowCount;i++)
            { 
                 this.gvOP.SetRowCellValue(i,"bselected",true);
            }
        }

        private void btnSelectNoneOP_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.gvOP.RowCount; i++)
            {
                this.gvOP.SetRowCellValue(i, "bselected", false);
            }
        }

        private void btnSelectAllBase_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.gvBase.RowCount; i++)
            {
                this.gvBase.SetRowCellValue(i, "bselected", true);
            }
        }

        private void txtSelectNodeBase_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.gvBase.RowCount; i++)
            {
                this.gvBase.SetRowCellValue(i, "bselected", false);
            }
        }

        private void ExportData()
        {
            DataTable dtTable = this.gridOP.DataSource as DataTable;
            DataTable dtBase = this.gridBase.DataSource as DataTable;
            // Only rows whose bselected equals 1 are exported from each table.
            DataRow[] drswork = dtTable.Select("bselected=1");
            DataRow[] drsBase = dtBase.Select("bselected=1");

            // The message reaches the user through btnEnter_Click's catch.
            if (drswork.Length == 0 && drsBase.Length == 0)
            {
                throw new Exception("请选择要导出的对象！");
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "XML files (*.Xml)|*.xml";
            dlg.Title = "保存到xml文件中";
            // The suggested name is Data_ followed by the login date as yyyyMMdd.
            dlg.FileName = "Data_" + LoginInformation.LoginDate.ToString("yyyyMMdd");
            string sFile = string.Empty;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sFile = dlg.FileName;
            }
            else
            {
                return;
            }

            if (sFile.Length == 0)
            {
                return;
            }

            DataSet dsExport = new DataSet("measy_data");
            // The connection is opened once so every load call below shares it. The finally block
            // closes it if it is still open, even after an error.
            _dalIO.Connect.Open();
            MsgBox.CreateWaitDialog("正在导出数据");
            try
            {
                if (drsBase.Length > 0)
                {
                    foreach (DataRow dr in drsBase)
                    {
                        // One load per checked table, keyed by the hidden ctblname column.
                        _dalIO.LoadBaseCodeDataForExport(dsExport, dr["ctblname"].ToString());
                    }
                }

                if (drswork.Length > 0)
                {
                    // Each flag marks one category caption. Captions that match no case are
                    // ignored, and repeats just set the same flag again. All categories then go
                    // out in a single load call.
                    bool BWL = false, BAR = false, BAP = false, BSO = false, BPU = false;
                    foreach (DataRow dr in drswork)
                    {
                        switch (dr["copstyle"].ToString())
                        {
                            case "供应链业务数据":
                                BWL = true;
                                break;
                            case "销售开票业务数据":
                                BSO = true;
                                break;
                            case "采购开票业务数据":
                                BPU = true;
                                break;
                            case "应收应付业务数据":
                                BAR = true;
                                break;
                            case "收款付款业务数据":
                                BAP = true;
                                break;
                            default:
                                break;
                        }
                    }

                    // Appending 23:59:59 to the end date includes records from anywhere in the
                    // last day.
                    _dalIO.LoadOperateDataForExport(dsExport, this.txtStartDate.Text, this.txtEndDate.Text + " 23:59:59", BWL, BAR, BAP, BSO,BPU);
                }

                // The connection is closed before the XML file is written.
                _dalIO.Connect.Close();

                if (dsExport != null)
                {
                    XMLHelper xml = new XMLHelper();
                    xml.WriteXmlToFile(dsExport, sFile);
                    dsExport.Dispose();
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                if (_dalIO.Connect.State == ConnectionState.Open)
                    _dalIO.Connect.Close();
                MsgBox.StopWaitDialog();
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Both dates are required even when only base-code tables are checked.
            if (this.txtStartDate.Text.Length == 0)
            {
                this.txtStartDate.Focus();
                MsgBox.ShowErrorMessage("请选择开始日期！", this.Text);
                return;
            }

            if (this.txtEndDate.Text.Length == 0)
            {
                this.txtEndDate.Focus();
                MsgBox.ShowErrorMessage("请选择截止日期！", this.Text);
                return;
            }

            // Editing is finished on both grids before ExportData reads bselected from the bound
            // tables.
            this.gridOP.FinishEditing();
            this.gridBase.FinishEditing();
            try
            {
                ExportData();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
