using System.Data;
using System.Data.Common;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.User
{
	/// <summary>
	/// 角色管理数据操作服务
	/// </summary>
	public class Role : DAL.TableData
	{
        public string ACCOUNT_MANAGER_NAME;
        public string SHOP_MANAGER_NAME;
		/// <summary>
		/// 构造函数
		/// </summary>
		public Role()
		{
			_Init();
		}

		/// <summary>
		/// 初始化
		/// </summary>		
		private void _Init()
		{
			_tableName = "cl_role";
			dataAdapter = CreateDataAdapter( _tableName, string.Empty, true);
			// The role screens name code, name and note crolecode, crolename and cmemo (as UserInfo.LoadRoles does).
			System.Data.Common.DataTableMapping map = dataAdapter.TableMappings.Add( _tableName, _tableName );
			map.ColumnMappings.Add( "ROLE_CODE", "crolecode" );
			map.ColumnMappings.Add( "ROLE_NAME", "crolename" );
			map.ColumnMappings.Add( "DESCRIPTION", "cmemo" );
            dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
			dataSet = new System.Data.DataSet();
			dataAdapter.Fill( dataSet , _tableName );
		}

		/// <summary>
		/// 添加角色
		/// </summary>
		/// <returns>一个空的数据行对象</returns>
		public DataRow AddRole()
		{
			// The new row is added at once, so it is inserted on the next UpdateRole.
			System.Data.DataRow dr = dataSet.Tables[0].NewRow();
			dataSet.Tables[0].Rows.Add( dr );
			return dr;
		}


		/// <summary>
		///  删除角色
		/// </summary>
		/// <param name="roleCode">角色ID</param>
		public void DeleteRole( string roleCode )
		{
			System.Data.DataRow row = LoadRole( roleCode );
			if ( row != null )
			{
                // Delete only marks the row; UpdateRole sends the deletion to the database.
                row.Delete();
				UpdateRole();
			}
		}

		/// <summary>
		/// 按角色ID加载角色
		/// </summary>
		/// <param name="roleCode">角色ID</param>
		/// <returns>角色对应的数据行</returns>
		public DataRow LoadRole( string roleCode )
		{
			// The adapter's select takes the role code as its first parameter; an unmatched code
			// leaves the table empty and null is returned.
			dataAdapter.SelectCommand.Parameters[0].Value = roleCode;
			// Clearing first keeps Rows[0] from being a row left over from an earlier load.
			dataSet.Tables[0].Clear();
			dataAdapter.Fill( dataSet , _tableName );
			if ( dataSet.Tables[0].Rows.Count > 0 )
				return dataSet.Tables[0].Rows[0];
			return null;
		}


		/// <summary>
		/// 加载角色
		/// </summary>
		/// <returns>角色数据表</returns>
		public DataTable LoadRoles()
		{
			// Distinct over every listed column; the two subqueries return each manager's
			// USER_NAME by Account_Code and Shop_Code, or null when no sys_user row matches.
			// The rows are saved by UpdateRole: the adapter's mapping reads code, name and note from
			// crolecode, crolename and cmemo, and the table carries every column of cl_role.
			DataTable tblRole = this.ExecuteTable( "select distinct t.ROLE_CODE,t.ROLE_TYPE,t.ROLE_NAME,t.DESCRIPTION,t.ENABLE_FLAG, (select USER_NAME from sys_user where user_code= T.Account_Code) Account_Manager_Name, (select USER_NAME from sys_user where user_code= T.Shop_Code) Shop_Manager_Name,src"
				+ ",t.ROLE_CODE crolecode,t.ROLE_NAME crolename,t.DESCRIPTION cmemo,t.Account_Code,t.Shop_Code from CL_ROLE t order by t.src");
			tblRole.TableName = _tableName;
			return tblRole;
		}


		/// <summary>
		/// 修改角色
		/// </summary>
		public void UpdateRole()
		{
            this.UpdateDataSet();
		}

        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="tblRole"></param>
        public void UpdateRole( DataTable tblRole )
        {
            UpdateDataTable( dataAdapter, tblRole, _tableName );
        }
	}
}
