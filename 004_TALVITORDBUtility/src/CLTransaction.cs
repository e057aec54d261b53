/*
 * Holds the shared nesting level and real transaction for CLConnection.
 */
using System.Data.Common;

namespace TALVITOR.DBUtility 
{
    ///<summary>
    ///事务对象
    ///</summary>
    public class CLTransaction
    {
        public int TranLevel;
        public DbTransaction Transaction;
    }

}
