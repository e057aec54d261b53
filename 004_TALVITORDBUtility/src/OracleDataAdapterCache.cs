using System;
using System.Data.OracleClient;
using System.Collections;

namespace TALVITOR.DBUtility
{
	/// <summary>
	/// DataAdapter Cache
	/// </summary>
	public sealed class OracleDataAdapterCache
	{
		// Since the hashtable is accessed from multiple threads, 
		// we will use a synchronized hashtable.
		private static Hashtable cacheda = Hashtable.Synchronized(new Hashtable());
        private static Hashtable cacheprimary = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// You cannot create instance of this type.
		/// </summary>
		private OracleDataAdapterCache()
		{
		}

		/// <summary>
		/// Creates a copy of the data adapter with cloned commands.
		/// </summary>
		/// <param name="originalDataAdapter"></param>
		/// <returns></returns>
		private static OracleDataAdapter CloneDataAdapter(object originalDataAdapter)
		{
			OracleCommand selectCommand = ((OracleDataAdapter)originalDataAdapter).SelectCommand as OracleCommand;
            OracleCommand insertCommand = ((OracleDataAdapter)originalDataAdapter).InsertCommand as OracleCommand;
            OracleCommand updateCommand = ((OracleDataAdapter)originalDataAdapter).UpdateCommand as OracleCommand;
            OracleCommand deleteCommand = ((OracleDataAdapter)originalDataAdapter).DeleteCommand as OracleCommand;

			OracleDataAdapter copyAdapter = new OracleDataAdapter();
			// The stored adapter must have a select command; the insert, update and delete
			// commands are optional and stay null in the copy when absent.
			copyAdapter.SelectCommand = (OracleCommand)selectCommand.Clone();
            if(insertCommand != null)
            {
                copyAdapter.InsertCommand = (OracleCommand)insertCommand.Clone();
            }
            if(updateCommand != null)
            {
                copyAdapter.UpdateCommand = (OracleCommand)updateCommand.Clone();
            }
            if(deleteCommand != null)
            {
                copyAdapter.DeleteCommand = (OracleCommand)deleteCommand.Clone();
            }
			return copyAdapter;
		}
		/// <summary>
		/// Add the adapterdata to the cache
		/// </summary>
		/// <param name="databaseName">database name</param>
		/// <param name="tableName">table name</param>
		/// <param name="dataAdapter">adapter to add</param>
		public static void SetCacheDataAdapter(string databaseName,string tableName,OracleDataAdapter dataAdapter)
		{
			// An empty name is rejected with the same exception type as a null one.
			if((databaseName==null)||(databaseName==""))
				throw new ArgumentNullException("databaseName");
			if((tableName==null)||(tableName==""))
				throw new ArgumentNullException("tableName");
            // The key joins both names, so "PAY" and "EMP" give "PAY::EMP". Get must build it the
            // same way.
            string key = databaseName+"::"+tableName;
			// A copy is stored, so later changes the caller makes to its own adapter or commands
			// never reach the cache. A second call for the same key replaces the earlier entry.
			cacheda[key] = CloneDataAdapter(dataAdapter);
		}

		/// <summary>
		/// Gets a copy of the cached data adapter
		/// </summary>
		/// <param name="databaseName">database name</param>
		/// <param name="tableName">table name</param>
		/// <returns></returns>
		public static OracleDataAdapter GetCachedDataAdapter(string databaseName,string tableName)
		{
			if((databaseName==null)||(databaseName==""))
				throw new ArgumentNullException("databaseName");
			if((tableName==null)||(tableName==""))
				throw new ArgumentNullException("tableName");
			//Build cache Key
			string key = databaseName+"::"+tableName;
			// A missing key yields null here rather than throwing.
			OracleDataAdapter dataAdapter = cacheda[key] as OracleDataAdapter;

			if(dataAdapter==null)
				return null;
			else
				return (OracleDataAdapter)CloneDataAdapter(dataAdapter);
		}
	}
}
