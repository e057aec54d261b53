using System;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// SQL查询/更新出错自定义事件。
    /// 任何时候，只要DataObject类查询或者更新错误，就会激发事件。
    /// </summary>
    public class QueryErrorDelegate : EventArgs
    {
        /// <summary>
        /// 造成问题的异常对象
        /// </summary>
        public Exception ex;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryErrorDelegate(Exception e)
        {
            // The exception is kept as given, and a null argument stays null.
            ex = e;
        }
    }
}
