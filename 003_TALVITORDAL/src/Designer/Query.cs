/*
 * Loads one query design into a DataSet as a header table, an item table and a source-table join
 * table, and lets callers edit those tables and save them back together. Three data adapters fill
 * these tables through column mappings, and LoadQuery sets the query id on each of them.
 * UpdateQuery saves the three tables in one transaction, and UpdateParaItems and the edit screens
 * rely on the tables from the last LoadQuery. Inserts, deletes and copies are also recorded as
 * data exchange tasks when upload items existed at construction. The remaining methods are
 * lookups: table and field lists, table relations, display names and images, plus a push of a
 * query to the other account databases.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DAL.Sys;

namespace TALVITOR.DAL.Designer
{
	/// <summary>
	/// DAL:Query。要求继承˸CL.DAL.TableData类。
	/// </summary>
	public class Query : TableData
	{

		#region 变量声明

		/// <summary>
		/// 数据交换任务，仅在有可上传的数据时建立
		/// </summary>
		private DataExchangeTask _dalChange;

		/// <summary>
		/// Adapters for the item rows and the source-table rows. Each takes the query id as the
		/// first parameter of its select command.
		/// </summary>
		private System.Data.Common.DbDataAdapter _daItem, _daTable;
		/// <summary>
		/// These are bound once, after the first fill. LoadQuery empties and refills the same
		/// DataTable objects, so these references and the primary keys set in _Init stay valid.
		/// </summary>
		private System.Data.DataTable
			_tblMain,
			_tblItem, 
			_tblTable;
		/// <summary>
		/// Holds the id last passed to LoadQuery; UpdateParaItems uses it to number new item rows.
		/// </summary>
		private int _queryId;
		/// <summary>
		/// Per-instance cache for GetTableNameCN, keyed by table name; it is created on first use.
		/// </summary>
		private System.Collections.Hashtable cacheTableNameCN;

		#endregion

		#region 属性

		#region 查询主体内容Id

		/// <summary>
		/// 查询主体内容Id
		/// </summary>
        public int QueryId
        {
            // Holds the id last passed to LoadQuery, which is 0 right after construction, whether
            // or not a header row was found.
            get { return _queryId; }
        }

		#endregion

		#region 查询设计主体datatable

		/// <summary>
		/// 查询设计主体datatable
		/// </summary>
		public System.Data.DataTable TblMain
		{
			get { return _tblMain; }
		}

		#endregion

		#region 查询项目主体datatable

		/// <summary>
		/// 查询项目主体datatable
		/// </summary>
		public System.Data.DataTable TblItem
		{
			get { return _tblItem; }
		}

        #endregion

        #region 查询的数据源表，及对应的关联关系

        /// <summary>
        /// 查询的数据源表，及对应的关联关系
        /// </summary>
        public System.Data.DataTable TblSourceTable
        {
            get { return _tblTable; }
        }

        #endregion

		#endregion

		#region 构造函数

		/// <summary>
		/// 查询设计(业务数据库)
		/// </summary>
		public Query()
		{
			// Everything loads here, so a new instance already holds query 0 and its tables and
			// keys before any other call.
			_Init();
		}

		#endregion

		#region Query数据初始化

		/// <summary>
		/// Query数据初始化。
		/// </summary>
		private void _Init()
		{
			// The connection is closed in the finally block only when Open returned true.
			bool connOpened = false;

			connOpened = this._conn.Open();

			try
			{
				//建立数据适配器
				dataAdapter = this.CreateDataAdapter(TableOrViewName.Designer.Designer_Query, string.Empty, false);

				// Both child adapters take the query id as their select parameter, which LoadQuery
				// sets before each fill.
				this._daItem = this.CreateDataAdapter(TableOrViewName.Designer.Designer_QueryItem, PubSQLColumn.Query_QueryId, false);
				this._daTable = this.CreateDataAdapter(TableOrViewName.Designer.Designer_QuerySourceTable, PubSQLColumn.Query_QueryId, false);
				// The query screens name the query's and its source tables' columns their own way
				// (the items already carry their names); the adapters map them.
				MapColumns(dataAdapter, TableOrViewName.Designer.Designer_Query, "cQueryName=cqryname,cHjCaption=cqrycaption,cSub=csubid,cPrimaryFactTable=cprimarytable,bNeedHjRow=bneedpagesum,bNeedSumRow=bneedsum");
				// Each pair reads "database column=DataSet column"; MapColumns registers the
				// mapping under the same table name that Fill uses below.
				MapColumns(this._daTable, TableOrViewName.Designer.Designer_QuerySourceTable, "iOrder=irelationindex,cFieldName=cprimarytbl,cAlias=cprimarytblalias,cJoinTable=csubtbl,cJoinAlias=csubtblalias,cJoinColumn1=cprimaryfld0,cJoinColumn2=csubfld0,cJoinColumn3=cprimaryfld1,cJoinColumn4=csubfld1,cJoinColumn5=cprimaryfld2,cJoinColumn6=csubfld2,cJoinCondition=crelationfilter,bMustJoin=bmustsel");

				// The DataSet must exist before LoadQuery, because LoadQuery clears it and fills
				// all three tables into it.
				this.dataSet = new System.Data.DataSet();

				// Loading query 0 creates the three tables, so they can be bound and given keys
				// after the connection is closed.
				this.LoadQuery(0);

				//判断是否有可上传的数据
				if (DataExchangeTask.CheckHadUploadItem())
				{
					// The exchange task is only created here. When no upload items exist it stays
					// null, and every later exchange step is skipped.
					this._dalChange = new DataExchangeTask(this._conn, TableOrViewName.Designer.Designer_Query);
				}
			}
			catch
			{
				// The exception is passed on unchanged; the finally block still closes the
				// connection.
				throw;
			}
			finally
			{
				if (connOpened)
				{
					this._conn.Close();
				}
			}


			//绑定临时table
			this._tblMain = this.dataSet.Tables[TableOrViewName.Designer.Designer_Query];
			// These names match the names given to Fill, so each lookup finds the table the
			// adapter filled.
			this._tblItem = this.dataSet.Tables[TableOrViewName.Designer.Designer_QueryItem];
			this._tblTable = this.dataSet.Tables[TableOrViewName.Designer.Designer_QuerySourceTable];


			//
			this._tblItem.PrimaryKey = new System.Data.DataColumn[]{this._tblItem.Columns[PubSQLColumn.QueryItem_ItemNo]};
			// FindItemRow and FindSourceTableRow depend on these keys, items by ItemNo and source
			// tables by SourceIndex, because Rows.Find needs a primary key.
			this._tblTable.PrimaryKey = new System.Data.DataColumn[]{this._tblTable.Columns[PubSQLColumn.QuerySourceTable_SourceIndex]};
		}

		#endregion

		/// <summary>
		/// 字段映射: "表字段=数据集字段,..."
		/// </summary>
		private static void MapColumns(System.Data.Common.DbDataAdapter adapter, string tableName, string columns)
		{
			// Source and DataSet table names are the same, so Fill(dataSet, tableName) applies
			// these column mappings.
			System.Data.Common.DataTableMapping map = adapter.TableMappings.Add(tableName, tableName);
			foreach (string pair in columns.Split(','))
				map.ColumnMappings.Add(pair.Split('=')[0], pair.Split('=')[1]);
		}

		#region 根据所给ItemCode找出对应的DataRow对象

		/// <summary>
		/// 根据所给ItemCode找出对应的DataRow对象
		/// </summary>
		public System.Data.DataRow FindItemRow(string fldCode)
		{
			// The lookup goes by the ItemNo primary key set in _Init, whatever the parameter name
			// says, and returns null when no row matches.
			return this._tblItem.Rows.Find(fldCode);
		}

		#endregion

        #region 根据所给的SourceIndex找出对应的DataRow对象

        /// <summary>
        /// 根据所给的SourceIndex找出对应的DataRow对象
        /// </summary>
        public System.Data.DataRow FindSourceTableRow(int relationIndex)
        {
            // The lookup goes by the SourceIndex primary key and returns null when no row matches.
            return this._tblTable.Rows.Find(relationIndex);
        }

        #endregion

		#region 根据所给的参数获得返回queryId

		/// <summary>
		/// 根据所给的参数获得返回queryId
		/// </summary>
		public int GetQueryId(string qryName, string subId)
		{
			// Looks up the query by its name and subsystem. ToSqlText doubles any single quotes so
			// the values stay inside the literals.
			return TypeConvert.ToInt(this.ExecuteScalar(
				"SELECT " + PubSQLColumn.Query_QueryId 
				+ " FROM "
				+ TableOrViewName.Designer.Designer_Query
				+ " WHERE " + PubSQLColumn.Query_QueryCode + "='" + ToSqlText(qryName) + "' AND " + PubSQLColumn.Query_SubId + "='" + ToSqlText(subId) + "'"
				));
		}

		#endregion

		#region 装载表体内容

		/// <summary>
		/// 装载表体内容，其中qryId等于0时˸表示装载系统表；=-1时装载自定义表体
		/// </summary>
		public void LoadQuery(int qryId)
		{
			// The tables are emptied first (schema and keys stay), so only this query's rows are
			// left in them.
			this.dataSet.Clear();
			// The same id goes into all three select commands, so the header, its items and its
			// source tables always belong to one query.
			this.dataAdapter.SelectCommand.Parameters[0].Value = qryId;
            this._daItem.SelectCommand.Parameters[0].Value = qryId;
            this._daTable.SelectCommand.Parameters[0].Value = qryId;

			// Header first, then items and source tables; all three go into the DataSet cleared
			// above.
			dataAdapter.Fill(dataSet, TableOrViewName.Designer.Designer_Query);
            _daItem.Fill(dataSet, TableOrViewName.Designer.Designer_QueryItem);
            this._daTable.Fill(dataSet, TableOrViewName.Designer.Designer_QuerySourceTable);

			// The id is kept only after all three fills succeed.
			this._queryId = qryId;
		}

		#endregion

		#region 保存设计及其项目内容

		/// <summary>
		/// 保存审核、禁用标志和设计及其项目内容
		/// </summary>
		public void UpdateQuery()
		{
			this._tblItem.GetChanges();

			// 数据操作放在公用事务中
			BeginTran();
			
			try
			{				
				// All three tables are written inside the one transaction opened above, so a
				// failure in any of them rolls back the others.
				this.UpdateDataTable(dataAdapter, this._tblMain, TableOrViewName.Designer.Designer_Query); 
				this.UpdateDataTable(this._daItem, this._tblItem, TableOrViewName.Designer.Designer_QueryItem);
				this.UpdateDataTable(this._daTable, this._tblTable, TableOrViewName.Designer.Designer_QuerySourceTable);
				

				// 克服增加Designer后˸没保存不能修改表名做标记
				if (this._tblMain.Rows[0].RowState == DataRowState.Unchanged)
				{
					// Rows[0] assumes a header row is loaded. Marking it Modified after the save
					// means the header counts as changed again for the exchange task below and for
					// the next save.
					this._tblMain.Rows[0].SetModified();
				}


				#region 创建数据交换项目

				if (this._dalChange != null && this._dalChange.NeedExchange)
				{
					// The exchange task gets the header table inside the same transaction, so it
					// commits or rolls back together with the data.
					this._dalChange.CreateNewExchangeTask(this._tblMain);
				}

				#endregion
				
				//保存成功后˸提交事务
				CommitTran();
			}
			catch (System.Data.SqlClient.SqlException err)
			{
				//
				RollbackTran();

				// SQL errors are rolled back and rethrown in the form produced by
				// ExceptionHelper.DoSqlException; any other error is rethrown unchanged after the
				// rollback.
				throw DBUtility.ExceptionHelper.DoSqlException(err);
			}
			catch
			{
				//
				RollbackTran();
					
				throw;
			}
		}

		#endregion

		#region 新增一个queryId

		/// <summary>
		/// 新增一个queryId
		/// </summary>
		public int NewQueryId()
		{
			// An empty table gives 0, and any maximum below 10000 gives 10001, so custom ids never
			// fall under 10001. The value is not reserved: two callers can get the same id.
			int queryId = TypeConvert.ToInt(this.ExecuteScalar("SELECT ISNULL(MAX(iQryId),0) FROM qrydict"));

			//自定义查询Id从10001开始
			if (queryId >= 10000)
			{
				// Example: a maximum of 10005 gives 10006, and a maximum of 9000 goes to the else
				// branch and gives 10001.
				queryId = queryId + 1;
			}
			else
			{
				queryId = 10001;
			}

			//
			return queryId;
		}

		#endregion

		#region 新增一个ItemIndex

		/// <summary>
		/// 新增一个ItemIndex
		/// </summary>
		public int NewItemIndex(int qryId)
		{
			// Returns the highest SortIndex of the query's items plus one, read from the database
			// and not from the loaded table. For example, stored indexes 3 and 7 give 8, and a
			// query with no items gives 1.
			return TypeConvert.ToInt(this.ExecuteScalar("SELECT ISNULL(MAX(" + PubSQLColumn.QueryItem_SortIndex + "),0)"
				+ " FROM " + TableOrViewName.Designer.Designer_QueryItem + " WHERE " + PubSQLColumn.Query_QueryId + "=" + qryId
				)) + 1;
		}

		#endregion

		#region 根据所给的QryId˸删除相关的查询主体内容

		/// <summary>
		/// 根据所给的QryId˸删除相关的查询主体内容       
		/// </summary>
		public void DeleteQuery(int qryId)
		{
			//
			BeginTran();

			try
			{
				// The delete is recorded as an exchange task before the rows go, inside the same
				// transaction.
				if (this._dalChange != null && this._dalChange.NeedExchange)
				{
					this._dalChange.CreateNewExchangeTask(qryId.ToString(), TALVITOR.Entity.DataActionEnum.Delete, true);
				}


				// The header, detail and source-table rows of the query are deleted, and then its
				// column filter rules and column sets. All five statements commit together or roll
				// back together.
				this.ExecuteNonQuery("DELETE FROM qrydict WHERE iQryId=" + qryId.ToString());
				this.ExecuteNonQuery("DELETE FROM qrydict_detail WHERE iQryId=" + qryId.ToString());
                this.ExecuteNonQuery("DELETE FROM qrydict_table WHERE iQryId=" + qryId.ToString());

				this.ExecuteNonQuery("DELETE FROM Sys.ColFilterChooseRule WHERE QueryId=" + qryId.ToString());
				this.ExecuteNonQuery("DELETE FROM Sys.ColumnSet WHERE QueryId=" + qryId.ToString());
				

				//成功后提交事务
				this.CommitTran();

			}
			catch (System.Data.SqlClient.SqlException err)
			{
				//失败后˸回滚事务
				RollbackTran();

				// SQL errors are rolled back and rethrown in the form produced by
				// ExceptionHelper.DoSqlException; other errors are rethrown after the rollback.
				throw DBUtility.ExceptionHelper.DoSqlException(err);
			}
			catch
			{
				//失败后˸回滚事务
				RollbackTran();
					
				throw;
			}
		}

		#endregion

		#region 复制

		/// <summary>
		/// Copies a stored query under a new name with the Designer.UP_CopyQuery procedure and
		/// returns the id that the procedure gives back. The exchange insert is recorded only after
		/// the copy returns.
		/// </summary>
		public int CopyQuery(int sourceQryid, string newQryName)
		{
			SqlParameter[] paras;
			int qryId;

			paras = new SqlParameter[2];
			// The source id is passed under the query-id column name with an "_src" suffix, and
			// the new name as an NVARCHAR(50).
			paras[0] = new SqlParameter(PubSQLColumn.Query_QueryId + "_src", SqlDbType.Int);
			paras[1] = new SqlParameter(PubSQLColumn.Query_QueryCode, SqlDbType.NVarChar, 50);
			paras[0].Value = sourceQryid;
			paras[1].Value = newQryName;


			qryId = TypeConvert.ToInt(this.ExecuteScalar("Designer.UP_CopyQuery", paras));

            if (this._dalChange != null && this._dalChange.NeedExchange)
            {
                // The new query is recorded for exchange under the returned id.
                this._dalChange.CreateNewExchangeTask(qryId.ToString(), TALVITOR.Entity.DataActionEnum.Insert,true);
            }


			return qryId;
		}

		#endregion

        #region 异步将查询方案添加至关注者账户

        /// <summary>
        /// 异步将查询方案添加至关注者账户
        /// </summary>
        public void AyncOtherAccountQuery(string subId, string qryName, bool mustClearColumnset, bool isDeleteQuery)
        {
            // GroupId is the query's id in the current database; AccountGroupId is its id in the
            // target account being processed.
            int GroupId, AccountGroupId;
            System.Text.StringBuilder sqlStr;


            // Nothing is pushed when there is no current account code.
            if (LoginInformation.AccountCode.Length == 0) return;


            //账户列表
            DataRow[] accountRows;
            DataTable dt;
            Account dal = new Account();
            // Each row of the account list names an account whose database is addressed by its
            // account code.
            dt = dal.LoadAccountList(true);
            if (dt.Rows.Count == 0) return;


            //生成分组标识
            GroupId = TypeConvert.ToInt(this.ExecuteScalar("SELECT " + PubSQLColumn.Query_QueryId 
                + " FROM " + TableOrViewName.Designer.Designer_Query 
                + " WHERE " + PubSQLColumn.Query_QueryCode + "='" + ToSqlText(qryName) + "' AND " + PubSQLColumn.Query_SubId + "='" + ToSqlText(subId) + "'" ));

            // One batch of statements is built per account and cleared after it runs, so each
            // account starts from an empty builder.
            sqlStr = new System.Text.StringBuilder();
            // Every account except the current one is a target.
            accountRows = dt.Select(PubSQLColumn.Account_AccountCode + "<>'" + LoginInformation.AccountCode + "'", string.Empty);


            //
            foreach (DataRow accountRow in accountRows)
            {
                string accountCode = TypeConvert.ToString(accountRow[PubSQLColumn.Account_AccountCode]);

                // The account whose code equals PubConstant.DataDBName, compared without regard to
                // case, is skipped.
                if (accountCode.Equals(PubConstant.DataDBName,StringComparison.OrdinalIgnoreCase)) continue;


                //账户数据库不存在时跳过
                if (this.ExecuteScalar("SELECT name FROM master.dbo.sysdatabases WHERE name='" + ToSqlText(accountCode) + "'") == null) continue;


                //账户中已有的同名查询方案
                AccountGroupId = TypeConvert.ToInt(this.ExecuteScalar("SELECT " + PubSQLColumn.Query_QueryId 
                    + " FROM " + accountCode + "." + TableOrViewName.Designer.Designer_Query
                    + " WHERE " + PubSQLColumn.Query_QueryCode + "='" + ToSqlText(qryName) + "' AND " + PubSQLColumn.Query_SubId + "='" + ToSqlText(subId) + "'" ));

                // If the account already has the query, its items, source tables and header are
                // deleted in that order and its existing id is reused.
                if (AccountGroupId > 0)
                {
                    //删除账户中已有的查询方案
                    sqlStr.Append(" DELETE FROM " + accountCode + "." + TableOrViewName.Designer.Designer_QueryItem
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" DELETE FROM " + accountCode + "." + TableOrViewName.Designer.Designer_QuerySourceTable
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" DELETE FROM " + accountCode + "." + TableOrViewName.Designer.Designer_Query
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                }
                else if (this.ExecuteScalar("SELECT " + PubSQLColumn.Query_QueryId
                    + " FROM " + accountCode + "." + TableOrViewName.Designer.Designer_Query
                    + " WHERE " + PubSQLColumn.Query_QueryId + "=" + GroupId.ToString()) == null)
                {
                    //源查询Id在账户中未被占用时，沿用源查询Id
                    AccountGroupId = GroupId;
                }
                else
                {
                    // Otherwise the next id above 10000 is taken. When the target has no id above
                    // 10000, MAX is NULL, so this gives 0 + 1 = 1, which the check below raises to
                    // 10001; a maximum of 10007 gives 10008.
                    AccountGroupId = TypeConvert.ToInt(this.ExecuteScalar("SELECT ISNULL(MAX(" + PubSQLColumn.Query_QueryId + "),0) + 1 "
                        + " FROM " + accountCode + "." + TableOrViewName.Designer.Designer_Query + " WHERE " + PubSQLColumn.Query_QueryId + ">10000"));
                    //
                    if (AccountGroupId < 10000)
                    {
                        AccountGroupId = 10001;
                    }
                }


                //插入替换
                if (isDeleteQuery == false)
                {
                    // Unless the query is being deleted, each of the three tables is copied the
                    // same way: the local rows go into a temp table, are given the target id, are
                    // inserted into the target and the temp table is dropped. INSERT ... SELECT *
                    // matches columns by position, so the two databases need the same column
                    // order. With isDeleteQuery set, the only effect is the delete above.
                    sqlStr.Append(" ");
                    sqlStr.Append(" SELECT * INTO #TmpQuery FROM " + TableOrViewName.Designer.Designer_Query
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + GroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" UPDATE #TmpQuery SET " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" INSERT INTO " + accountCode + "." + TableOrViewName.Designer.Designer_Query + " SELECT * FROM #TmpQuery");
                    sqlStr.Append(" ");
                    sqlStr.Append(" DROP TABLE #TmpQuery");
                    sqlStr.Append(" ");
                    sqlStr.Append(" SELECT * INTO #TmpQueryItem FROM " + TableOrViewName.Designer.Designer_QueryItem
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + GroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" UPDATE #TmpQueryItem SET " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" INSERT INTO " + accountCode + "." + TableOrViewName.Designer.Designer_QueryItem + " SELECT * FROM #TmpQueryItem");
                    sqlStr.Append(" ");
                    sqlStr.Append(" DROP TABLE #TmpQueryItem");
                    sqlStr.Append(" ");
                    sqlStr.Append(" SELECT * INTO #TmpQuerySourceTable FROM " + TableOrViewName.Designer.Designer_QuerySourceTable
                        + " WHERE " + PubSQLColumn.Query_QueryId + "=" + GroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" UPDATE #TmpQuerySourceTable SET " + PubSQLColumn.Query_QueryId + "=" + AccountGroupId.ToString());
                    sqlStr.Append(" ");
                    sqlStr.Append(" INSERT INTO " + accountCode + "." + TableOrViewName.Designer.Designer_QuerySourceTable + " SELECT * FROM #TmpQuerySourceTable");
                    sqlStr.Append(" ");
                    sqlStr.Append(" DROP TABLE #TmpQuerySourceTable");
                }


                //不能存在条件字段
                if (mustClearColumnset == true)
                {
                    // With mustClearColumnset, the copied header loses its column set, filter,
                    // data account and record criteria links in the target account.
                    sqlStr.Append(" UPDATE " + accountCode + "." + TableOrViewName.Designer.Designer_Query + " SET ColumnSetId=0,FilterId=0 WHERE " 
                        + PubSQLColumn.Query_QueryId + "='" + AccountGroupId.ToString() + "'");
                    sqlStr.Append(" UPDATE " + accountCode + "." + TableOrViewName.Designer.Designer_Query + " SET DataBSAccont=0,RecordCriteriaId=0 WHERE " 
                        + PubSQLColumn.Query_QueryId + "='" + AccountGroupId.ToString() + "'");
                }


                //
                if (sqlStr.Length > 0)
                {
                    // Each account's batch runs in its own transaction. Accounts processed earlier
                    // stay committed if a later one fails, and the failure ends the loop.
                    BeginTran();

                    try
                    {
                        this.ExecuteNonQuery(sqlStr.ToString());
                        // The builder is emptied only after a successful run, before the next
                        // account is processed.
                        sqlStr.Remove(0, sqlStr.Length);
                        CommitTran();
                    }
                    catch (System.Data.SqlClient.SqlException err)
                    {
                        RollbackTran();
                        throw DBUtility.ExceptionHelper.DoSqlException(err);
                    }
                    catch
                    {
                        //失败后˸回滚事务
                        RollbackTran();
                        throw;
                    }
                }
            }
        }

        #endregion

		#region 装载查询类型子系统

		/// <summary>
		/// 装载查询类型子系统
		/// </summary>
		public DataTable LoadSub()
		{
			// Subsystems are read through a separate BaseData on the system connection, not this
			// instance's connection. Only rows whose status is true are returned.
			BaseData dalSys = new BaseData(PubConstant.SysConnectionString, PubConstant.SysDBProvider);

		    return dalSys.ExecuteTable("SELECT * FROM "
                + TableOrViewName.Sys.Sys_Sub
                + " WHERE " + PubSQLColumn.Sub_Status + "=" + GetBooleanValueInSql(true));
		}

		#endregion

		#region 装载账户的查询方案

		/// <summary>
		/// 装载账户的查询方案
		/// </summary>
		public DataTable LoadUserQueryList(string subId)
		{
			// Returns the queries of one subsystem that are not stopped, in sort order.
			return this.ExecuteTable("SELECT * FROM "
                + TableOrViewName.Designer.Designer_Query
				+ " WHERE " + PubSQLColumn.Query_SubId + "='" + ToSqlText(subId) + "' AND " + PubSQLColumn.Query_IsStop + "=0 ORDER BY " + PubSQLColumn.Query_SortIndex);
		}

		#endregion

        #region 装载引用表列表

        /// <summary>
        /// 装载引用表列表
        /// </summary>
        public DataTable LoadRefTableList()
        {
            // Returns tables from the all-tables list that are neither voucher classes nor
            // stopped, as name and display-name pairs.
            return this.ExecuteTable("SELECT TableName,TableNameCN FROM "
                + TableOrViewName.Sys.Sys_AllTables
                + " WHERE " + PubSQLColumn.AllTables_IsVoucherClass + "=0 AND " + PubSQLColumn.AllTables_IsStop + "=0 ORDER BY " + PubSQLColumn.AllTables_SortIndex);
        }

        #endregion

        #region 装载人力资源引用表列表

        /// <summary>
        /// 装载人力资源引用表列表
        /// </summary>
        public DataTable LoadHRRefTableList()
        {
            // Returns the tables whose names match 'HC.HR_%' and are not stopped.
            return this.ExecuteTable("SELECT TableName,TableNameCN FROM " + TableOrViewName.Sys.Sys_AllTables 
                + " WHERE " + PubSQLColumn.AllTables_TableName + " LIKE 'HC.HR_%' AND " + PubSQLColumn.AllTables_IsStop + "=0 ORDER BY " + PubSQLColumn.AllTables_SortIndex);
        }

        #endregion

        #region 装载数据类型列表

        /// <summary>
        /// Returns every data type in sort order.
        /// </summary>
        public DataTable LoadDataTypeList()
        {
            return this.ExecuteTable("SELECT * FROM "
                + TableOrViewName.Designer.Designer_DataType 
                + " ORDER BY " + PubSQLColumn.DataType_SortIndex);
        }

        #endregion

        #region 装载数据类别列表

        /// <summary>
        /// Returns every data grant row ordered by SortIndex.
        /// </summary>
        public DataTable LoadDataGrantList()
        {
            return this.ExecuteTable("SELECT * FROM " + TableOrViewName.Sys.Sys_DataGrant + " ORDER BY SortIndex");
        }

        #endregion

        #region 装载价格类型

        public DataTable LoadPriceType()
        {
            // Each price type is returned with an IsInit column set to false and the type repeated
            // as Value and Text, next to its sort and supplier fields.
            return this.ExecuteTable("SELECT TOP 100 PERCENT CAST( 0 As bit) IsInit,PriceType As Value,PriceType As Text,"
                + " SortIndex,RelationSupplierValue," + PubSQLColumn.SupplierPriceType_PriceType 
                + " FROM " + TableOrViewName.Inventory.Inventory_SupplierPriceType + " ORDER BY SortIndex");
        }

        #endregion

        #region 取得两个表之间的关联字段

        /// <summary>
        /// 取得两个表之间的关联字段
        /// </summary>
        public void GetRelationFields(string primaryTableName, string subTableName,
            ref System.Collections.Generic.List<string> priamryFields, ref System.Collections.Generic.List<string> subFields)
        {
            //获得两个表的关联字段：同时查询两个方向的关联关系
            //
            System.Text.StringBuilder sb;
            DataTable dt;


            sb = new System.Text.StringBuilder();
            // The UNION ALL looks up the relation in both directions, with primary as child and
            // then with primary as parent.
            sb.Append(" SELECT TableName,ParentTable,KeyField,ParentKeyField FROM " + TableOrViewName.Sys.Sys_TableRelationShips + " WHERE TableName='");
            sb.Append(ToSqlText(primaryTableName));
            sb.Append("' AND ParentTable='");
            sb.Append(ToSqlText(subTableName));
            sb.Append("'");
            sb.Append(" UNION ALL");
            sb.Append(" SELECT TableName,ParentTable,KeyField,ParentKeyField FROM " + TableOrViewName.Sys.Sys_TableRelationShips + " WHERE TableName='");
            sb.Append(ToSqlText(subTableName));
            sb.Append("' AND ParentTable='");
            sb.Append(ToSqlText(primaryTableName));
            sb.Append("'");

            dt = this.ExecuteTable(sb.ToString());


            // The lists are created when null and cleared otherwise, so the caller always gets
            // empty lists when no relation exists.
            if (priamryFields == null)
            {
                priamryFields = new System.Collections.Generic.List<string>();
            }
            else
            {
                priamryFields.Clear();
            }

            if (subFields == null)
            {
                subFields = new System.Collections.Generic.List<string>();
            }
            else
            {
                subFields.Clear();
            }


            if (dt.Rows.Count > 0)
            {
                DataRow dr;

                dr = dt.Rows[0];
                // The first row decides the direction; the test is case-sensitive. Example: a
                // relation row TableName=Order, ParentTable=Customer, KeyField=CustId,
                // ParentKeyField=Id, called with primary Customer and sub Order, matches the
                // second SELECT. ParentTable equals Customer, so "Id" goes to the primary list and
                // "CustId" to the sub list.
                if (dr[PubSQLColumn.TableRelationShips_ParentTable].ToString().Equals(primaryTableName))
                {
                    foreach (DataRow row in dt.Rows)	//根据所得表的行数循环列出数据 
                    {
                        priamryFields.Add(row[PubSQLColumn.TableRelationShips_ParentKeyField].ToString());
                        subFields.Add(row[PubSQLColumn.TableRelationShips_KeyField].ToString());
                    }
                }
                else
                {
                    foreach (DataRow row in dt.Rows)	//根据所得表的行数循环列出数据 
                    {
                        // Here the primary table is the child, so its KeyField is the primary side
                        // and the parent's key field is the sub side.
                        priamryFields.Add(row[PubSQLColumn.TableRelationShips_KeyField].ToString());
                        subFields.Add(row[PubSQLColumn.TableRelationShips_ParentKeyField].ToString());
                    }
                }
            }
        }

        #endregion
        #region 取得所有数据交换版本

        /// <summary>
        /// 取得所有数据交换版本
        /// </summary>
        public DataTable LoadSourceTable()
        {
            // Returns the accounts with status 1, as code and name pairs in sort order.
            return this.ExecuteTable(
                "SELECT AccountCode ,AccountName FROM " +
                TableOrViewName.Sys.Sys_Account + " WHERE " + PubSQLColumn.Account_Status + "=1 ORDER BY SortIndex");
        }

        #endregion
        #region 获取表名对应中文名

        public string GetTableNameCN(string tableName)
        {
            string tableNameCN;
            // An empty name returns an empty string without any lookup or cache entry.
            if (tableName.Length == 0) return string.Empty;
            if (cacheTableNameCN == null)
            {
                cacheTableNameCN = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
            }
            if (cacheTableNameCN.Contains(tableName))
            {
                return cacheTableNameCN[tableName].ToString();
            }
             
            // On a cache miss the display name is read from the all-tables list.
            tableNameCN = TypeConvert.ToString(this.ExecuteScalar(
                    "SELECT TableNameCN FROM " + TableOrViewName.Sys.Sys_AllTables + " WHERE " + PubSQLColumn.AllTables_TableName + "='" + ToSqlText(tableName) + "'"));


            
            if (tableNameCN.Length == 0)
            {
                // A name with no display name is cached as itself, so it is looked up only once.
                // For example, "X" with no entry returns "X" now and on every later call.
                cacheTableNameCN.Add(tableName, tableName);
                return tableName;
            }

            cacheTableNameCN.Add(tableName, tableNameCN);
            return tableNameCN;
             
        }

        public string GetTableNameCN(string tableName, string aliasName)
        {
            // The alias is appended in parentheses when it is not empty. For example, table "T"
            // with alias "a" gives the display name followed by "(a)".
            return GetTableNameCN(tableName) + (aliasName.Length == 0 ? string.Empty : "(" + aliasName + ")");
        }

        #endregion
        #region 装载指定表的Field信息

        /// <summary>
        /// 装载指定表的Field信息；给界面查询方案过滤界面右列的数据集合使用
        /// </summary>
        public DataTable LoadSourceField(string tableName)
        {
            // Returns the fields of one table, excluding OuterQuery fields, ordered by iindex.
            return this.ExecuteTable("SELECT * FROM " + TableOrViewName.Sys.Sys_AllFields + " WHERE " + PubSQLColumn.AllTables_TableName + "='" + ToSqlText(tableName) + "' AND OuterQuery=0 ORDER BY iindex");
        }

        #endregion
        #region 装载单据类型的RDRecord记录下的所有类型(因考虑到有些底稿在填写后需要删除单据类型)

        /// <summary>
        /// 装载单据类型的RDRecord记录下的所有类型(因考虑到有些底稿在填写后需要删除单据类型)
        /// </summary>
        public DataTable LoadVoucherTypesOfRDRecord()
        {
            // Returns the distinct, non-empty voucher types found in RDRecord.
            return this.ExecuteTable("SELECT DISTINCT VoucherType FROM " + TableOrViewName.Designer.Designer_RDRecord + " WHERE VoucherType<>'' ");
        }

        #endregion

        #region 根据QueryId取得QryName

        public void GetQueryNameAndSub(int qryId, out string qryName, out string subId)
		{
			// The name and subsystem are read by position, in the order of the SELECT list.
			DataTable dt = this.ExecuteTable("SELECT " + PubSQLColumn.Query_QueryCode + "," + PubSQLColumn.Query_SubId + " FROM " + TableOrViewName.Designer.Designer_Query + " WHERE " + PubSQLColumn.Query_QueryId + "=" + qryId.ToString());
            
            if (dt.Rows.Count > 0)
			{
                qryName = dt.Rows[0][0].ToString();
                subId = dt.Rows[0][1].ToString();
            }
			else
			{
				// An unknown id gives empty strings for both outputs.
				qryName = string.Empty;
                subId = string.Empty;
			}
		}
	
		#endregion

        #region 根据imageIndex 返回对应的图片数据
        /// <summary>
        /// 根据imageIndex 返回对应的图片数据
        /// </summary>
        /// <param name="imageIndex">图片索引</param>
        /// <returns>返回图片二进制数据</returns>
        public byte[] GetOrderImage(int imageIndex)
        {
            // Reads one image by its index.
            object tmpData=ExecuteScalar("SELECT ImageData FROM Designer.Images WHERE ImageIndex="+imageIndex);
            // Null is returned both when no row is found and when the stored value is NULL;
            // otherwise the value is cast to a byte array.
            if (tmpData != null && tmpData != System.DBNull.Value)
            {
                return (byte[])tmpData;
            }
            return null;
        }
        #endregion

        #region 查询年度参数及其下拉项列表

        /// <summary>
        /// 查询年度参数及其下拉项列表
        /// </summary>
        public System.Collections.Generic.List<ParameterInfo> LoadQueryParaItems()
        {
            System.Collections.Generic.List<ParameterInfo> Result = new System.Collections.Generic.List<ParameterInfo>();

            // Reads from the loaded item table, so LoadQuery must come first. Items that were
            // deleted in memory but not yet saved are left out.
            DataRow[] Rows = LoadQueryParaItemRows();
            ParameterInfo item;
            foreach (DataRow row in Rows)
            {
                // The parameter type is converted to an integer and then to a string.
                item = new ParameterInfo( TypeConvert.ToInt(row[PubSQLColumn.QueryItem_ParaType]).ToString(),
                    TypeConvert.ToString(row[PubSQLColumn.QueryItem_ItemName]), TypeConvert.ToString(row[PubSQLColumn.QueryItem_ParaValue]));
                Result.Add(item);
            }
            return Result;
        }

        /// <summary>
        /// 装载参数项目的DataRow行
        /// </summary>
        /// <returns></returns>
        private DataRow[] LoadQueryParaItemRows()
        {
            // Parameter items are the rows whose IsSortTotalField is 1; UpdateParaItems saves them
            // with that flag set.
            DataRow[] ItemRows = this._tblItem.Select(PubSQLColumn.QueryItem_IsSortTotalField + "=1", PubSQLColumn.QueryItem_SortIndex);

            // DataTable.Select returns current rows only, so rows marked deleted are not returned
            // again.
            return ItemRows;
        }

        /// <summary>
        /// 更新查询年度参数及其下拉项列表
        /// </summary>
        public void UpdateParaItems(System.Collections.Generic.List<ParameterInfo> paraList)
        {
            //先删除历史参数信息

            DataRow[] ItemRows = LoadQueryParaItemRows();
            foreach (DataRow itemRow in ItemRows)
            {
                // The old parameter rows are only marked deleted here; they leave the database
                // when UpdateQuery runs below.
                itemRow.Delete();
            }

            // The header row supplies the query id, so a header must be loaded.
            DataRow Main = this.TblMain.Rows[0];
            // Numbering comes from the database, where the rows just deleted in memory still
            // exist, so new indexes start above them.
            int ItemIndex = NewItemIndex(this._queryId);
            DataRow row;

            foreach (ParameterInfo para in paraList)
            {
                row = this._tblItem.NewRow();
                //
                row[PubSQLColumn.Query_QueryId] = Main[PubSQLColumn.Query_QueryId];
                // The code and sort index take the current number, and only then is it increased.
                // ItemNo therefore carries the next number: with ItemIndex 5 the row gets code 5,
                // sort index 5 and ItemNo "A6".
                row[PubSQLColumn.QueryItem_ItemCode] =  row[PubSQLColumn.QueryItem_SortIndex]   = ItemIndex++;
                row[PubSQLColumn.QueryItem_ItemNo] = "A" + ItemIndex.ToString();
                row[PubSQLColumn.QueryItem_ParaValue] = para.ItemValue ;
                row[PubSQLColumn.QueryItem_SQLString] = string.Empty;
                row[PubSQLColumn.QueryItem_ItemName] = para.ItemName;
                row[PubSQLColumn.QueryItem_ItemDataIndex] = 1;
                // This flag marks the row as a parameter item, which is what LoadQueryParaItemRows
                // selects on.
                row[PubSQLColumn.QueryItem_IsSortTotalField] = true;
                row[PubSQLColumn.QueryItem_IsNameField] = false;
                row[PubSQLColumn.QueryItem_IsData] = true;
                row[PubSQLColumn.QueryItem_IsParameter] = false;
                row[PubSQLColumn.QueryItem_ShowData] = false;
                row[PubSQLColumn.QueryItem_IsHide] = false;
                row[PubSQLColumn.QueryItem_IsReadOnly] = false;
                row[PubSQLColumn.QueryItem_ParaType] = TypeConvert.ToInt(para.ParaType);
                row[PubSQLColumn.QueryItem_Precision] = 0;
                row[PubSQLColumn.QueryItem_UseThousandsSeparator] = 0;
                row[PubSQLColumn.QueryItem_ShowZeroIsEmpty] = false;
                row[PubSQLColumn.QueryItem_ShowOrder] = 0;
                row[PubSQLColumn.QueryItem_ShowAlign] = 0;
                row[PubSQLColumn.QueryItem_AddNew] = 0;
                row[PubSQLColumn.QueryItem_Edit] = 0;
                this._tblItem.Rows.Add(row);
            }

            // The deleted and added parameter rows are saved together with the header and source
            // tables in one transaction.
            UpdateQuery();
        }

        #endregion

        #region SQL字符串常量处理

        /// <summary>
        /// 将文本转换为可放入SQL单引号常量中的内容
        /// </summary>
        private static string ToSqlText(string value)
        {
            // Doubles each single quote so the text fits inside a SQL string literal. Null becomes
            // an empty string; for example, O'Neil becomes O''Neil.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 将（可带架构的）表名转换为SQL中带方括号的对象名
        /// </summary>
        private static string ToSqlName(string name)
        {
            string[] parts = (name ?? string.Empty).Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length > 1 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                parts[i] = "[" + part.Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }

        #endregion

	}
}
