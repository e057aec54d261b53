namespace TALVITOR.DBUtility
{
    /// <summary>
    /// Kind of a DBCommandItem.
    /// </summary>
    public enum DBCommandType
    {
        ExecuteSQL,
        BatchExecuteSQL,
        BeginTran,
        CommitTran,
        RollbackTran
    }
}
