namespace TALVITOR.DAL.Sys
{
	using System;
	using System.Data;
	using TALVITOR.Utility;
	using TALVITOR.DBUtility;
	using System.Text;

	#region 开发注意事项
	/*
		菜单表操作的数据处理类。
	*/
	#endregion

	/// <summary>
	/// MenuItem 菜单表操作的数据处理类。
	/// </summary>
	public class MenuItem:BaseData
	{
		private void _Init()
		{
		}

		/// <summary>
		/// 取权限表其自已的父节点菜单
		/// </summary>
		/// <param name="menuIdOfManager">用户菜单ID</param>
		///<returns>返回DataTable;字段：菜单ID,菜单名称,父菜单ID,图标索引</returns>
		public DataTable LoadQueryParentMenu(string menuIdOfManager)
		{
			// The last three characters are cut off to reach the parent id, so the argument must
			// be at least three characters long or Substring throws. The columns carry the names
			// frmQueryCopy reads.
			return ExecuteTable("SELECT T_Open_Menu_1.MENU_ID AS cmenuid,T_Open_Menu_1.MENU_PARENT_ID,T_Open_Menu_1.MENU_NAME AS cmenuname,T_Open_Menu_1.DEFAULT_IMAGE_INDEX,T_Open_Menu_1.MENU_ICON,T_Open_Menu_1.MENU_COMMAND,T_Open_Menu_1.STOP_FLAG,T_Open_Menu_1.SHOW_INDEX FROM T_Open_Menu_1 WHERE T_Open_Menu_1.MENU_ID='"+SqlText(menuIdOfManager.Substring(0,menuIdOfManager.Length-3))+"'  AND IS_PROHIBIT="+GetBooleanValueInSql(false)+" ORDER BY T_Open_Menu_1.SHOW_INDEX");
		}
		/// <summary>
		/// 根据父菜单查询菜单
		/// </summary>
		/// <param name="parentMenuId">父节点菜单ID</param>
		/// <returns>返回DataTable;字段：菜单ID,菜单名称,菜单命令,父菜单ID,图标索引</returns>
		public DataTable LoadQueryMenu(string parentMenuId)
		{
			return this.ExecuteTable("SELECT T_Open_Menu_1.MENU_ID, T_Open_Menu_1.MENU_PARENT_ID, T_Open_Menu_1.MENU_NAME, T_Open_Menu_1.DEFAULT_IMAGE_INDEX, T_Open_Menu_1.MENU_ICON, T_Open_Menu_1.MENU_COMMAND, T_Open_Menu_1.STOP_FLAG, T_Open_Menu_1.SHOW_INDEX FROM T_Open_Menu_1 WHERE T_Open_Menu_1.MENU_PARENT_ID='"+SqlText(parentMenuId)+"' AND IS_PROHIBIT="+GetBooleanValueInSql(false)+" ORDER BY T_Open_Menu_1.SHOW_INDEX");
		}

		/// <summary>
		///  通过ID查询菜单
		/// </summary>
		/// <param name="menuid">菜单ID</param>
		/// <returns>返回菜单DataTable(菜单ID,菜单名称,菜单命令,父菜单ID,图标索引)</returns>
		public DataTable LoadMenuItem(string menuid)
		{
			// The columns carry the names FunHelper and frmMenuEdit read.
			return this.ExecuteTable("SELECT MENU_ID AS cmenuid, MENU_PARENT_ID AS cparentmenuid, MENU_NAME AS cmenuname,COMMAND_TEXT, DEFAULT_IMAGE_INDEX, MENU_ICON, MENU_COMMAND AS ccommand, STOP_FLAG, SHOW_INDEX AS iorder,IS_PROHIBIT,BEGIN_GROUP AS bbegingroup,SHOW_DIALOG AS bshowdialog,END_FLAG AS bendgrade,MENU_GRADE AS igrade FROM T_Open_Menu_1 WHERE MENU_ID='"+SqlText(menuid.ToString())+"'");
		}

		/// <summary>
		/// 通过用户菜单查系统菜单ID
		/// </summary>
		/// <param name="subid">用户菜单ID</param>
		/// <returns>返回菜单ID(菜单ID)，无则匹配记录则抛出异常。</returns>
		public string LoadMenuItemOfManagerbySub(string subid)
		{
			// Looks up T_Open_Menu_1_Emp rather than the menu table; when no row matches, an
			// exception is thrown instead of returning null.
			object obj=this.ExecuteScalar("SELECT SUB_MENU_ID FROM T_Open_Menu_1_Emp WHERE MENU_ID='"+SqlText(subid)+"'");
			if(obj==null)
				throw new Exception("菜单权限表(T_Open_Menu_1_Emp)内无法找到菜单编码");
			return obj.ToString();
		}
		
