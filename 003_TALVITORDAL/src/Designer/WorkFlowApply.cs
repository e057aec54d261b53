using System;
using System.Data;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.DAL.User;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
    public class WorkFlowApply : BaseData
    {
        private WorkFlowType _flowType;

        private DataTable _tblmain;

        private DataTable _tblitem;

        private Grant dalGrant;

        private BaseItemChain.POSMenuItem dalPOSGrant;

        /// <summary>
        /// 工作流(桌面)应用
        /// </summary>
        /// <param name="flowType">工作流类型</param>
        public WorkFlowApply(WorkFlowType flowType)
        {
            _flowType = flowType;
            _Init();
        }

        private void _Init()
        {
        }


        public WorkFlowType FlowType
        {
            get { return _flowType; }
        }

        public DataTable tblMain
        {
            get { return _tblmain; }
        }

        public DataTable tblItem
        {
            get { return _tblitem; }
        }



        /// <summary>
        /// 装载工作流
        /// </summary>
        public void LoadWorkFlow(int flowId)
        {
            // The flows designed by WorkFlow, under the names the desktop reads (as WorkFlow maps them).
            _tblmain = base.ExecuteTable("SELECT *, FlowName AS cflowname FROM FlowMainType WHERE  FlowId =" + flowId.ToString());
            _tblitem = base.ExecuteTable("SELECT *, ItemId AS iitemid, ItemCode AS cmenuid, ShowIndex AS itabindex, ImageIndex AS iimgindex, [Left] AS icox, [Top] AS icoy FROM FlowItemType WHERE  FlowId =" + flowId.ToString());

            // The key on iitemid is what lets FindItemRow use Rows.Find; without it Find throws.
            _tblitem.PrimaryKey = new DataColumn[] { _tblitem.Columns["iitemid"] };

        }

        /// <summary>
        /// 用ITEM_ID查询TABLE，获取ROW对象
        /// </summary>
        public DataRow FindItemRow(int itemId)
        {
            // LoadWorkFlow must run first so that the item table and its key exist. The result is
            // null when no item has this id.
            return _tblitem.Rows.Find(new object[] { itemId });
        }

        /// <summary>
        /// 检查当前用户是否添加"0#"桌面
        /// </summary>
        public bool CheckhHadMyDestop(int userId)
        {
            // A flow of type 10 for this user counts as having the desktop, and a null scalar
            // result is taken as none.
            return null != ExecuteScalar("SELECT FlowId FROM FlowMainType WHERE  UserId=" + userId.ToString() + " AND FlowType=10");
        }

        /// <summary>
        /// 加入0#桌号
        /// </summary>
        public int AddMyWorkFlow(int userId)
        {
            // The user's existing desktop flow is returned as it is and nothing is inserted;
            // without one the desktop flow is created.
            int code = TypeConvert.ToInt(ExecuteScalar("SELECT MIN(FlowId) FROM FlowMainType WHERE  UserId=" + userId.ToString() + " AND FlowType=10"));
            if (code > 0)
            {
                return code;
            }

            StringBuilder stb = new StringBuilder();
            stb.Append("INSERT INTO FlowMainType (FlowName,FlowType,UserId)");
            stb.Append(" VALUES(");
            stb.Append("'0#',");//工作流名称
            stb.Append(((int)_flowType).ToString() + ",");
            // A userId of zero or less is stored as NULL rather than as the number.
            stb.Append((userId > 0 ? userId.ToString() : "null") + ")");
            // The new FlowId is read back in the same batch.
            stb.Append(";SELECT @@IDENTITY");

            return TypeConvert.ToInt(ExecuteScalar(stb.ToString()));
        }

        /// <summary>
        /// 读取桌号列表，除去已停用
        /// </summary>
        public DataTable LoadWorkFlowList(int userId, bool includeStop)
        {
            string strinlist = string.Empty;

            DataTable dtbData = null;

            // Public flows (those 流程设计 saves for no user) and the user's own are listed; only
            // the desktop type widens the filter to the user's roles.
            if (_flowType == WorkFlowType.MY_DESKTOP)
            {
                if (dalGrant == null)
                {
                    dalGrant = new Grant();
                }
                dtbData = dalGrant.LoadUserRoleList(userId);

                if (dtbData.Rows.Count > 0)
                {
                    // One role uses an equality test and several use an IN list, so roles 3 and 5
                    // give "WF.RoleCode in ('3','5')". With no roles the string stays empty and no
                    // role condition is added.
                    if (dtbData.Rows.Count == 1)
                    {
                        strinlist = "WF.RoleCode = '" + dtbData.Rows[0]["RoleCode"].ToString() + "'";
                    }
                    else
                    {
                        foreach (DataRow dr in dtbData.Rows)
                        {
                            if (strinlist.Length > 0)
                            {
                                strinlist += ",";
                            }
                            strinlist += "'" + dr["RoleCode"].ToString() + "'";
                        }
                        strinlist = "WF.RoleCode in (" + strinlist + ")";
                    }
                }
            }

            return base.ExecuteTable("SELECT WF.FlowName AS FLOW_NAME, WF.FlowType AS FLOW_TYPE, WF.RoleCode AS ROLE_ID, WF.UserId AS USER_ID, WF.FlowId AS FLOW_ID" +
                " FROM FlowMainType WF" +
                " WHERE WF.FlowType = " + ((int)_flowType).ToString() +
                " and (WF.IsPublic = 1 or WF.UserId = " + userId.ToString() +
                (strinlist.Length > 0 ? " or " + strinlist : "") +
                ")" +
                (includeStop ? "" : " AND IsStop = 0") +
                " order by ShowIndex, FlowId");

        }

        /// <summary>
        /// 读取菜单的图片名称
        /// </summary>
        public string GetMenuImageName(string menuId)
        {
            // The desktop type reads image names through Grant and every other type through
            // POSMenuItem; each helper is created once and then reused.
            if (_flowType == WorkFlowType.MY_DESKTOP)
            {
                if (dalGrant == null)
                {
                    dalGrant = new Grant();
                }
                return dalGrant.GetMenuImageName(menuId);
            }

            if (dalPOSGrant == null)
            {
                dalPOSGrant = new BaseItemChain.POSMenuItem();
            }
            return dalPOSGrant.GetMenuImageName(menuId);
        }


        /// <summary>
        /// 取做单界面需要的ICON
        /// </summary>
        public byte[] GetOrderImage(int imageIndex)
        {
            object oimage = null;
            oimage = ExecuteScalar("SELECT PIC_DATA FROM SYS_PICTURE WHERE PIC_INDEX=" + imageIndex.ToString());

            // Both a missing row and a database NULL give null, because casting DBNull to byte[]
            // would throw.
            if (oimage == null)
            {
                return null;
            }

            if (oimage == System.DBNull.Value)
            {
                return null;
            }

            return ((byte[])oimage);
        }

        /// <summary>
        /// 取资源标识行
        /// </summary>
        public DataRow GetFTPResouceItem(int resourceIndex)
        {
            DataTable dtbData = base.ExecuteTable("SELECT * FROM CL_FTP_RESOURCE WHERE RESOURCE_INDEX=" + resourceIndex.ToString());

            // Returns null when nothing matches; otherwise only the first matching row is
            // returned.
            if (dtbData.Rows.Count == 0)
            {
                return null;
            }

            return dtbData.Rows[0];
        }

        /// <summary>
        /// 控制资源下载
        /// </summary>
        public void UpdateFTPResouceNeedDownloadFlag(int resourceIndex, bool needDownload)
        {
            // True writes 1 and false writes 0 into the flag that CL_FTP_RESOURCE shows as bdownload.
            base.ExecuteNonQuery("UPDATE Sys_FTPResource SET NeedDownload=" + (needDownload ? "1" : "0") + " WHERE ResourceIndex=" + resourceIndex.ToString());
        }

    }
}
