/*
 * Holds one database command: the server that runs it, the kind of command, and its SQL text, all
 * set together by either constructor.
 */
namespace TALVITOR.DBUtility
{
    /// <summary>
    /// 执行数据库操作的命令信息
    /// </summary>
    public struct DBCommandItem
    {
        /// <summary>
        /// 执行操作的服务器
        /// </summary>
        public DBServerType ExecuteServer;
        
        /// <summary>
        /// 命令类型
        /// </summary>
        public DBCommandType SQLType;
        
        /// <summary>
        /// 命令文本
        /// </summary>
        public string SQLText;

        public DBCommandItem(DBServerType server, string sql)
        {
            ExecuteServer = server;
            // With no type given, the command defaults to plain SQL execution, so new
            // DBCommandItem(server, sql) matches passing DBCommandType.ExecuteSQL explicitly.
            SQLType = DBCommandType.ExecuteSQL;
            SQLText = sql;
        }

        public DBCommandItem(DBServerType server, DBCommandType type, string sql)
        {
            ExecuteServer = server;
            SQLType = type;
            SQLText = sql;
        }

    }
}