		/// <summary>
		/// 取一个新的菜单ID
		/// </summary>
		/// <param name="menuParentId">指定的父ID</param>
		/// <returns>新的菜单ID</returns>
		public string NewMenuID(string menuParentId)
		{
			//取已存在的ID的最大值
			object obj=this.ExecuteScalar("SELECT MAX(MENU_ID) FROM T_Open_Menu_1 WHERE MENU_PARENT_ID = '"+SqlText(menuParentId)+"' AND MENU_ID<>'"+SqlText(menuParentId)+"' AND MENU_ID<>'"+SqlText(menuParentId+"A")+"'");
			//如果是没有记录，则
			if(obj==System.DBNull.Value)
				return menuParentId+"01";
			// The part of the largest id after the parent prefix is parsed and incremented, then
			// padded to two digits: parent "0102" with max "010207" gives "010208". It assumes
			// child ids are the parent id plus a numeric suffix, so a first child "0102A" would
			// not parse as a number here.
			int iMaxId=TypeConvert.ToInt(obj.ToString().Substring(menuParentId.Length))+1;
			return menuParentId +iMaxId.ToString("00");
		}

		/// <summary>
		/// 获取菜单的显示顺序
		/// </summary>
		/// <param name="menuParentId">父菜单ID</param>
		/// <returns>返回菜单的显示顺序</returns>
		public int NewMenuOrderIndex(string menuParentId)
		{
			// With no children MAX returns NULL, so the result depends on how ToInt converts it
			// before the +1.
			object obj=this.ExecuteScalar("SELECT MAX(SHOW_INDEX) FROM T_Open_Menu_1 WHERE MENU_PARENT_ID = '"+SqlText(menuParentId)+"' AND MENU_ID<>'"+SqlText(menuParentId)+"'");
			//返回下一个菜单索引
			return TypeConvert.ToInt(obj)+1;
		}

        /// <summary>
        /// 创建一个用户菜单
        /// </summary>
        /// <param name="menuId">菜单ID</param>
        /// <param name="menuName">菜单名称</param>
        /// <param name="endGrade">级别标志</param>
        /// <param name="imgIndex">图标序号</param>
        /// <param name="index">序号</param>
		public void CreateMyMenu(string menuId,string menuName,bool endGrade,int imgIndex ,bool beginGroup,int index)
		{
			this.ExecuteNonQuery("INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,END_FLAG,DEFAULT_IMAGE_INDEX,SHOW_INDEX) VALUES ('"+SqlText(menuId)+"','"+SqlText(menuName)+"',"+(endGrade?1:0)+","+imgIndex+","+index+")");
			// BEGIN_GROUP is written in a second statement after the insert, so if this update
			// fails the new row keeps whatever BEGIN_GROUP the table gives it by default.
			this.ExecuteNonQuery("UPDATE T_Open_Menu_1 SET BEGIN_GROUP="+(beginGroup?1:0)+" WHERE MENU_ID='"+SqlText(menuId)+"'");
		}

		/// <summary>
		/// 更新用户菜单记录
		/// </summary>
		/// <param name="menuId">菜单ID</param>
		/// <param name="menuName">菜单名称</param>
		/// <param name="index">菜单在用户菜单中的位置</param>
		public void ModifyMyMenu(string menuId,string menuName,int index)
		{
			this.ExecuteNonQuery("UPDATE T_Open_Menu_1 SET MENU_NAME='"+SqlText(menuName)+"',SHOW_INDEX="+index+" WHERE MENU_ID='"+SqlText(menuId)+"'");
		}

		/// <summary>
		/// 删除用户菜单记录
		/// </summary>
		/// <param name="menuId">菜单ID</param>
		public void DeleteMyMenu(string menuId)
		{
			this.ExecuteNonQuery("DELETE FROM T_Open_Menu_1 WHERE MENU_ID='"+SqlText(menuId)+"'");
		}

		/// <summary>
		/// 查询某一个父节点下某一个名称的菜单是否存在
		/// </summary>
		/// <param name="menuId">菜单ID</param>
		/// <param name="menuName">菜单名称</param>
		/// <returns>存在则返回True</returns>
		public bool ExistsMenuName(string menuId,string menuName)
		{
			// The group is taken as the first two characters of the id, so the name check spans
			// the whole top-level module, not just the direct parent; ids shorter than two
			// characters throw.
			string menuParentId=menuId.Substring(0,2);
			return (null!=this.ExecuteScalar("SELECT MENU_ID FROM T_Open_Menu_1 WHERE MENU_NAME='"+SqlText(menuName)+"'"
				+" AND SUBSTRING(MENU_ID,1,2)='"+SqlText(menuParentId)+"'"
				+" AND MENU_ID<>'"+SqlText(menuId)+"'"));
		}

