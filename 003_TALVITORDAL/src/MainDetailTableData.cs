/*
 * Loads one main record and, when a detail table is named, its detail rows into one shared
 * DataSet, and writes changes back in one transaction. The constructor builds the main adapter,
 * takes the key column from its first select parameter, and builds a detail adapter that filters
 * on that same column. LoadVoucher sets the key value on both adapters and refills. The navigation
 * methods ask the overridable MoveTo for a key and then call LoadVoucher. New key numbers come
 * from a stored procedure that is given the table and key names.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL {
    public class MainDetailTableData : TableData {

        /// <summary>
        /// Comes from the SourceColumn of the main adapter's first select parameter. It is also the
        /// detail adapter's filter column and the field name passed to INSRT_NewVoucherId.
        /// </summary>
        protected string _primarykey;

        protected string _filterSqlDataGrant;

        //是否异步读取、更新详情
        protected bool _ReadAndUpdateDetailAsync;

        protected string _mainTableName;

        protected string _detailTableName;

        //从表数据读取
        protected DbDataAdapter dataAdapterDetail;

        public DataTable tblDetailView;

        /// <summary>
        /// FillDataSet points this at dataSet.Tables[1], and only when a detail adapter exists.
        /// Without a detail table it stays null.
        /// </summary>
        public DataTable tblDetailUpdate;

        /// <summary>
        /// 是否异步读取、更新详情
        /// </summary>
        public bool ReadAndUpdateDetailIsAsync { get { return _ReadAndUpdateDetailAsync; } }

        /// <summary>
        /// 主键名
        /// </summary>
        public string PrmaryKey { get { return _primarykey; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mainTableName">主表名</param>
        /// <param name="detailTableName">明细表名，没有明细时为空</param>
        public MainDetailTableData(string mainTableName, string detailTableName) {
            // The base table name and the main table name hold the same value. UpdateDataSet,
            // NewVoucherID and RemoveNewVoucherID all use _tableName.
            _tableName = _mainTableName = mainTableName;
            _detailTableName = detailTableName;
            _Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init() {
            dataAdapter = CreateDataAdapter(_mainTableName, string.Empty, true);

            //获取主键
            _primarykey = (string)dataAdapter.SelectCommand.Parameters[0].SourceColumn;

            //如果有明细表
            if (_detailTableName.Length > 0) {
                // Both adapters share the same key parameter at index 0. Every place that sets the
                // main key value below also sets the detail one, so the two stay in step.
                dataAdapterDetail = CreateDataAdapter(_detailTableName, this._primarykey, true);
            }

            //初始化参数值
            DbType type = dataAdapter.SelectCommand.Parameters[0].DbType;
            // The first fill needs a value bound to the key parameter, so the value is matched to
            // its type. Int32 and Int64 keys get 0, and every other type gets an empty string.
            if (type == DbType.Int64 || type == DbType.Int32) {
                dataAdapter.SelectCommand.Parameters[0].Value = 0;
                if (dataAdapterDetail != null) {
                    dataAdapterDetail.SelectCommand.Parameters[0].Value = 0;
                }
            } else {
                dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
                if (dataAdapterDetail != null) {
                    dataAdapterDetail.SelectCommand.Parameters[0].Value = string.Empty;
                }
            }

            // 创建DataSet
            dataSet = new DataSet();

            // This must run after dataSet is created, because Fill writes into it.
            FillDataSet();
        }

        /// <summary>
        /// 清除数据集
        /// </summary>
        public void ClearDataSet() {
            // Only the rows are removed. The tables and their order stay, so the next Fill puts
            // main rows back in Tables[0] and detail rows in Tables[1].
            foreach (DataTable table in dataSet.Tables) {
                table.Clear();
            }

            RowMain = null;

        }

        /// <summary>
        /// 填充数据集
        /// </summary>
        public override void FillDataSet() {
            RepaireDataAdapterTransaction(dataAdapter);
            // The main table is filled first, so it is Tables[0] and detail is Tables[1]. The
            // index lookups here and in UpdateDataSet depend on this order.
            dataAdapter.Fill(dataSet, _mainTableName);
            if (dataAdapterDetail != null) {
                dataAdapterDetail.Fill(dataSet, _detailTableName);
                tblDetailUpdate = dataSet.Tables[1];
            }
            // RowMain is the first main row, or null when the key matched nothing.
            if (dataSet.Tables[0].Rows.Count > 0) {
                RowMain = dataSet.Tables[0].Rows[0];
            } else {
                RowMain = null;
            }
        }

        /// <summary>
        /// 更新数据集中修改的记录
        /// </summary>
        public override void UpdateDataSet() {
            DataTable tableMain = null, tabledetail = null;
            BeginTran();
            try {
                // Detail deletions are written before main changes, and detail inserts and updates
                // after them. Detail rows tied to a main row are removed before that row changes,
                // and new detail rows are written once their main row is saved.
                if (dataAdapterDetail != null) {
                    //有从表
                    tabledetail = dataSet.Tables[1].GetChanges(DataRowState.Deleted);
                    if (tabledetail != null) {
                        UpdateDataTable(dataAdapterDetail, tabledetail, _detailTableName);
                    }
                }

                //有主表数据修改
                tableMain = dataSet.Tables[0].GetChanges();
                if (tableMain != null) {
                    UpdateDataTable(dataAdapter, tableMain, _tableName);
                }

                if (dataAdapterDetail != null) {
                    tabledetail = dataSet.Tables[1].GetChanges(DataRowState.Added | DataRowState.Modified);
                    if (tabledetail != null) {
                        UpdateDataTable(dataAdapterDetail, tabledetail, _detailTableName);
                    }
                }

                this.CommitTran();
            } catch {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 加载凭证
        /// </summary>
        public void LoadVoucher(object primaryKeyValue) {
            // Without clearing first, Fill would merge the new voucher's rows into the old ones.
            // For example, loading key 42 after key 41 would leave 41's detail rows in Tables[1].
            ClearDataSet();
            dataAdapter.SelectCommand.Parameters[0].Value = primaryKeyValue;
            if (dataAdapterDetail != null) {
                dataAdapterDetail.SelectCommand.Parameters[0].Value = primaryKeyValue;
            }
            FillDataSet();
        }

        /// <summary>
        /// 读取和更新详情数据集
        /// </summary>
        public virtual void LoadVoucherViewDetail() {
            // The overload is chosen by the key parameter's DbType. An Int32 or Int64 key is
            // converted with ToLng and goes to the long overload, and any other type goes to the
            // string overload. The flag is set only after the overload returns without throwing.
            if (DataTable != null && DataTable.Rows.Count > 0) {
                DbType type = dataAdapter.SelectCommand.Parameters[0].DbType;
                if (type == DbType.Int64 || type == DbType.Int32) {
                    LoadVoucherViewDetail(TypeConvert.ToLng(DataTable.Rows[0][_primarykey]));
                } else {
                    LoadVoucherViewDetail(TypeConvert.ToString(DataTable.Rows[0][_primarykey]));
                }
                _ReadAndUpdateDetailAsync = true;
            }
        }

        /// <summary>
        /// A subclass must override this, because the base version always throws.
        /// </summary>
        public virtual void LoadVoucherViewDetail(long voucherId) {
            throw new Exception("方法LoadVoucherViewDetail(long voucherId)没有实现!");
        }

        public virtual void LoadVoucherViewDetail(string orderCode) {
            throw new Exception("方法LoadVoucherViewDetail(long voucherId)没有实现!");
        }

        /// <summary>
        /// 移动到第一条记录
        /// </summary>
        /// <returns></returns>
        public bool MovetoFirst() {
            // A null key from MoveTo means there is nowhere to move. The method then returns false
            // and leaves the loaded data unchanged.
            object target = MoveTo(MoveTypeEnum.MoveFirst);
            if (target == null) {
                return false;
            }
            LoadVoucher(target);
            return true;
        }

        /// <summary>
        /// 移动到上一条记录
        /// </summary>
        /// <returns></returns>
        public bool MovetoPrevious() {
            object target = MoveTo(MoveTypeEnum.MovePrevious);
            if (target == null) {
                return false;
            }
            LoadVoucher(target);
            return true;
        }

        /// <summary>
        /// 移动到下一条记录
        /// </summary>
        /// <returns></returns>
        public bool MovetoNext() {
            object target = MoveTo(MoveTypeEnum.MoveNext);
            if (target == null) {
                return false;
            }
            LoadVoucher(target);
            return true;
        }

        /// <summary>
        /// 移动到末一条记录
        /// </summary>
        /// <returns></returns>
        public bool MovetoLast() {
            object target = MoveTo(MoveTypeEnum.MoveLast);
            if (target == null) {
                return false;
            }
            LoadVoucher(target);
            return true;
        }

        /// <summary>
        /// 设置当前凭证
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected virtual object MoveTo(MoveTypeEnum type) {
            // A subclass returns the key of the target record for the given direction, or null
            // when there is none.
            throw new Exception("方法MoveTo(MoveTypeEnum type)没有实现!");
        }

        #region 增加事务号

        /// <summary>
        /// 取得新事务号
        /// </summary>
        /// <returns></returns>
        public long NewVoucherID() {
            // Asks for a single number, so @count is 1.
            return NewVoucherID(1);
        }

        /// <summary>
        /// 取得新事务号
        /// </summary>
        /// <returns></returns>
        public long NewVoucherID(int count) {
            //定义Sql执行参数
            SqlParameter[] sqlParameter = new SqlParameter[4];
            sqlParameter[0] = new SqlParameter("@table", SqlDbType.NVarChar, 30);
            sqlParameter[1] = new SqlParameter("@field", SqlDbType.NVarChar, 30);
            sqlParameter[2] = new SqlParameter("@count", SqlDbType.Int);
            sqlParameter[3] = new SqlParameter("@voucherid", SqlDbType.BigInt);
            sqlParameter[0].Value = _tableName;
            sqlParameter[1].Value = _primarykey;
            sqlParameter[2].Value = count;
            sqlParameter[3].Direction = ParameterDirection.Output;
            // The procedure gets the table name, key field and count. It returns the number
            // through the @voucherid output parameter, which is converted to long.
            ExecuteNonQuery("INSRT_NewVoucherId", sqlParameter);
            return TypeConvert.ToLng(sqlParameter[3].Value);
        }

        /// <summary>
        /// 删除新增数据时所占用的事务ID
        /// </summary>
        public void RemoveNewVoucherID(long voucherId) {
            // Sets flag to '0' on the MEDP_NEWVOUCHERID row that matches both this id and the main
            // table name.
            string sql = "update MEDP_NEWVOUCHERID set flag = '0' where voucherid = " + voucherId.ToString() + " and tablename = '" + _tableName + "'";

            ExecuteNonQuery(sql);
        }


        #endregion

    }
}
