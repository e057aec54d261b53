/*
 * Reads and writes version dates kept in tb_sys_para, which holds one global date, and
 * tb_sys_list, which holds one date per version number. When the row is missing, the reads insert
 * one and return 1 January 2000, and they return the same default when VersionDate is DBNull. The
 * updates run an UPDATE first and insert a row only when it affected none. Dates are written as
 * ToShortDateString text, so the stored format follows the current culture.
 */
using System;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.Sys
{
	/// <summary>
	/// 系统管理用户数据库类。
	/// </summary>
	public class Version : BaseData
	{
		#region 系统基本维护
		//初始化系统
		private void _Init()
		{
			
		}
		#endregion 系统基本维护

        #region LOAD
        public DateTime GetVersionDate()
        {
            object _Value;
            _Value = this.ExecuteScalar("select VersionDate from tb_sys_para");
            if (_Value == null)
            {
                ExecuteNonQuery("insert into tb_sys_para(VersionDate) values('2000-1-1')");
                return new DateTime(2000, 1, 1);
            }
            else
            {
                // A row exists but its VersionDate is empty, so the default is returned and
                // nothing is written.
                if (_Value == DBNull.Value)
                    return new DateTime(2000, 1, 1);

                // Parsing uses the current culture, which matches how UpdateVersion writes the
                // date.
                return DateTime.Parse(_Value.ToString());
            }
        }

        #endregion


        #region UPDATE

        public void UpdateVersion(DateTime versionDate)
        {
            // A result of zero affected rows means tb_sys_para has no row yet, so one is inserted
            // with the new date.
            if (ExecuteNonQuery("update tb_sys_para set VersionDate='" + versionDate.ToShortDateString() + "'") == 0)
                ExecuteNonQuery("insert into tb_sys_para(VersionDate) values('" + versionDate.ToShortDateString() + "')");

        }

        public DateTime GetVersionDate(int version)
        {
            object _Value = null;
            _Value = this.ExecuteScalar("select VersionDate from tb_sys_list where Version=" + version.ToString());
            if (_Value == null)
            {
                // The inserted row sets only Version.
                ExecuteNonQuery("insert into tb_sys_list(Version) values(" + version.ToString() + ")");
                return new DateTime(2000, 1, 1);
            }
            else
            {
                if (_Value == DBNull.Value)
                    return new DateTime(2000, 1, 1);

                return TypeConvert.ToDate(_Value);
            }
        }

        public void UpdateVersion(int version, DateTime versionDate)
        {
            // Same update-then-insert pattern as the global version, keyed by Version.
            if (ExecuteNonQuery("update tb_sys_list set VersionDate='" + versionDate.ToShortDateString() + "' where Version=" + version.ToString()) == 0)
                ExecuteNonQuery("insert into tb_sys_list(Version,VersionDate) values(" + version + ",'" + versionDate.ToShortDateString() + "')");

        }
        #endregion
	}

}
