using System;
using System.Collections;
using System.Data.SqlClient;

namespace TALVITOR.DBUtility {
    /// <summary>
    /// A cache designed to hold any instantiated SqlDataAdapters for use throughout the application.
    /// </summary>
    public sealed class SqlDataAdapterCache
    {
        private static Hashtable cacheda;
        private static Hashtable cacheprimary;

        #region Constructors

        // hide the constructor since this is a utility class, and should not be instantiated
        SqlDataAdapterCache()
        {
        }

        #endregion
        #region Private helper methods

        /// <summary>
        /// Helper method that makes clones our DataAdapters since we're caching the originals
        /// </summary>
        static SqlDataAdapter CloneDataAdapter(object originalDataAdapter)
        {
            SqlDataAdapter dataAdapter = new SqlDataAdapter();
            // The select command must be set on the source adapter, or Clone is called on null and
            // this throws; missing insert, update or delete commands stay null in the copy. A source
            // that is not a SqlDataAdapter fails the cast.
            dataAdapter.SelectCommand = (SqlCommand)((SqlDataAdapter)originalDataAdapter).SelectCommand.Clone();
            dataAdapter.InsertCommand = ((SqlDataAdapter)originalDataAdapter).InsertCommand == null ? null : (SqlCommand)((SqlDataAdapter)originalDataAdapter).InsertCommand.Clone();
            dataAdapter.UpdateCommand = ((SqlDataAdapter)originalDataAdapter).UpdateCommand == null ? null : (SqlCommand)((SqlDataAdapter)originalDataAdapter).UpdateCommand.Clone();
            dataAdapter.DeleteCommand = ((SqlDataAdapter)originalDataAdapter).DeleteCommand == null ? null : (SqlCommand)((SqlDataAdapter)originalDataAdapter).DeleteCommand.Clone();

            return dataAdapter;
        }

        #endregion

        #region Private static constructor, delegate and singleton instance
        /// <summary>
        /// Static constructor to create the Hashtable that will be cached
        /// </summary>
        static SqlDataAdapterCache()
        {
            // Synchronized wrappers let several threads read and write the cache at once without
            // extra locking.
            cacheda = Hashtable.Synchronized(new Hashtable());//存储填充器
            cacheprimary = Hashtable.Synchronized(new Hashtable());//存储主键表 根据主键缓存 未使用
        }

        #endregion
        #region Public methods
        /// <summary>
        /// Adds an existing SqlDataAdapter to the cache
        /// </summary>
        public static void SetCacheDataAdapter(string databaseName, string tableName, SqlDataAdapter dataAdapter)
        {
            // An empty name is rejected the same way as null, both with ArgumentNullException.
            if (databaseName == null || databaseName.Length == 0)
            {
                throw new ArgumentNullException("databaseName");
            }
            if (tableName == null || tableName.Length == 0)
            {
                throw new ArgumentNullException("tableName");
            }
            // For database "Shop" and table "Orders" the key is "Shop-SqlDataAdapter-Orders". Keys
            // are case-sensitive, so "orders" is a separate entry.
            string sCacheKey = databaseName + "-SqlDataAdapter-" + tableName;
            // A copy is stored, so later changes the caller makes to its own adapter do not reach
            // the cache. Setting the same key again replaces the earlier entry.
            cacheda[sCacheKey] = CloneDataAdapter(dataAdapter);
        }

        /// <summary>
        /// Checks if a cached copy of the specified SqlDataAdapter exists and returns it if so
        /// </summary>
        public static SqlDataAdapter GetCachedDataAdapter(string databaseName, string tableName)
        {
            if (databaseName == null || databaseName.Length == 0)
            {
                throw new ArgumentNullException("databaseName");
            }
            if (tableName == null || tableName.Length == 0)
            {
                throw new ArgumentNullException("tableName");
            }
            string sCacheKey = databaseName + "-SqlDataAdapter-" + tableName;
            SqlDataAdapter dataAdapter = cacheda[sCacheKey] as SqlDataAdapter;

            // A miss returns null, and the caller is expected to build its own adapter.
            if (dataAdapter == null)
            {
                return null;
            }
            else
            {
                // Each caller gets a fresh copy, so callers never share or alter the cached
                // commands.
                return (SqlDataAdapter)CloneDataAdapter(dataAdapter);
            }
        }

        #endregion
    }
}
