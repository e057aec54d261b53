using System.Data.OracleClient;
using System.Data.OleDb;


namespace TALVITOR.DBUtility
{
    /// <summary>
    /// OLEDB数据访问类
    /// </summary>
    public sealed partial class OleDbHelper
    {
        #region 属性
        /// <summary>
        /// Records who owns the connection, letting OleDbHelper tell connections it manages from
        /// ones it was given by the caller.
        /// </summary>
        private enum OleDbConnectionOwnership
        {
            /// <summary>
            /// Connection is owned and managed by OleDbHelper
            /// </summary>
            Internal,
            /// <summary>
            /// Connection is owned and managed by the caller
            /// </summary>
            External
        }

        #endregion
    }
}
