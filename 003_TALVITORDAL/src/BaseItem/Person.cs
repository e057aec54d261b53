/*
 * Data access for person records in BDS_PSNINFO and their department links in BDS_PSNJOBS_DEP.
 * Each method builds a SQL string and runs it through the inherited ExecuteScalar, ExecuteTable or
 * ExecuteNonQuery helpers. Text values are quoted through EscapeSql before they are concatenated
 * into the SQL. When a deleted person row passes through CreateNewExchangeTask, that person's
 * department links are also removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
	public class Person:CommonBaseItem
	{
        /// <summary>
        /// 构造函数(人员档案表BDS_PSNINFO)
        /// </summary>
        public Person()
            : base("BDS_PSNINFO")
        {
            _Init();
        }

        private void _Init()
        {
            // Sets psnId as the key column name right after the base constructor binds this object
            // to BDS_PSNINFO.
            _idColumnName = "psnId";
        }

        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal, so O'Neil
            // becomes O''Neil. A null value stays null, and string concatenation turns it into an
            // empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        public int GetPersonId(string psnCode)
        {
            return TypeConvert.ToInt(ExecuteScalar("select psnId from BDS_PSNINFO where PSNCODE = '" + EscapeSql(psnCode) + "'"));
        }

        /// <summary>
        /// 验证人员属性的有效性，返回空字符串表示正确，否则返回提示信息。
        /// </summary>
        public string ValidatePersonProperties(string oldPsnCode, string psnname)
        {
            string strPrecode = string.Empty;

            // oldPsnCode must not be null. An empty code means no existing row is excluded.
            // Otherwise the person's own row is left out of the duplicate check, so saving an
            // unchanged name still passes.
            if (oldPsnCode.Length != 0)
            {
                strPrecode = " and PSNCODE <> '" + EscapeSql(oldPsnCode) + "'";
            }

            System.Text.StringBuilder sb = new StringBuilder();             

            // A non-null scalar means another row has this exact name. The returned text is then
            // non-empty, which callers treat as a failed validation.
            if (ExecuteScalar("select 1 from BDS_PSNINFO where PSNNAME  = '" + EscapeSql(psnname) + "'" + strPrecode) != null)
            {
                sb.Append("存在相同名称的人员。\r\n");
            }    

            return sb.ToString();           
        }

        public bool PersonCodeIsUsed(string psncode)
        {
            return false;
        }

        /// <summary>
        /// 读取人员所属部门
        /// </summary>
        public DataTable LoadDepartmentList()
        {
            return this.ExecuteTable("Select DEPID, DEPCODE, DEPNAME From BDS_DEPINFO where DEPSTATUS = 1 ");
        }

        /// <summary>
        /// 读取人员职务
        /// </summary>
        public DataTable LoadPersonGradeList()
        {
            return this.ExecuteTable("Select PSNGRADEID, PSNGRADECODE, PSNGRADENAME From BDS_PSNGRADE");
        }

        /// <summary>
        /// 读取人员列表
        /// </summary>
        public DataTable LoadPersonList(string depCode, string psnGradeCode)
        {
            System.Text.StringBuilder conditionSQL = new StringBuilder();
            // Both filters are optional and neither argument may be null. depCode is matched as a
            // prefix, so "01" also selects people in a department coded "0101".
            if (depCode.Length > 0)
            {
                conditionSQL.Append(" psnId in ( select distinct psnId from BDS_PSNJOBS_COMP where depId in (select depId from BDS_DEPINFO where depCode like '" + EscapeSql(depCode) + "%' ) )  ");
            }

            if (psnGradeCode.Length > 0)
            {
                // " and " is added only when a department condition already exists, so a lone
                // grade filter stays valid SQL.
                if (conditionSQL.Length > 0)
                {
                    conditionSQL.Append(" and ");
                }
                conditionSQL.Append(" psnId in ( select distinct psnId from BDS_PSNJOBS_COMP where psnGradeCode = '" + EscapeSql(psnGradeCode) + "' ) ");
            }

            // With both filters empty, every person row is returned, ordered by psnId.
            return this.ExecuteTable("select * from BDS_PSNINFO " + (conditionSQL.Length > 0 ? " where " + conditionSQL.ToString() : "") + " order by psnId ");
        }

        /// <summary>
        /// 读取部门的编码
        /// </summary>
        public string GetDepartmentCode(int depId)
        {
            return TypeConvert.ToString(ExecuteScalar("select depCode from BDS_DEPINFO where depId = " + depId.ToString()));
        }

        /// <summary>
        /// 更新人员的所属部门
        /// </summary>
        public void UpdateDepartmentsOfPerson(int psnId, List<int> lstDeptId)
        {
            StringBuilder updateSQL = new StringBuilder();
            // All existing links are deleted and then one row is inserted per id, all in a single
            // batch, so the list fully replaces the old links. An empty list only clears them, and
            // a repeated id is inserted twice.
            updateSQL.AppendLine("delete from BDS_PSNJOBS_DEP where psnId=" + psnId.ToString());
            for (int i = 0; i < lstDeptId.Count; i++)
            {
                updateSQL.AppendLine("insert into BDS_PSNJOBS_DEP(psnId, DepId) values(" + psnId.ToString() + "," + lstDeptId[i].ToString() + ")");
            }
            this.ExecuteNonQuery(updateSQL.ToString());
        }

        /// <summary>
        /// 读取人员的所属部门
        /// </summary>
        public DataTable LoadDepertmentOfPerson(int psnId)
        {
            return this.ExecuteTable("select a.*, b.depName from BDS_PSNJOBS_DEP a join BDS_DEPINFO b on a.DEPID = b.depId where psnId=" + psnId.ToString());
        }

        /// <summary>
        /// 删除人员的所属部门
        /// </summary>
        public void DeleteDepertmentOfPerson(int psnId)
        {
            this.ExecuteNonQuery("delete from BDS_PSNJOBS_DEP where psnId=" + psnId.ToString());
        }

        protected override void CreateNewExchangeTask(DataTable tblchange)
        {
            base.CreateNewExchangeTask(tblchange);

            // Only the first row is checked, so Rows[0] needs at least one row. A deleted row's
            // values can only be read through DataRowVersion.Original.
            if (tblchange != null && tblchange.Rows[0].RowState == DataRowState.Deleted)
            {
                DeleteDepertmentOfPerson(TypeConvert.ToInt(tblchange.Rows[0]["psnId", DataRowVersion.Original]));
            }
        }

		/// <summary>
		/// 停用人员
		/// </summary>
		public void StopPerson(string psnCode)
		{
			ExecuteNonQuery(
			@"update BDS_PSNINFO set psnStatus=" + GetBooleanValueInSql(true)
			+ " where psncode='" + EscapeSql(psnCode) + "'");
		}

		/// <summary>
		/// 启用人员
		/// </summary>
		public void RestartPerson(string psnCode)
		{
			ExecuteNonQuery(
			@"update BDS_PSNINFO set psnStatus=" + GetBooleanValueInSql(false)
			+ " where psncode='" + EscapeSql(psnCode) + "'");
		}
   }
}
