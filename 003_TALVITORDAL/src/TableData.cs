/*
 * Holds one database table's rows in a DataSet that is filled and written back through a shared
 * data adapter, with the first row exposed as RowMain. FillDataSet loads the rows and sets
 * RowMain, NewMainRow appends rows, and UpdateDataSet pushes pending changes inside a transaction.
 * Commit and rollback also settle the in-memory row states. Subclasses must set the adapter,
 * DataSet and table names before any of these methods are used.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.Common;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Entity;

namespace TALVITOR.DAL
{
    /// <summary>
    /// 数据库表数据交换类基类
    /// 功能：封装表名称及其数据，功能（更新，增删数据）
    /// </summary>
    public abstract class TableData : BaseData
    {
        #region 数据属性
        /// <summary>用于与数据库沟通的适配器</summary>
        protected DbDataAdapter dataAdapter;
        /// <summary>用于放置表结构及数据内存中的数据集</summary>
        protected DataSet dataSet;
        /// <summary>表名</summary>
        protected string _tableName;
        /// <summary>表名中文</summary>
        protected string _tableNameCN;
        /// <summary>在数据集中表的第一行记录,默认数据集中首行</summary>
        public DataRow RowMain;
        /// <summary>取得表名</summary>
        public string TableName
        {
            get { return _tableName; }
        }
        /// <summary>取得表结构及数据获取表的结构样本数据及基础更新功能</summary>
        public DataTable DataTable
        {
            // Always the first table in the DataSet, so tables added later by the two-argument
            // FillDataSet do not replace it.
            get { return dataSet.Tables[0]; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 使用业务数据库
        /// </summary>
        protected TableData()
        {
        }

        /// <summary>
        /// 使用指定连接(可共享事务)
        /// </summary>
        protected TableData(CLConnection connection)
            : base(connection)
        {
        }
        #endregion

        #region 表数据生成基础功能
        /// <summary>
        /// 创建新行
        /// </summary>
        /// <param name="clearOldData">是否清空以前数据</param>
        /// <returns>一行新数据</returns>
        public virtual DataRow NewMainRow(bool clearOldData)
        {
            // Rows are removed from every table in the DataSet, not only the main one.
            if (clearOldData)
            {
                foreach (DataTable dt in dataSet.Tables)
                    dt.Clear(); // 清空每个表中记录
            }
            return NewMainRow();
        }

        /// <summary>
        /// 创建新行
        /// </summary>
        /// <returns>一行新数据</returns>
        public virtual DataRow NewMainRow()
        {
            DataRow dr;
            dr = dataSet.Tables[0].NewRow();
            // Adding the row marks it as Added, so the next UpdateDataSet inserts it; RowMain then
            // points at this new row instead of the loaded first row.
            dataSet.Tables[0].Rows.Add(dr);
            RowMain = dr;
            return dr;
        }

        /// <summary>
        /// 取得表首行及表结构,
        /// 注意只有返回的结果集包含是首行的主键信息时才能正确的获取以后的更新语句
        /// </summary>
        public virtual void FillDataSet()
        {
            RepaireDataAdapterTransaction(dataAdapter);
            // Clearing first stops a repeated fill from appending duplicate rows.
            dataSet.Clear();
            dataAdapter.Fill(dataSet, _tableName);
            // When the query returns no rows, RowMain becomes null.
            if (dataSet.Tables[0].Rows.Count <= 0)
                RowMain = null;
            else
            {
                RowMain = dataSet.Tables[0].Rows[0];
            }
        }

        /// <summary>
        /// 取得表首行及表结构
        /// </summary>
        /// <param name="dataAdapter">用于与数据库沟通的适配器</param>
        /// <param name="tableName">附加语句</param>
        public void FillDataSet(DbDataAdapter dataAdapter, string tableName)
        {
            // Unlike the parameterless version, this neither clears the DataSet nor changes
            // RowMain, so its results sit beside the data already loaded.
            RepaireDataAdapterTransaction(dataAdapter);
            dataAdapter.Fill(dataSet, tableName);
        }
        #endregion

        #region 事务处理
        /// <summary>
        /// 事务提交
        /// </summary>
        public override void CommitTran()
        {
            _conn.Commit();
            // If HasTransaction is still true after Commit, row states are left unchanged and the
            // changes stay pending in the DataSet.
            if (_conn.HasTransaction == false && dataSet != null)
            {
                dataSet.AcceptChanges();
            }
        }

        /// <summary>
        /// 事务回滚
        /// </summary>
        public override void RollbackTran()
        {
            // Rejecting changes reverts every in-memory edit, including edits never sent to the
            // database, to the last accepted values.
            _conn.Rollback();
            if (dataSet != null)
                dataSet.RejectChanges(); // 清除所有的修改内容
        }
        #endregion

        #region 数据更新功能模块
        /// <summary>
        /// 更新数据到数据库，针对于有数据记录的数据集
        /// </summary>
        public virtual void UpdateDataSet()
        {
            UpdateDataSet(dataSet.Tables[0]);
        }

        /// <summary>
        /// 更新数据到数据库，针对于有数据记录的表
        /// </summary>
        public virtual void UpdateDataSet(DataTable dataTable)
        {
            if (_tableName.Length == 0)
                throw (new Exception("没有设置数据库表的名称"));

            // GetChanges returns null when no row was added, modified or deleted, so an unchanged
            // table opens no transaction.
            if (dataTable.GetChanges() == null) // 没有未处理的修改
                return;
            BeginTran();
            try
            {
                #region 正常的数据更新处理
                UpdateDataTable(dataAdapter, dataTable, _tableName);
                CommitTran();
                #endregion
            }
            catch
            {
                // On any failure the transaction is rolled back and the DataSet edits are
                // rejected, then the original exception is rethrown.
                RollbackTran();
                throw;
            }
        }
        #endregion

        #region 数据表的描述及动态处理功能
        /// <summary>
        /// 表数据的处理状态处理
        /// </summary>
        public void AcceptChanges()
        {
            dataSet.AcceptChanges();
        }

        /// <summary>
        /// 表数据的处理状态处理
        /// </summary>
        public void RejectChanges()
        {
            dataSet.RejectChanges();
        }

        /// <summary>
        /// 取得表中某一字段的数据类型
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <returns>类型的码值</returns>
        public int GetSqlDataType(string fieldName)
        {
            // Both names are compared case-insensitively through upper. Single quotes are doubled,
            // so a'b becomes a''b inside the literal, and a null name is compared as an empty
            // string.
            return TypeConvert.ToInt(
                ExecuteScalar(
                    @"select xtype 
						from syscolumns 
						where upper(name) = upper('" + (fieldName ?? string.Empty).Replace("'", "''") + "') and upper(object_name(id))=upper('" + (_tableName ?? string.Empty).Replace("'", "''") + "')"));
        }
        #endregion
    }
}
