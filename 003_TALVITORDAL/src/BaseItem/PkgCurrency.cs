namespace TALVITOR.DAL.Common
{
    /// <summary>
    /// 外币汇率调整日志使用的SQL片段，值由调用处拼接在片段之间
    /// </summary>
    public static class PkgCurrency
    {
        /// <summary>汇率调整日志表</summary>
        public const string SELECT_ADJUST_LOG_TABLE = "syscurrencyadjustlog";
        /// <summary>引用外币的表(改编码时同步)</summary>
        public const string RELATIVE_TABLE = "syscurrencylog";
        public const string RELATIVE_ADJUSTLOG_TABLE = "syscurrencyadjustlog";
        public const string TABLE_FILTER = "syscurrencyfilter";

        public const string FORMAT_DATE = "yyyy-MM-dd";
        public const string FORMAT_DATETIME = "yyyy-MM-dd HH:mm:ss";
        public const string FORMAT_RATE = "0.######";
        /// <summary>未结束的调整期的结束日</summary>
        public const string MAX_DATA_MONTH = "9999-12-31";
        public const string MSG_EXIST_S1 = "' start of the latest adjustment: a later start date is required.";

        public const string SELECT_ADJUST_LOGS = "select id,strExchange,startdate,stopdate,rate from syscurrencyadjustlog where strExchange='";
        public const string DELETE_ADJUST_LOGS = "delete from syscurrencyadjustlog where strExchange='";
        /// <summary>最近一次调整的开始日</summary>
        public const string SELECT_LAST = "select max(startdate) from syscurrencyadjustlog where strExchange='";

        /// <summary>新增调整日志：交易名、开始日、结束日、汇率，返回新日志的ID</summary>
        public const string SELECT_OVERLAP = "insert into syscurrencyadjustlog(strExchange,startdate,stopdate,rate) values('";
        public const string SQL_EXCHANGE_END = "',";
        public const string SQL_SEPARATOR = ",";
        public const string SELECT_OVERLAP_END = ");select @@IDENTITY";

        /// <summary>结束上一调整期：结束日、交易名、上一期开始日</summary>
        public const string UPDATE_PREVIOUS_LOG = "update syscurrencyadjustlog set stopdate=";
        public const string WHERE_EXCHANGE = " where strExchange='";
        public const string WHERE_LAST_STOP = "' and startdate=";

        /// <summary>修改调整日志：开始日、汇率、ID</summary>
        public const string UPDATE_ADJUSTLOG = "update syscurrencyadjustlog set startdate=";
        public const string SET_ADJUSTRATE = ",rate=";
        public const string SET_ID = " where id=";
        /// <summary>指定日志的上一期日志ID：交易名、日志ID</summary>
        public const string SELECT_OVERLAP_OLD = "select max(b.id) from syscurrencyadjustlog a,syscurrencyadjustlog b where b.strExchange='";
        public const string SET_OLDLOG_STARTDATE = "' and b.startdate<a.startdate and a.id=";

        /// <summary>指定日志之后是否还有日志：交易名、日志ID</summary>
        public const string SELECT_LAST_ID = "select top 1 id from syscurrencyadjustlog where strExchange='";
        public const string SELECT_LAST_ID_ID = "' and id>";
        public const string DELETE_ADJUST_LOG = "delete from syscurrencyadjustlog where id=";
        public const string SELECT_ADJUST_LOG = "select id,strExchange,startdate,stopdate,rate from syscurrencyadjustlog where id=";

        /// <summary>最近一次调整的汇率：交易名</summary>
        public const string SELECT_SYSRATE = "select top 1 rate from syscurrencyadjustlog where strExchange='";
        public const string WHERE_ADJUST_LON = "' order by startdate desc";
        /// <summary>更新外币汇率：汇率、交易名</summary>
        public const string UPDATE_SYSRATE = "update syscurrency set rate=";
    }

    /// <summary>
    /// 外币档案的字段名
    /// </summary>
    public static class EntityCurrency
    {
        /// <summary>外币档案的交易名(主键)</summary>
        public const string SYSCURRENCY_STREXCHANGE = "strExchange";
        /// <summary>相关表中引用外币交易名的字段</summary>
        public const string RELATIVE_BASEITEM_FIELD = "strExchange";
    }
}
