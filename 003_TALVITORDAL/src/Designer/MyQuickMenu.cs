/*
 * Keeps each user's quick-menu rows in the MyQuickMenu table through BaseData's SQL helpers.
 * ExistQuickMenu checks once whether the table exists and caches the answer. LoadMyQuickMenu
 * returns a user's rows ordered by Position, LoadMyQuickFullMenu returns MenuItem rows not yet in
 * that user's quick menu, and UpdateMyQuickMenu replaces all of a user's rows in one transaction.
 */
using System.Data;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 快捷任务栏数据库定义文件
    /// </summary>
    public class MyQuickMenu : BaseData
    {
        void _Init()
        {
        }

        /// <summary>
        /// -1 means not yet checked, while 1 or 0 caches the result, so the table lookup runs at
        /// most once per instance.
        /// </summary>
        private int _ExistQueckMenu = -1;

        /// <summary>
        /// 表 MyQuickMenu 是否存在。
        /// </summary>
        public bool ExistQuickMenu
        {
            get
            {
                if (_ExistQueckMenu == -1)
                {
                    _ExistQueckMenu = ExistTable("MyQuickMenu") ? 1 : 0;
                }

                return _ExistQueckMenu == 1;
            }
        }


        /// <summary>
        /// 读取快捷任务栏
        /// </summary>        
        /// <returns>该用户的快捷任务栏行</returns>
        public DataTable LoadMyQuickMenu(int userId)
        {
            string strSql = "select * from dbo.MyQuickMenu"
                + " where User_Id = " + userId + " order by Position ";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 读取尚未加入快捷任务栏的功能菜单
        /// </summary>
        /// <returns></returns>
        public DataTable LoadMyQuickFullMenu(int userId)
        {
            // The left join keeps every MenuItem row, and the IS NULL filter keeps only those with
            // no quick-menu row for this user.
            string strSql = "select MI.MenuKeyNo,MI.MenuReference,MenuItemTitle  from dbo.MenuItem MI"
                + " left join  dbo.MyQuickMenu MQ on MI.MenuKeyNo=MQ.MenuKeyNo and User_id=" + userId + " where MQ.MenuKeyNo IS NULL";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 更新快捷任务栏
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="tblQuickMenu">快捷任务栏行</param>
        /// <param name="position">位置</param>
        public void UpdateMyQuickMenu(int userId, DataTable tblQuickMenu, int position)
        {
            string strTempSql;

            // {0} and {1} take the menu key and reference, and {2} takes the row index, so
            // Position is index plus position; position 10 gives 10, 11, 12.
            string[] sqlFormat = {"insert into dbo.MyQuickMenu (User_Id,MenuKeyNo,MenuReference,Position) values (",
            userId.ToString(),
            ",'{0}','{1}',{2}+",
            position.ToString(),
            ")"};
            strTempSql = string.Concat(sqlFormat);

            // The delete and the inserts share one transaction, so a failed insert also undoes the
            // delete and the user's old rows remain.
            BeginTran();
            try
            {
                //delete
                ExecuteNonQuery("Delete  From dbo.MyQuickMenu where User_Id = " + userId);

                //insert 
                for (int i = 0; i < tblQuickMenu.Rows.Count; i++)
                {
                    DataRow dr = tblQuickMenu.Rows[i];
                    // Single quotes are doubled so the values fit inside the quoted SQL literals.
                    ExecuteNonQuery(string.Format(strTempSql,
                        dr["MenuKeyNo"].ToString().Replace("'", "''"), dr["MenuReference"].ToString().Replace("'", "''"), i.ToString()));
                }

                //Commit
                CommitTran();
            }
            catch
            {
                // The caller still receives the original exception after the rollback.
                RollbackTran();
                throw;
            }
        }
    }
}
