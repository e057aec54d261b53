/*
 * Reads and writes Sys_FTPResource rows for one table name fixed at construction, building each
 * SQL string by concatenation and doubling single quotes in caller text through SqlEscape. Read
 * methods return a DataTable or a scalar straight from the base class helpers. Create, modify,
 * rename and delete each run inside BeginTran/CommitTran, rolling back and rethrowing on any
 * exception. When a row's Var1 flag is true (stored from useInPOS on insert), the write also
 * queues an exchange task through CreateNewExchangeTask on the same connection, so the row change
 * and its task commit or roll back together.
 */
using TALVITOR.DBUtility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.Entity;
using TALVITOR.Utility;
namespace TALVITOR.DAL.Sys
{
	/// <summary>
	/// 对系统资源管理相关表的访问
	/// </summary>
	public class FTPResource : BaseData
	{
		/// <summary>
		/// Table name used as given in SQL; it scopes the name and class queries and the insert,
		/// but methods keyed only by ResourceIndex do not filter on it.
		/// </summary>
		private string _tablename;
		public string TableName
		{
			get { 
					return _tablename;
			}
		}

		private DataExchangeTask _dalChange;

		/// <summary>
		/// Guards the lazy setup in CreateNewExchangeTask; this class only reads it, so while it
		/// stays false each call repeats the CheckHadUploadItem test.
		/// </summary>
		private bool _hasInitDataExchangeTask;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="tableName">资源所属的表名</param>
		public FTPResource(string tableName)
		{
			_tablename = tableName;
		}

