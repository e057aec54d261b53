using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Reference
{
    /// <summary>
    /// 批量增加：为组合主键的两个字段各选一组档案，调用者按两组的组合增加行
    /// </summary>
    public partial class frmBetachReferenceBaseItem : CLForm
    {
        private string _referenceCode1, _referenceCode2;
        private string _filterSql1, _filterSql2;

        /// <summary>
        /// 第一主键所选的档案(第0列为编码，第1列为名称)
        /// </summary>
        public DataTable tblRefBaseItem1;
        /// <summary>
        /// 第二主键所选的档案(第0列为编码，第1列为名称)
        /// </summary>
        public DataTable tblRefBaseItem2;

        /// <summary>
        /// 批量增加。字段找不到参照档案时提示并关闭窗体
        /// </summary>
        /// <param name="primaryField1">第一主键字段</param>
        /// <param name="primaryField2">第二主键字段</param>
        /// <param name="filterSql1">第一主键的参照过滤条件</param>
        /// <param name="filterSql2">第二主键的参照过滤条件</param>
        public frmBetachReferenceBaseItem(string primaryField1, string primaryField2, string filterSql1, string filterSql2)
        {
            InitializeComponent();
            tblRefBaseItem1 = CreateItemTable();
            tblRefBaseItem2 = CreateItemTable();
            gridItem1.DataSource = tblRefBaseItem1;
            gridItem2.DataSource = tblRefBaseItem2;
            _filterSql1 = filterSql1;
            _filterSql2 = filterSql2;
            try
            {
                _referenceCode1 = FindReferenceCode(primaryField1);
                _referenceCode2 = FindReferenceCode(primaryField2);
                clGroupBox1.Text = GetReferenceName(_referenceCode1);
                clGroupBox2.Text = GetReferenceName(_referenceCode2);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        private static DataTable CreateItemTable()
        {
            DataTable tbl = new DataTable();
            tbl.Columns.Add("ccode", typeof(string));
            tbl.Columns.Add("cname", typeof(string));
            tbl.PrimaryKey = new DataColumn[] { tbl.Columns[0] };
            return tbl;
        }

        /// <summary>
        /// The reference of a key field is the one whose key column (hfloginform.ckey) is that
        /// field.
        /// </summary>
        private static string FindReferenceCode(string fieldName)
        {
            TALVITOR.DAL.BaseData dal = new TALVITOR.DAL.BaseData();
            string refCode = TypeConvert.ToString(dal.ExecuteScalar("select crefcode from hfloginform where ckey=@ckey order by cbaseitem1",
                CommandType.Text, new SqlParameter[] { new SqlParameter("@ckey", fieldName) }));
            if (refCode.Length == 0)
            {
                throw new Exception("字段[" + fieldName + "]没有对应的参照档案！");
            }
            return refCode;
        }

        private static string GetReferenceName(string referenceCode)
        {
            ReferenceBaseItem dalRef = new ReferenceBaseItem(referenceCode);
            dalRef.InitRefTablePara(false);
            return dalRef.ReferenceName;
        }

        /// <summary>
        /// Items picked in the reference are appended; one already in the list is kept once.
        /// </summary>
        private void SelectItems(string referenceCode, string filterSql, DataTable tblItems)
        {
            frmReferenceBaseItem frm = new frmReferenceBaseItem(referenceCode, filterSql);
            try
            {
                frm.MultiSelect = true;
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                List<string> codes = frm.SelectedListValueOfPrimary;
                List<string> names = frm.GetSelectValueList(frm.ReferenceBaseItem.DispCol1);
                for (int i = 0; i < codes.Count; i++)
                {
                    if (tblItems.Rows.Find(codes[i]) == null)
                    {
                        tblItems.Rows.Add(codes[i], names[i]);
                    }
                }
            }
            finally
            {
                frm.Dispose();
            }
        }

        private static void RemoveItem(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            DataRow dr = view.GetDataRow(view.FocusedRowHandle);
            if (dr != null)
            {
                dr.Table.Rows.Remove(dr);
            }
        }

        private void btnSelect1_Click(object sender, EventArgs e)
        {
            try
            {
                SelectItems(_referenceCode1, _filterSql1, tblRefBaseItem1);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnSelect2_Click(object sender, EventArgs e)
        {
            try
            {
                SelectItems(_referenceCode2, _filterSql2, tblRefBaseItem2);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnRemove1_Click(object sender, EventArgs e)
        {
            RemoveItem(gvItem1);
        }

        private void btnRemove2_Click(object sender, EventArgs e)
        {
            RemoveItem(gvItem2);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (tblRefBaseItem1.Rows.Count == 0 || tblRefBaseItem2.Rows.Count == 0)
            {
                MsgBox.ShowErrorMessage("两组档案都至少要选择一个！", this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
