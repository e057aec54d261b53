using System;
using System.Collections.Generic;
using System.Collections;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// 执行数据库操作指令的集合
    /// </summary>
    public class DBCommandItemCollection : CollectionBase
    {
        /// <summary>
        /// 针对到集合某个位置的特性访问器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DBCommandItem this[int index]
        {
            // The cast cannot fail for stored items, because OnValidate rejects anything that is
            // not a DBCommandItem.
            get { return (DBCommandItem)this.List[index]; }
            // Setting an item goes through OnValidate and OnSet, so only DBCommandItem values can
            // be stored.
            set { this.List[index] = value; }
        }

        /// <summary>
        /// 添加一个命令
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(DBCommandItem value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// 添加执行指定SQL文本的命令
        /// </summary>
        /// <param name="server"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int AddExecuteSQL(DBServerType server, string sql)
        {
            DBCommandItem item = new DBCommandItem(server, DBCommandType.ExecuteSQL, sql);
            return List.Add(item);
        }

        /// <summary>
        /// 添加开始事务操作
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public int AddBeginTran(DBServerType server)
        {
            // Transaction steps carry no SQL text; the empty string only fills the field.
            DBCommandItem item = new
                DBCommandItem(server, DBCommandType.BeginTran, "");
            return List.Add(item);
        }

        /// <summary>
        /// 添加提交事务操作
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public int AddCommitTran(DBServerType server)
        {
            DBCommandItem item = new
                DBCommandItem(server, DBCommandType.CommitTran, "");
            return List.Add(item);

        }

        /// <summary>
        ///添加取消事务操作
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public int AddRollback(DBServerType server)
        {
            DBCommandItem item = new
               DBCommandItem(server, DBCommandType.RollbackTran, "");
            return List.Add(item);
        }

        /// <summary>
        /// 添加应用脚本的批量执行命令
        /// </summary>
        /// <param name="server"></param>
        /// <param name="batchSQL"></param>
        /// <returns></returns>
        public int AddBatchExecuteSQL(DBServerType server, string batchSQL)
        {
            // An empty script is not queued and -1 is returned instead of an index, so callers
            // must check for it; a null script throws on Length.
            if (batchSQL.Length == 0)
                return -1;
            else
            {
                DBCommandItem item = new
                      DBCommandItem(server, DBCommandType.BatchExecuteSQL, batchSQL);
                return List.Add(item);
            }
        }

        /// <summary>
        /// 返回命令在集合中的位置
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(DBCommandItem value)
        {
           // DBCommandItem is a struct, so matching compares field values; identical commands
           // added twice are indistinguishable, and the first position is returned.
           return List.IndexOf(value);
        }

        /// <summary>
        /// 在指定的下标位置插入指定的命令
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, DBCommandItem value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// 删除特定的命令
        /// </summary>
        /// <param name="value"></param>
        public void Remove(DBCommandItem value)
        {
            // Removes only the first item with equal field values; nothing happens if no item
            // matches.
            List.Remove(value);
        }

        /// <summary>
        /// 判定命令是否包含在集合中
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(DBCommandItem value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// 插入数据时对参数的类型进行检验
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsert(int index, Object value)
        {
            // Insert and Add both pass through here before the item is stored, so a wrong type is
            // rejected before the list changes.
            if (!(value is DBCommandItem))
                throw new ArgumentException("只允许DBCommandItem类的项", "value");
        }

        /// <summary>
        /// 移除数据时对参数类型进行检验
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemove(int index, Object value)
        {
            if (!(value is DBCommandItem))
                throw new ArgumentException("只允许DBCommandItem类的项", "value");
        }

        /// <summary>
        /// 设置元素时对参数类型进行检验
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            // Only the new value is checked; the old one is already a DBCommandItem.
            if (!(newValue is DBCommandItem))
                throw new ArgumentException("只允许DBCommandItem类的项", "newValue");
        }

        /// <summary>
        /// 验证数据时对参数类型进行检验
        /// </summary>
        /// <param name="value"></param>
        protected override void OnValidate(Object value)
        {
            // Runs before every insert, remove and set, so the other checks repeat this one; null
            // is rejected here as well.
            if (!(value is DBCommandItem))
                throw new ArgumentException("只允许DBCommandItem类的项", "value");
        }



    }
}