		#region 公用方法
			/// <summary>
			/// 装载所有资源分类包括图片、声音及视频
			/// </summary>
			/// <returns></returns>
			public System.Data.DataTable LoadResourceClass()
			{ 
				return this.ExecuteTable("select distinct [ClassName] from Sys_FTPResource where TableName='" + _tablename + "' order by [ClassName]");
			}
			/// <summary>
			/// 按照资源索引号加载资源数据
			/// </summary>
			/// <param name="resourceIndex"></param>
			/// <returns></returns>
			public System.Data.DataTable LoadResource(int resourceIndex)
			{ 
				// Not scoped by table name; adds aliased copies of three columns alongside all
				// columns.
				return this.ExecuteTable("select *, ResourceIndex as id, ClassName as cclass, ExtensionName as cextname from Sys_FTPResource where ResourceIndex=" + resourceIndex.ToString());
			}
			/// <summary>
			/// 按照分类名称和资源分类名称加载资源
			/// </summary>
			/// <param name="className"></param>
			/// <param name="resourceName"></param>
			/// <returns></returns>
			public System.Data.DataTable LoadResource(string className, string resourceName)
			{
                // An empty className drops the class filter and matches any class; a null
                // className throws at Length. Example: className "" and resourceName "a'b" give
                // ResourceName='a''b' and TableName only.
                string sql = "select * from Sys_FTPResource where ResourceName='" + SqlEscape(resourceName) + "'"
                    + (className.Length > 0 ? " and ClassName='" + SqlEscape(className) + "'" : "") + " and TableName='" + _tablename + "'"; 

				return this.ExecuteTable(sql);
			}
			/// <summary>
			/// 按照分类名称加载资源
			/// </summary>
			/// <param name="className"></param>
			/// <returns></returns>
			public System.Data.DataTable LoadResourceList(string className)
			{
				string sql = "select *, ResourceIndex as id, ResourceName as cresourcename from Sys_FTPResource where TableName='" + _tablename + "'" + (className.Length > 0 ? " and ClassName='" + SqlEscape(className) + "'" : "") + " order by ResourceIndex";


				return this.ExecuteTable(sql);
			}
			/// <summary>
			/// 判断资源名称是否存在
			/// </summary>
			/// <param name="imgName"></param>
			/// <returns></returns>
			public bool ExistResourceName(string imgName)
			{
				// True when the scalar result is non-null, meaning a row matches by name within
				// this table regardless of class.
				return !(null == this.ExecuteScalar("select * from Sys_FTPResource where ResourceName='" + SqlEscape(imgName) + "' and TableName='" + _tablename + "'"));
			}
			/// <summary>
			/// 获取资源索引ID
			/// </summary>
			/// <param name="className"></param>
			/// <param name="resourceName"></param>
			/// <returns></returns>
			public int GetResourceId(string className, string resourceName)
			{
				// Unlike LoadResource, the class is always filtered here, so an empty className
				// matches only rows whose ClassName is empty.
				return TypeConvert.ToInt(this.ExecuteScalar("select ResourceIndex from Sys_FTPResource where ResourceName='"
					+ SqlEscape(resourceName) + "' and ClassName='" + SqlEscape(className) + "' and TableName='" + _tablename + "'"));
			}
			/// <summary>
			/// 新增资源
			/// </summary>
			/// <param name="className"></param>
			/// <param name="resourceName"></param>
			/// <param name="extensionName"></param>
			/// <param name="memo"></param>
			/// <returns></returns>
			public int CreateResource(string className, string resourceName, bool useInPOS, string extensionName, string memo)
			{
				StringBuilder strSql = new StringBuilder();
				strSql.Append("insert into Sys_FTPResource(TableName,ClassName,ResourceName,ResourcePath,Var1,ExtensionName,Memo) values('");
				strSql.Append(_tablename);
				strSql.Append("','");
				strSql.Append(SqlEscape(className));
				strSql.Append("','");
				strSql.Append(SqlEscape(resourceName));
				strSql.Append("','");
				// Path is table/class, or table/default for an empty class: table "Goods" with
				// class "" gives "Goods/default", with class "Toys" gives "Goods/Toys".
				strSql.Append(_tablename + "/" + (className.Length == 0 ? "default" : SqlEscape(className)));
				strSql.Append("',");
				// Var1 stores useInPOS as 1 or 0; the modify and delete methods read it to decide
				// whether to queue a task.
				strSql.Append(useInPOS ? "1" : "0");
				strSql.Append(",'");
				strSql.Append(SqlEscape(extensionName));
				strSql.Append("','");
				strSql.Append(SqlEscape(memo));
				// The insert and the identity lookup run as one batch, so the scalar returned is
				// the new ResourceIndex.
				strSql.Append("');select @@IDENTITY");
				BeginTran();
				try
				{
					int newId = TypeConvert.ToInt(ExecuteScalar(strSql.ToString()));
					if (useInPOS)
					{
						// Needs the new id, so it must follow the insert inside the same
						// transaction.
						CreateNewExchangeTask(newId, DataActionEnum.Insert);
					}

					this.CommitTran();

					return newId;
				}
				catch
				{
					this.RollbackTran();
					throw;
				}
			}
			/// <summary>
			/// 更新资源扩展名
			/// </summary>
			/// <param name="resourceIndex"></param>
			/// <param name="extensionName"></param>
			public void ModifyResource(int resourceIndex, string extensionName)
			{
				BeginTran();
				try
				{
					// The file is replaced, so the desktop fetches it again (NeedDownload, WorkFlowApply).
					ExecuteNonQuery("update Sys_FTPResource set ExtensionName='" + SqlEscape(extensionName) + "', NeedDownload=1 where ResourceIndex=" + resourceIndex.ToString());

                    //判断该修改是否更新至收银系统
                    if (TypeConvert.ToBool(ExecuteScalar("select Var1 from Sys_FTPResource where ResourceIndex=" + resourceIndex.ToString())) == true)
					{
                         // Var1 is read after the update within the open transaction, so the task
                         // joins the same commit or rollback.
                         CreateNewExchangeTask(resourceIndex, DataActionEnum.Update);
					}

					this.CommitTran();
				}
				catch
				{
					this.RollbackTran();
					throw;
				}
			}
			/// <summary>
			/// 更新资源名称
			/// </summary>
			/// <param name="resourceIndex"></param>
			/// <param name="resourceName"></param>
			public void ModifyResourceName(int resourceIndex, string resourceName)
			{
				BeginTran();
				try
				{
					// Unlike ModifyResource, NeedDownload is left unchanged because only the name
					// changes.
					ExecuteNonQuery("update Sys_FTPResource set ResourceName='" + SqlEscape(resourceName) + "' where ResourceIndex=" + resourceIndex.ToString());

                    //判断该修改是否更新至收银系统
                    if (TypeConvert.ToBool(ExecuteScalar("select Var1 from Sys_FTPResource where ResourceIndex=" + resourceIndex.ToString())) == true)
					{
                        CreateNewExchangeTask(resourceIndex, DataActionEnum.Update);
					}

					this.CommitTran();
				}
				catch
				{
					this.RollbackTran();
					throw;
				}
			}
			/// <summary>
			/// 删除资源
			/// </summary>
			/// <param name="resourceIndex"></param>
			public void DeleteResource(int resourceIndex)
			{
				BeginTran();
				try
				{
                    //生成操作任务
                    if (TypeConvert.ToBool(ExecuteScalar("select Var1 from Sys_FTPResource where ResourceIndex=" + resourceIndex.ToString())))
                    {
                        // Var1 must be read and the task queued before the delete; in the reverse
                        // order no row would be found and no task created.
                        CreateNewExchangeTask(resourceIndex, DataActionEnum.Delete);
                    }
                    ExecuteNonQuery("delete from Sys_FTPResource where ResourceIndex=" + resourceIndex.ToString());
                        
					this.CommitTran();
				}
				catch
				{
					this.RollbackTran();
					throw;
				}
			}
			#endregion

	private void CreateNewExchangeTask(int resourceIndex, DataActionEnum action)
	{
		if (!this._hasInitDataExchangeTask)
		{
			if (DataExchangeTask.CheckHadUploadItem())
			{
				this._dalChange = new DataExchangeTask(this._conn, "Sys_FTPResource");
			}
		}
		// A helper built earlier is still skipped when its NeedExchange is false.
		if (this._dalChange != null && this._dalChange.NeedExchange)
		{
			this._dalChange.CreateNewExchangeTask(resourceIndex.ToString(), action);
		}
	}

	private static string SqlEscape(string value)
	{
		// Doubles each single quote so text stays inside its SQL literal, e.g. it's becomes it''s;
		// null stays null, which C# concatenation turns into an empty string.
		return value == null ? null : value.Replace("'", "''");
	}
	}
}
