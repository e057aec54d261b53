/*
 * Reads Excel workbooks through OLE DB. OpenExcel builds a Jet or ACE connection string with
 * HDR=NO, returns an open connection, and records in a static field which provider worked.
 * LoadSheets lists the sheet names. LoadSheetFields describes the columns of one chosen row as
 * ExcelFieldInfo entries named F1, F2 and so on. The LoadExcelTableData overloads turn those
 * entries and an optional filter into a SELECT, fill a DataTable and drop the leading rows up to
 * the header row. Each reader opens its own connection through OpenExcel and closes it in a
 * finally block, and the provider choice carries over from the first file opened to every later
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace TALVITOR.Utility
{
    /// <summary>
    /// Excel工具类
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// Written as IMEX=value into the Extended Properties of both providers, so a change
        /// affects every connection opened afterward.
        /// </summary>
        public static int IMEX = 1;

        /// <summary>
        /// Provider state shared by all calls: -1 means undecided, 0 is set after a successful
        /// first probe, 1 forces ACE after Jet reported an unrecognized format. Nothing in this
        /// class resets it.
        /// </summary>
        private static int exceltype = -1;

        /// <summary>
        /// Returns an already opened connection that the caller must close. While exceltype is -1
        /// it also probes the workbook by counting the rows of its first sheet, so a format
        /// mismatch surfaces here and can be retried with ACE.
        /// </summary>
        public static OleDbConnection OpenExcel(string filename)
        {
            StringBuilder sbConnection = new StringBuilder();
            // Jet is tried only while no driver has been chosen yet (or Jet was chosen) and the
            // extension is ".xls". Every other case goes to ACE.
            if ((-1 == exceltype || 0 == exceltype) && Path.GetExtension(filename).Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                sbConnection.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
                sbConnection.Append("Data Source=");
                sbConnection.Append(filename);
                sbConnection.Append(";Extended Properties=\"Excel 8.0;");
                // HDR=NO makes the provider name columns F1, F2 and so on and return the header
                // row as data, which LoadSheetFields and the row skipping in LoadExcelTableData
                // rely on.
                sbConnection.Append("HDR=NO;");
                sbConnection.Append("IMEX=");
                sbConnection.Append(IMEX.ToString());
                sbConnection.Append("\"");
            }
            else
            {
                //使用ACE连接
                sbConnection.Append("Provider=Microsoft.ACE.OLEDB.12.0;");
                sbConnection.Append("Data Source=");
                sbConnection.Append(filename);
                sbConnection.Append(";Extended Properties=\"Excel 12.0;");
                sbConnection.Append("HDR=NO;");
                sbConnection.Append("IMEX=");
                sbConnection.Append(IMEX.ToString());
                sbConnection.Append("\"");
            }
            OleDbConnection conn = new OleDbConnection(sbConnection.ToString());

            try
            {
                conn.Open();
                // Once exceltype is 0 or 1, a successful Open is returned without probing.
                if (-1 == exceltype)
                {
                    string sheetName = string.Empty;

                    //判断选择的连接到底是否EXCEL
                    DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    // A workbook with no sheets skips the count query but is still marked as
                    // working.
                    if (dt.Rows.Count > 0)
                    {
                        // Column 2 of the Tables schema rowset is TABLE_NAME; only the first sheet
                        // is probed.
                        sheetName = dt.Rows[0][2].ToString();
                        // The count is discarded; the query only has to run without raising an
                        // OleDbException.
                        new OleDbCommand(string.Format("select count(*) [TotalCount] from [{0}]", sheetName), conn).ExecuteScalar();
                    }
                    // Set to 0 after any successful probe, including one made through ACE for a
                    // file that is not .xls.
                    exceltype = 0;
                }
            }
            catch (OleDbException ex)
            {
                if (-1 == exceltype)
                {
                    // The unrecognized-format error is matched by this error code or by the
                    // message text. Any other error, or any error once exceltype is no longer -1,
                    // is rethrown below.
                    if (-2147217900 == ex.ErrorCode || ex.Message.IndexOf("不可识别的数据库格式") != -1)
                    {
                        if (conn.State == ConnectionState.Open)
                            conn.Close();

                        // Setting 1 before the recursive call sends it down the ACE branch and
                        // skips the probe, so the retry happens at most once and its failure
                        // reaches the caller.
                        exceltype = 1;
                        var conn2 = OpenExcel(filename);
                        return conn2;
                    }
                }
                throw ex;
            }

            return conn;
        }

        /// <summary>
        /// 载入文件所有工作表
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static List<string> LoadSheets(string filename)
        {
            // A null path passes this check and is then rejected by File.Exists, which returns
            // false for null.
            if ("" == filename) throw new Exception("文件路径不能为空！");
            if (!File.Exists(filename)) throw new Exception("文件不存在，请检查路径！");

            List<string> lstSheets = new List<string>();

            OleDbConnection conn = OpenExcel(filename);

            try
            {
                DataTable dt;
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                foreach (DataRow dr in dt.Rows)
                {

                    // Each TABLE_NAME is added unchanged and in schema order, so it can be used
                    // directly inside [ ] in later queries.
                    lstSheets.Add(dr[2].ToString());
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }

            return lstSheets;
        }

        /// <summary>
        /// 读取第一行来作为字段名称
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="sheetname"></param>
        /// <param name="colNameInRowIndex">若>0表示从选定的行中获取列名！</param>
        /// <returns></returns>
        public static List<ExcelFieldInfo> LoadSheetFields(string filename, string sheetname, int colNameInRowIndex)
        {
            // colNameInRowIndex is 1-based: 0 or less reads the first row only for its width and
            // gives Column1, Column2 captions, while n reads the first n rows and takes the
            // captions from row n.
            List<ExcelFieldInfo> lstFields = new List<ExcelFieldInfo>();

            OleDbConnection conn = OpenExcel(filename);

            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("SELECT TOP ");
                // Example: colNameInRowIndex 3 gives SELECT TOP 3 * FROM [sheet]; the loop below
                // reads and skips rows 1 and 2, and row 3 supplies the captions.
                sbSql.Append(colNameInRowIndex > 0 ? colNameInRowIndex.ToString() : "1");
                sbSql.Append(" * FROM [");
                sbSql.Append(sheetname);
                sbSql.Append("]");

                OleDbCommand cmm = new OleDbCommand(sbSql.ToString(), conn);
                OleDbDataReader dr = cmm.ExecuteReader();

                try
                {

                    // FieldCount comes from the query's column list and is known before any Read.
                    if (dr.FieldCount > 0)
                    {
                        //若>0表示从选定的行中获取列名！
                        int currentRowIndex = colNameInRowIndex;
                        int rowIndex = 1;
                        //读取选定行
                        for (; rowIndex < currentRowIndex; rowIndex++)
                        {
                            dr.Read();
                        }

                        // After the loop, rowIndex equals currentRowIndex whenever that is at
                        // least 1. If the sheet has fewer rows than requested, this Read fails and
                        // an empty list is returned.
                        if ((currentRowIndex <= 0 || rowIndex == currentRowIndex) && dr.Read())
                        {
                            for (int i = 0; i < dr.FieldCount; i++)
                            {
                                // With a header row, empty header cells are skipped, so ColIndex
                                // values can have gaps. FieldName is always "F" plus the
                                // 1-based position, and the caption is the header text.
                                if (colNameInRowIndex <= 0 || dr[i].ToString().Length > 0)
                                {
                                    // index is 1-based to match the provider's F names. A DBNull
                                    // cell yields an empty string from ToString, so null header
                                    // cells are skipped like blank ones.
                                    int index = i + 1;//列序号
                                    lstFields.Add(new ExcelFieldInfo(index, "F" + (index).ToString(), colNameInRowIndex <= 0 ? ("Column" + index.ToString()) : dr[i].ToString()));
                                }
                            }
                        }
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // The reader is closed before the outer finally closes the connection.
                    dr.Close();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                conn.Close();
                conn = null;
            }

            return lstFields;
        }

        /// <summary>
        /// 获取选择字段的数据表格
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="sheetname"></param>
        /// <param name="fileterSql"></param>
        /// <param name="colNameInRowIndex"></param>
        /// <returns></returns>
        public static DataTable LoadExcelTableData(string filename, string sheetname, string fileterSql, int colNameInRowIndex)
        {
            // Builds the column list from the sheet itself, so with a header row the returned
            // table's captions are the header texts.
            List<ExcelFieldInfo> lstFields = LoadSheetFields(filename, sheetname, colNameInRowIndex);
            return LoadExcelTableData(filename, sheetname, lstFields, fileterSql, colNameInRowIndex);
        }

        /// <summary>
        /// 获取选择字段的数据表格
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="sheetname"></param>
        /// <param name="lstFields">为Null读取全部列</param>
        /// <param name="fileterSql"></param>
        /// <param name="colNameInRowIndex"></param>
        /// <returns></returns>
        public static DataTable LoadExcelTableData(string filename, string sheetname, List<ExcelFieldInfo> lstFields, string fileterSql, int colNameInRowIndex)
        {
            if (lstFields == null)
            {
                // With a null list every column is selected with generic Column captions, read
                // from row 1 whatever colNameInRowIndex says; the header rows are still removed
                // later using colNameInRowIndex.
                lstFields = LoadSheetFields(filename, sheetname, 0);
            }
            StringBuilder sbFields = new StringBuilder();

            StringBuilder sbFilter = new StringBuilder();


            foreach (var field in lstFields)
            {
                if (sbFields.Length > 0)
                {
                    sbFields.Append(",");
                }
                sbFields.Append(field.FieldName);

                // Example: F3 with alias Price becomes "F3 as Price", and the caption step below
                // then looks the column up as Price.
                if (!string.IsNullOrEmpty(field.FieldNameAlias))
                {
                    sbFields.Append(" as " + field.FieldNameAlias);
                }
            }

            // fileterSql must not be null; an empty string adds no WHERE clause, and any other
            // text is appended as written.
            if (fileterSql.Length > 0)
            {
                sbFilter.Append(" WHERE ");
                sbFilter.Append(fileterSql);
            }

            string sqlCommand;
            StringBuilder sbSelect = new StringBuilder();
            sbSelect.Append("SELECT ");
            sbSelect.Append(sbFields.ToString());
            sbSelect.Append(" FROM [");
            sbSelect.Append(sheetname);
            sbSelect.Append("]");

            sbSelect.Append(sbFilter.ToString());
            sqlCommand = sbSelect.ToString();

            // Header rows are removed from this query's result, so with a filter it is the first
            // colNameInRowIndex rows of the filtered result that are dropped.
            DataTable dataTable = LoadExcelTableData(filename, sqlCommand, colNameInRowIndex);
            if (dataTable != null)
            {
                //重置列标题
                foreach (var field in lstFields)
                {
                    // Each FieldName (or its alias, when given) must exist as a column name in the
                    // filled table, or the indexer returns null.
                    dataTable.Columns[string.IsNullOrEmpty(field.FieldNameAlias) ? field.FieldName : field.FieldNameAlias].Caption = field.FieldCaption;
                }
            }
            return dataTable;
        }

        /// <summary>
        /// 获取数据表（基于Rows或行编辑）
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="selectSql"></param>
        /// <param name="colNameInRowIndex">若>0表示从选定的行中获取列名！</param>
        /// <returns></returns>
        public static DataTable LoadExcelTableData(string filename, string selectSql, int colNameInRowIndex)
        {

            OleDbConnection conn;

            DataTable dataTable = null;

            conn = OpenExcel(filename);

            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(selectSql, conn);
                dataTable = new DataTable();
                adapter.Fill(dataTable); //根据选择的所有字段执行SQL语句，将结果返回一个DataTable

                //若>0表示从选定的行中获取列名！
                int currentRowIndex = colNameInRowIndex;
                // Example: colNameInRowIndex 2 with 10 filled rows deletes rows 1 and 0 and leaves
                // 8; with 2 or fewer rows the table is emptied. A value of 0 removes nothing
                // unless the result is already empty.
                if (currentRowIndex >= dataTable.Rows.Count)
                {
                    dataTable.Clear();
                }
                else
                {
                    //删除行
                    for (int i = currentRowIndex - 1; i >= 0; i--)
                    {
                        // Delete only marks the row; it stays in Rows until AcceptChanges removes
                        // it, so the indexes of the remaining rows do not shift inside this loop.
                        dataTable.Rows[i].Delete();
                    }

                    //采纳行变化
                    dataTable.AcceptChanges();
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs even if Fill throws, and the exception is then rethrown unchanged.
                conn.Close();
                conn.Dispose();
            }

            return dataTable;
        }

        /// <summary>
        /// Excel字段信息
        /// </summary>
        public struct ExcelFieldInfo
        {
            /// <summary>
            /// 1-based column position in the sheet, the same number as in FieldName.
            /// </summary>
            public int ColIndex;
            /// <summary>
            /// Provider column name such as F3, used in the SELECT list.
            /// </summary>
            public string FieldName;
            /// <summary>
            /// Set as the DataColumn's Caption on the loaded table; the column name itself is not
            /// changed.
            /// </summary>
            public string FieldCaption;
            /// <summary>
            /// Null or empty means no alias. Otherwise it follows "as" in the SELECT and becomes
            /// the DataTable column name.
            /// </summary>
            public string FieldNameAlias;

            /// <summary>
            /// Leaves the alias empty, so the loaded column keeps its F name.
            /// </summary>
            public ExcelFieldInfo(int colIndex, string fieldName, string fieldCaption)
            {
                ColIndex = colIndex;
                FieldNameAlias = string.Empty;
                FieldName = fieldName;
                FieldCaption = fieldCaption;
            }

            public ExcelFieldInfo(int colIndex, string fieldName, string fieldNameAlias, string fieldCaption)
            {
                ColIndex = colIndex;
                FieldNameAlias = fieldNameAlias;
                FieldName = fieldName;
                FieldCaption = fieldCaption;
            }
        }
    }
}
