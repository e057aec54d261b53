using System;
using System.Data.OleDb;
using System.Collections;

namespace TALVITOR.DBUtility
{
/// <summary>
/// OleDbDataAdapter 的摘要说明。
/// </summary>
	public sealed class OleDbDataAdapterCache
	{
		private static Hashtable cacheda=null;
		private static Hashtable cacheprimary=null;

		private OleDbDataAdapterCache(){}

		//克隆DataAdapter
		private static OleDbDataAdapter CloneDataAdapter(Object originalDataAdapter)
		{
			// The select command must be set; the other commands that are not set on the source
			// adapter stay unset on the copy, so an adapter with only a select command can also be
			// cached.
			OleDbCommand selectCommand=(OleDbCommand)((OleDbDataAdapter)originalDataAdapter).SelectCommand.Clone();
			OleDbCommand insertCommand=((OleDbDataAdapter)originalDataAdapter).InsertCommand==null?null:(OleDbCommand)((OleDbDataAdapter)originalDataAdapter).InsertCommand.Clone();
			OleDbCommand deleteCommand=((OleDbDataAdapter)originalDataAdapter).DeleteCommand==null?null:(OleDbCommand)((OleDbDataAdapter)originalDataAdapter).DeleteCommand.Clone();
			OleDbCommand updateCommand=((OleDbDataAdapter)originalDataAdapter).UpdateCommand==null?null:(OleDbCommand)((OleDbDataAdapter)originalDataAdapter).UpdateCommand.Clone();
			OleDbDataAdapter dataAdapterCopy=new OleDbDataAdapter();
			dataAdapterCopy.SelectCommand=selectCommand;
			dataAdapterCopy.InsertCommand=insertCommand;
			dataAdapterCopy.DeleteCommand=deleteCommand;
			dataAdapterCopy.UpdateCommand=updateCommand;
			return dataAdapterCopy;
		}

        /// <summary>
		/// 添加dataAdapter到缓存
		/// </summary>
		/// <param name="databaseName">数据库名称</param>
		/// <param name="tableName">表名</param>
		/// <param name="dataAdapter">OleDbDataAdapter</param>
		public static void SetCacheDataAdapter(string databaseName,string tableName,OleDbDataAdapter dataAdapter)
		{
			// Empty names are rejected with the same exception as null.
			if((databaseName==null)||(databaseName.Length==0))
				throw new ArgumentNullException("databaseName");
			if((tableName==null)||(tableName.Length==0))
				throw new ArgumentNullException("tableName");

			string preKey=databaseName+"SqlDataAdapterCache"+tableName;
			// A copy is stored so later changes to the caller's adapter do not reach the cache. An
			// existing entry under the same key is replaced.
			cacheda[preKey]=CloneDataAdapter(dataAdapter);
		}

		/// <summary>
		/// 从缓存获取dataAdapter 
		/// </summary>
		/// <param name="databaseName">数据库名称</param>
		/// <param name="tableName">表名</param>
		public static OleDbDataAdapter GetCachedDataAdapter(string databaseName,string tableName)
		{
			if((databaseName==null)||(databaseName.Length==0))
				throw new ArgumentNullException("databaseName");
			if((tableName==null)||(tableName.Length==0))
				throw new ArgumentNullException("tableName");

			string preKey=databaseName+"SqlDataAdapterCache"+tableName;
			// The Hashtable indexer returns null for a missing key, so null here means nothing has
			// been cached.
			var dataAdapter=cacheda[preKey] as OleDbDataAdapter;
			if(dataAdapter==null)
			{
				//cache中无dataAdapter
				return null;
			}
			else 
			{
				//cache中有dataAapter
				return (OleDbDataAdapter)CloneDataAdapter(dataAdapter);
			}
		}

        static OleDbDataAdapterCache()
		{
			// The synchronized wrapper serializes writes from concurrent callers. The static
			// constructor creates the table before either public method can run.
			cacheda=Hashtable.Synchronized(new Hashtable());
			cacheprimary=Hashtable.Synchronized(new Hashtable());
		}

	}
}
