/*
 * Queries delimited text files through the Jet OLE DB provider, which treats a folder as a
 * database and each file in it as a table. OpenTextConnection opens a connection to the folder,
 * and FillDataSetFromText runs a select on that connection and returns the rows in a new DataSet.
 * The fill method always closes the connection it is given, so it must be reopened before each
 * later query.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace TALVITOR.Utility
{
    /// <summary>
    /// 操作txt文件帮助类
    /// </summary>
    public class TextHelper
    {
        /// <summary>
        /// 通过ODBC打开txt文件链接
        /// </summary>
        /// <param name="txtfolder">txt文件夹路径</param>
        /// <returns></returns>
        public OleDbConnection OpenTextConnection(string txtfolder)//打开txt文件链接)
        {
            // HDR=Yes reads the first line of each file as column names, and FMT=Delimited splits
            // each row into fields.
            string connString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + txtfolder + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";
            OleDbConnection conn = new OleDbConnection(connString);

            try
            {
                conn.Open();
                return conn;
            }
            catch (Exception)
            {
                // The original exception is discarded, so callers see only this fixed message.
                throw new Exception("程序发生异常——打开txt文件链接");
            }
        }

        /// <summary>
        /// 将TXT查询加载到DataSet
        /// </summary>
        /// <param name="oleDbConnection">OleDb链接</param>
        /// <param name="sqlstr">sql语句(用select Select * from xxx.txt)</param>
        /// <returns></returns>
        public DataSet FillDataSetFromText(OleDbConnection oleDbConnection, string sqlstr)//将TXT查询加载到DataSet
        {
            DataSet dataSet = new DataSet();

            try
            {

                OleDbCommand cmd = new OleDbCommand(sqlstr, oleDbConnection);

                OleDbDataAdapter da = new OleDbDataAdapter(cmd);

                da.Fill(dataSet);

                return dataSet;
            }
            catch (Exception r)
            {
                // Only the original message survives the rethrow; the finally block closes the
                // connection again.
                if (oleDbConnection.State != ConnectionState.Closed)
                {
                    oleDbConnection.Close();
                }
                throw new Exception(r.Message);
            }
            finally
            {
                // This also runs on success, so the connection is closed once the DataSet has been
                // filled.
                oleDbConnection.Close();
            }
        }
    }
}
