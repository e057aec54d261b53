/*
 * Checks whether a table with a given name exists in the database selected by a DatabaseType. It
 * opens an OLE DB connection, reads the provider's schema table of tables, and compares each name
 * without regard to case. The connection is closed afterwards only if this call was the one that
 * opened it.
 */
using System.Data;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// OleDbHelper类用于MSSQLServer数据库操作
    /// </summary>
    public sealed partial class OleDbHelper
    {
        #region 基本方法

        /// <summary>
        /// 判断给定的表名在此库中是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        static public bool ExistsTableName(DatabaseType dbType, string tableName)
        {
            CLConnection connection = new CLConnection((string)OleDbHelper.GetConnectionString(dbType), OleDbHelper.GetProviderType(dbType));
            // The returned flag tells finally whether to close, so a connection that was already
            // open stays open.
            bool mustCloseConnection = OleDbHelper.OpenConnection(connection);
                try
                {
                    // Restrictions follow catalog, schema, name, type; the nulls leave the first
                    // three unfiltered and "TABLE" limits rows to that table type.
                    System.Data.DataTable dt = (OleDbHelper.GetConnection(connection) as System.Data.OleDb.OleDbConnection).GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    if (dt != null)
                    {
                        // TABLE_NAME is matched row by row, since two schemas may hold the same
                        // table name.
                        foreach (DataRow row in dt.Rows)
                        {
                            // The comparison ignores case under the table's locale, so "orders"
                            // matches "ORDERS".
                            if (string.Compare(row["TABLE_NAME"] as string, tableName, true, dt.Locale) == 0)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (mustCloseConnection)
                    {
                        OleDbHelper.CloseConnection2(connection);
                    }
                }
            // Reached only when the schema table comes back null.
            return false;
        }
        #endregion
    }
}
