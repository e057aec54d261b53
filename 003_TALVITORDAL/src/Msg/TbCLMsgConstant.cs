namespace TALVITOR.DAL.Msg
{
    /// <summary>
    /// 系统消息模版表(CL_sys_CLMsgTemplate / TB_SYSTEM_CLMsgTemplate)的字段名，
    /// 以及模版条件语句中可替换的标记。
    /// </summary>
    public static class TbCLMsgTemplate
    {
        public const string MESSAGETEMPLATEID = "citemcode";
        public const string ACTIONTYPE = "itriggertime";
        public const string ALLROWS = "AllRows";
        public const string CONDITIONSQL = "csql";
        public const string LASTVALUE = "LastValue";
        public const string MAXFIELD = "MaxField";
        public const string MESSAGETEMPLATE = "cmsgformat";
        public const string MESSAGETYPE = "irelationtype";
        public const string RELATIONFIELD = "crelationfield";
        public const string REPEATABLE = "Repeatable";
        public const string RUNONCE = "RunOnce";
        public const string SUBID = "csubid";
        public const string SUBJECTTEMPLATE = "citemname";
        public const string VOUCHERNAME = "crelationtext";

        /// <summary>
        /// 门店(POS)参数名，其值替换条件语句中的TAG_POSSETTING
        /// </summary>
        public const string POSSETTINGKEY = "MsgPOSSetting";
        /// <summary>
        /// 登录日期替换TAG_LOGINDATE时的格式
        /// </summary>
        public const string DATEFORMAT = "yyyy-MM-dd";
        /// <summary>
        /// 消息内容中数值字段的格式
        /// </summary>
        public const string DECIMALFORMAT = "0.##";
        /// <summary>
        /// 条件语句为汇总查询(且无分组)时，全为空值的唯一一行不生成消息
        /// </summary>
        public const string KEY_AGGREGATE = "count(";
        public const string KEY_GROUPBY = "group by";

        public const string TAG_LASTVALUE = "{LastValue}";
        /// <summary>
        /// 条件语句中以文本方式使用上次值的写法
        /// </summary>
        public const string TAG_LASTVALUE_TEXT = "'{LastValue}'";
        public const string TAG_LOGINDATE = "{LoginDate}";
        public const string TAG_LOGINUSERID = "{LoginUserId}";
        public const string TAG_POSSETTING = "{POSSetting}";
    }

    /// <summary>
    /// 触发消息时，被更新数据行中的来源字段，以及接收人条件语句中的对应标记。
    /// </summary>
    public static class TbCLMsgSource
    {
        public const string ITEMCODE = "ItemCode";
        public const string SOURCEID = "SourceId";
        public const string SPRIMARY_PRIMARYKEY = "PrimaryKey";

        public const string TAG_ITEMCODE = "{ItemCode}";
        public const string TAG_SOURCEID = "{SourceId}";
        public const string TAG_PRIMARYKEY = "{PrimaryKey}";
    }

    /// <summary>
    /// 系统消息表(CL_sys_CLMessage / TB_SYSTEM_CLMessage)的字段名
    /// </summary>
    public static class TbCLMessage
    {
        public const string MESSAGEID = "MessageID";
    }

    /// <summary>
    /// 消息关联的单据类别表
    /// </summary>
    public static class Code
    {
        /// <summary>
        /// 单据类别(TypeOfTable)及其主键字段(TableRef)
        /// </summary>
        public const string conBaseGeneralTypes = "cl_base_GeneralTypes";
        /// <summary>
        /// 业务表(TableName)与其类别名称(ClassCName、CustomField1)
        /// </summary>
        public const string conBaseItemClass = "cl_base_ItemClass";
    }
}
