/*
 * Reads and writes rows of the Web_POSMenuItem table, a menu tree in which MenuGrade holds a row's
 * parent MenuID. NewMenuID builds a child id from the parent id plus a three-digit suffix. Each
 * query is built as SQL text, with string values passed through SqlSafe, and is run by the base
 * class's ExecuteTable, ExecuteScalar and ExecuteNonQuery over _conn. After changing rows, the
 * writing methods call CreateNewExchangeTask, which sets up a DataExchangeTask at most once per
 * instance and records the change only when exchange is needed.
 */
using TALVITOR.DBUtility;
using System;
using System.Data;
using TALVITOR.Utility;
using System.Text;
using TALVITOR.Entity;

namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// POS菜单项
    /// </summary>
    public class POSMenuItem : BaseData
    {
        /// <summary>
        /// Exchange helper bound to this instance's connection and the Web_POSMenuItem table; it
        /// stays null when DataExchangeTask.CheckHadUploadItem returned false.
        /// </summary>
        private DataExchangeTask _dalChange;
        /// <summary>
        /// Set once _initdataExchange has run, so the upload check is made at most once per
        /// instance even when it found nothing.
        /// </summary>
        private bool _initedExchange = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public POSMenuItem()
        {
            // Only the parameterless constructor opens its own connection; the shared-connection
            // overload leaves _conn to the base constructor.
            _Init();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connection">连接(与调用者共享事务)</param>
        public POSMenuItem(CLConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void _Init()
        {
            // Builds the connection from the configured connection string and provider.
            this._conn = new CLConnection(PubConstant.ConnectionString, PubConstant.DBProvider);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlSafe(string value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal, e.g. a'b
            // becomes a''b; null passes through and concatenates as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 初始化数据交换
        /// </summary>
        private void _initdataExchange()
        {
            //如果没有初始化过，则初始化相应数据
            if (!_initedExchange)
            {
                //数据交换
                if (DataExchangeTask.CheckHadUploadItem())
                    _dalChange = new DataExchangeTask(this._conn, "Web_POSMenuItem");

                // Marked done even when no helper was created, so later writes on this instance
                // skip the check and record nothing.
                _initedExchange = true;
            }
        }

        /// <summary>
        /// 取上层菜单
        /// </summary>
        /// <param name="parentMenuId"></param>
        /// <returns></returns>
        public DataTable LoadQueryParentMenu(string parentMenuId)
        {
            // Returns the rows whose parent is parentMenuId, ordered by id; the query text matches
            // LoadQueryMenu.
            return ExecuteTable("SELECT MenuID,MenuName FROM Web_POSMenuItem Where MenuGrade='" + SqlSafe(parentMenuId) + "'  ORDER BY MenuID");
        }

        /// <summary>
        /// 取下级菜单
        /// </summary>
        /// <param name="parentMenuId"></param>
        /// <returns></returns>
        public DataTable LoadQueryMenu(string parentMenuId)
        {
            return ExecuteTable("SELECT MenuID,MenuName FROM Web_POSMenuItem Where MenuGrade='" + SqlSafe(parentMenuId) + "' ORDER BY MenuID");
        }

        /// <summary>
        /// 取菜单项
        /// </summary>
        /// <param name="menuid"></param>
        public DataTable LoadPOSMenuItem(string menuid)
        {
            // Calling ToString on a null menuid throws NullReferenceException before any query
            // runs.
            return ExecuteTable("SELECT * FROM Web_POSMenuItem Where MenuID='" + SqlSafe(menuid.ToString())  + "'");
        }

        /// <summary>
        /// 导入菜单选项
        /// </summary>
        /// <returns></returns>
        public string LoadMenuItemOfManager()
        {
            // Returns the constant "999" without querying the table.
            string _maxMenuId = "999";
            return _maxMenuId;
        }

        /// <summary>
        /// 由父菜单代码得新的菜单代码
        /// </summary>
        /// <param name="menuParentId"></param>
        /// <returns></returns>
        public string NewMenuID(string menuParentId)
        {
            // Finds the highest existing child id under the parent; when there is no child, the
            // result is DBNull.
            object obj = ExecuteScalar("SELECT Max(MenuID) AS Expr1 FROM Web_POSMenuItem WHERE MenuGrade='" + SqlSafe(menuParentId) + "'");
            if (obj == DBNull.Value)
            {
                // First child of parent 01 gets 01001.
                return menuParentId + "001";
            }
            else
            {
                // Strips the parent prefix and adds one, e.g. parent 01 with max 01005 gives 5 + 1
                // = 6, so the new id is 01006; from 1000 on, the suffix grows to four digits.
                int value = TypeConvert.ToInt(obj.ToString().Substring(menuParentId.Length)) + 1;
                return menuParentId + value.ToString("000");
            }
        }

        /// <summary>
        /// 由父菜单代码得新的菜单顺序号
        /// </summary>
        /// <param name="menuParentId"></param>
        /// <returns></returns>
        public int NewMenuOrderIndex(string menuParentId)
        {
            // Next display position under the parent, e.g. a highest ShowIndex of 7 gives 8.
            return TypeConvert.ToInt(ExecuteScalar("SELECT Max(ShowIndex) AS Expr1 FROM Web_POSMenuItem WHERE MenuGrade='" + SqlSafe(menuParentId) + "'")) + 1;
        }

        /// <summary>
        /// 保存菜单
        /// </summary>
        /// <param name="menuId">菜单id</param>
        /// <param name="menuName">菜单名</param>
        /// <param name="endGrade">结束</param>
        /// <param name="index">顺序</param>
        /// <param name="beginGroup">开始组</param>
        /// <param name="useInFranchisee">使用连锁店</param>
        public void CreatePOSMenu(string menuId, string menuName, bool endGrade, int index, bool beginGroup, bool useInFranchisee)
        {
            // Booleans are written as 1 or 0 and index as its integer text; the exchange task is
            // queued only after the insert has run.
            ExecuteNonQuery("INSERT INTO Web_POSMenuItem(" +
               "MenuID,MenuName,EndGrade,ShowIndex,BeginGroup,UseInFranchisee) " +
               "VALUES('" + SqlSafe(menuId) + "','" + SqlSafe(menuName) + "',"+ (endGrade? "1": "0") +"," + index.ToString() + "," +
               (beginGroup?"1":"0") + "," + (useInFranchisee?"1":"0") + ")");

            //创建新的数据交换任务
            CreateNewExchangeTask(menuId, DataActionEnum.Insert);

        }

        /// <summary>
        /// 修改菜单
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <param name="index"></param>
        /// <param name="beginGroup"></param>
        /// <param name="useInFranchisee"></param>
        public void ModifyPOSMenu(string menuId, string menuName, int index, bool beginGroup,  bool useInFranchisee)
        {
            // Only the name, order, group and franchisee flags change; EndGrade is left as stored.
            ExecuteNonQuery("UPDATE Web_POSMenuItem SET MenuName='" +
                SqlSafe(menuName) + "',ShowIndex=" +
                index.ToString() + ",BeginGroup=" +
                (beginGroup ? "1" : "0") + ",UseInFranchisee=" +
                (useInFranchisee ? "1" : "0") + " WHERE MenuID='" + SqlSafe(menuId) + "'");

            //创建新的数据交换任务
            CreateNewExchangeTask(menuId, DataActionEnum.Update);

        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="menuId"></param>
        public void DeletePOSMenu(string menuId)
        {
            // Removes the menu and every row whose MenuGrade equals it (its direct children), but
            // queues one Delete exchange task keyed on menuId alone.
            ExecuteNonQuery("DELETE FROM Web_POSMenuItem WHERE MenuID='" + SqlSafe(menuId) + "' OR MenuGrade='" + SqlSafe(menuId) + "'");

            //创建新的数据交换任务
            CreateNewExchangeTask(menuId, DataActionEnum.Delete);
        }

        /// <summary>
        /// Shared tail of the write methods: it ensures the exchange helper is initialised, then
        /// records the action only when a helper exists and reports NeedExchange.
        /// </summary>
        private void CreateNewExchangeTask(string menudId, DataActionEnum action)
        {
            //创建新的数据交换任务
            _initdataExchange();
            if (_dalChange != null && _dalChange.NeedExchange)
            {
                _dalChange.CreateNewExchangeTask(menudId, action);
            }
        }

        /// <summary>
        /// 判断菜单名称是否已经存在
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public bool ExistsMenuName(string menuId, string menuName)
        {
            string str = menuId.Substring(0, 2);
            // Looks for another menu with the same name, skipping the row being edited; a null
            // scalar means none exists, so the result is false.
            object obj = ExecuteScalar("SELECT TOP 1 MenuID FROM Web_POSMenuItem WHERE MenuName='" + SqlSafe(menuName) + "' AND MenuID<>'" + SqlSafe(menuId) + "'");
            return (null == obj ? false : true);
        }

        /// <summary>
        /// 删除菜单类目最多2级
        /// </summary>
        /// <param name="menudId"></param>
        /// <returns></returns>
        public bool CheckMenuAllowDelete(string menudId)
        {
            // ISNULL maps a missing length to 0, so only rows whose MenuGradeLength is exactly 2
            // may be deleted; unknown ids also give false.
            object obj = ExecuteScalar("SELECT ISNULL(MenuGradeLength,0) FROM Web_POSMenuItem WHERE MenuID='" + SqlSafe(menudId) + "'");
            return TypeConvert.ToInt(obj) == 2 ? true : false;
        }

        /// <summary>
        /// 取菜单是否有按钮图片
        /// </summary>
        /// <param name="menuId">菜单Id</param>
        /// <returns></returns>
        public string GetMenuImageName(string menuId)
        {
            string ret = TypeConvert.ToString(ExecuteScalar("SELECT MenuPictureFile FROM Web_POSMenuItem WHERE MenuID='" + SqlSafe(menuId) + "'"));
            // An empty result, whether the column is empty or no row exists, is reported as
            // "no_file".
            if (ret.Length == 0)
                return "no_file";
            else
                return ret;
        }

        /// <summary>
        /// 列出菜单list
        /// </summary>
        /// <param name="subId"></param>
        /// <returns></returns>
        public DataTable LoadMenuList(string subId)
        {
            // Lists grandchildren: with an empty subId, rows whose parent is the child of any
            // menu; otherwise, rows whose parent is a child of subId. IsVir is always 0 here.
            return ExecuteTable("SELECT 0 as IsVir,MenuID,MenuName,MenuPictureFile from Web_POSMenuItem WHERE MenuGrade in (" + (subId.Length == 0 ? "SELECT MenuID FROM Web_POSMenuItem" : "SELECT MenuID FROM Web_POSMenuItem WHERE MenuGrade='" + SqlSafe(subId) + "'") + ") order by MenuID");
        }

        /// <summary>
        /// 列出菜单list
        /// </summary>
        /// <param name="parentMenuId"></param>
        /// <param name="includeStopMenu"></param>
        /// <returns></returns>
        public DataTable LoadMenuList(string parentMenuId, bool includeStopMenu)
        {
            StringBuilder strWhere = new StringBuilder();

            // Clauses are joined with " and", e.g. parent 01 without stopped menus gives "
            // MenuGrade='01' and StopFlag=0 and 1=1".
            if (parentMenuId.Length > 0)
            {
                strWhere.Append(" MenuGrade='" + SqlSafe(parentMenuId) + "'");
            }

            if (!includeStopMenu)
            {
                if (strWhere.Length > 0)
                {
                    strWhere.Append(" and");
                }
                strWhere.Append(" StopFlag=0");
            }

            if (strWhere.Length > 0)
            {
                strWhere.Append(" and");
            }
            // Appended in every case, so strWhere is never empty below and the query always
            // carries a WHERE clause.
            strWhere.Append(" 1=1");

            return ExecuteTable("SELECT MenuID,MenuName,MenuPictureFile,StopFlag,ShowIndex,BeginGroup,RawBeginGroup from Web_POSMenuItem" + (strWhere.Length > 0 ? " WHERE" + strWhere.ToString() : "") + " order by MenuID ");
        }

        /// <summary>
        /// 取菜单id,根据名称
        /// </summary>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public string GetUserMenudIdbyName(string menuName)
        {
            // With several rows sharing the name, the id returned is whichever row the scalar
            // query yields first.
            return TypeConvert.ToString(ExecuteScalar("SELECT MenuID FROM Web_POSMenuItem WHERE MenuName='" + SqlSafe(menuName) + "'"));
        }

        /// <summary>
        /// 取得菜单是否具有是否显示功能选择对话框
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public bool GetMenusShowDialogFlag(string menuId)
        {
            // Converts the ShowDialogFlag column of the menu to a bool through TypeConvert.ToBool.
            return TypeConvert.ToBool(ExecuteScalar("SELECT ShowDialogFlag FROM Web_POSMenuItem WHERE MenuID='" + SqlSafe(menuId) + "'"));
        }

        /// <summary>
        /// 设置菜单停用标志
        /// </summary>
        /// <param name="menuName"></param>
        /// <param name="isStop"></param>
        /// <returns></returns>
        public bool SetMenudStopFlag(string menuName, bool isStop)
        {
            // Changes only rows whose flag differs from the target, so the returned count tells
            // whether anything changed; the result is false when none did.
            if (ExecuteNonQuery("UPDATE Web_POSMenuItem SET StopFlag=" + (isStop ? "1" : "0") + " WHERE MenuName='" + SqlSafe(menuName) + "' AND StopFlag<>" + (isStop ? "1" : "0")) > 0)
            {
                // Re-reads every row with that name, including ones already at the target flag,
                // and queues an Update task for each.
                DataTable dt = ExecuteTable("SELECT MenuID FROM Web_POSMenuItem WHERE MenuName='" + SqlSafe(menuName) + "'");
                foreach (DataRow dr in dt.Rows)
                {
                    CreateNewExchangeTask(dr[0].ToString(), DataActionEnum.Update);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 装入菜单目录
        /// </summary>
        /// <returns></returns>
        public DataTable LoadMenuDirectory()
        {
            // Returns the whole table ordered by display position rather than by id, with
            // MenuGrade included so the tree can be rebuilt.
            return ExecuteTable("SELECT MenuID,MenuName,MenuGrade,ShowIndex,MenuPictureFile FROM Web_POSMenuItem ORDER BY ShowIndex");
        }

        /// <summary>
        /// 更新菜单的属性
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="stopFlag"></param>
        /// <param name="showIndex"></param>
        /// <param name="beginGroup"></param>
        public void UpdateMenuProperty(string menuId, bool stopFlag, int showIndex, bool beginGroup)
        {
            // Sets the stop flag, position and group flag together, then queues an Update exchange
            // task for the menu.
            ExecuteNonQuery("update Web_POSMenuItem set " +
                "StopFlag=" + (stopFlag ? "1" : "0") + "," +
                "ShowIndex=" + showIndex.ToString() + "," +
                "BeginGroup=" + (beginGroup ? "1" : "0") + " " +
                "where MenuID='" + SqlSafe(menuId) + "'");

            //创建新的数据交换任务
            CreateNewExchangeTask(menuId, DataActionEnum.Update);
        }
    }
}
