using System;
using System.Windows.Forms;
using TALVITOR.DAL.Designer;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 账表过滤：显示账表的全部用户条件，确定后返回 where/having 条件；管理员可重新设计账表
    /// </summary>
    public partial class frmQueryFilter : CLForm
    {
        private QueryApply _dalQuery;
        private string _filterSqlWhere = string.Empty;
        private string _filterSqlHaving = string.Empty;
        private bool _reDesigner = false;

        /// <summary>
        /// 过滤条件(where 部分)
        /// </summary>
        public string FilterSqlWhere
        {
            get { return _filterSqlWhere; }
        }

        /// <summary>
        /// 过滤条件(having 部分)
        /// </summary>
        public string FilterSqlHaving
        {
            get { return _filterSqlHaving; }
        }

        /// <summary>
        /// 本次打开过滤时账表是否被重新设计(账表已重新读取，调用者需重建表格)
        /// </summary>
        public bool ReDesigner
        {
            get { return _reDesigner; }
        }

        public frmQueryFilter(QueryApply dalQuery)
        {
            InitializeComponent();
            try
            {
                _dalQuery = dalQuery;
                this.Text = _dalQuery.QryCaption + "-过滤";
                btnDesigner.Visible = LoginInformation.IsAdmin;
                queryFilterApply1.dalQuery = _dalQuery;
                CreateFilterItems();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "账表过滤");
                this.Close();
                this.Dispose();
            }
        }

        private void CreateFilterItems()
        {
            queryFilterApply1.CreateFilterItems(this.ClientSize.Width);
            FitFilterItems();
        }

        /// <summary>
        /// The form grows with the filter items, up to 460 px of items; more scroll.
        /// </summary>
        private void FitFilterItems()
        {
            int bottom = 40;
            foreach (Control ctl in queryFilterApply1.Controls)
            {
                bottom = Math.Max(bottom, ctl.Bottom + 10);
            }
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, Math.Min(bottom, 460) + clPanel1.Height);
        }

        private void frmQueryFilter_Load(object sender, EventArgs e)
        {
            FitFilterItems();
        }

        private void frmQueryFilter_Shown(object sender, EventArgs e)
        {
            _reDesigner = false;
        }

        private void btnDesigner_Click(object sender, EventArgs e)
        {
            try
            {
                frmQueryDesigner frm = new frmQueryDesigner(_dalQuery.QryId, _dalQuery.Sub == "OT" ? _dalQuery.Sub : "");
                if (frm.IsDisposed)
                {
                    return;
                }
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _dalQuery.Reload();
                    CreateFilterItems();
                    _reDesigner = true;
                }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                // A required item left empty throws here and the dialog stays open.
                queryFilterApply1.CreateFilterSql(out _filterSqlWhere, out _filterSqlHaving);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
