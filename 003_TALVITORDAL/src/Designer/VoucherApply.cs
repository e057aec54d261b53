using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 表单(Card、CardItem)的运行时应用：按表单项目生成单据明细的查询语句。
    /// 表单的设计见Voucher。
    /// </summary>
    public class VoucherApply : BaseData
    {
        private DataTable _tblVoucherItem;
        private string _detailTableName = string.Empty;

        /// <summary>
        /// 表单应用(业务数据库)
        /// </summary>
        public VoucherApply()
        {
        }

        /// <summary>
        /// 表单应用(使用指定的连接)
        /// </summary>
        /// <param name="connection">数据连接</param>
        public VoucherApply(CLConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// 当前表单的项目(CardItem)，未加载时为null
        /// </summary>
        public DataTable tblVoucherItem
        {
            get { return _tblVoucherItem; }
        }

        /// <summary>
        /// 当前表单的明细表名(Card.DetailTable)
        /// </summary>
        public string DetailTableName
        {
            get { return _detailTableName; }
        }

        /// <summary>
        /// 根据单据名称取表单类型代码：名称是表单类型或表单标题均可，找不到时返回空串
        /// </summary>
        /// <param name="cardName">单据名称</param>
        public string GetCardCodeByCardName(string cardName)
        {
            SqlParameter p = new SqlParameter("@name", SqlDbType.NVarChar, 100);
            p.Value = cardName;
            return TypeConvert.ToString(ExecuteScalar("SELECT TOP 1 CardType FROM Card WHERE CardType=@name OR CardCaption=@name ORDER BY IsDefault DESC,CardID",
                CommandType.Text, new SqlParameter[] { p }));
        }

        /// <summary>
        /// 加载表单类型的默认表单的项目，及其明细表名
        /// </summary>
        /// <param name="cardCode">表单类型代码(Card.CardType)</param>
        public void LoadVoucherItems(string cardCode)
        {
            SqlParameter p = new SqlParameter("@code", SqlDbType.NVarChar, 50);
            p.Value = cardCode;
            // 项目取默认表单的；明细表取基准表单(编号最小的表单)的，复制出的表单与其相同
            DataTable tblCard = ExecuteTable("SELECT TOP 1 c.CardID,b.DetailTable FROM Card c,Card b WHERE c.CardType=@code"
                + " AND b.CardID=(SELECT MIN(CardID) FROM Card WHERE CardType=@code) ORDER BY c.IsDefault DESC,c.CardID", CommandType.Text, new SqlParameter[] { p });
            if (tblCard.Rows.Count == 0)
                throw new Exception("表单类型[" + cardCode + "]没有表单！");

            _detailTableName = TypeConvert.ToString(tblCard.Rows[0]["DetailTable"]);
            p = new SqlParameter("@id", SqlDbType.Int);
            p.Value = TypeConvert.ToInt(tblCard.Rows[0]["CardID"]);
            _tblVoucherItem = ExecuteTable("SELECT * FROM CardItem WHERE CardID=@id ORDER BY CardSection,TabIndex", CommandType.Text, new SqlParameter[] { p });
            _tblVoucherItem.PrimaryKey = new DataColumn[] { _tblVoucherItem.Columns["ItemCode"] };
        }

        /// <summary>
        /// 生成指定区域的明细查询语句(不含条件与排序)。每个可见项目取其表达式，
        /// 没有表达式时取明细表的同名字段(FieldName)，列名为项目代码。
        /// </summary>
        /// <param name="cardSection">表单区域，见CardSection</param>
        /// <param name="includeDetailColumns">是否同时取出明细表的全部字段(编辑明细时需要)</param>
        public string CreateDetailSelectSql(string cardSection, bool includeDetailColumns)
        {
            if (_tblVoucherItem == null)
                throw new Exception("没有加载表单项目！");

            StringBuilder sb = new StringBuilder();
            if (includeDetailColumns)
                sb.Append(_detailTableName + ".*");
            foreach (DataRow r in _tblVoucherItem.Select("CardSection='" + cardSection.Replace("'", "''") + "' AND Visible=true", "TabIndex"))
            {
                string itemCode = TypeConvert.ToString(r["ItemCode"]);
                string expression = TypeConvert.ToString(r["Expression"]);
                string fieldName = TypeConvert.ToString(r["FieldName"]);
                if (expression.Length == 0)
                {
                    // 明细表的字段已在*中时不重复取
                    if (fieldName.Length == 0 || (includeDetailColumns && fieldName.Equals(itemCode, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    expression = _detailTableName + "." + fieldName;
                }
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(expression);
                sb.Append(" AS ");
                sb.Append(itemCode);
            }
            if (sb.Length == 0)
                sb.Append(_detailTableName + ".*");
            return "SELECT " + sb.ToString() + " FROM " + _detailTableName;
        }
    }
}
