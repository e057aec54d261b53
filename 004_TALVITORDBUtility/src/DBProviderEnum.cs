namespace TALVITOR.DBUtility
{
    /// <summary>
    /// Database engine of a connection. The number travels in the parameter string of the
    /// parameter server (VariableHelper.CreateDBParaString), so the values must stay.
    /// </summary>
    public enum DBProviderEnum
    {
        SqlServer = 0,
        Oracle = 1,
        Access = 2,
        OleDb = 3,
        SQLite = 4,
        MySql = 5,
        MyODBC = 6
    }
}
