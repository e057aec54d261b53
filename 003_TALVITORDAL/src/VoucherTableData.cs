/*
 * Loads, edits, saves and numbers a document that has one main record and an optional set of
 * detail rows. The constructor builds a main adapter and, when a detail table name is given, a
 * detail adapter filtered on the same key column. It then fills both with an empty key so the
 * DataSet holds table 0 (main) and table 1 (detail) with their schemas, and RowMain tracks the
 * first main row. Load methods set the first select parameter of both adapters to a key and
 * refill, and UpdateDataSet writes the changes back inside one transaction. New codes and IDs come
 * from stored procedures on SQL Server, or on Access from MAX queries plus a reservation row in
 * Sys_RecNo that the Remove methods delete again.
 */
using System;
using System.Data;
using System.Data.Common;
using TALVITOR.Entity;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL
{
    /// <summary>
    /// 单据
    /// </summary>
    public class VoucherTableData : TableData
    {
        #region 变量

        /// <summary>
        /// Source column of the main adapter's first select parameter, set in _Init. It is the
        /// column the detail adapter filters on and the key used in every SQL string built below.
        /// </summary>
        protected string _primarykey;
        /// <summary>
        /// Used as the second Order By column, after the key, in the detail view queries.
        /// </summary>
        protected string _idcolOfDetail;

        /// <summary>
        /// 数据授权
        /// </summary>
        protected string _filterSqlDataGrant;

        /// <summary>
        /// 按用户
        /// </summary>
        protected string _filterSqlByUser;
        
        /// <summary>
        /// 自动创建单据
        /// </summary>
        private bool _autoCreateVoucher = false;

        /// <summary>
        /// 是否异步读取和保存单据明细，在使用自定义单据时需要设置此属性
        /// </summary>
        protected bool _ReadAndUpdateDetailAsync;

        /// <summary>
        /// 单据名称
        /// </summary>
        protected string _voucherName;

        /// <summary>
        /// 单据定义类型
        /// </summary>
        protected TALVITOR.DAL.Designer.VoucherType _voucherType;

        /// <summary>
        /// 单据适用参与单据业务处理
        /// </summary>
        protected TALVITOR.DAL.Designer.VoucherApply _voucherApply;

        /// <summary>
        /// 主表名，如果是存储过程，此处存储过程名
        /// </summary>
        protected string _mainTableName;
        /// <summary>
        /// 明细表名
        /// </summary>
        protected string _detailTableName;

        /// <summary>
        /// 浏览时只读取单据主表
        /// </summary>
        protected bool _justLoadMainWhenView = false;

        /// <summary>
        /// Null when the detail table name is empty. The fill, load and update paths check it
        /// before use, except LoadVoucherDetail.
        /// </summary>
        protected System.Data.Common.DbDataAdapter dataAdapterDetail;

        /// <summary>
        /// 浏览时显示的明细表
        /// </summary>
        public DataTable tblDetailView;
        /// <summary>
        /// 编辑时使用的明细表
        /// </summary>
        public DataTable tblDetailUpdate;

        /// <summary>
        /// 数据交换任务
        /// </summary>
        protected DataExchangeTask _dalChange;

        /// <summary>
        /// 消息助手
        /// </summary>
        protected TALVITOR.DAL.Msg.MessgeHelper _dalMessage;

        #endregion


        #region 属性

        /// <summary>
        /// 授权的过滤SQL语句
        /// </summary>
        public string FilterSqlByUser
        {
            get { return _filterSqlByUser; }
            set { _filterSqlByUser = value; }
        }

        /// <summary>
        /// 加载和更新单据明细时是否异步
        /// </summary>
        public bool ReadAndUpdateDetailIsAsync
        {
            // Set to true by the LoadVoucherViewDetail methods once they get past their early
            // returns; no member of this class sets it back to false.
            get { return _ReadAndUpdateDetailAsync; }
        }

        /// <summary>
        /// 当前单据名
        /// </summary>
        public string VoucherName
        {
            get { return _voucherName; }
        }

        /// <summary>
        /// Null when the voucher name passed to the constructor was empty, because _Init only
        /// creates it for a non-empty name.
        /// </summary>
        public TALVITOR.DAL.Designer.VoucherType VoucherType
        {
            get
            {
                return _voucherType;
            }
        }

        /// <summary>
        /// 单据适用参与单据业务处理
        /// </summary>
        public TALVITOR.DAL.Designer.VoucherApply Voucher
        {
            // The view-detail loaders do nothing without this object, and _Init only creates one
            // when _autoCreateVoucher is true, so callers usually assign it here.
            get { return _voucherApply; }
            set { _voucherApply = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mainTableName">主表名</param>
        /// <param name="detailTableName">明细表名，没有明细时为空</param>
        /// <param name="voucherName">单据名称，为空时不加载单据定义类型</param>
        public VoucherTableData(string mainTableName, string detailTableName, string voucherName)
        {
            // _tableName from the base class and _mainTableName hold the same value. Update,
            // numbering and message code use _tableName; the fills use _mainTableName.
            _tableName = _mainTableName = mainTableName;
            _detailTableName = detailTableName;
            _voucherName = voucherName;
            // _Init reads the fields set above and calls Length on detailTableName and
            // voucherName, so neither may be null; pass an empty string for "none".
            _Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init()
        {
            // The main adapter is built without a filter column. Its select command must have at
            // least one parameter, because the next line reads parameter 0.
            dataAdapter = this.CreateDataAdapter(_mainTableName, string.Empty, true);

            // The primary key is the SourceColumn of that first parameter. Every later load sets
            // this same parameter to choose the voucher.
            _primarykey = dataAdapter.SelectCommand.Parameters[0].SourceColumn;

            //设置明细表
            if (_detailTableName.Length > 0)
            {
                // The detail adapter is filtered on the main key column, so detail rows are joined
                // to their voucher by a column of the same name.
                dataAdapterDetail = CreateDataAdapter(_detailTableName, _primarykey, true);
            }

            DbType keyType = dataAdapter.SelectCommand.Parameters[0].DbType;
            // The adapters are primed with a key that matches no voucher, so the first fill
            // returns empty tables that carry the schema. Int32, Int64 and Decimal keys get 0;
            // every other type, Int16 included, gets an empty string.
            if (keyType == DbType.Int32 || keyType == DbType.Int64 || keyType == DbType.Decimal)
            {
                dataAdapter.SelectCommand.Parameters[0].Value = 0; //为0时，列出空的单据
                if (dataAdapterDetail != null)
                {
                    dataAdapterDetail.SelectCommand.Parameters[0].Value = 0; //为0时，列出空的单据明细信息
                }
            }
            else
            {
                dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
                if (dataAdapterDetail != null)
                {
                    dataAdapterDetail.SelectCommand.Parameters[0].Value = string.Empty;
                }
            }
            
            // The main table is filled first and the detail table second, which is why later code
            // reaches them as Tables[0] and Tables[1].
            dataSet = new DataSet();
            this.FillDataSet();

            // Only a non-empty voucher name creates the voucher type; NewCode(DataRow) and
            // ChangeVoucherType read _voucherType without a null check.
            if (_voucherName.Length > 0)
            {
                _voucherType = new TALVITOR.DAL.Designer.VoucherType(this._voucherName, this._conn);
            }
            // _autoCreateVoucher is initialized to false and nothing in this class changes it, so
            // this branch runs only if that field's value differs.
            if (_autoCreateVoucher)
            {
                _voucherApply = new TALVITOR.DAL.Designer.VoucherApply(this._conn);
            }

            // Without upload items _dalChange stays null and CreateNewExchangeTask becomes a
            // no-op.
            if (DataExchangeTask.CheckHadUploadItem())
            {
                _dalChange = new DataExchangeTask(this._conn, this._tableName, _voucherName);
            }

            // Without system messages _dalMessage stays null and every CreateNewMessageTask
            // overload returns without doing anything.
            if (TALVITOR.DAL.Msg.MessgeHelper.CheckHadSystemMessage())
            {
                _dalMessage = new TALVITOR.DAL.Msg.MessgeHelper(this._conn, this._tableName, this._voucherName);
            }
        }

        /// <summary>
        /// 清空单据信息
        /// </summary>
        public void ClearDataSet()
        {
            // Only the rows are removed; the tables and their columns stay, so the next Fill
            // reuses the same DataTable objects that tblDetailUpdate points to.
            foreach (DataTable tbl in dataSet.Tables)
            {
                tbl.Clear();
            }
            RowMain = null;
        }

        /// <summary>
        /// Refills both tables from the adapters' current parameter values. Fill adds to whatever
        /// rows are already there, so the load paths call ClearDataSet first to keep an earlier
        /// voucher's rows out.
        /// </summary>
        public override void FillDataSet()
        {
            // In this class every Fill is preceded by this call on the same adapter.
            this.RepaireDataAdapterTransaction(this.dataAdapter);
            dataAdapter.Fill(dataSet, _mainTableName);

            if (dataAdapterDetail != null)
            {
                this.RepaireDataAdapterTransaction(this.dataAdapterDetail);
                dataAdapterDetail.Fill(dataSet, _detailTableName);
                // tblDetailUpdate is re-pointed at the detail table after each fill, so edits made
                // through it land in dataSet.Tables[1].
                tblDetailUpdate = dataSet.Tables[1];
            }

            // RowMain is the first main row, or null when the key matched nothing (for example the
            // primed 0 or empty key).
            if (dataSet.Tables[0].Rows.Count > 0)
                RowMain = dataSet.Tables[0].Rows[0];
            else
                RowMain = null;
        }

        /// <summary>
        /// Re-reads the current voucher from the database, using RowMain's key. It does nothing
        /// when no voucher is loaded.
        /// </summary>
        public void AsyncVoucherDataSet()
        {
            if (RowMain == null)
                return;

            // The keys are compared as strings, so a parameter that is still DBNull or points at
            // another voucher is re-pointed at RowMain's key before the reload.
            if (dataAdapter.SelectCommand.Parameters[0].Value == System.DBNull.Value
                || TypeConvert.ToString(dataAdapter.SelectCommand.Parameters[0].Value) != TypeConvert.ToString(RowMain[_primarykey]))
            {
                dataAdapter.SelectCommand.Parameters[0].Value = RowMain[_primarykey];
                if (dataAdapterDetail != null)
                {
                    dataAdapterDetail.SelectCommand.Parameters[0].Value = RowMain[_primarykey];
                }
            }

            // RowMain's key has already been copied into the parameters, which matters because
            // ClearDataSet sets RowMain to null.
            this.ClearDataSet();
            this.FillDataSet();
        }

        /// <summary>
        /// 更新单据信息
        /// </summary>
        public override void UpdateDataSet()
        {
            // Writes in three steps: deleted detail rows, then all main-table changes, then added
            // and modified detail rows. A voucher's removed details are written before its main
            // row, and new details are written after the main row they refer to.
            DataTable tblnew = null, tblchange = null;

            this.BeginTran();
            try
            {
                if (this.dataAdapterDetail != null)
                {
                    // GetChanges returns a copy holding only the matching rows, or null when there
                    // are none, which is why each detail step checks for null.
                    tblnew = dataSet.Tables[1].GetChanges(DataRowState.Deleted);
                    if (tblnew != null)
                    {
                        this.UpdateDataTable(this.dataAdapterDetail, tblnew, _detailTableName);
                    }
                }

                tblchange = dataSet.Tables[0].GetChanges();
                // The message task is built from the same main-table change copy that is then
                // written.
                this.CreateNewMessageTask(tblchange);
                this.UpdateDataTable(this.dataAdapter, tblchange, _tableName);

                if (this.dataAdapterDetail != null)
                {
                    tblchange = dataSet.Tables[1].GetChanges(DataRowState.Added | DataRowState.Modified);
                    if (tblchange != null)
                    {
                        this.UpdateDataTable(this.dataAdapterDetail, tblchange, _detailTableName);
                    }
                }

                // The commit happens only after all three steps succeed.
                this.CommitTran();
            }
            catch
            {
                // A failure in any step rolls back the whole transaction and rethrows, so no
                // partial voucher is committed.
                this.RollbackTran();
                throw;
            }
        }
        
        /// <summary>
        /// Hands the current main row and the given row state to the exchange task. It does nothing
        /// when no exchange task exists or no voucher is loaded.
        /// </summary>
        protected void CreateNewExchangeTask(DataRowState rowState)
        {
            if (_dalChange != null && RowMain != null)
            {
                _dalChange.CreateNewExchangeTask(RowMain, rowState);
            }
        }

        /// <summary>
        /// 加载单据
        /// </summary>
        /// <param name="primaryKeyValue">单据主键值</param>
        public virtual void LoadVoucher(object primaryKeyValue)
        {
            // The old voucher is cleared first, so a null key leaves an empty DataSet with RowMain
            // null.
            this.ClearDataSet();

            if (primaryKeyValue == null)
                return;

            dataAdapter.SelectCommand.Parameters[0].Value = primaryKeyValue;
            if (dataAdapterDetail != null)
            {
                dataAdapterDetail.SelectCommand.Parameters[0].Value = primaryKeyValue;
            }

            // When _justLoadMainWhenView is set (it is protected and false unless a derived class
            // changes it) and a detail table exists, only the main row is read and the edit detail
            // table is emptied. The LoadVoucherViewDetail methods later fill that table from the
            // view query.
            if (_justLoadMainWhenView && tblDetailUpdate != null)
            {
                this.RepaireDataAdapterTransaction(this.dataAdapter);
                this.dataAdapter.Fill(dataSet, _mainTableName);

                if (dataSet.Tables[0].Rows.Count > 0)
                    RowMain = dataSet.Tables[0].Rows[0];
                else
                    RowMain = null;

                tblDetailUpdate.Clear();
            }
            else
            {
                this.FillDataSet();
            }
        }

        /// <summary>
        /// 加载单据
        /// </summary>
        /// <param name="primaryKeyValue">单据主键值</param>
        /// <param name="loadDetail">是否加载明细</param>
        public void LoadVoucher(object primaryKeyValue, bool loadDetail)
        {
            // Same steps as LoadVoucher(object), but the caller chooses through loadDetail whether
            // to skip the detail fill. This overload is not virtual.
            this.ClearDataSet();

            if (primaryKeyValue == null)
                return;

            dataAdapter.SelectCommand.Parameters[0].Value = primaryKeyValue;
            if (this.dataAdapterDetail != null)
            {
                dataAdapterDetail.SelectCommand.Parameters[0].Value = primaryKeyValue;
            }

            if (loadDetail == false && tblDetailUpdate != null)
            {
                this.RepaireDataAdapterTransaction(this.dataAdapter);
                this.dataAdapter.Fill(dataSet, _mainTableName);

                if (dataSet.Tables[0].Rows.Count > 0)
                    RowMain = dataSet.Tables[0].Rows[0];
                else
                    RowMain = null;

                tblDetailUpdate.Clear();
            }
            else
            {
                this.FillDataSet();
            }
        }

        /// <summary>
        /// 加载单据主表
        /// </summary>
        /// <param name="primaryKeyValue">单据主键值</param>
        public DataRow LoadVoucherMain(object primaryKeyValue)
        {
            // Only the main table is cleared; any detail rows already loaded stay as they are.
            if (dataSet.Tables.Count > 0)
                dataSet.Tables[0].Clear();

            // With a null key the main table is still cleared, but RowMain is neither refilled nor
            // reset, and its current value is returned.
            if (primaryKeyValue != null)
            {
                dataAdapter.SelectCommand.Parameters[0].Value = primaryKeyValue;

                this.RepaireDataAdapterTransaction(this.dataAdapter);
                this.dataAdapter.Fill(dataSet, _mainTableName);

                if (dataSet.Tables[0].Rows.Count > 0)
                    RowMain = dataSet.Tables[0].Rows[0];
                else
                    RowMain = null;
            }

            return RowMain;
        }

        /// <summary>
        /// Refills only the detail table for the given key. It uses dataAdapterDetail without a
        /// check, so it needs a voucher that was built with a detail table.
        /// </summary>
        public void LoadVoucherDetail(object primaryKeyValue)
        {
            if (dataSet.Tables.Count > 1)
                dataSet.Tables[1].Clear();

            dataAdapterDetail.SelectCommand.Parameters[0].Value = primaryKeyValue;

            this.RepaireDataAdapterTransaction(this.dataAdapterDetail);
            this.dataAdapterDetail.Fill(dataSet, _detailTableName);

            tblDetailUpdate = dataSet.Tables[1];
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public virtual DataTable LoadVoucherViewDetailBySection(string cardSection)
        {
            // Returns null when no main row is loaded, or when there is no VoucherApply or no item
            // table; in those cases the async flag is left unchanged.
            DataTable tbl = null;
            if (this.DataTable == null || this.DataTable.Rows.Count == 0)
                return null;

            if (_voucherApply == null || _voucherApply.tblVoucherItem == null)
                return null;

            // Int32 and Int64 keys go to the numeric overload. Any other type, Decimal included,
            // goes to the string overload, which puts the value in quotes.
            switch (dataAdapter.SelectCommand.Parameters[0].DbType)
            {
                case DbType.Int32:
                case DbType.Int64:
                    tbl = LoadVoucherViewDetail(TypeConvert.ToLng(this.DataTable.Rows[0][_primarykey]), cardSection);
                    break;
                default:
                    tbl = LoadVoucherViewDetail(TypeConvert.ToString(this.DataTable.Rows[0][_primarykey]), cardSection);
                    break;
            }

            //单据编辑界面加载单据明细
            this._ReadAndUpdateDetailAsync = true;

            return tbl;
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public virtual DataTable LoadVoucherViewDetail()
        {
            return LoadVoucherViewDetailBySection(TALVITOR.Entity.CardSection.BillView_Tag);
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherViewDetail(long orderid)
        {
            return LoadVoucherViewDetail(orderid, TALVITOR.Entity.CardSection.BillView_Tag);
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public virtual DataTable LoadVoucherViewDetail(long orderid, string cardSection)
        {
            // Builds the display query for one voucher's details from the voucher item definitions
            // and keeps the result in tblDetailView.
            DataTable dt = null;

            if (_voucherApply != null && _voucherApply.tblVoucherItem != null)
            {
                if (_detailTableName.Length == 0)
                {
                    // If no detail table was given to the constructor, the name is taken from
                    // VoucherApply and kept for later calls.
                    _detailTableName = _voucherApply.DetailTableName;
                }

                // "{0}" is a placeholder for the where clause. For example, detail table
                // OrderDetail, key OrderID and orderid 12 give " where OrderDetail.OrderID = 12",
                // which string.Format puts in before the Order By.
                string sqlcode = _voucherApply.CreateDetailSelectSql(cardSection, true) + " {0} Order By " + _detailTableName + "." + _primarykey + ", " + _detailTableName + "." + _idcolOfDetail;
                string sqlwhere = " where " + _detailTableName + "." + _primarykey + " = " + orderid.ToString();
                dt = ExecuteTable(string.Format(sqlcode, sqlwhere));

                if (tblDetailView != null)
                {
                    // The previous view table is disposed before it is replaced, so callers must
                    // not keep using an earlier returned table.
                    tblDetailView.Dispose();
                }
                tblDetailView = dt;

                // When only the main row was loaded, an empty edit table is seeded from the view
                // rows. tblDetailUpdate must be non-null whenever _justLoadMainWhenView is set.
                if (_justLoadMainWhenView && tblDetailUpdate.Rows.Count == 0)
                {
                    this.CopyViewDetailToUpdateDetail(dt, tblDetailUpdate);
                }
            }

            //单据编辑界面加载单据明细
            this._ReadAndUpdateDetailAsync = true;
            return dt;
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherViewDetail(string orderCode)
        {
            return LoadVoucherViewDetail(orderCode, TALVITOR.Entity.CardSection.BillView_Tag);
        }

        /// <summary>
        /// 载入单据制作界面显示的表(返回查询的明细表)
        /// </summary>
        /// <returns></returns>
        public virtual DataTable LoadVoucherViewDetail(string orderCode, string cardSection)
        {
            // Same as the numeric overload, but the key is a quoted literal, and this overload
            // does not take the detail table name from VoucherApply.
            DataTable dt = null;

            if (_voucherApply != null && _voucherApply.tblVoucherItem != null)
            {
                string sqlcode = _voucherApply.CreateDetailSelectSql(cardSection, true) + " {0} Order By " + _detailTableName + "." + _primarykey + ", " + _detailTableName + "." + _idcolOfDetail;
                // Quotes in the code are doubled, so it's becomes 'it''s'.
                string sqlwhere = " where " + _detailTableName + "." + _primarykey + " = '" + EscapeSqlValue(orderCode) + "'";
                dt = ExecuteTable(string.Format(sqlcode, sqlwhere));

                if (tblDetailView != null)
                {
                    tblDetailView.Dispose();
                }
                tblDetailView = dt;

                if (_justLoadMainWhenView && tblDetailUpdate.Rows.Count == 0)
                {
                    this.CopyViewDetailToUpdateDetail(dt, tblDetailUpdate);
                }
            }

            //单据编辑界面加载单据明细
            this._ReadAndUpdateDetailAsync = true;
            return dt;
        }

        /// <summary>
        /// Copies only the columns that the edit table defines, matched by name. The view table
        /// must contain each of them, because DataRow throws ArgumentException for an unknown
        /// column name.
        /// </summary>
        protected void CopyViewDetailToUpdateDetail(DataTable tblviewdetail, DataTable tblupdatedetail)
        {
            if (tblupdatedetail.Rows.Count > 0)
            {
                tblupdatedetail.Clear();
            }

            foreach (DataRow row in tblviewdetail.Rows)
            {
                DataRow rowtmp = tblupdatedetail.NewRow();
                foreach (DataColumn col in tblupdatedetail.Columns)
                {
                    rowtmp[col] = row[col.ColumnName];
                }
                tblupdatedetail.Rows.Add(rowtmp);
            }
            //生成"控制状态"
            tblupdatedetail.AcceptChanges();
        }

        #region 移动记录

        /// <summary>
        /// 记录首位置
        /// </summary>
        /// <returns>返回数据记录首位置</returns>
        public bool MovetoFirst()
        {
            // Each move method returns false and keeps the current voucher when MoveTo returns
            // null; otherwise it loads the returned key through the virtual LoadVoucher.
            object o = MoveTo(MoveTypeEnum.MoveFirst);
            if (o == null)
                return false;
            LoadVoucher(o);
            return true;
        }

        /// <summary>
        /// 记录向前移动
        /// </summary>
        /// <returns>返回数据上条记录位置</returns>
        public bool MovetoPrevious()
        {
            object o = MoveTo(MoveTypeEnum.MovePrevious);
            if (o == null)
                return false;
            LoadVoucher(o);
            return true;
        }

        /// <summary>
        /// 记录向下移动
        /// </summary>
        /// <returns>返回数据下条记录位置</returns>
        public bool MovetoNext()
        {
            object o = MoveTo(MoveTypeEnum.MoveNext);
            if (o == null)
                return false;
            LoadVoucher(o);
            return true;
        }

        /// <summary>
        /// 记录尾部位置
        /// </summary>
        /// <returns>返回数据记录尾部位置</returns>
        public bool MovetoLast()
        {
            object o = MoveTo(MoveTypeEnum.MoveLast);
            if (o == null)
                return false;
            LoadVoucher(o);
            return true;
        }

        /// <summary>
        /// 移动记录
        /// </summary>
        /// <param name="type">移动到记录类型</param>
        protected virtual object MoveTo(MoveTypeEnum type)
        {
            // The base class always throws, so the four move methods work only in a derived class
            // that overrides MoveTo.
            throw new System.Exception("'VoucherTableData' doesn't provide a definitive implementation of 'MoveTo',please set system object 'VoucherMove'");
        }

        #endregion

        /// <summary>
        /// 为自定义单据准备编码(根据当前的主表和单据前缀编码设置)
        /// </summary>
        /// <returns></returns>
        public virtual string NewCode(string prefixCode, int codeLength, int startId)
        {
            // The serial code comes from a stored procedure on SQL Server and from NewCode_Access
            // on Access; any other provider gets an empty string.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                System.Data.SqlClient.SqlParameter[] p = new System.Data.SqlClient.SqlParameter[5];
                p[0] = new System.Data.SqlClient.SqlParameter("@TableName", System.Data.SqlDbType.NVarChar, 30);
                p[1] = new System.Data.SqlClient.SqlParameter("@PrefixCode", System.Data.SqlDbType.NVarChar, 30);
                p[2] = new System.Data.SqlClient.SqlParameter("@CodeLength", System.Data.SqlDbType.Int);
                // The parameter names must match those of p_GetNewCode_CustomSerial exactly as
                // spelled here.
                p[3] = new System.Data.SqlClient.SqlParameter("@StrartID", System.Data.SqlDbType.Int);
                p[4] = new System.Data.SqlClient.SqlParameter("@NewCode", System.Data.SqlDbType.NVarChar, 30);
                p[0].Value = _tableName;
                p[1].Value = prefixCode;
                p[2].Value = codeLength;
                p[3].Value = startId;
                p[4].Direction = ParameterDirection.Output;
                ExecuteNonQuery("p_GetNewCode_CustomSerial", p);
                return TypeConvert.ToString(p[4].Value);
            }
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                return this.NewCode_Access(prefixCode, codeLength, startId);
            }
            return string.Empty;
        }

        private string NewCode_Access(string prefixCode, int codeLength, int startId)
        {
            // The connection is closed in finally only when this call's Open returned true.
            bool m_bason = _conn.Open();
            string newaccode = string.Empty;
            try
            {
                System.Text.StringBuilder SQLString = new System.Text.StringBuilder();
                // Each underscore is a single-character LIKE wildcard: prefix "SO" with codeLength
                // 4 matches SO followed by exactly four characters. With an empty prefix there is
                // no filter, and the MAX runs over the whole key column.
                string prefset = prefixCode.Length > 0 ? string.Empty.PadLeft(codeLength, '_') : "";
                SQLString.Append("select MAX(" + _primarykey + ")");
                SQLString.Append(" from " + _tableName + GetWithNoLockInSqlString);
                if (prefixCode.Length > 0)
                    SQLString.Append(" where " + _primarykey + " like '" + EscapeSqlValue(prefixCode) + prefset + "'");
                object accodenew = this.ExecuteScalar(SQLString.ToString());   //获取主键ID

                // Codes already reserved in Sys_RecNo but not yet saved are counted too, so two
                // unsaved vouchers do not get the same code.
                object accodeidmax = this.ExecuteScalar(
                    "select MAX(TableID) from Sys_RecNo" + GetWithNoLockInSqlString + " where TableName='" + _tableName + "'"
                    + (prefixCode.Length > 0 ? " and TableID like '" + EscapeSqlValue(prefixCode) + prefset + "'" : ""));
                if (accodeidmax != (object)DBNull.Value)
                {
                    // The higher of the two maxima wins, compared as strings, which works when
                    // both have the same prefix and padded length.
                    if (accodenew == (object)DBNull.Value || TypeConvert.ToString(accodeidmax).CompareTo(TypeConvert.ToString(accodenew)) > 0)
                        accodenew = accodeidmax;
                }

                if (accodenew == (object)DBNull.Value)
                {
                    // No existing code means the serial starts at startId: prefix "SO", start 1,
                    // length 4 gives "SO0001".
                    newaccode = prefixCode + startId.ToString().PadLeft(codeLength, '0');
                }
                else
                {
                    // The part after the prefix is taken as the number: the maximum "SO0041" gives
                    // 41, so the next code is "SO0042". A value below startId jumps to startId.
                    int newaccodeid = TypeConvert.ToInt(accodenew.ToString().Substring(prefixCode.Length));
                    if (newaccodeid < startId)
                        newaccodeid = startId;
                    else
                        newaccodeid++;
                    newaccode = prefixCode + newaccodeid.ToString().PadLeft(codeLength, '0');
                }
                if (newaccode.Length > 0)
                {
                    // The new code is reserved in Sys_RecNo so the next call sees it;
                    // RemoveNewCode deletes this reservation if the voucher is not saved.
                    this.ExecuteNonQuery("insert Into Sys_RecNo(TableName,TableID, InDate) Values('" + _tableName + "','" + EscapeSqlValue(newaccode) + "', Now(0))");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (m_bason)
                {
                    _conn.Close();
                }
            }
            return newaccode;
        }

        /// <summary>
        /// 根据当前记录产生单据编码
        /// </summary>
        /// <returns></returns>
        public virtual string NewCode(DataRow rowMain)
        {
            // Joins up to three prefix parts, chosen by the voucher type's CodePrefix0 to
            // CodePrefix2 settings, in that order. For example, SimpleName "SO" followed by
            // UserDefinePrefix "A" gives the prefix "SOA", which is then passed with SerialDecimal
            // and SerialStartID to the serial generator.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string prefixCode = "";

            if (_voucherType.CodePrefix0.Length > 0)
            {
                prefixCode = GetPrefix(rowMain, _voucherType.CodePrefix0);
                // A part that is configured but resolves to an empty string stops code generation,
                // and an empty code is returned.
                if (prefixCode.Length == 0)
                    return string.Empty;
                sb.Append(prefixCode);
            }

            if (_voucherType.CodePrefix1.Length > 0)
            {
                prefixCode = GetPrefix(rowMain, _voucherType.CodePrefix1);
                if (prefixCode.Length == 0)
                    return string.Empty;
                sb.Append(prefixCode);
            }

            if (_voucherType.CodePrefix2.Length > 0)
            {
                prefixCode = GetPrefix(rowMain, _voucherType.CodePrefix2);
                if (prefixCode.Length == 0)
                    return string.Empty;
                sb.Append(prefixCode);
            }

            return NewCode(sb.ToString(), _voucherType.SerialDecimal, _voucherType.SerialStartID);
        }

        /// <summary>
        /// 得到单据编码的前缀
        /// </summary>
        /// <param name="rowMain"></param>
        /// <param name="prefixName"></param>
        /// <returns></returns>
        private string GetPrefix(DataRow rowMain, string prefixName)
        {
            // Maps a prefix setting name to its text. DateFormat formats the row's OrderDate, and
            // the code cases map the row's value through GetCodePrefix. An unknown name returns an
            // empty string, which makes NewCode return empty.
            switch (prefixName)
            {
                case "SimpleName":
                    return _voucherType.SimpleName;
                case "DateFormat":
                    return TypeConvert.ToDate(rowMain["OrderDate"]).ToString(_voucherType.DateFormat);
                case "UserDefinePrefix":
                    return _voucherType.UserDefinePrefix;
                case "DeptCode":
                    return _voucherType.GetCodePrefix(prefixName, TypeConvert.ToString(rowMain["DeptCode"]));
                case "StoreCode":
                    return _voucherType.GetCodePrefix(prefixName, TypeConvert.ToString(rowMain["StoreCode"]));
                case "CustomerCode":
                    return _voucherType.GetCodePrefix(prefixName, TypeConvert.ToString(rowMain["CustomerCode"]));
                case "LoginUser":
                    return TALVITOR.DBUtility.LoginInformation.LoginUserCodePrefix;
                default:
                    return "";
            }
        }

        /// <summary>
        /// 清空自定义单据的编码(用于自定义单据未保存时退出)
        /// </summary>
        /// <param name="code"></param>
        public virtual void RemoveNewCode(string code)
        {
            // Deletes the Sys_RecNo reservation made by NewCode_Access for this table.
            this.ExecuteNonQuery("Delete From Sys_RecNo Where TableID='" + EscapeSqlValue(code) + "' And TableName='" + _tableName + "'");
        }

        /// <summary>
        /// 根据当前记录产生单据编码
        /// </summary>
        /// <returns></returns>
        public long NewVoucherID()
        {
            return NewVoucherID(1);
        }

        /// <summary>
        /// 根据当前记录产生单据编码
        /// </summary>
        /// <returns></returns>
        public long NewVoucherID(int count)
        {
            // SQL Server gets the ID from p_GetMaxID, which is asked for count IDs; Access uses
            // NewVoucherID_Access; any other provider returns 0.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                System.Data.SqlClient.SqlParameter[] p = new System.Data.SqlClient.SqlParameter[4];
                p[0] = new System.Data.SqlClient.SqlParameter("@TableName", System.Data.SqlDbType.NVarChar, 30);
                p[1] = new System.Data.SqlClient.SqlParameter("@IDColumnName", System.Data.SqlDbType.NVarChar, 30);
                p[2] = new System.Data.SqlClient.SqlParameter("@Count", System.Data.SqlDbType.Int);
                p[3] = new System.Data.SqlClient.SqlParameter("@RetRecNo", System.Data.SqlDbType.BigInt);
                p[0].Value = _tableName;
                p[1].Value = _primarykey;
                p[2].Value = count;
                p[3].Direction = ParameterDirection.Output;
                ExecuteNonQuery("p_GetMaxID", p);
                return TypeConvert.ToLng(p[3].Value);
            }
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                return this.NewVoucherID_Access(count);
            }
            return 0;
        }

        private long NewVoucherID_Access(int count)
        {
            long newid = 0;
            bool m_bason = _conn.Open();
            try
            {
                // The next ID is the higher of the column maximum and MSysObjects.MAXRecNum, plus
                // count. For example, max 100, MAXRecNum 90 and count 3 give 103.
                newid = TypeConvert.ToLng(this.ExecuteScalar("select MAX(" + _primarykey + ") from " + _tableName));
                long maxid = TypeConvert.ToLng(this.ExecuteScalar("Select MAXRecNum From MSysObjects Where Name='" + _tableName + "'"));
                if (maxid > newid)
                    newid = maxid;
                newid += count;
                // Only the final ID is written to Sys_RecNo, not each of the count values below
                // it.
                this.ExecuteNonQuery("insert Into Sys_RecNo(TableName,TableID, InDate) Values('" + _tableName + "','" + newid.ToString() + "', Now(0))");
            }
            catch
            {
                throw;
            }
            finally
            {
                if (m_bason)
                {
                    _conn.Close();
                }
            }
            return newid;
        }

        /// <summary>
        /// 清空自定义单据的编码(用于自定义单据未保存时退出)
        /// </summary>
        /// <param name="voucherId"></param>
        public void RemoveNewVoucherID(long voucherId)
        {
            // Deletes the reservation row, matching the ID in its string form as it was stored.
            this.ExecuteNonQuery("Delete From Sys_RecNo Where TableID='" + voucherId.ToString() + "' And TableName='" + _tableName + "'");
        }


        #region 消息任务

        /// <summary>
        /// 创建新的消息任务
        /// </summary>
        /// <param name="tblchange"></param>
        protected void CreateNewMessageTask(DataTable tblchange)
        {
            // Passes the main-table change copy on only when a message helper exists and it is set
            // to create messages automatically.
            if (_dalMessage != null)
            {
                if (_dalMessage.NeedAutoCreateMessage)
                {
                    _dalMessage.CreateTriggerMessage(tblchange);
                }
            }
        }

        /// <summary>
        /// 创建新的消息任务
        /// </summary>
        /// <param name="primaryValue"></param>
        /// <param name="action"></param>
        protected void CreateNewMessageTask(object primaryValue, DataActionEnum action)
        {
            if (_dalMessage == null || !_dalMessage.NeedAutoCreateMessage)
                return;

            // When no voucher is loaded or another one is, the given key is loaded first, which
            // replaces the whole DataSet and discards unsaved edits. primaryValue must not be
            // null, and Equals on boxed values depends on type, so an Int32 5 does not match an
            // Int64 5 and also causes a reload.
            if (RowMain == null || !primaryValue.Equals(RowMain[_primarykey]))
                LoadVoucher(primaryValue);

            _dalMessage.CreateTriggerMessage(RowMain, action);
        }

        /// <summary>
        /// 创建新的消息任务
        /// </summary>
        /// <param name="rowUpdate"></param>
        /// <param name="action"></param>
        protected void CreateNewMessageTask(DataRow rowUpdate, DataActionEnum action)
        {
            // A null row is ignored, as is a missing or inactive message helper.
            if (_dalMessage != null && _dalMessage.NeedAutoCreateMessage && rowUpdate != null)
            {
                _dalMessage.CreateTriggerMessage(rowUpdate, action);
            }
        }

        #endregion


        /// <summary>
        /// 该月是否结束
        /// </summary>
        /// <param name="date"></param>
        /// <param name="subId"></param>
        /// <returns></returns>
        public virtual bool MonthIsEnd(DateTime date, string subId)
        {
            // SQL Server asks p_SubSys_MonthIsEnd; Access reads the IsEnd flag of the matching
            // period; any other provider reports false.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                System.Data.SqlClient.SqlParameter[] p = new System.Data.SqlClient.SqlParameter[3];
                p[0] = new System.Data.SqlClient.SqlParameter("@SubID", System.Data.SqlDbType.NVarChar, 2);
                p[1] = new System.Data.SqlClient.SqlParameter("@Date", System.Data.SqlDbType.DateTime);
                p[2] = new System.Data.SqlClient.SqlParameter("@IsEnd", System.Data.SqlDbType.Bit);
                p[0].Value = subId;
                p[1].Value = date;
                p[2].Direction = ParameterDirection.Output;
                this.ExecuteNonQuery("p_SubSys_MonthIsEnd", p);
                return TypeConvert.ToBool(p[2].Value);
            }
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                // The date is written as an invariant MM/dd/yyyy literal, so the current culture
                // cannot change it, and Access works out year*100+month; a March date gives
                // year*100+3.
                int yearmon = TypeConvert.ToInt(this.ExecuteScalar(string.Concat(new object[] { "Select Year(#", date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), "#)*100+Month(#", date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), "#) From Sys_SoftPara" })));
                // A non-positive result is treated as "month not ended".
                if (yearmon <= 0)
                    return false;

                string sql = " select IsEnd from Sys_PeriodMonth Where YearMonth=" + yearmon.ToString() + " And SubID='" + EscapeSqlValue(subId) + "'";
                return TypeConvert.ToBool(this.ExecuteScalar(sql));
            }
            return false;
        }

        /// <summary>
        /// 判定单据是否由作废状态改为完成状态
        /// </summary>
        /// <param name="orderCode"></param>
        /// <param name="autoFinishType"></param>
        public virtual void PrejudgeOrderIsFinished(string orderCode, int autoFinishType)
        {
            // Runs only on SQL Server; on other providers the call does nothing.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                this.ExecuteNonQuery("exec p_PrejudgeOrderIsFinished '" + EscapeSqlValue(orderCode) + "'," + autoFinishType.ToString());
            }
        }

        /// <summary>
        /// 改变当前单据类型
        /// </summary>
        /// <param name="voucherName"></param>
        /// <returns></returns>
        public virtual void ChangeVoucherType(string voucherName)
        {
            // Same name: nothing is reloaded.
            if (_voucherName == voucherName)
                return;

            if (voucherName.Length > 0)
            {
                // The existing _voucherType is reloaded in place rather than created anew, so it
                // must already exist. VoucherApply items are reloaded only when a VoucherApply is
                // set.
                _voucherType.LoadVoucherTypeItem(voucherName);
                if (_voucherApply != null)
                {
                    string tableName = _voucherApply.GetCardCodeByCardName(voucherName);
                    _voucherApply.LoadVoucherItems(tableName);
                }
            }

            // An empty name only changes _voucherName and leaves the loaded type definition as it
            // was.
            _voucherName = voucherName;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null passes
        /// through unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
