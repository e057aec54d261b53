namespace TALVITOR.DAL
{
    /// <summary>
    /// 人员验证(PersonValidate)使用的表名与语句片段
    /// </summary>
    public static class DataBaseNames
    {
        /// <summary>
        /// 按配置ID读取人员密码的语句头，后接配置ID字段与条件
        /// </summary>
        public const string TblCLConfig = "SELECT C_PASSWORD FROM TBCLCONFIG WHERE ";

        /// <summary>
        /// 人员配置ID字段
        /// </summary>
        public const string PubSubConfigId = "C_SUBSYS_ID";

        /// <summary>
        /// 人事人员表
        /// </summary>
        public const string TblHRPerson = "TBHRPERSON";

        /// <summary>
        /// 人员视图(没有人事人员表时使用)
        /// </summary>
        public const string ViewHRPersons = "V_HRPERSONS";
    }
}
