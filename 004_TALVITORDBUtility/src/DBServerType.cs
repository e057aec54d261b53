namespace TALVITOR.DBUtility
{
    /// <summary>
    /// Where a DBCommandItem runs.
    /// </summary>
    public enum DBServerType
    {
        /// <summary>
        /// The local (client) database.
        /// </summary>
        SqlClient = 0,
        /// <summary>
        /// The central server database.
        /// </summary>
        SqlServer = 1
    }
}