		///<summary>
		///根据菜单名称取菜单ID
		///</summary>
		///<param name="menuName">菜单名称</param>
		///<returns>菜单ID,没有则返回null</returns>
		public string GetUserMenudIdbyName(string menuName)
		{
			// Only entries that are neither stopped nor prohibited are matched, and with duplicate
			// names the first row returned wins.
			return TypeConvert.ToString(this.ExecuteScalar("SELECT MENU_ID FROM T_Open_Menu_1 WHERE MENU_NAME='"+SqlText(menuName)+"'"+" AND  STOP_FLAG="+GetBooleanValueInSql(false)+" AND IS_PROHIBIT="+GetBooleanValueInSql(false)+""));
		}
		///<summary>
		///根据用户菜单ID,菜单名称取权限菜单ID
		///</summary>
		///<param name="subId">用户菜单ID</param>
		///<param name="menuName">菜单名称</param>
		///<returns>菜单ID,没有则返回null</returns>
		public string GetUserMenudIdbyName(string subId,string menuName)
		{
			return TypeConvert.ToString(this.ExecuteScalar("SELECT MENU_ID FROM T_Open_Menu_1 WHERE MENU_NAME='"+SqlText(menuName)+"'"+" AND SUB_MENU_ID='"+SqlText(subId)+"'"));
		}

		///<summary>
		///根据菜单ID查菜单名称
		///</summary>
		///<param name="menuId">菜单ID</param>
		///<returns>菜单名称,没有则返回null</returns>
		public string GetMenuName(string menuId)
		{
			return TypeConvert.ToString(this.ExecuteScalar("SELECT MENU_NAME FROM T_Open_Menu_1 WHERE MENU_ID='"+SqlText(menuId)+"'"));
		}
		
		///<summary>
		///根据菜单ID查菜单启动对话框标记
		///</summary>
		///<param name="menuId">菜单ID</param>
		///<returns>启动对话框标记</returns>
		public bool GetMenusShowDialogFlag(string menuId)
		{
			return TypeConvert.ToBool(this.ExecuteScalar("SELECT SHOW_DIALOG FROM T_Open_Menu_1 WHERE MENU_ID='"+SqlText(menuId)+"'"));
		}
		
		///<summary>
		///根据菜单ID查菜单命令
		///</summary>
		///<param name="menuId">菜单ID</param>
		///<returns>菜单命令</returns>
		public string GetMenuCommond(string menuId)
		{
			return TypeConvert.ToString(this.ExecuteScalar("SELECT MENU_COMMAND FROM T_Open_Menu_1 WHERE MENU_ID='"+SqlText(menuId)+"'"));
		}

		/// <summary>
		/// 停用或启用菜单
		/// </summary>
		/// <param name="subId">用户菜单ID</param>
		/// <param name="menuName">菜单对应名称</param>
		/// <param name="isStop">停用/启用</param>
		/// <returns>修改后为True;修改异常为False</returns>
		public bool SetMenudStopFlag(string subId,string menuName,bool isStop)
		{
			int iTmp=0;
			// The update matches only rows still in the opposite state, so repeating the call
			// affects no rows and returns false; true means at least one row changed.
			return iTmp<this.ExecuteNonQuery("UPDATE T_Open_Menu_1 SET STOP_FLAG="+this.GetBooleanValueInSql(isStop)+" WHERE MENU_NAME='"+SqlText(menuName)+"'"+" AND SUB_MENU_ID='"+SqlText(subId)+"' AND STOP_FLAG="+this.GetBooleanValueInSql(!isStop));
		}

		/// <summary>
		/// 手动或自动菜单
		/// </summary>
		/// <param name="subId">用户菜单ID</param>
		/// <param name="menuName">菜单对应名称</param>
		/// <param name="commandText">菜单命令文本</param>
		/// <returns>修改后为True;修改异常为False</returns>
		public bool SetMenudCommnadText(string subId,string menuName,string commandText)
		{
			int iTmp=0;
			// Returns true only when some row matched both the name and SUB_MENU_ID; with no match
			// nothing changes and the result is false.
			return iTmp<this.ExecuteNonQuery("UPDATE T_Open_Menu_1 SET COMMAND_TEXT='"+SqlText(commandText)+"'"+" WHERE MENU_NAME='"+SqlText(menuName)+"'"+" AND SUB_MENU_ID='"+SqlText(subId)+"'");
		}

