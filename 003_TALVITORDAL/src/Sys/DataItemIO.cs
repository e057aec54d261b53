/*
 * Reads and writes business data for export and import, using BaseData's ExecuteTable,
 * ExecuteNonQuery, ExecuteScalar and transaction calls on one shared connection. The export side
 * serves lookup lists, stages chosen code-table rows in exp_tempBaseCode, and fills a caller's
 * DataSet with tables read from views and staging tables, some of them emptied after they are
 * read. The import side merges rows into the database by key: ImportItemData handles one flat
 * table, and ImportOperationData handles main/detail documents one at a time. Other methods build
 * a delete-then-insert script that copies a table from another named table, maintain the Excel
 * template rows in FND_ExcellInterPortCode, and create unit groups on demand. SqlText and SqlName
 * quote the values and names that are concatenated into SQL text.
 */
#pragma warning disable 1591

namespace TALVITOR.DAL.Sys
{
	using System;
	using System.Text;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.Common;
	using TALVITOR.Utility;
	using TALVITOR.Entity;
	using TALVITOR.DAL.BaseItem;
	/// <summary>
	///	数据项导入导出。
	/// </summary>
	public class DataItemIO:BaseData
	{
        /// <summary>
        /// Created on first use in GetInventoryUnitGroupCode and kept for later calls on the same
        /// instance. It is bound to this instance's _conn, so its code allocation runs on the same
        /// connection.
        /// </summary>
        private CommonBaseItem dalUnit = null;

		#region Init

		public DataItemIO()
		{
		}

		/// <summary>
		/// The connection is passed to the BaseData constructor, and every Execute helper and
		/// transaction call in this class then runs on it.
		/// </summary>
		public DataItemIO(TALVITOR.DBUtility.CLConnection connection)
			: base(connection)
		{
		}

		private void _init()
		{
		}

		#endregion

        /// <summary>
        /// 转义 SQL 字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将表名（可含库名、架构名）按各部分加方括号
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string SqlName(string name)
        {
            // A dotted name is bracketed part by part. For example db.dbo.T becomes
            // [db].[dbo].[T], and a name with a closing bracket such as a]b becomes [a]]b].
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                // Empty parts, as in db..T, are left empty rather than turned into [], so the
                // result is [db]..[T] and the default-schema form is kept.
                if (parts[i].Length > 0)
                {
                    parts[i] = "[" + parts[i].Replace("]", "]]") + "]";
                }
            }
            return string.Join(".", parts);
        }

		#region 扩展 部分		
		
        /// <summary>
        /// 获取 销售折让 使用的价格类型。0为不可选，1可选促销价，2可选订货价，3可选配货价。
        /// </summary>
        /// <returns></returns>
        public int GetExpChangeSalePriceType()
        {
            // The setting is read by its fixed row id in base_sysControl and converted with
            // TypeConvert.ToInt, with -1 passed as the second argument.
            object obj = ExecuteScalar("select control_value from base_sysControl where iid=162678");
            return TypeConvert.ToInt(obj, -1);
        }

        /// <summary>
        /// 加载 存货分类 2010-07-19
        /// </summary>
        /// <returns></returns>
        public DataTable LoadInventoryClass()
        {
            // Only rows with isSysOnly=0 and valid_flag=1 are listed, ordered by code. The
            // warehouse and settle-style lists below use the same filter.
            return ExecuteTable("select iid,code,name from STO_inventoryClass where isSysOnly=0 and valid_flag=1 order by code");
        }

        /// <summary>
        /// 加载 来往单位分类 2010-07-19
        /// </summary>
        /// <returns></returns>
        public DataTable LoadCustomerClass()
        {
            // Unlike the neighbouring lists, this one has no validity filter, so every customer
            // class row is returned.
            return ExecuteTable("select iid,code,name from base_customerClass order by code");
        }

        /// <summary>
        /// 加载 仓库 2010-07-19
        /// </summary>
        /// <returns></returns>
        public DataTable LoadWarehouse()
        {
            return ExecuteTable("select iid,code,name from STO_warehouse where isSysOnly=0 and valid_flag=1 order by code");
        }

        /// <summary>
        /// 加载 结算方式 2010-07-19
        /// </summary>
        /// <returns></returns>
        public DataTable LoadSettleStyle()
        {
            return ExecuteTable("select iid,code,name from CW_settleStyle where isSysOnly=0 and valid_flag=1 order by code");
        }

        /// <summary>
        /// 加载 费用名称
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherType()
        {
            // Only rows whose voucher_type is the fee type are returned.
            return ExecuteTable("select iid,code,name from base_voucherType where voucher_type='费用' order by code");
        }

        /// <summary>
        /// （供数据项导出）加载 自选条件
        /// </summary>
        /// <param name="codeName"></param>
        /// <returns></returns>
        public DataTable LoadExpSelectCode(string codeName)
        {
            // Ordering by rtrim(name) keeps trailing spaces in stored names from affecting the
            // order.
            return ExecuteTable("select * from base_codeTable where codeName='" + SqlText(codeName) + "' order by rtrim(name)");
        }

        /// <summary>
        /// （供数据项导出）清空 自选条件
        /// </summary>
        public void ClearExpSelectCode()
        {
            // Empties the whole staging table. Call this before a series of SaveExpCode calls so
            // that only the current selection remains in it.
            ExecuteNonQuery("delete from exp_tempBaseCode");
        }

