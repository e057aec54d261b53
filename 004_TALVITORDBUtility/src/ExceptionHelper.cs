/*
 * Turns provider-specific database exceptions into the exception a caller should throw. Each of
 * the three static methods reads its provider's error number. When that number is 2627, the method
 * returns a new plain Exception whose message says the key must be unique. Any other number
 * returns the original exception object unchanged.
 */
using System;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TALVITOR.DBUtility
{
    public class ExceptionHelper
    {
        #region DoSqlException

        /// <summary>
        /// SqlException处理
        /// </summary>
        /// <param name="sqlException">SqlException对象</param>
        /// <returns>Exception对象</returns>
        public static Exception DoSqlException(SqlException sqlException)
        {
            // Number is the SQL Server error number. 2627 is the server's unique-constraint
            // violation, so inserting a duplicate key returns the unique-key message and drops the
            // original exception.
            int intErrorCode = sqlException.Number;

            // The default branch is the only branch, so every number reaches the 2627 test.
            switch (intErrorCode)
            {
                default:
                    if (intErrorCode == 2627)
                    {
                        return new Exception("关键字必须是唯一的。");
                    }
                    else
                    {
                        return sqlException;
                    }
            }
        }

        #endregion

        #region DoOracleException

        /// <summary>
        /// OracleException处理
        /// </summary>
        /// <param name="oracleException">OracleException对象</param>
        /// <returns>Exception对象</returns>
        public static Exception DoOracleException(OracleException oracleException)
        {
            // The Oracle Code is compared against the same 2627 value.
            int intErrorCode = oracleException.Code;

            switch (intErrorCode)
            {
                default:
                    if (intErrorCode == 2627)
                    {
                        return new Exception("关键字必须是唯一的。");
                    }
                    else
                    {
                        return oracleException;
                    }
            }
        }

        #endregion

        #region DoOleDbException

        /// <summary>
        /// OleDbException处理
        /// </summary>
        /// <param name="oleDbException">OleDbException对象</param>
        /// <returns>Exception对象</returns>
        public static Exception DoOleDbException(OleDbException oleDbException)
        {
            // OleDbException.ErrorCode is an HRESULT and is tested against 2627 in the same way.
            int intErrorCode = oleDbException.ErrorCode;

            switch (intErrorCode)
            {
                default:
                    if (intErrorCode == 2627)
                    {
                        return new Exception("关键字必须是唯一的。");
                    }
                    else
                    {
                        return oleDbException;
                    }
            }
        }

        #endregion
    }
}
