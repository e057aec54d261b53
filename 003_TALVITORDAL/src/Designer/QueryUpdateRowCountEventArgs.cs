namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// DAL层自定义事件。
    /// DataObject类更新行数时，会触发这个事件。
    /// </summary>
    public class QueryUpdateRowCountEventArgs
    {
        /// <summary>
        /// 上次操作所影响到的行数。
        /// </summary>
        public int RowCount;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryUpdateRowCountEventArgs(int rowCount)
        {
            // The count is stored as passed, with no range check.
            RowCount = rowCount;
        }
    }
}
