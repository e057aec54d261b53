namespace TALVITOR.Entity
{
    /// <summary>
    /// What was done to a data row. The number is stored: DataExchangeTask writes it to the
    /// DataAction column (a delete is written there as the literal 3, and 10 marks an ExecuteSql
    /// task), and message templates keep it in itriggertime/ACTIONTYPE.
    /// </summary>
    public enum DataActionEnum
    {
        Insert = 1,
        Update = 2,
        Delete = 3,
        Audit = 4,
        UnAudit = 5,
        Complete = 6,
        Restart = 7,
        StockConfirm = 8,
        FinanceConfirm = 9,
        // 10 is taken by the ExecuteSql exchange task.
        SalesConfirm = 11
    }
}
