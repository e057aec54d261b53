namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 查询执行完成事件(QueryDataAsync.QueryCompleted)
    /// </summary>
    public delegate void QueryCompletedEventDelegate(object sender, QueryCompletedEventArgs e);

    /// <summary>
    /// 分块返回数据时，每块数据读取完成事件(QueryDataAsync.QueryChunkCompleted)
    /// </summary>
    public delegate void QueryChunkCompletedEventDelegate(object sender, QueryCompletedEventArgs e);

    /// <summary>
    /// 查询执行出错事件(QueryDataAsync.OnQueryError)
    /// </summary>
    public delegate void QueryErrorEventDelegate(object sender, QueryErrorDelegate e);
}
