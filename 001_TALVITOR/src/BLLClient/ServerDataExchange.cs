/*
 * Runs SQL against two databases: the local one this class inherits from BaseData, and a remote
 * server database reached through a second BaseData instance that the Remote methods forward to.
 * ExecuteDBCommandItems walks an ordered list of command items. It runs each SQL statement at
 * once, or buffers it while a transaction is open on that side, and flushes both buffers when a
 * transaction counter returns to zero. On an exception it rolls back whichever connection still
 * holds a transaction and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using TALVITOR.DBUtility;
using TALVITOR.DAL;

namespace TALVITOR.BLLClient
{
    /// <summary>
    /// 服务器数据交换处理类.
    /// </summary>
    public class ServerDataExchange  : BaseData
    {
        /// <summary>
        /// Remote data access object, created in the constructor; every Remote member and
        /// ConnectofRemote go through it.
        /// </summary>
        BaseData _dalRemote;
        /// <summary>
        /// The base gets the local connection string and the provider for the default DatabaseType,
        /// while the remote instance gets ServerConnectionString and the ServerDB provider.
        /// </summary>
        public ServerDataExchange():base(PubConstant.ConnectionString,PubConstant.GetDBProvider(default(DatabaseType)))
        {
            _dalRemote = new BaseData(PubConstant.ServerConnectionString, PubConstant.GetDBProvider(DatabaseType.ServerDB));
        }
        #region 执行在数据库中的命令和属性
        #region 属性
        //数据库链接
        public CLConnection ConnectofRemote  
        {
	        get 
	        { 
                // Exposes the remote connection so that ExecuteDBCommandItems can begin, commit
                // and roll back server-side transactions on it.
                return _dalRemote.Connect;
	        }
        }
        #endregion

        #region 方法
        /// <summary>
        /// The Remote overloads from here on pass their arguments unchanged to the matching method
        /// of the remote BaseData and return its result.
        /// </summary>
        public DataTable ExecuteTableRemote(string commandText)
        {
            return _dalRemote.ExecuteTable(commandText);
        }
        public DataTable ExecuteTableRemote(string spName, params DbParameter[] commandParameters)
        {
            return _dalRemote.ExecuteTable(spName, commandParameters);
        }


        public object ExecuteScalarRemote(string commandText)
        {
            return _dalRemote.ExecuteScalar(commandText);
        }
        public object ExecuteScalarRemote(string spName, params DbParameter[] commandParameters)
        {
            return _dalRemote.ExecuteScalar(spName, commandParameters);
        }



        public int ExecuteNonQueryRemote(string commandText)
        {
            return _dalRemote.ExecuteNonQuery(commandText);
        }
        /// <summary>
        /// Same as the single-argument overload, with a command timeout passed through.
        /// </summary>
        public int ExecuteNonQueryRemote(string commandText,int commandtimeout)
        {
            return _dalRemote.ExecuteNonQuery(commandText, commandtimeout);
        }
        public int ExecuteNonQueryRemote(string spName, params DbParameter[] commandParameters)
        {
            return _dalRemote.ExecuteNonQuery(spName, commandParameters);
        }
        public int ExecuteNonQueryRemote(string commandText, CommandType commandType, params DbParameter[] commandParameters)
        {
            return _dalRemote.ExecuteNonQuery(commandText, commandType, commandParameters);
        }



        public void ExecuteDBCommandItems(DBCommandItemCollection dbCommandItems)
        {
            // Buffers for statements queued while a transaction is open on that side; they are
            // sent later as one batch.
            StringBuilder sbSqlClient = new StringBuilder();
            StringBuilder sbSqlServer = new StringBuilder();
            
            // Nesting counters: each BeginTran item increments one and each CommitTran item
            // decrements it, and statements are buffered only while the counter is above zero.
            int _nTranSqlServer = 0;//是否开始了服务器事物控制
            int _nTranSqlClient = 0;//是否开始了客户端事物控制
            

            try
            {
                foreach (DBCommandItem commandItem in dbCommandItems)
                {
                    #region 执行SQL语句
                    // Items whose SQLType is none of ExecuteSQL, BeginTran or CommitTran match no
                    // branch and are skipped.
                    if (commandItem.SQLType == DBCommandType.ExecuteSQL)
                    {
                        // Any ExecuteServer value other than SqlServer is run on the local
                        // database.
                        if (commandItem.ExecuteServer == DBServerType.SqlServer)
                        {
                            if (_nTranSqlServer > 0)//开始了服务器事物控制
                            {
                                // The separator goes before every statement except the first, so
                                // "A" then "B" buffers as "A\r\nB".
                                if (sbSqlServer.Length > 0)
                                {
                                    sbSqlServer.Append("\r\n");
                                }
                                sbSqlServer.Append(commandItem.SQLText);
                            }
                            else
                            {
                                ExecuteNonQueryRemote(commandItem.SQLText);
                            }
                        }
                        else
                        {
                            if (_nTranSqlClient>0)//开始了客户端事物控制
                            {
                                if (sbSqlClient.Length > 0)
                                {
                                    sbSqlClient.Append("\r\n");
                                }
                                sbSqlClient.Append(commandItem.SQLText);
                            }
                            else
                            {
                                ExecuteNonQuery(commandItem.SQLText);
                            }
                        }
                    }
                    #endregion
                    #region 开始事务
                    else if (commandItem.SQLType == DBCommandType.BeginTran)
                    {
                        if (commandItem.ExecuteServer == DBServerType.SqlServer)
                        {
                            // Each server BeginTran item calls BeginTransaction on the remote
                            // connection and raises the counter.
                            ConnectofRemote.BeginTransaction();
                            _nTranSqlServer++;
                        }
                        else
                        {
                            BeginTran();
                            _nTranSqlClient++;
                        }
                    }
                    #endregion
                    #region 提交事务
                    else if (commandItem.SQLType == DBCommandType.CommitTran )
                    {
                        if (commandItem.ExecuteServer == DBServerType.SqlServer)
                        {
                            // When the counter reaches zero, both buffers are flushed, server
                            // batch first. Example: BeginTran(server), SQL x, SQL y,
                            // CommitTran(server) takes the count from 1 to 0 and runs "x\r\ny"
                            // remotely once.
                            _nTranSqlServer--;
                            if (_nTranSqlServer == 0)
                            {
                                if (sbSqlServer.Length>0)
                                {
                                    ExecuteNonQueryRemote(sbSqlServer.ToString());
                                    // Clearing each buffer after it runs keeps later batches from
                                    // resending the same statements.
                                    sbSqlServer.Remove(0, sbSqlServer.Length);
                                }
                                if (sbSqlClient.Length > 0)
                                {
                                    ExecuteNonQuery(sbSqlClient.ToString());
                                    sbSqlClient.Remove(0, sbSqlClient.Length);
                                }
                            }
                            // Commit is called for every server CommitTran item, whether or not
                            // the counter reached zero.
                            ConnectofRemote.Commit();
                        }
                        else
                        {
                            // Mirrors the server branch using the local counter, then commits the
                            // local transaction.
                            _nTranSqlClient--;
                            if (_nTranSqlClient == 0)
                            {
                                if (sbSqlServer.Length > 0)
                                {
                                    ExecuteNonQueryRemote(sbSqlServer.ToString());
                                    sbSqlServer.Remove(0, sbSqlServer.Length);
                                }
                                if (sbSqlClient.Length > 0)
                                {
                                    ExecuteNonQuery(sbSqlClient.ToString());
                                    sbSqlClient.Remove(0, sbSqlClient.Length);
                                }
                            }
                            CommitTran();
                        }
                    }
                    #endregion
                }

            }
            catch
            {
                // Each rollback is guarded by HasTransaction, so only connections with an open
                // transaction are rolled back (local first). The bare throw then rethrows the
                // original exception.
                if (Connect.HasTransaction)
                {
                    RollbackTran();
                }
                if (ConnectofRemote.HasTransaction)
                {
                    ConnectofRemote.Rollback();
                }
                throw;
            }
        }
        #endregion
        #endregion

        #region 转移数据库表数据

        /// <summary>
        /// Treats String and DateTime as character-like types.
        /// </summary>
        private bool TypeIsChar(Type datatype)
        {
            return (datatype == typeof(System.String) || datatype == typeof(System.DateTime));
        }
        /// <summary>
        /// Checks an integer type code against the three SQL Server codes labelled in the inline
        /// comments.
        /// </summary>
        private bool TypeIsChar(int xtypeInSQLServer)
        {
            return (
                xtypeInSQLServer == 231 ||	//NSTR 
                xtypeInSQLServer == 61 ||	//DateTime
                xtypeInSQLServer == 167);	//VarString
        }

        #endregion
    }
}
