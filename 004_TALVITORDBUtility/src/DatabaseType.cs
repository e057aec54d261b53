namespace TALVITOR.DBUtility
{
    /// <summary>
    /// The databases the program connects to. PubConstant keeps one connection string, database
    /// name and provider per value, keyed by the value's name.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// 业务库: the account set database (PubConstant.ConnectionString). It is 0, so
        /// default(DatabaseType) is the operation database.
        /// </summary>
        OperationDB = 0,
        /// <summary>
        /// 系统库 (PubConstant.SysConnectionString)
        /// </summary>
        SystemDB,
        /// <summary>
        /// 中央数据库 of a chain (PubConstant.ServerConnectionString)
        /// </summary>
        ServerDB,
        Log,
        History,
        Report,
        /// <summary>
        /// Shared data for reference tables (ColumnSet).
        /// </summary>
        PubData,
        /// <summary>
        /// The SQL Server instance itself: the HR reference source and the database manager,
        /// which swaps the database name for master.
        /// </summary>
        SqlServer
    }
}
