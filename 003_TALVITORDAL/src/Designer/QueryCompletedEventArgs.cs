using System;
using System.Collections.Generic;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 查询完成事件。
    /// </summary>
    public class QueryCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// 查询结束时，结果集。
        /// </summary>
        public List<object[]> Results;

        /// <summary>
        /// 触发事件的构造函数
        /// </summary>
        /// <param name="data">待存储的结果集</param>
        public QueryCompletedEventArgs(List<object[]> data)
        {
            // The list reference itself is stored, so later changes to the caller's list show up
            // in Results.
            Results = data;
        }
    }
}