		/// <summary>
		/// 读取模块,即一级菜单节点(MENU_PARENT_ID=SUBSTRING(MENU_ID,1,2)) 取菜单名称(MENU_NAME)和菜单ID(MENU_ID) 
		/// </summary>
		/// <param name="includeStopModule">是否包括停用标记(STOP_FLAG)为True的记录</param>
		/// <returns>返回DataTable;字段：菜单名称,菜单ID</returns>
		public DataTable LoadModule(bool includeStopModule)
		{
			// A module is a row whose parent id equals the first two characters of its own id,
			// which makes it a top-level node.
			return this.ExecuteTable("SELECT  MENU_NAME AS cmenuname, MENU_ID AS cmenuid,IS_PROHIBIT FROM T_Open_Menu_1 WHERE MENU_PARENT_ID=SUBSTRING(MENU_ID,1,2) "+(includeStopModule?"":" AND STOP_FLAG="+GetBooleanValueInSql(false))+" ORDER BY SHOW_INDEX");
		}

		/// <summary>
		/// 读取所有菜单目录(非叶节点菜单)
		/// </summary>
		/// <returns>返回DataTable;字段：菜单名称,菜单ID,父菜单ID,级别标识,图标索引,显示顺序</returns>
		public DataTable LoadMenuDirectory()
		{
			return this.ExecuteTable("SELECT MENU_NAME, MENU_ID, MENU_PARENT_ID, END_FLAG, DEFAULT_IMAGE_INDEX, SHOW_INDEX FROM T_Open_Menu_1 WHERE END_FLAG = "+GetBooleanValueInSql(false)+" ORDER BY MENU_ID");
		}

		/// <summary>
		/// 读取菜单列表
		/// </summary>
		/// <param name="parentMenuId">父菜单ID</param>
		/// <param name="includeStopMenu">是否包括已停用的行</param>
		/// <returns>返回DataTable;字段：菜单名称,菜单ID</returns>
    public DataTable LoadMenuList(string parentMenuId, bool includeStopMenu)
    {
      StringBuilder sbConditionSQL = new StringBuilder();
      // A null or empty parent id adds no parent filter and so lists menus of every level.
      if ((parentMenuId != null && parentMenuId.Length > 0))
        sbConditionSQL.Append(" WHERE MENU_PARENT_ID='" + SqlText(parentMenuId) + "'");

      // The stop filter must join with AND when a parent filter already opened the WHERE clause,
      // otherwise with WHERE.
      if (!includeStopMenu)
      {
        if(sbConditionSQL.Length>0)
          sbConditionSQL.Append(" AND STOP_FLAG=" + GetBooleanValueInSql(false) );
        else
           sbConditionSQL.Append(" WHERE STOP_FLAG=" + GetBooleanValueInSql(false) );
      }

      return this.ExecuteTable("SELECT MENU_ID,COMMAND_TEXT,MENU_NAME,STOP_FLAG,IS_PROHIBIT,SHOW_INDEX " +
        "FROM T_Open_Menu_1" + (sbConditionSQL.Length > 0 ? sbConditionSQL.ToString() : "") +
        " ORDER BY MENU_ID");
    }

		/// <summary>
		/// 更新菜单属性
		/// </summary>
		/// <param name="menuId">菜单ID</param>
		/// <param name="stopFlag">停用标记 </param>
		/// <param name="showIndex">菜单在节点中的顺序</param>
		/// <param name="beginGroup">开始分隔线</param>
		public void UpdateMenuProperty(string menuId,bool stopFlag,int showIndex,bool beginGroup)
		{
			// STOP_FLAG goes through GetBooleanValueInSql while BEGIN_GROUP is written as 1 or 0,
			// so the two flags are encoded by different rules.
			this.ExecuteNonQuery("UPDATE T_Open_Menu_1 SET STOP_FLAG="+GetBooleanValueInSql(stopFlag)+",SHOW_INDEX="+showIndex+",BEGIN_GROUP="+(beginGroup?1:0)+" WHERE MENU_ID='"+SqlText(menuId)+"'");
		}

		/// <summary>
		/// 检测菜单ID是否存在
		/// </summary>
		/// <param name="menuId">菜单ID</param>
		/// <returns>存在为True,否则为Fase</returns>
		public bool ExistMenuId(string menuId)
		{
			return (null!=this.ExecuteScalar("SELECT MENU_ID FROM T_Open_Menu_1 WHERE MENU_ID ='"+SqlText(menuId)+"'")) ;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">字符串值</param>
		/// <returns>转义后的字符串</returns>
		private static string SqlText(string value)
		{
			return value==null?null:value.Replace("'","''");
		}
	}
}
