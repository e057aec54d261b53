/*
 * Deletes and loads user log records using a SQL condition supplied by the caller. Deletion runs
 * in one transaction opened by BeginTran. It first removes the matching rows that may be removed,
 * then appends '_del' to PERS_ID, CAPTION and IP in the matching rows that remain. Any exception
 * rolls the transaction back and is rethrown.
 */
using System.Data;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.Sys
{
	/// <summary>
	/// 系统管理用户数据库类。
	/// </summary>
	public class SysLog : BaseData
	{
		#region 系统基本维护
		//初始化系统
		private void _Init()
		{
			
		}
		#endregion 系统基本维护

		#region DELETE
		/// <summary>
		/// 由指定的过滤条件删除相应记录。
		/// </summary>
		/// <param name="filterSql"></param>
        public void DeleteLog(string filterSql)
		{
			//事务----------------------
			this.BeginTran();
			try
			{
				// On Oracle, only matching rows whose HANDLE is null are deleted.
				if (_conn.DBProvider == DBProviderEnum.Oracle)
				{
					ExecuteNonQuery("DELETE FROM TB_LOG_USER AS T WHERE T.HANDLE is null and " + filterSql);
				}
				else
				{
					// If the query returns null, no row has a handle other than
					// PubConstant.FixHandle, so every matching row is deleted; otherwise only
					// those with a null HANDLE.
					if (ExecuteScalar("select 1 from tb_log_user where handle<>'" + PubConstant.FixHandle + "'") == null)
						ExecuteNonQuery("DELETE FROM TB_LOG_USER AS T WHERE " + filterSql);
					else
						ExecuteNonQuery("DELETE FROM TB_LOG_USER AS T WHERE T.HANDLE is null and " + filterSql);
				}
				// Only matching rows that were not deleted above are still present to be marked.
				ExecuteNonQuery("UPDATE TB_LOG_USER AS T SET T.PERS_ID=Concat(T.PERS_ID,'_del'),T.CAPTION=Concat(T.CAPTION,'_del'),T.IP=Concat(T.IP,'_del') WHERE " + filterSql);
				CommitTran();
			}
			catch
			{
				RollbackTran();
				throw;
			}
			//事务----------------------
		}
		#endregion


		#region LOAD
		/// <summary>
		/// 载入指定条件的日志信息，返回一个DataTable。
		/// </summary>
		/// <param name="filterSql"></param>
		/// <returns></returns>
        public DataTable LoadLog(string filterSql)
        {
            // filterSql is appended verbatim after WHERE, so it must be a complete condition.
            string sql = "SELECT T.* FROM V_LOG_USER T \nWHERE " + filterSql;
            return ExecuteTable(sql);
        }
		#endregion
	}
}