        /// <summary>
        /// （供数据项导出）添加 自选条件
        /// </summary>
        /// <param name="codename"></param>
        /// <param name="codevalue"></param>
        public void SaveExpCode(string codename, string codevalue)
        {
            string strSql;
            // Copies the matching base_codeTable rows into the staging table with select *, so
            // both tables must have the same column layout in the same order. A code with no match
            // inserts nothing, and saving the same code twice inserts it twice.
            strSql = "insert into exp_tempBaseCode select * from base_codeTable where codeName='"
                + SqlText(codename) + "' and code='" + SqlText(codevalue) + "'";
            ExecuteNonQuery(strSql);
        }

		#endregion

        #region 数据导出


        public DataTable LoadOperateListForExport()
        {
            // Built in memory without touching the database, with a single copstyle column and
            // five rows in fixed order.
            DataTable dt = new DataTable();
           
            // One row per group LoadOperateDataForExport exports, named as frmExportData matches it.
            dt.Columns.Add("copstyle");
            {
                DataRow dr = dt.NewRow();
                dr["copstyle"] = "供应链业务数据";
                dt.Rows.Add(dr);
            }
            {
                DataRow dr = dt.NewRow();
                dr["copstyle"] = "销售开票业务数据";
                dt.Rows.Add(dr);
            }
            {
                DataRow dr = dt.NewRow();
                dr["copstyle"] = "采购开票业务数据";
                dt.Rows.Add(dr);
            }
            {
                DataRow dr = dt.NewRow();
                dr["copstyle"] = "应收应付业务数据";
                dt.Rows.Add(dr);
            }
            {
                DataRow dr = dt.NewRow();
                dr["copstyle"] = "收款付款业务数据";
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public DataTable LoadBaseCodeListForExport()
        {
            // GetBooleanValueInSql renders the true literal in the form the connected database
            // expects, so only system code lists are returned, in listid order.
            return ExecuteTable("select * from base_codeList where isSystem=" + GetBooleanValueInSql(true) + " order by listid");
        }

        public void LoadBaseCodeDataForExport(DataSet dsExport, string tblName)
        {
            DataTable tbl;
            // The name is bracketed for the query, but the DataSet table keeps the name exactly as
            // passed, so callers find it under the same key. Adding a second table with the same
            // name to dsExport throws a DuplicateNameException.
            tbl = ExecuteTable("select * from " + SqlName(tblName));
            tbl.TableName = tblName;
            dsExport.Tables.Add(tbl);
        }

        /// <summary>
        /// 业务数据导出
        /// </summary>
        public void LoadOperateDataForExport(DataSet dsExport, string startDate, string endDate, bool expstock, bool exprpvouch, bool expclosebill, bool expsabill, bool exppubill)
        {
            DataTable dt;//中间变量 存放查询出来的查询结果集
            // The date range and the flags are packed into SqlParameters that are passed with the
            // first statement below.
            SqlParameter[] array = new SqlParameter[6];
            array[0] = new SqlParameter("@beginDate", SqlDbType.NVarChar, 20);
            array[0].Value = startDate;
            array[1] = new SqlParameter("@endDate", SqlDbType.NVarChar, 20);
            array[1].Value = endDate;
            array[2] = new SqlParameter("@expanded", SqlDbType.Bit);
            array[2].Value = exprpvouch;
            array[3] = new SqlParameter("@@expclosed", SqlDbType.Bit);
            array[3].Value = expclosebill;
            array[4] = new SqlParameter("@@expvirtual", SqlDbType.Bit);
            array[4].Value = expsabill;
            array[5] = new SqlParameter("@@expprpcs", SqlDbType.Bit);
            array[5].Value = exppubill;


            #region 取出数据 导出到dsExport中
            // The staging table exp_getIncomeBill is emptied first. The stock tables are read
            // next, and only then is the staging table refilled from view_exportGetIncomeBill,
            // before any of the flag-controlled groups run.
            ExecuteNonQuery("delete from exp_getIncomeBill", CommandType.Text, array);
            dt = null;
            if (expstock)
            {
                // Each group adds its tables to dsExport under fixed names. Some names differ from
                // the source, such as exp_tempBill for view_expTempBill and exp_pushBill for
                // pay_pushbill_exp, and the reader of the export sees only the DataSet names.
                dt = ExecuteTable("select * from view_exportGetIncomeBillSubStock");
                dt.TableName = "view_exportGetIncomeBillSubStock";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from STO_TYCorrespondent");
                dt.TableName = "STO_TYCorrespondent";
                dsExport.Tables.Add(dt);
            }
            ExecuteNonQuery("insert into exp_getIncomeBill select * from view_exportGetIncomeBill");
            if (exprpvouch)
            {
                dt = ExecuteTable("select * from view_exportGetIncomeOrPayMaintain");
                dt.TableName = "get_getincomemaintain/pay_getpaymaintain";
                dsExport.Tables.Add(dt);
                // After its data is read, each group empties a staging table (exp_tempBill,
                // tmpBillExportStatus, exp_pushBillDetail, then exp_pushbill_detailTemp and
                // exp_pushBill). These deletes run on the server and are not undone if a later
                // step fails.
                ExecuteNonQuery("delete from exp_tempBill");
            }
            if (expclosebill)
            {
                //导出终止及完成单据
                dt = ExecuteTable("select * from view_exportStatusList");
                dt.TableName = "view_exportStatusList";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from view_expTempBill");
                dt.TableName = "exp_tempBill";
                dsExport.Tables.Add(dt);
                ExecuteNonQuery("delete from tmpBillExportStatus");
            }
            if (expsabill)
            {
                dt = ExecuteTable("select * from Exp_GetInComeSALocalPriceMax");
                dt.TableName = "Exp_GetInComeSALocalPriceMax";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from get_getincomesabill_exp");
                dt.TableName = "get_getincomesabill_exp";
                dsExport.Tables.Add(dt);
                ExecuteNonQuery("Delete from exp_pushBillDetail");
            }
            if (exppubill)
            {
                dt = ExecuteTable("select * from view_exportpushbill_addMainDetail");
                dt.TableName = "view_exportpushbill_addMainDetail";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from pay_pushbill_exp");
                dt.TableName = "exp_pushBill";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from pay_pushbilldetailall_exp");
                dt.TableName = "pay_pushbilldetailall_exp";
                dsExport.Tables.Add(dt);
                dt = ExecuteTable("select * from view_exportGetIncomeBillSubAll");
                dt.TableName = "view_exportGetIncomeBillSubAll";
                dsExport.Tables.Add(dt);
                ExecuteNonQuery("delete exp_pushbill_detailTemp");
                ExecuteNonQuery("Delete from exp_pushBill");
            }
            #endregion

        }

        #endregion

        #region 工具包
        /// <summary>
        /// 加载导入的数据的所有表名
        /// </summary>
        /// <returns></returns>
        public DataTable LoadTableList()
        {
            // Shapes the rows of base_tableName like a table-catalog result, with constant
            // qualifier, owner, updatable and type columns. The code serves as both TABLE_NAME and
            // DESCRIPTION, and the display name sits in the name column.
            return ExecuteTable("select cast('excel' as sysname) as TABLE_QUALIFIER,cast('dbo' as sysname) as TABLE_OWNER,T.code AS TABLE_NAME,T.name,0 AS IS_UPDATABLE,1 as TABLE_TYPE,cast(T.code as varchar) AS DESCRIPTION   from base_tableName T"
                );
        }

        /// <summary>
        /// 加载表的所有列
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataTable LoadFieldList(string tableName)
        {
            // Matches the table name in INFORMATION_SCHEMA.columns across all schemas, with no
            // ORDER BY. DATA_TYPE, NULLABLE and COLUMN_SIZE are the constant '1'; only the
            // position, name and default come from the catalog.
            return ExecuteTable("select Ordinal_Position as COLUMN_ID,column_Name as COLUMN_NAME,'1' as DATA_TYPE,'1' as NULLABLE,'1' as COLUMN_SIZE,column_default as data_default from INFORMATION_SCHEMA.columns where table_name='"
                + SqlText(tableName) + "'");
        }

        /// <summary>
        /// 导入 EXCEL 导入 XML 或 导入数据
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public string ImportItemData(DataSet dataSet, string tblName, bool overrideOldData)
        {
            // An import set without this table gives an empty message and touches nothing.
            DataTable tbl = dataSet.Tables[tblName];
            if (tbl == null) return string.Empty;
            DbDataAdapter da = CreateDataAdapter(tblName, string.Empty, false);
            // The adapter's filtered select is replaced by a select of the whole table, and its
            // parameters are cleared, so newTal holds every stored row.
            da.SelectCommand.CommandText = "select * from " + SqlName(tblName);
            da.SelectCommand.Parameters.Clear();
            DataTable newTal = new DataTable();
            da.Fill(newTal);
            // The SourceColumns of the DeleteCommand parameters are used as the key columns, so
            // their count sets the width of the key. The same columns become the key of both the
            // stored copy and the imported table.
            int intColCount = da.DeleteCommand.Parameters.Count;
            DataColumn[] pkCol = new DataColumn[intColCount];
            DataColumn[] col = new DataColumn[intColCount];
            StringBuilder sbr;
            DataTable pkTal;
            
            for (int i = 0; i < intColCount; i++)
            {
                pkCol[i] = newTal.Columns[da.DeleteCommand.Parameters[i].SourceColumn];
                col[i] = tbl.Columns[da.DeleteCommand.Parameters[i].SourceColumn];
            }
            newTal.PrimaryKey = pkCol;
            // Setting the key on the imported table throws if two imported rows share a key,
            // before anything is written.
            tbl.PrimaryKey = col;
            object[] keys = new object[intColCount];

            // In override mode, stored rows whose key does not appear in the import are marked
            // Deleted. Delete only changes the state of these loaded rows and does not remove
            // them, so iterating newTal.Rows while deleting stays valid.
            if (overrideOldData)
            {
                //删除导入数据中不存在的原有记录
                foreach (DataRow oldRow in newTal.Rows)
                {
                    for (int i = 0; i < intColCount; i++)
                    {
                        keys[i] = oldRow[da.DeleteCommand.Parameters[i].SourceColumn];
                    }
                    if (tbl.Rows.Find(keys) == null)
                    {
                        oldRow.Delete();
                    }
                }
            }

            sbr = new StringBuilder();
            bool isAddNew = false;
            // The keys array is reused for every row. A key that is not found yields a new row;
            // otherwise the stored row is updated in place.
            foreach (DataRow srcRow in tbl.Rows)
            {
                for (int i = 0; i < intColCount; i++)
                {
                    keys[i] = srcRow[da.DeleteCommand.Parameters[i].SourceColumn];
                }
                DataRow destRow = newTal.Rows.Find(keys);
                if (destRow == null)
                {
                    destRow = newTal.NewRow();
                    isAddNew = true;
                }
                else
                {
                    isAddNew = false;
                }

                // Only columns present in both tables are copied. A new row takes every shared
                // value. An existing row is assigned only where the values differ, with both-null
                // treated as equal, so rows that match stay out of GetChanges and are not counted
                // as modified.
                foreach (DataColumn dc in newTal.Columns)
                {
                    if (!tbl.Columns.Contains(dc.ColumnName))
                    {
                        continue;
                    }
                    if (isAddNew)
                    {
                        destRow[dc] = srcRow[dc.ColumnName];
                        continue;
                    }
                    if (System.DBNull.Value.Equals(destRow[dc]) && System.DBNull.Value.Equals(srcRow[dc.ColumnName]))
                    {
                        continue;
                    }
                    if (!destRow[dc].Equals(srcRow[dc.ColumnName]))//值不相同则替换
                    {
                        destRow[dc] = srcRow[dc.ColumnName];
                    }
                }
                if (isAddNew)
                {
                    newTal.Rows.Add(destRow);
                }
            }

            // No pending change means an empty message, returned without opening a transaction.
            pkTal = newTal.GetChanges();
            if (pkTal == null)
            {
                return sbr.ToString();
            }
            BeginTran();
            try
            {
                // The adapter was made before the transaction began, so its commands join it here.
                RepaireDataAdapterTransaction(da);
                // One Update sends the deletes, inserts and updates together, inside the
                // transaction. Any failure rolls back all of them and is rethrown.
                da.Update(pkTal);
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
            // Update ran on the GetChanges copy, so newTal still holds its row states and the
            // counts come from it. The message lists deleted, added and modified counts in that
            // order, each only if nonzero, e.g. 删除记录数：2；新增记录数：5；.
            pkTal = newTal.GetChanges(DataRowState.Deleted);
            if (pkTal != null)
            {
                sbr.Append("删除记录数：" + pkTal.Rows.Count.ToString() + "；");
            }
            pkTal = newTal.GetChanges(DataRowState.Added);
            if (pkTal != null)
            {
                sbr.Append("新增记录数：" + pkTal.Rows.Count.ToString() + "；");
            }
            pkTal = newTal.GetChanges(DataRowState.Modified);
            if (pkTal != null)
            {
                sbr.Append("修改记录数：" + pkTal.Rows.Count.ToString() + "；");
            }
            return sbr.ToString();
        }

        /// <summary>
        /// 导入操作记录
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tblNameMain"></param>
        /// <param name="tblNameDetail"></param>
        /// <param name="overrideOldData"></param>
        /// <returns></returns>
        public string ImportOperationData(DataSet dataSet, string tblNameMain, string tblNameDetail, bool overrideOldData)
        {
            #region 初始
            DataTable mainTal = dataSet.Tables[tblNameMain];
            DataTable deleteTal;
            // Imported main rows are keyed by the column found below, so duplicate main keys in
            // the import throw when that key is set.
            if (mainTal == null)
            {
                return string.Empty;
            }
            // A missing or empty main table, or a missing detail table, returns an empty message
            // before any adapter is built.
            if (mainTal.Rows.Count == 0)
            {
                return string.Empty;
            }
            DataTable detailTal = dataSet.Tables[tblNameDetail];
            if (detailTal == null)
            {
                return string.Empty;
            }
            string strPKVal = string.Empty;

            #region 主表信息
            DbDataAdapter mainda = CreateDataAdapter(tblNameMain, "", true);
            DataTable newMainTal;
            newMainTal = new DataTable();
            // The first fill uses a placeholder key of 0 for Int32/Int64 key parameters, or an
            // empty string otherwise. Its purpose is to give newMainTal its columns before the
            // per-document fills.
            if (mainda.SelectCommand.Parameters[0].DbType == DbType.Int64
                || mainda.SelectCommand.Parameters[0].DbType == DbType.Int32)
            {
                mainda.SelectCommand.Parameters[0].Value = 0;
            }
            else
            {
                mainda.SelectCommand.Parameters[0].Value = "";
            }
            mainda.Fill(newMainTal);
            // The main table's key column is read from the SourceColumn of the select parameter,
            // and the detail adapter is then filtered by that same column.
            strPKVal = mainda.SelectCommand.Parameters[0].SourceColumn;
            #endregion

            #region 明细表信息
            DbDataAdapter detailda = CreateDataAdapter(tblNameDetail, strPKVal, true);
            string strDetailPKVal = "";
            DataTable newDetailTal;
            newDetailTal = new DataTable();
            newMainTal.PrimaryKey = new DataColumn[] { newMainTal.Columns[strPKVal] };
            mainTal.PrimaryKey = new DataColumn[] { mainTal.Columns[strPKVal] };
            StringBuilder sbr = new StringBuilder();
            bool isAddNew = false;
            #endregion
            #endregion

            string svalue;
            // Each imported main row is one document, identified by svalue. Its stored main row
            // and stored detail rows are reloaded into the cleared working tables before being
            // compared.
            foreach (DataRow detailRow in mainTal.Rows)
            {
                svalue = detailRow[strPKVal].ToString();

                #region 填充
                newMainTal.Clear();
                mainda.SelectCommand.Parameters[0].Value = svalue;
                mainda.Fill(newMainTal);

                newDetailTal.Clear();
                detailda.SelectCommand.Parameters[0].Value = svalue;
                detailda.Fill(newDetailTal);
                #endregion

                #region 构筑主表对象
                DataRow mainNewRow = null;
                if (newMainTal.Rows.Count == 0)
                {
                    //none exist code
                    mainNewRow = newMainTal.NewRow();
                    isAddNew = true;
                }
                else
                {
                    mainNewRow = newMainTal.Rows[0];
                    isAddNew = false;
                }
                // A new document is always written. For an existing one, isChanged turns true on
                // the first main-column difference, using the same compare rules as
                // ImportItemData.
                bool isChanged = isAddNew;
                #endregion

                #region 主表字段赋值
                foreach (DataColumn dc in newMainTal.Columns)
                {
                    if (!mainTal.Columns.Contains(dc.ColumnName))
                    {
                        continue;
                    }
                    if (isAddNew)
                    {
                        mainNewRow[dc] = detailRow[dc.ColumnName];
                        continue;
                    }
                    if (System.DBNull.Value.Equals(mainNewRow[dc]) && System.DBNull.Value.Equals(detailRow[dc.ColumnName]))
                    {
                        continue;
                    }
                    if (!mainNewRow[dc].Equals(detailRow[dc.ColumnName]))
                    {
                        isChanged = true;
                        mainNewRow[dc] = detailRow[dc.ColumnName];
                    }
                }
                if (isAddNew)
                {
                    newMainTal.Rows.Add(mainNewRow);
                }
                #endregion

                // The detail key column is taken once, from the first parameter of the detail
                // DeleteCommand. It is left out of every comparison and copy below.
                if (strDetailPKVal.Length == 0)
                {
                    strDetailPKVal = detailda.DeleteCommand.Parameters[0].SourceColumn;
                }

                #region 明细字段赋值
                // Finds the imported details by a quoted filter, e.g. key column billNo and value
                // A01 give billNo='A01'.
                DataRow[] bb = detailTal.Select(strPKVal + "='" + detailRow[strPKVal].ToString() + "'");
                if (!isChanged)
                {
                    // If the main row is unchanged, the details are compared by position: a
                    // different count counts as a change, and otherwise imported row i is compared
                    // with stored row i. The same rows in a different order therefore count as a
                    // change.
                    if (newDetailTal.Rows.Count == bb.Length)
                    {
                        DataRow srcRow = null;
                        DataRow destSubRow = null;
                        for (int i = 0; i < bb.Length; i++)
                        {
                            srcRow = bb[i];
                            destSubRow = newDetailTal.Rows[i];
                            foreach (DataColumn colSub in newDetailTal.Columns)
                            {
                                if (!detailTal.Columns.Contains(colSub.ColumnName))
                                    continue;
                                if (colSub.ColumnName == strDetailPKVal)
                                    continue;
                                // A null stored value matches only a null imported value, and a
                                // non-null stored value must Equal the imported one.
                                if (destSubRow[colSub] != System.DBNull.Value)
                                {
                                    if (!destSubRow[colSub].Equals(srcRow[colSub.ColumnName]))
                                    {
                                        isChanged = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (srcRow[colSub.ColumnName] != System.DBNull.Value)
                                    {
                                        isChanged = true;
                                        break;
                                    }
                                }
                            }
                            if (isChanged)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        isChanged = true;
                    }
                }

                if (isChanged)
                {
                    // On any change, the details are replaced rather than merged. Every stored
                    // detail row of an existing document is marked Deleted, and every imported
                    // detail row is added as a new row without the detail key.
                    if (!isAddNew)
                    {
                        foreach (DataRow drSub in newDetailTal.Rows)
                        {
                            drSub.Delete();
                        }
                    }
                    DataRow destRow = null;
                    foreach (DataRow srcRow in bb)
                    {
                        destRow = newDetailTal.NewRow();
                        //用导入的数据行复制新行（排除明细主键）
                        foreach (DataColumn dc1 in newDetailTal.Columns)
                        {
                            if (!detailTal.Columns.Contains(dc1.ColumnName)) continue;
                            if (dc1.ColumnName == strDetailPKVal)
                                continue;
                            destRow[dc1] = srcRow[dc1.ColumnName];
                        }
                        newDetailTal.Rows.Add(destRow);
                    }
                    // The writes run in a fixed order: detail deletions first, then the main row,
                    // then the new details. The old details are gone before the main row changes,
                    // and the main row exists before new details that refer to it are added.
                    // They run in one transaction per document, so a failure rolls back the
                    // deleted details too and the stored document stays whole.
                    BeginTran();
                    try
                    {
                        // Both adapters were made before BeginTran, so both are bound to the
                        // transaction before they update.
                        RepaireDataAdapterTransaction(detailda);
                        RepaireDataAdapterTransaction(mainda);
                        deleteTal = newDetailTal.GetChanges(DataRowState.Deleted);
                        if (deleteTal != null)
                        {
                            detailda.Update(deleteTal);
                        }
                        DataTable update = newMainTal.GetChanges();
                        if (update != null)
                        {
                            mainda.Update(update);
                        }
                        DataTable add = newDetailTal.GetChanges(DataRowState.Added);
                        if (add != null)
                        {
                            detailda.Update(add);
                        }
                        this.CommitTran();
                    }
                    catch
                    {
                        this.RollbackTran();
                        throw;
                    }
                    // Only written documents appear in the message, joined by 、, e.g.
                    // 新增单据：A01、修改单据：A02. Documents with no change are left out.
                    if (sbr.Length > 0)
                    {
                        sbr.Append("、");
                    }
                    if (isAddNew)
                    {
                        sbr.Append("新增单据：" + svalue);
                    }
                    else
                    {
                        sbr.Append("修改单据：" + svalue);
                    }
                }
                #endregion
            }
            return sbr.ToString();
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {
            // All clearing is done by the server-side procedure SYS_clearData, run as a single
            // statement.
            ExecuteNonQuery("exec SYS_clearData");
        }
        /// <summary>
        /// 修复数据
        /// </summary>
        public void RepairData()
        {
            // The statements run in the order shown, and no transaction is begun here. The first
            // one sets validDate to six months after writebilldate wherever the two differ.
            ExecuteNonQuery(@"update cw_cus_paybill
   set cw_cus_paybill.validDate = add_months(cw_cus_paybill.writebilldate, 6)
 where cw_cus_paybill.validDate != add_months(cw_cus_paybill.writebilldate, 6)",1000000);
            // nvl turns a null recessMoney into 0, because an arithmetic expression with a null
            // operand would give null. For example, echarged_amount 1000, take_money 300,
            // preAmount_canuse 100 and a null recessMoney give a received_money of 600.
            ExecuteNonQuery(@"UPDATE cw_cus_paybill 
 SET received_money = echarged_amount - take_money - preAmount_canuse - (nvl(recessMoney,0))",1000000);
            //采购入库单
            ExecuteNonQuery(@"
UPDATE pay_pushbill
 SET acctualTakeMoney = goods_amount + trans_fee1 - rebateMoney1 - takeMoney1 - preAmount_canuse - (nvl(recessMoney,0)) - checkMaintainMoney",1000000);
            //采购开票单
            ExecuteNonQuery(@"
UPDATE pay_pushbill_sa
 SET acctualTakeMoney = FS_goods_amount + FS_trans_fee1 - FS_rebateMoney1 - FS_takeMoney1 -FS_preAmount_canuse - (nvl(recessMoney,0))",1000000);
            //销售出库单
            ExecuteNonQuery(@"
UPDATE get_getincomebill
 SET acctualReceiveMoney = goods_amount + trans_fee - rebateMoney - receiveMoney - takeMoney - preAmount_canuse - (nvl(recessMoney,0)) - checkMaintainMoney",1000000);
            //销售折让单
            ExecuteNonQuery(@"
UPDATE get_getIncomeSA
 SET acctualReceiveMoney = Fs_goods_amount + Fs_trans_fee - Fs_rebateMoney - Fs_receiveMoney - Fs_takeMoney - Fs_preAmount_canuse-(nvl(recessMoney,0))",1000000);
            //往来单位冲抵单
            ExecuteNonQuery(@"
UPDATE cw_discount_bill
   SET totalMatchMoney = case when nvl(v_flag,0) = 1 then matchMoney else 0 end
 WHERE 1 = 1
",1000000);
            // The remaining statements copy a flag from one column to another in each listed
            // table, or clear beginperiod, for every row of the table.
            ExecuteNonQuery("Update DE_paymentInDeduceBook set closedFlag=valid_flag", 1000000);
            ExecuteNonQuery("Update CW_proportionBill set closedFlag=valid_flag", 1000000);
            ExecuteNonQuery("Update DE_assetBill set closedFlag=valid_flag", 1000000);
            ExecuteNonQuery("update DE_bondUsing set closedFlag=valid_flag", 1000000);
            ExecuteNonQuery("update DE_exceptionReportBill set closedFlag=valid_flag", 1000000);
            ExecuteNonQuery("update pay_pushBill set beginperiod=null", 1000000);
            ExecuteNonQuery("update pay_pushBill_SA set beginperiod=null", 1000000);
            ExecuteNonQuery("update pay_pushBill set invalidatedFinBegSet=v_flag", 1000000);
            ExecuteNonQuery("update CW_purchaseComprehensiveBill set validFlagBal=v_flag", 1000000);
            ExecuteNonQuery("update cw_des_move_bill set v_flag=closedFlag", 1000000);
        }

        /// <summary>
        /// 加载可从备份库导入的表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadTableListForImportFromGKBaking()
        {
            // Lists every code in base_tableName in code order, with no filter.
            return ExecuteTable("select code AS TABLE_NAME,name from base_tableName order by code");
        }

        public void ImportFromGKBaking(string tableName, string tableNameInGKBaking)
        {
            // The whole delete-then-insert script is sent as one ExecuteNonQuery batch.
            string strSql = BuildImportFromGKBakingSQL(tableName, tableNameInGKBaking);
            if (strSql.Length > 0)
            {
                base.ExecuteNonQuery(strSql, 1000000);
            }
        }
        public string BuildImportFromGKBakingSQL(string tableName, string tableNameInGKBaking)
        {
            // A raw SqlCommand on the underlying connection reads only the result schema of the
            // target table. The reader is closed at once, and the finally block closes the
            // connection on success and on failure.
            SqlCommand sql = new SqlCommand("select * from " + SqlName(tableName) + "", this._conn.Connection as SqlConnection);
            this._conn.Open();
            SqlDataReader rd = null;
            DataTable dtFg;
            try
            {
                rd = sql.ExecuteReader(CommandBehavior.KeyInfo);
                dtFg = rd.GetSchemaTable();
                rd.Close();
                dtFg.TableName = tableName;
                // When the table has a com column, both the delete and the copy are limited to the
                // rows whose com equals the SYS_initCom() result; otherwise the whole table is
                // replaced.
                bool isExistOldData = dtFg.Select("ColumnName='com'").Length > 0;
                StringBuilder sbRe = new StringBuilder();
                sbRe.Append("delete from " + SqlName(tableName) + "");
                if (isExistOldData)
                {
                    sbRe.Append(" where com=");
                    sbRe.Append(SqlName(tableName));
                    sbRe.Append(".dbo.SYS_initCom()");
                }
                DataTable dtFields;
                // The column list comes from the target table's catalog entry, so the source table
                // must have columns with the same names. Names are appended as they are, without
                // brackets.
                dtFields = this.LoadFieldListForImportFromGKBaking(tableName);
                StringBuilder sbRe1 = new StringBuilder();
                StringBuilder sbRe2 = new StringBuilder();
                // The insert column list and the select list are built in parallel from the same
                // rows, so column N of the insert takes column N of the select, by the same name.
                foreach (DataRow dr in dtFields.Rows)
                {
                    if (sbRe1.Length > 0)
                    {
                        sbRe1.Append(",");
                        sbRe2.Append(",");
                    }
                    sbRe1.Append(dr["COLUMN_NAME"].ToString());
                    sbRe2.Append(dr["COLUMN_NAME"].ToString());
                }
                // The generated script deletes first and inserts second in a single batch. For
                // table T with a com column, the shape is "delete from [T] where
                // com=[T].dbo.SYS_initCom() insert into [T](c1,c2)select c1,c2 from [B] where
                // com=[T].dbo.SYS_initCom()".
                sbRe.Append(" insert into " + SqlName(tableName) + "(" + sbRe1.ToString() + ")");
                sbRe.Append("select " + sbRe2.ToString());
                sbRe.Append(" from " + SqlName(tableNameInGKBaking));
                if (isExistOldData)
                {
                    sbRe.Append(" where com=");
                    sbRe.Append(SqlName(tableName));
                    sbRe.Append(".dbo.SYS_initCom()");
                }
                // The insert has no separator before select, e.g. insert into [T](c1,c2)select
                // c1,c2, which is valid T-SQL.
                return sbRe.ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                this._conn.Close();
            }
        }
        private DataTable LoadFieldListForImportFromGKBaking(string tableName)
        {
            return ExecuteTable("select Ordinal_Position as COLUMN_ID,column_Name as COLUMN_NAME,'1' as DATA_TYPE,'1' as NULLABLE,'1' as COLUMN_SIZE,column_default as data_default from INFORMATION_SCHEMA.columns where table_name='"
                + SqlText(tableName) + "'");
        }

        /// <summary>
        /// Forwards to BaseData's adapter factory. Both importers rely on its SelectCommand's first
        /// parameter and on its DeleteCommand parameters to find key columns.
        /// </summary>
        public DbDataAdapter CreateDataAdapter(string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            return base.CreateDataAdapter(tableName, selectCommandFilterField, allowUpdatePrimaryKey);
        }


        #endregion

        #region Excel导入数据新增的方法

        /// <summary>
        /// 获取导入EXCEL表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadTableListForImportFromExcel()
        {
            // Lists the distinct code and description pairs of the main-table template rows. A
            // code stored with two descriptions appears twice.
            return ExecuteTable("select cast('excel' as sysname) as TABLE_QUALIFIER,cast('dbo' as sysname) as TABLE_OWNER,c.code AS TABLE_NAME,C.name,0 AS IS_UPDATABLE,1 as TABLE_TYPE,cast(c.code as varchar) AS DESCRIPTION  from (select distinct codeval as code,Description as name from FND_ExcellInterPortCode where codeType='主表' ) c"
                );
        }

        /// <summary>
        /// 获取EXCEL表列表
        /// </summary>
        /// <param name="tblcode"></param>
        /// <returns></returns>
        public DataTable LoadImportExcelFields(string tblcode)
        {
            return ExecuteTable("select Ordinal_Position as COLUMN_ID,column_Name as COLUMN_NAME,'1' as DATA_TYPE,'1' as NULLABLE,'1' as COLUMN_SIZE,column_default as data_default from INFORMATION_SCHEMA.columns where table_name='"
                + SqlText(tblcode) + "'");
        }

        /// <summary>
        /// 创建一个和EXCEL模板表结构一样的空表
        /// </summary>
        /// <param name="tblcode">表名 单据编号 字段名</param>
        /// <returns></returns>
        public DataTable CreateEmptyImportExcelDataTable(string tblcode)
        {
            // Every column is created as a string column, with its caption set to the catalog
            // default text. A null default gives an empty caption, since DBNull.ToString returns
            // an empty string. A name with no catalog rows gives a table with no columns.
            DataTable dt = null;
            DataColumn dc;
            DataTable tblcodes = ExecuteTable("select Ordinal_Position as COLUMN_ID,column_Name as COLUMN_NAME,'1' as DATA_TYPE,'1' as NULLABLE,'1' as COLUMN_SIZE,column_default as data_default from INFORMATION_SCHEMA.columns where table_name='"
                + SqlText(tblcode) + "'");
            dt = new DataTable();
            dt.BeginInit();
            try
            {
                foreach (DataRow row in tblcodes.Rows)
                {
                    dc = dt.Columns.Add(row["COLUMN_NAME"].ToString(), typeof(string));
                    dc.Caption = row["data_default"].ToString();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                dt.EndInit();
            }
            return dt;
        }

        /// <summary>
        /// 更新EXCEL导入的模板信息
        /// </summary>
        /// <param name="tblcode"></param>
        /// <param name="tblField"></param>
        public void UpdateImportExcelFields(string tblcode, DataTable tblField)
        {
            // Passing null skips the related-table lookup, so every inserted row has empty
            // relation values.
            UpdateImportExcelFields(tblcode, tblField, null);
        }
        /// <summary>
        /// 更新EXCEL导入的模板信息
        /// </summary>
        /// <param name="tblcode"></param>
        /// <param name="tblField"></param>
        /// <param name="htRelationtable"></param>
        public void UpdateImportExcelFields(string tblcode, DataTable tblField, Hashtable htRelationtable)
        {
            DataRow[] drs;
            DataRow dr;
            DataRow drRelation;
            string codeType, nameVal, codeVal;
            DataTable dtFG;
            // A field table with no pending changes leaves the template as it is. Otherwise the
            // template for tblcode is deleted and rebuilt from the selected rows inside one
            // transaction, so a failure restores the old rows.
            if (tblField.GetChanges() == null) return;
            BeginTran();
            try
            {
                this.ExecuteNonQuery("delete from FND_ExcellInterPortCode where codeType='" + SqlText(tblcode) + "'");
                drs = tblField.Select("IS_SELECTED=1");
                for (int i = 0; i < drs.Length; i++)
                {
                    dr = drs[i];
                    codeType = string.Empty;
                    nameVal = string.Empty;
                    codeVal = string.Empty;

                    #region 关联表信息
                    // For a column mapped in htRelationtable, the first template row of the mapped
                    // code supplies codeType, CODEVAL and NAMEVAL. A related row with an empty
                    // CODEVAL, or one whose codeType equals tblcode, leaves all three empty.
                    if ((null != htRelationtable) && htRelationtable.Contains(dr["COLUMN_NAME"].ToString()))
                    {
                        dtFG = this.ExecuteTable("select * from FND_ExcellInterPortCode where codeType='"
                            + SqlText(htRelationtable[dr["COLUMN_NAME"].ToString()].ToString()) + "'");
                        if (dtFG.Rows.Count > 0)
                        {
                            drRelation = dtFG.Rows[0];
                            codeVal = TypeConvert.ToString(drRelation["CODEVAL"]);
                            codeType = TypeConvert.ToString(drRelation["codeType"]);
                            if (codeVal.Length == 0 || codeType == tblcode)
                            {
                                codeType = codeVal = string.Empty;
                            }
                            else
                            {
                                nameVal = TypeConvert.ToString(drRelation["NAMEVAL"]);
                            }
                        }
                    }
                    #endregion

                    // The values are inserted by position with no column list, in this order:
                    // table code, column name, remark, default, sort id, related type, name value
                    // and code value.
                    this.ExecuteNonQuery("insert into FND_ExcellInterPortCode values("
                        + "'" + SqlText(tblcode) + "',"
                        + "'" + SqlText(dr["COLUMN_NAME"].ToString()) + "',"
                        + "'" + SqlText(TypeConvert.ToString(dr["COL_REMARK"])) + "',"
                        + "'" + SqlText(dr["data_default"].ToString()) + "',"
                        + TypeConvert.ToInt(dr["COL_SORTID"]).ToString() + ","
                        + "'" + SqlText(codeType) + "',"
                        + "'" + SqlText(nameVal) + "',"
                        + "'" + SqlText(codeVal) + "')");
                }
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        #endregion

        #region 获取单位组编码
        public string GetInventoryUnitGroupCode(string unitName)
        {
            string oldgbcode, defaultGBcode;
            // ExecuteScalar returns the first column of the first row, so when several groups
            // share a name, the first one found is used. An empty result, from no matching row,
            // leads to creating a new group.
            oldgbcode = TypeConvert.ToString(ExecuteScalar("select iid from STO_unitGroup where name='" + SqlText(unitName) + "'"));
            if (oldgbcode.Length == 0)
            {
                if (dalUnit == null)
                {
                    dalUnit = new CommonBaseItem("STO_unitGroup", this._conn);
                }
                // The new code is taken before the transaction begins. RemoveNewCode then runs in
                // finally, whether the inserts commit or roll back.
                defaultGBcode = TypeConvert.ToString(dalUnit.NewCode(string.Empty));
                BeginTran();
                try
                {
                    // A group and its base unit are created together under the same new code, with
                    // the name also used as order_no and both rates set to 1. A failure of either
                    // insert rolls back both.
                    ExecuteNonQuery("insert into STO_unitGroup(iid,name,order_no,isSales,isSupply)values('" + SqlText(defaultGBcode) + "','" + SqlText(unitName) + "','" + SqlText(unitName) + "',1,1)");
                    ExecuteNonQuery("insert into STO_unit (STO_unit.com,STO_unit.iid,STO_unit.name,STO_unit.ch_rate,STO_unit.en_rate,STO_unit.is_basicUnit) values(STO_unit.dbo.SYS_com(),'" + SqlText(defaultGBcode) + "','" + SqlText(unitName) + "',1.0000,1.0000," + GetBooleanValueInSql(true) + ")");
                    CommitTran();
                }
                catch { RollbackTran(); throw; }
                finally { dalUnit.RemoveNewCode(); }
                return defaultGBcode;
            }
            return oldgbcode;
        }
		#endregion
    }
}
