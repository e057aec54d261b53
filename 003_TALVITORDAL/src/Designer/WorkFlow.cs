/*
 * Loads, edits and stores workflow definitions of one WorkFlowType: one FlowMainType row per flow
 * and its FlowItemType step rows. The constructor builds two adapters whose column mappings rename
 * table columns to the designer's names, then fills empty tables in dataSet and keeps references
 * to them. LoadWorkFlow refills both tables for one flow, and UpdateData writes both back in one
 * transaction. Add, copy, delete and stop-flag methods run SQL directly, and the writes among them
 * also queue data-exchange tasks when exchange is enabled. The menu and list helpers choose Grant
 * or POSMenuItem by flow type and create each helper once, on first use.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DBUtility;
using TALVITOR.DAL.User;
using TALVITOR.DAL.BaseItemChain;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// DAL类:工作流表(FlowMainType, FlowItemType)
    /// </summary>
    public class WorkFlow : TableData
    {
        /// <summary>
        /// Stays null unless DataExchangeTask.CheckHadUploadItem returned true during construction.
        /// Every write method checks it for null and for NeedExchange before it records an exchange
        /// task.
        /// </summary>
        DataExchangeTask _dalChange = null;
        /// <summary>
        /// Set once in the constructor. It supplies the FlowType value written by AddNewWorkFlow
        /// and CopyAndAddNewWorkFlow, filters both list queries, and decides whether menus come
        /// from Grant or from POSMenuItem.
        /// </summary>
        WorkFlowType _flowType;
        /// <summary>
        /// Step adapter, filtered by flow through the first parameter of its select command; the
        /// main-table adapter is the inherited dataAdapter.
        /// </summary>
        DbDataAdapter _daItem;
        /// <summary>
        /// Both table fields point into dataSet after _Init; LoadWorkFlow only clears and refills
        /// rows, so these references stay valid across loads.
        /// </summary>
        DataTable _tblMain;
        DataTable _tblItem;

        public WorkFlowType FlowType { get { return _flowType; } }
        public DataTable TblMain { get { return _tblMain; } }
        public DataTable TblItem { get { return _tblItem; } }

        /// <summary>
        /// 工作流设计
        /// </summary>
        /// <param name="flowType">工作流类型</param>
        public WorkFlow(WorkFlowType flowType)
        {
            _flowType = flowType;
            _Init();
        }

        private void _Init()
        {
            //数据连接
            bool bOpen = _conn.Open();
            try
            {
                //创建鉴别表
                dataAdapter = CreateDataAdapter("FlowMainType", String.Empty, false);
                _daItem = CreateDataAdapter("FlowItemType", "FlowId", false);
                // The flow screens read and write the columns under their own names (iflowid, cflowname,
                // iitemid, icox ...), so the adapters map the table's names to them.
                MapColumns(dataAdapter, "FlowMainType", "FlowId=iflowid,FlowName=cflowname,ShowIndex=iindex,SubId=csubid,RoleCode=crolecode,UserId=iuserid,IsStop=bstopflag");
                MapColumns(_daItem, "FlowItemType", "FlowId=iflowid,ItemId=iitemid,ItemCode=cmenuid,ItemName=citemname,ShowIndex=itabindex,ImageIndex=iimgindex,Left=icox,Top=icoy");

                // Must exist before LoadWorkFlow, which clears and fills it.
                dataSet = new DataSet();
                // After this call both named tables exist in dataSet with their mapped schema,
                // which the lookups after the finally block depend on.
                LoadWorkFlow(0);    //仅初始化鉴别表
                
                //数据交换
                if (DataExchangeTask.CheckHadUploadItem())
                {
                    // The exchange task shares this object's connection and is bound to
                    // FlowMainType.
                    _dalChange = new DataExchangeTask(_conn, "FlowMainType");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The rethrowing catch still lets this close the connection before the exception
                // leaves the constructor.
                if (bOpen) _conn.Close();
            }

            //指向必要的结构
            _tblMain = dataSet.Tables["FlowMainType"];
            _tblItem = dataSet.Tables["FlowItemType"];

            // Keying steps on iitemid (mapped from ItemId) is what lets FindItemRow use Rows.Find.
            _tblItem.PrimaryKey = new DataColumn[] { _tblItem.Columns["iitemid"] };
        }
        /// <summary>
        /// 字段映射: "表字段=数据集字段,..."
        /// </summary>
        private static void MapColumns(DbDataAdapter adapter, string tableName, string columns)
        {
            // The source and dataset table names are the same; only column names are renamed.
            DataTableMapping map = adapter.TableMappings.Add(tableName, tableName);
            // Splits on ',' and then on '=' without trimming, so the string must have no spaces
            // and each pair must contain '='; a pair without it makes index [1] throw.
            foreach (string pair in columns.Split(','))
                map.ColumnMappings.Add(pair.Split('=')[0], pair.Split('=')[1]);
        }
        /// <summary>
        /// 根据ItemId查找对应的DataRow
        /// </summary>
        public DataRow FindItemRow(int itemId)
        {
            // Searches by the iitemid primary key; Rows.Find returns null when no step has that
            // id.
            return _tblItem.Rows.Find(itemId);
        }
        /// <summary>
        /// 装载指定的工作流
        /// </summary>
        /// <param name="flowId">工作流编号</param>
        public void LoadWorkFlow(int flowId)
        {
            // DataSet.Clear removes rows but keeps tables, columns and the primary key, so earlier
            // references remain usable.
            dataSet.Clear();

            // Both adapters take the same flow id, so the main row and its steps always come from
            // one flow.
            dataAdapter.SelectCommand.Parameters[0].Value = flowId;
            _daItem.SelectCommand.Parameters[0].Value = flowId;

            dataAdapter.Fill(dataSet, "FlowMainType");
            _daItem.Fill(dataSet, "FlowItemType");

            // Only needed when the table has just been created by Fill; on later loads the key
            // already exists and is kept.
            if (dataSet.Tables["FlowItemType"].PrimaryKey.Length == 0)
                dataSet.Tables["FlowItemType"].PrimaryKey = new DataColumn[] { dataSet.Tables["FlowItemType"].Columns["iitemid"] };
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpdateData()
        {
            // The main and step updates, the row-state change and the exchange task all run inside
            // this transaction.
            BeginTran();

            try
            {
                //更新
                UpdateDataTable(dataAdapter, _tblMain, "FlowMainType");
                UpdateDataTable(_daItem, _tblItem, "FlowItemType");

                // If the first main row is Unchanged after the update, it is forced to Modified
                // before the exchange task receives _tblMain. This runs even when exchange is off,
                // and it needs at least one main row, or Rows[0] throws.
                if (_tblMain.Rows[0].RowState == DataRowState.Unchanged)
                    _tblMain.Rows[0].SetModified();

                //数据交换
                if (_dalChange != null && _dalChange.NeedExchange)
                {
                    _dalChange.CreateNewExchangeTask(_tblMain);
                }

                base.CommitTran();
            }
            catch (SqlException e)
            {
                base.RollbackTran();
                // SqlException is rolled back and converted by ExceptionHelper; any other
                // exception is rolled back and rethrown unchanged.
                throw ExceptionHelper.DoSqlException(e);
            }
            catch
            {
                base.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// 增加新的工作流
        /// </summary>
        /// <param name="flowname">流程名称(不许为空)</param>
        /// <param name="subid">小类ID(默认为空)</param>
        /// <param name="showIndex">显示索引</param>
        /// <param name="userId">创建人(默认为当前用户:-1;公共的:0)</param>
        /// <param name="roleCode">操作角色代码(默认为无操作限制:无)</param>
        /// <param name="isPublic">是否对其他人 可见/下载(默认为可见:不公开)</param>
        /// <returns>增加工作流主表的标识编号</returns>
        /// <exception cref="Exception"></exception>
        public int AddNewWorkFlow(string flowname, string subid, int showIndex, int userId, string roleCode, bool isPublic)
        {
            // flowname, subid and roleCode are all read through .Length, so passing null throws
            // NullReferenceException rather than these messages.
            if (flowname.Length == 0)
                throw new Exception("流程名称不许为空！");

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO [FlowMainType] (FlowName, FlowType, ShowIndex, SubId, RoleCode, UserId, IsPublic, CreateDate, IsStop) ");
            sb.Append("VALUES (");
            //流程名称
            sb.Append("'" + flowname.Replace("'", "''") + "'");
            //流程类型
            sb.Append(", " + ((int)_flowType).ToString());
            //显示索引
            sb.Append(", " + showIndex.ToString());
            //小类ID
            sb.Append(", " + (subid.Length == 0 ? "NULL" : ("'" + subid.Replace("'", "''") + "'")));
            //操作角色代码
            sb.Append(", " + (roleCode.Length == 0 ? "NULL": ("'" + roleCode.Replace("'", "''") + "'")));
            //创建人
            sb.Append(", " + (userId > 0 ? userId.ToString(): "NULL"));
            //是否对其他人 可见/下载
            sb.Append(", " + (isPublic ? "1" : "0"));
            //创建日期
            sb.Append(", GETDATE()");
            // New flows start with IsStop = 0, i.e. not stopped.
            sb.Append(", 0)");
            
            //插入命令,并获取新插入的流程号
            sb.Append("; SELECT @@IDENTITY");

            BeginTran();

            try
            {
                // A non-positive result skips the exchange task but is still committed and
                // returned.
                int flowId = TypeConvert.ToInt(ExecuteScalar(sb.ToString()));
                if (flowId > 0 && _dalChange != null && _dalChange.NeedExchange)
                    _dalChange.CreateNewExchangeTask(flowId.ToString(), DataActionEnum.Insert, true);
                base.CommitTran();
                return flowId;
            }
            catch
            {
                base.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// 复制工作流
        /// </summary>
        /// <param name="sourceid">复制源</param>
        /// <param name="flowname">流程名称(不许为空)</param>
        /// <param name="subid">小类ID(默认为空)</param>
        /// <param name="showIndex">显示索引</param>
        /// <param name="userId">创建人(默认为当前用户:-1;公共的:0)</param>
        /// <param name="roleCode">角色代码(默认为无操作限制:空)</param>
        /// <param name="isPublic">是否对其他人 可见/下载(默认为可见:不公开)</param>
        /// <returns>返回新工作流主表的标识编号</returns>
        /// <exception cref="Exception"></exception>
        public int CopyAndAddNewWorkFlow(int sourceid, string flowname, string subid, int showIndex, int userId, string roleCode, bool isPublic)
        {
            if (flowname.Length == 0)
                throw new Exception("流程名称不许为空！");
            // Id 0 is rejected; no other check is made on the source id.
            if (sourceid == 0)
                throw new Exception("复制源工作流不能为空！");

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO [FlowMainType] (FlowName, FlowType, ShowIndex, SubId, RoleCode, UserId, IsPublic, CreateDate, IsStop) ");
            //复制源
            sb.Append("SELECT FlowName, FlowType, ShowIndex, SubId, RoleCode, UserId, IsPublic, GETDATE(), 0 FROM [FlowMainType] WHERE FlowId = " + sourceid.ToString() + " ");
            sb.Append("UPDATE [FlowMainType] SET ");
            //流程名称
            sb.Append("FlowName = '" + flowname.Replace("'", "''") + "'");
            //流程类型
            sb.Append(", FlowType = " + ((int)_flowType).ToString());
            //显示索引
            sb.Append(", ShowIndex = " + showIndex.ToString());
            //小类ID
            sb.Append(", SubId = " + (subid.Length == 0 ? "NULL" : ("'" + subid.Replace("'", "''") + "'")));
            //操作角色代码
            sb.Append(", RoleCode = " + (roleCode.Length == 0 ? "NULL" : ("'" + roleCode.Replace("'", "''") + "'")));
            //创建人
            sb.Append(", UserId = " + (userId > 0 ? userId.ToString() : "NULL"));
            //是否对其他人 可见/下载
            sb.Append(", IsPublic = " + (isPublic ? "1" : "0"));
            sb.Append(" ");
            // @@IDENTITY here is the id produced by the INSERT just before it, so only the new row
            // is updated.
            sb.Append("WHERE FlowId = @@IDENTITY");

            //获取新插入的工作流主表行
            sb.Append("; SELECT @@IDENTITY");

            BeginTran();

            try
            {
                // This single batch inserts, updates and returns the new id.
                int flowId = TypeConvert.ToInt(ExecuteScalar(sb.ToString()));

                if (flowId > 0)
                {
                    //复制流程步骤
                    sb.Remove(0, sb.Length);
                    sb.Append("DECLARE @sourceFlowId INT SET @sourceFlowId = ");
                    sb.Append(sourceid.ToString());
                    sb.Append(" ");
                    sb.Append("DECLARE @flowId INT SET @flowId = ");
                    sb.Append(flowId.ToString());
                    sb.Append(" ");
                    // Copies every listed column of each source step, replacing only FlowId.
                    // ItemId values therefore repeat the source's ids inside the new flow.
                    sb.Append("INSERT INTO [FlowItemType] (FlowId, ItemId, ItemCode, ItemName, ShowIndex, CheckSummaryId, OrderTypeCode, ResultInNumber, ResultOutNumber, ResultDataType, ResultPrint, IsPublic, PrintFileName, AutoQuality, IsMasterCheck, MasterQueueCode, ResultInCount, ResultInSort, ResultInSurface, HttpPath, CanOperReturnType, ComputeType, StartTimeComputeType, EndTimeComputeType, TimeComputeInterval, TimeoutInterval, MasterQueueCodeProdTypeCode, ProdTypeCode, OpenPaperMode, ImageIndex, [Left], [Top], [Right], [Bottom], PagesCount, citemsection, iitemtype, citemcaption, iwidth, iheight, bresourceimage, cresourceimagename, pimage, bimgfromftp, bstretch, iforecolor, ilinewidth, iarrowdirect, cfontfamily, ctext, itextalign, iborder) "
                        + "SELECT @flowId, ItemId, ItemCode, ItemName, ShowIndex, CheckSummaryId, OrderTypeCode, ResultInNumber, ResultOutNumber, ResultDataType, ResultPrint, IsPublic, PrintFileName, AutoQuality, IsMasterCheck, MasterQueueCode, ResultInCount, ResultInSort, ResultInSurface, HttpPath, CanOperReturnType, ComputeType, StartTimeComputeType, EndTimeComputeType, TimeComputeInterval, TimeoutInterval, MasterQueueCodeProdTypeCode, ProdTypeCode, OpenPaperMode, ImageIndex, [Left], [Top], [Right], [Bottom], PagesCount, citemsection, iitemtype, citemcaption, iwidth, iheight, bresourceimage, cresourceimagename, pimage, bimgfromftp, bstretch, iforecolor, ilinewidth, iarrowdirect, cfontfamily, ctext, itextalign, iborder "
                        + "FROM [FlowItemType] WHERE FlowId = @sourceFlowId");

                    // The step copy runs in the same transaction as the main-row insert, so a
                    // failure here also rolls back the new main row.
                    ExecuteNonQuery(sb.ToString());

                    //进行数据交换
                    if (_dalChange != null && _dalChange.NeedExchange)
                        _dalChange.CreateNewExchangeTask(flowId.ToString(), DataActionEnum.Insert, true);
                }

                base.CommitTran();

                return flowId;
            }
            catch
            {
                base.RollbackTran();
                throw;
            }      
        }
        /// <summary>
        /// 删除工作流
        /// </summary>
        /// <param name="flowId">要删除的工作流号(编号必须大于10000)</param>
        public void DeleteWorkFlow(int flowId)
        {
            // Ids from 10000 upward may be deleted, e.g. 10000 proceeds while 9999 throws.
            if (flowId < 10000)
                throw new Exception("不能删除系统工作流");

            BeginTran();

            try
            {
                //数据交换
                if (_dalChange != null && _dalChange.NeedExchange)
                    _dalChange.CreateNewExchangeTask(flowId.ToString(), DataActionEnum.Delete, true);

                //同时删除流程中的所有步骤
                ExecuteNonQuery("DELETE FROM FlowItemType WHERE FlowId = " + flowId.ToString());
                // Order: steps, then import parameters, then the main row last.
                ExecuteNonQuery("DELETE FROM FlowImportParams WHERE FlowId = " + flowId.ToString());
                ExecuteNonQuery("DELETE FROM FlowMainType WHERE FlowId = @FlowId", CommandType.Text, new SqlParameter[] { new SqlParameter("@FlowId", flowId) });

                base.CommitTran();

                // The in-memory tables are cleared only after a successful commit, not on
                // rollback.
                _tblMain.Clear();
                _tblItem.Clear();
            }
            catch
            {
                base.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// 设置工作流是否暂停
        /// </summary>
        /// <param name="flowId">工作流编号</param>
        /// <param name="isStop">是否暂停</param>
        public void SetWorkFlowStopFlag(int flowId, bool isStop)
        {
            // Runs outside any transaction here and records no exchange task.
            ExecuteNonQuery("UPDATE FlowMainType SET IsStop = " + (isStop ? "1" : "0") + " WHERE FlowId = " + flowId.ToString());
        }
        /// <summary>
        /// 获取工作流步骤的最大显示顺序
        /// </summary>
        public int GetMaxShowIndex()
        {
            // Takes the maximum over the steps of every flow, not just the loaded one: a maximum
            // of 7 gives 8, and an empty table gives 1.
            return TypeConvert.ToInt(ExecuteScalar("SELECT ISNULL(MAX(ShowIndex), 0) + 1 FROM [FlowItemType]"));
        }
        /// <summary>
        /// 装载工作流表
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="includeStop">是否包括已暂停的项</param>
        /// <returns>工作流行集</returns>
        public DataTable LoadWorkFlowList(int userId, bool includeStop)
        {
            DataTable dt;

            // The Grant instance is created lazily and shared with the menu helpers below.
            if (dalGrant == null)
                dalGrant = new Grant();

            // One role A yields RoleCode = 'A'; roles A and B yield RoleCode IN ('A','B'); no
            // roles adds no role condition.
            dt = dalGrant.LoadUserRoleList(userId);

            string roleCodes = string.Empty;
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows.Count == 1)
                {
                    roleCodes = "RoleCode = '" + dt.Rows[0]["RoleCode"].ToString().Replace("'", "''") + "'";
                }
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (roleCodes.Length > 0) roleCodes += ",";
                        roleCodes += "'" + (row["RoleCode"]).ToString().Replace("'", "''") + "'";
                    }
                    roleCodes = "RoleCode IN (" + roleCodes + ")";
                }
            }
            
            // A flow is listed when it is public, owned by userId, or tied to one of the user's
            // roles; with includeStop false, stopped flows are also excluded.
            string strSql = "SELECT * FROM [FlowMainType] WHERE FlowType = " + ((int)_flowType).ToString()
                          + " AND (IsPublic = 1 OR UserId = " + userId.ToString() + (roleCodes.Length > 0 ? " OR " + roleCodes : "")
                          + ")" + (includeStop ? "" : " AND IsStop = 0");
            
            return ExecuteTable(strSql);
        }
        /// <summary>
        /// 装载工作流表(仅设计时使用)
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>工作流行集</returns>
        public DataTable LoadWorkFlowListForDesigner(int userId)
        {
            // The user's own flows and those saved for no user (通用流程 and role flows).
            string strSql = "SELECT *, FlowId AS iflowid, FlowName AS cflowname, ShowIndex AS iindex, IsStop AS bstopflag FROM [FlowMainType] WHERE FlowType = " + ((int)_flowType).ToString()
                          + " AND (UserId = " + userId.ToString() + " OR UserId IS NULL) ORDER BY FlowName";

            return ExecuteTable(strSql);
        }

        /// <summary>
        /// Both helpers are created on first use and then reused by every menu method.
        /// </summary>
        Grant dalGrant = null;
        POSMenuItem dalPOSGrant = null;
        /// <summary>
        /// 装载工作流步骤对应的图标索引
        /// </summary>
        /// <param name="menuId">菜单项编号</param>
        /// <returns>图标索引</returns>
        public string GetMenuImageName(string menuId)
        {
            // Normal flows and the desktop (which runs the main menus, as WorkFlowApply does) take
            // their menus from Grant; every other type takes them from POSMenuItem.
            if (_flowType != WorkFlowType.Normal && _flowType != WorkFlowType.MY_DESKTOP)
            {
                // The POS menu helper is created once and reused by the other POS branches.
                if (dalPOSGrant == null)
                    dalPOSGrant = new POSMenuItem();

                return dalPOSGrant.GetMenuImageName(menuId);
            }
            else
            {
                if (dalGrant == null)
                    dalGrant = new Grant();

                return dalGrant.GetMenuImageName(menuId);
            }
        }
        /// <summary>
        /// 装载用户能够操作的所有菜单项
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>用户能够操作的所有菜单项行集</returns>
        public DataTable LoadUserAllMenuList(int userId)
        {
            if (_flowType != WorkFlowType.Normal && _flowType != WorkFlowType.MY_DESKTOP)
            {
                if (dalPOSGrant == null)
                    dalPOSGrant = new POSMenuItem();

                // For non-Normal, non-desktop types, the POS menu list is loaded with an empty
                // filter string.
                return dalPOSGrant.LoadMenuList(string.Empty);
            }
            else
            {
                if (dalGrant == null)
                    dalGrant = new Grant();

                // The account code comes from LoginInformation, while the user comes from the
                // argument.
                return dalGrant.LoadUserAllMenuList(LoginInformation.AccountCode, userId);
            }
        }
        private DataTable LoadUserMenuList(int userId, string subId)
        {
            DataTable dt = null;
            bool hadRight = false;

            if (dalGrant == null)
                dalGrant = new Grant();

            // Loads through Grant with the logged-in account and user, and returns only the output
            // table.
            dalGrant.LoadUserMenuList(LoginInformation.AccountCode, LoginInformation.LoginUserId, subId, out dt, out hadRight);

            return dt;
        }
        /// <summary>
        /// 装载工作流操作的所有步骤(基础编码管理)
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>工作流操作的所有步骤行集</returns>
        public DataTable LoadUserBaseCodeMenuList(int userId)
        {
            if (_flowType != WorkFlowType.Normal && _flowType != WorkFlowType.MY_DESKTOP)
            {
                if (dalPOSGrant == null)
                    dalPOSGrant = new POSMenuItem();

                // POS flow types pass a quoted, comma-separated list of two menu codes.
                return dalPOSGrant.LoadMenuList("'80010','80020'");
            }
            else
            {
                // Normal and desktop flows load the menus under this sub-id through
                // LoadUserMenuList.
                return LoadUserMenuList(userId, "0020010401");
            }       
        }
        /// <summary>
        /// 装载订单图像
        /// </summary>
        /// <param name="imageIndex">图像编号</param>
        /// <returns>图像数据</returns>
        public byte[] GetOrderImage(int imageIndex)
        {
            // A missing row or a NULL column returns null. Any other value is cast to byte[],
            // which throws if the column holds another type.
            object o = this.ExecuteScalar("SELECT imageContent FROM ProductImages WHERE imageIndex = " + imageIndex.ToString());

            if (o == null || o == (object)DBNull.Value) return null;

            return (byte[])o;
        }
        /// <summary>
        /// 获取FTP上传资源数据项
        /// </summary>
        /// <param name="resourceIndex">资源编号</param>
        /// <returns>FTP资源项</returns>
        public DataRow GetFTPResouceItem(int resourceIndex)
        {
            // Returns only the first matching row, or null when nothing matches.
            DataTable dt = ExecuteTable("SELECT * FROM IEWorkResource WHERE ResourceIndex = " + resourceIndex.ToString());
            if (dt.Rows.Count == 0) return null;
            return dt.Rows[0];
        }
    }
}
