/*
 * Loads, queries and saves the settings of one voucher type, stored as rows of vDesVoucherType,
 * through the query helpers inherited from BaseData. LoadVoucherTypeItem copies one row into the
 * private fields, and the properties expose those fields; an empty name resets them to defaults
 * instead. The lookup methods each run their own query and do not depend on loaded state, except
 * ExistsVoucherName, which reads a flag set by the last successful load. SaveVoucherType writes an
 * edited table back in a transaction, first handing it to a data-exchange task when one is needed.
 * Every string value placed in SQL passes through SqlValue.
 */
using System;
using System.Data;
using System.Data.Common;

using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Entity;


namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 单据设计
    /// </summary>
    public class VoucherType : BaseData
    {
        #region Filed
        /// <summary>
        /// 是否有停用的
        /// </summary>
        bool hadstopflag;
        /// <summary>
        /// Text settings read from the vDesVoucherType columns of the same meaning; the empty-name
        /// load resets each of them to "".
        /// </summary>
        string cvouchername,  //单据名称
            cappname,//所属模块
            ccodeprefix0,  //编码规则前缀0
            ccodeprefix1, //编码规则前缀1
            ccodeprefix2,  //编码规则前缀2
            cuserdefineprefix,  //编码规则自定义前缀
            cvouchershowname, //单据显示名称
            csimplename,  //简化名
            cdateformat;  //编码规则用户自定义日期格式
        /// <summary>
        /// Integer flags copied as they are from their columns. Only ipricestyle is turned into an
        /// enum, by PriceStyle, and no range check is made on any of them.
        /// </summary>
        int irdflag,
            irdflagvirtual,
            iopflag,
            icoststyle,
            irpableflag,
            irpflag,
            iprerpflag,
            ipayflag,
            ioutprocess,
            ipricestyle,   //价格计算方式
            iserialdecimal,  //编码规则流水号位数
            iserialstartid;
        /// <summary>
        /// Core switches: stop state and the automatic numbering rules. The empty-name load resets
        /// all three to false.
        /// </summary>
        bool bstflag,  //是否停用状态
            bautocreatecode,  //编码规则 是否自动生成编号
            ballowchangecodebyuser;  //编码规则 是否允许人工修改编号
        /// <summary>
        /// Public as well as wrapped by InventoryType, so callers can set the raw number without
        /// going through the enum cast.
        /// </summary>
        public int iinvtype;
        /// <summary>
        /// Raw value behind CustomerType, loaded from the customertype column.
        /// </summary>
        public int icustype;
        /// <summary>
        /// Also reachable through AutoAudit and RPCash. The empty-name load sets both to false.
        /// </summary>
        public bool bautoaudit,
            brpcash;
        //打印标签控制
        bool balloweditimage,  //是否允许修改图片
            bimagefromftp,  //图片的资源是否在FTP上
            ballowprintbeforeaudit;  //是否允许未审核先打印

        /// <summary>
        /// Loaded from bAutofetchcost, exposed as AutoFetchCost.
        /// </summary>
        bool bautofetchcost; //是否自动提取成本价
        /// <summary>
        /// Loaded from iOrderBy, exposed as OrderBy.
        /// </summary>
        int iorderby;  //启用编码排序方式
        //出入库管理
        bool bwhcheck, //是否出入库管理
            bacccheck, //是否使用账套管理        
            ballowreddata;  //允许使用红冲记录
        /// <summary>
        /// Name of a related voucher, read from cRelationVoucherName. The empty-name load sets it
        /// to "".
        /// </summary>
        string crelationvouchername;  //已被当前节点控制的单据

        /// <summary>
        /// Loaded from bFinishFlag, but the empty-name load does not reset it, so it keeps the
        /// value from any earlier load.
        /// </summary>
        bool bfinishflag;  //是否管理订单完结标志
        /// <summary>
        /// Read from cFinishText; not reset by the empty-name load.
        /// </summary>
        string cfinishtext;    //订单完结标志文本
        /// <summary>
        /// Read from cReStartText; not reset by the empty-name load.
        /// </summary>
        string crestarttext;   //取消完成标志文本

        /// <summary>
        /// Filled from the bdisabletaxedprint column. The empty-name load sets it to true, not
        /// false.
        /// </summary>
        bool bdisableprintafterfinish; //不允许打印未审核的数据

        /// <summary>
        /// 0 means no check. Any positive value turns on NeedPersonCheck, and the exact number is
        /// kept for PersonCheckType. Read only when the personcheck column exists.
        /// </summary>
        int ipsncheck;   //人员检查24.01.27
        /// <summary>
        /// A value of 2 gives true, while 0 or a negative value gives false.
        /// </summary>
        public bool NeedPersonCheck { get { return ipsncheck > 0; } }
        public int PersonCheckType { get { return ipsncheck; } set { ipsncheck = value; } }

        /// <summary>
        /// Stored as 1 or 0 by AllowPayInOrder. When loaded from the payinorder column, any
        /// positive value counts as true.
        /// </summary>
        int ipayinorder;

        //20241027新增字段 备用
        int iflag1, iflag2, iflag3;

        #endregion

        #region DbAdapter
        /// <summary>
        /// Created on the first SaveVoucherType call and kept for later saves on this instance.
        /// </summary>
        private DbDataAdapter daUpdate;
        #endregion

        #region Properties
        public string VoucherName { get { return cvouchername; } set { cvouchername = value; } }
        public string AppName { get { return cappname; } set { cappname = value; } }
        public int RDflag { get { return irdflag; } set { irdflag = value; } }
        public int RDflagVirtual { get { return irdflagvirtual; } set { irdflagvirtual = value; } }
        public int OpFlag { get { return iopflag; } set { iopflag = value; } }
        public int CostStyle { get { return icoststyle; } set { icoststyle = value; } }
        public int RPableflag { get { return irpableflag; } set { irpableflag = value; } }
        public int RPflag { get { return irpflag; } set { irpflag = value; } }
        public int PreRPflag { get { return iprerpflag; } set { iprerpflag = value; } }
        public int Payflag { get { return ipayflag; } set { ipayflag = value; } }
        public int OutProcess { get { return ioutprocess; } set { ioutprocess = value; } }
        /// <summary>
        /// Casts in both directions with no check, so a stored integer outside PriceEnum still
        /// comes back as that raw enum value.
        /// </summary>
        public PriceEnum PriceStyle { get { return (PriceEnum)ipricestyle; } set { ipricestyle = (int)value; } }
        public string VoucherShowName { get { return cvouchershowname; } set { cvouchershowname = value; } }
        public string SimpleName { get { return csimplename; } set { csimplename = value; } }
        public string CodePrefix0 { get { return ccodeprefix0; } set { ccodeprefix0 = value; } }
        public string CodePrefix1 { get { return ccodeprefix1; } set { ccodeprefix1 = value; } }
        public string CodePrefix2 { get { return ccodeprefix2; } set { ccodeprefix2 = value; } }
        public string UserDefinePrefix { get { return cuserdefineprefix; } set { cuserdefineprefix = value; } }
        public string DateFormat { get { return cdateformat; } set { cdateformat = value; } }
        public int SerialDecimal { get { return iserialdecimal; } set { iserialdecimal = value; } }
        public int SerialStartID { get { return iserialstartid; } set { iserialstartid = value; } }
        public bool STflag { get { return bstflag; } set { bstflag = value; } }
        public bool AutoCreateCode { get { return bautocreatecode; } set { bautocreatecode = value; } }
        public bool AllowChangeCodebyUser { get { return ballowchangecodebyuser; } set { ballowchangecodebyuser = value; } }
        /// <summary>
        /// Same unchecked cast as PriceStyle, over the public iinvtype field.
        /// </summary>
        public InventoryEnum InventoryType { get { return (InventoryEnum)iinvtype; } set { iinvtype = (int)value; } }
        public CustomerEnum CustomerType { get { return (CustomerEnum)icustype; } set { icustype = (int)value; } }
        public bool AutoAudit { get { return bautoaudit; } set { bautoaudit = value; } }
        public bool RPCash { get { return brpcash; } set { brpcash = value; } }
        public bool AllowEditImage { get { return balloweditimage; } set { balloweditimage = value; } }
        public bool ImageFromFTPResource { get { return bimagefromftp; } set { bimagefromftp = value; } }
        public bool AllowPrintBeforeAudit { get { return ballowprintbeforeaudit; } set { ballowprintbeforeaudit = value; } }
        public bool DisablePrintAfterFinish { get { return bdisableprintafterfinish; } set { bdisableprintafterfinish = value; } }
        public bool AutoFetchCost { get { return bautofetchcost; } set { bautofetchcost = value; } }
        public int OrderBy { get { return iorderby; } set { iorderby = value; } }
        public bool NeedWhCheck { get { return bwhcheck; } set { bwhcheck = value; } }
        public bool NeedAccCheck { get { return bacccheck; } set { bacccheck = value; } }
        public bool AllowRedItem { get { return ballowreddata; } set { ballowreddata = value; } }
        public string RelationVoucherName { get { return crelationvouchername; } set { crelationvouchername = value; } }
        public bool NeedFinishOrder { get { return bfinishflag; } set { bfinishflag = value; } }
        public string FinishFlagText { get { return cfinishtext; } set { cfinishtext = value; } }
        public string RestartFlagText { get { return crestarttext; } set { crestarttext = value; } }
        /// <summary>
        /// The setter stores 1 for true and 0 for false. Reading from a loaded value of 3 also
        /// gives true.
        /// </summary>
        public bool AllowPayInOrder { get { return ipayinorder > 0; } set { ipayinorder = value ? 1 : 0; } }
        public int DefineFlag1 { get { return iflag1; } set { iflag1 = value; } }
        public int DefineFlag2 { get { return iflag2; } set { iflag2 = value; } }
        public int DefineFlag3 { get { return iflag3; } set { iflag3 = value; } }

        #region 数据交换功能
        /// <summary>
        /// Stays null unless _initdataExchange found upload items. SaveVoucherType checks for null
        /// before using it.
        /// </summary>
        DataExchangeTask _dalChange=null;
        /// <summary>
        /// Makes the exchange setup run at most once per instance, whatever CheckHadUploadItem
        /// returned that time.
        /// </summary>
        bool _initedExchange=false;
        /// <summary>
        /// 初始化数据交换
        /// </summary>
        void _initdataExchange()
        {
            // Once initialised, later saves reuse the first decision and do not check for upload
            // items again.
            if (_initedExchange)
                return;
            // Only when upload items exist is an exchange task built on this instance's connection
            // for vDesVoucherType.
            if (DataExchangeTask.CheckHadUploadItem())
            {
                //创建数据交换的对象
                _dalChange = new DataExchangeTask(_conn, "vDesVoucherType");
            }
            // Set even when no task was created, so a false result is also remembered for the
            // instance's lifetime.
            _initedExchange = true;
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 单据类型(业务数据库)
        /// </summary>
        public VoucherType()
        {
            // _Init has an empty body, so this constructor only runs the base constructor.
            _Init();
        }

        /// <summary>
        /// 单据类型(使用指定的连接)
        /// </summary>
        /// <param name="connection">数据连接</param>
        public VoucherType(CLConnection connection)
            : base(connection)
        {
            // The given connection goes to the base class, so the queries and transactions of this
            // instance run on it.
            _Init();
        }

        /// <summary>
        /// 单据类型，并加载指定单据的设置
        /// </summary>
        /// <param name="voucherName">单据名称</param>
        /// <param name="connection">数据连接</param>
        public VoucherType(string voucherName, CLConnection connection)
            : this(connection)
        {
            // Loads right away, so this constructor throws when no row has that name, and an empty
            // name yields default settings.
            LoadVoucherTypeItem(voucherName);
        }
        #endregion
        #region 操作单据之前先得到该单据的操作对象
        /// <summary>
        /// 操作单据之前先得到该单据的操作对象
        /// </summary>
        void _Init()
        {
        }
        #endregion
        #endregion

        #region 字符串处理
        /// <summary>
        /// 生成SQL字符串常量，单引号转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static string SqlValue(string value)
        {
            // Wraps the text in single quotes and doubles any quote inside it. For example O'Neil
            // becomes 'O''Neil', and null becomes ''.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
        #endregion

        #region 加载单据类型
        /// <summary>
        ///  根据单据名称加载单据类型的设置
        /// </summary>
        /// <param name="voucherName"></param>
        public void LoadVoucherTypeItem(string voucherName)
        {
            // voucherName must not be null, because Length is read on it. An empty name loads no
            // row and puts the fields into a default state.
            if (voucherName.Length == 0)
            {
                cvouchername = "";
                cvouchershowname = "";
                csimplename = "";
                cappname = "";
                irdflag = 0;
                irdflagvirtual = 0;
                iopflag = 0;
                icoststyle = 0;
                irpableflag = 0;
                irpflag = 0;
                iprerpflag = 0;
                ipayflag = 0;
                ioutprocess = 0;
                ipricestyle = 0;
                ccodeprefix0 = "";
                ccodeprefix1 = "";
                ccodeprefix2 = "";
                cuserdefineprefix = "";
                cdateformat = "";
                iserialdecimal = 0;
                iserialstartid = 0;
                bstflag = false;
                bautocreatecode = false;
                ballowchangecodebyuser = false;
                iinvtype = 0;
                icustype = 0;
                bautoaudit = false;
                crelationvouchername = "";

                bwhcheck = false;
                bacccheck = false;
                // Unlike most flags, red records and printing before audit default to allowed
                // (true) here.
                ballowreddata = true;
                brpcash = false;
                ipsncheck = 0;
                bautofetchcost = false;
                ipayinorder = 0;
                iorderby = 0;
                balloweditimage = false;
                bimagefromftp = false;
                ballowprintbeforeaudit = true;
                // This default is true as well, the reverse of most of the boolean resets above.
                bdisableprintafterfinish = true;

                iflag1 = 0;
                iflag2 = 0;
                iflag3 = 0;

                // Returns before any query, so hadstopflag and the finish-order fields keep their
                // earlier values.
                return;
            }
            // Reads every column of the matching rows. Only the first row is used below.
            DataTable dt=ExecuteTable(" select * from vDesVoucherType where cVoucherName = " + SqlValue(voucherName));

            // Zero rows leads to the exception at the end; with duplicate names, only the first
            // row returned is loaded.
            if (dt.Rows.Count > 0)
            {
                // Each TypeConvert call turns the column value into the field's type, and a
                // missing mandatory column makes the indexer throw.
                DataRow o = dt.Rows[0];
                cvouchername = TypeConvert.ToString(o["cVoucherName"]);
                ////单据显示名称
                cvouchershowname = TypeConvert.ToString(o["cVouchershowname"]);
                //简化名
                csimplename = TypeConvert.ToString(o["csimplename"]);
                //所属模块
                cappname = TypeConvert.ToString(o["cappname"]);
                //剔单
                irdflag = TypeConvert.ToInt(o["iRDFlag"]);
                //虚拟剔单
                irdflagvirtual = TypeConvert.ToInt(o["iRDFlagVirtual"]);
                //单据操作
                iopflag = TypeConvert.ToInt(o["iOpFlag"]);
                //成本计算方式
                icoststyle = TypeConvert.ToInt(o["iCostStyle"]);
                //应收应付类型标记
                irpableflag = TypeConvert.ToInt(o["iRpableFlag"]);
                //应收应付类型标记
                irpflag = TypeConvert.ToInt(o["iRPFlag"]);
                //预收预付类型标记
                iprerpflag = TypeConvert.ToInt(o["iPreRPFlag"]);
                //付款类型标记
                ipayflag = TypeConvert.ToInt(o["iPayFlag"]);
                //是否进行出入库管理
                ioutprocess = TypeConvert.ToInt(o["iOutProcess"]);
                //价格计算方式
                ipricestyle = TypeConvert.ToInt(o["iPriceStyle"]);
                //自动生成编号
                ccodeprefix0 = TypeConvert.ToString(o["cCodePrefix0"]);
                // cCodePrefix1 and cCodePrefix2 follow cCodePrefix0 and fill the next two prefix
                // fields.
                ccodeprefix1 = TypeConvert.ToString(o["cCodePrefix1"]);
                ccodeprefix2 = TypeConvert.ToString(o["cCodePrefix2"]);
                //用户自定义编码前缀
                cuserdefineprefix = TypeConvert.ToString(o["cUserDefinePrefix"]);                
                //编码规则用户自定义日期格式
                cdateformat = TypeConvert.ToString(o["cDateFormat"]);
                //编码规则编号流水号是否从编号中确定
                iserialstartid = TypeConvert.ToInt(o["iSerialStartid"]);
                //编码规则编号流水号位数
                iserialdecimal = TypeConvert.ToInt(o["iSerialDecimal"]);                
                //状态
                bstflag = TypeConvert.ToBool(o["bStFlag"]);
                // Read from the bwhcheck column and exposed as NeedWhCheck.
                bwhcheck = TypeConvert.ToBool(o["bwhcheck"]);
                //编码规则是否自动生成编号
                bautocreatecode = TypeConvert.ToBool(o["bAutocreateCode"]);
                //是否允许手工修改
                ballowchangecodebyuser = TypeConvert.ToBool(o["bAllowchangebyuser"]);
                //是否自动审核
                bautoaudit = TypeConvert.ToBool(o["bautoaudit"]);              
                //进入打印功能，是否允许修改图片
                balloweditimage = TypeConvert.ToBool(o["bAllowchangeimage"]);
                //打印标签控制  是否在ftp取得图片路径   图片是不是在ftp上面,针对图片路径的
                bimagefromftp = TypeConvert.ToBool(o["bImagefromFtp"]);
                //是否允许未审核的先打印
                ballowprintbeforeaudit = TypeConvert.ToBool(o["bAllowprintbeforeaudit"]);

                //是否允许使用账套管理
                bacccheck = TypeConvert.ToBool(o["bacccheck"]);
                //已被当前节点控制的单据
                crelationvouchername = TypeConvert.ToString(o["cRelationVoucherName"]);               

                // The finish-order flag and its two labels are filled together from their three
                // columns.
                bfinishflag = TypeConvert.ToBool(o["bFinishFlag"]);
                cfinishtext = TypeConvert.ToString(o["cFinishText"]);
                crestarttext = TypeConvert.ToString(o["cReStartText"]);
                ////成本价管理
                bautofetchcost = TypeConvert.ToBool(o["bAutofetchcost"]);
                ////启用编码排序方式
                iorderby = TypeConvert.ToInt(o["iOrderBy"]);
                ////允许红色开单
                ballowreddata = TypeConvert.ToBool(o["balloworedrecord"]);

                //现金支付
                brpcash = TypeConvert.ToBool(o["rpcash"]);

                // DisablePrintAfterFinish takes its value from the bdisabletaxedprint column.
                bdisableprintafterfinish = TypeConvert.ToBool(o["bdisabletaxedprint"]);

                // Raw integers; InventoryType and CustomerType cast them to their enums when read.
                iinvtype = TypeConvert.ToInt(o["inventorytype"]);
                icustype = TypeConvert.ToInt(o["customertype"]);

                // personcheck, payinorder and the iFlag columns are optional. When a column is
                // absent, its field keeps its current value.
                if (dt.Columns.Contains("personcheck"))
                    ipsncheck = TypeConvert.ToInt(o["personcheck"]);

                if (dt.Columns.Contains("payinorder"))
                    ipayinorder = TypeConvert.ToInt(o["payinorder"]);

                // iFlag1 stands for all three: when it exists, iFlag2 and iFlag3 are read from the
                // same row without their own checks.
                if (dt.Columns.Contains("iFlag1"))
                {
                    iflag1 = TypeConvert.ToInt(o["iFlag1"]);
                    iflag2 = TypeConvert.ToInt(o["iFlag2"]);
                    iflag3 = TypeConvert.ToInt(o["iFlag3"]);
                }

                // Records whether stop data exists, which decides whether ExistsVoucherName adds
                // the bstop=0 condition.
                hadstopflag = dt.Columns.Contains("bStop");
            }
            else
            {
                // A non-empty name with no matching row is an error rather than a reset to
                // defaults.
                throw new Exception("该单据对象不存在");
            }
        }
        #endregion

        #region public方法
        /// <summary>
        /// 根据所给出的单据名称返回单据显示名称，getContent="cVouchershowname"
        /// </summary>
        /// <param name="voucherName"></param>
        /// <returns></returns>
        public string GetVoucherTypeShowName(string voucherName)
        {
            // Runs a scalar query by internal name and converts the result with
            // TypeConvert.ToString. The loaded fields are not touched.
            string sqlCmd = " select cVouchershowname from vDesVoucherType where cVoucherName = " + SqlValue(voucherName);
            return TypeConvert.ToString(this.ExecuteScalar(sqlCmd));
        }

        /// <summary>
        /// 根据所给出的单据显示名称返回单据名称，getContent="cVoucherName"
        /// </summary>
        /// <param name="voucherShowName"></param>
        /// <returns></returns>
        public string GetVoucherTypeName(string voucherShowName)
        {
            // The reverse lookup of GetVoucherTypeShowName. If several rows share the show name,
            // the result is whatever row the scalar query returns first.
            string sqlCmd = " select cVoucherName from vDesVoucherType where cVouchershowname = " + SqlValue(voucherShowName);
            return TypeConvert.ToString(this.ExecuteScalar(sqlCmd));
        }

        /// <summary>
        /// 根据所给出的单据名称返回单模块名称，getContent="cappname"
        /// </summary>
        /// <param name="voucherName"></param>
        /// <returns></returns>
        public string GetAppName(string voucherName)
        {
            // Same scalar pattern as above, returning the module column for the given internal
            // name.
            string sqlCmd = " select cappname from vDesVoucherType where cVoucherName = " + SqlValue(voucherName);
            return TypeConvert.ToString(this.ExecuteScalar(sqlCmd));
        }

        /// <summary>
        /// 根据所给出的单据显示名称返回分化号，getContent="cSubId"
        /// </summary>
        /// <param name="voucherShowName"></param>
        /// <param name="defaultSubId"></param>
        /// <returns></returns>
        public string GetSubId(string voucherShowName, string defaultSubId)
        {
            // Several voucher types may share one show name, so all their sub ids are fetched
            // together with each row's module name.
            DataTable dt = ExecuteTable(" select cSubId, cappname from vDesVoucherType where cVouchershowname = "
                + SqlValue(voucherShowName));
            if (dt.Rows.Count == 1)   //如果只有一笔数据 则返回单一的分化号
            {
                // Only the first two characters of cSubId are used, upper-cased, and a value
                // shorter than two characters gives the default sub id. A single row whose prefix is
                // "AC" is mapped by module name instead, for example "AppB" gives "A2".
                String sSubId = TypeConvert.ToString(dt.Rows[0][0]);
                // For example, "X" gives defaultSubId, while "sd01" becomes "SD".
                if (sSubId.Length < 2)
                    return defaultSubId;
                sSubId = sSubId.Substring(0, 2).ToUpper();
                if (sSubId != "AC")
                    return sSubId;

                // Reached only when the prefix is "AC". A module name outside the listed cases
                // leaves "AC" as the result.
                string sAppName = dt.Rows[0][1].ToString();
                switch (sAppName)
                {
                    case "AppA":
                        return "A1";
                    case "AppB":
                        return "A2";
                    case "AppC":
                        return "A3";
                    case "AppD":
                        return "A4";
                    default:
                        return sSubId;
                }
            }
            //没数据 返回默认的分化号
            if (dt.Rows.Count <= 1)
                return defaultSubId;

            // With two or more rows, the first row whose cSubId is not empty wins, and it gets no
            // module mapping. For example, rows "" and "pd7" give "PD".
            DataRow[] rows = dt.Select("cSubId <> ''");
            // If every matching row has an empty sub id, the default is returned.
            if (rows.Length <= 0)
                return defaultSubId;
            return TypeConvert.ToString(rows[0][0]).Substring(0, 2).ToUpper();
        }

        /// <summary>
        /// 根据所给出编码规则项目名返回编码规则中间固定部分前缀
        /// </summary>
        /// <param name="itemNameCN"></param>
        /// <param name="itemValue"></param>
        /// <returns></returns>
        public string GetCodePrefix(string itemNameCN, string itemValue)
        {
            // Both parts stay empty for an unknown item name, which is caught by the length check
            // after the switch.
            string selectItem = "";
            string keyField = "";
            // Each known item name picks its own table and key column. The prefix column is
            // cCodePrefix in all of them.
            switch (itemNameCN)
            {
                case "ItemA":
                    {
                        selectItem = "cCodePrefix from BseItemA";
                        keyField = "cItemCodeA";
                        break;
                    }
                case "ItemB":
                    {
                        selectItem = "cCodePrefix from BseItemB";
                        keyField = "cItemCodeB";
                        break;
                    }
                case "ItemC":
                    {
                        selectItem = "cCodePrefix from BseItemC";
                        keyField = "cItemCodeC";
                        break;
                    }
                case "ItemD":
                    {
                        selectItem = "cCodePrefix from BseItemD";
                        keyField = "cItemCodeD";
                        break;
                    }
                case "ItemE":
                    {
                        selectItem = "cCodePrefix from BseItemE";
                        keyField = "cItemCodeE";
                        break;
                    }
                default:
                    {
                        break;
                    }

            }

            // An unrecognised item name returns an empty string without any query.
            if (selectItem.Length == 0 || keyField.Length == 0)
            {
                return string.Empty;
            }

            // For "ItemA" this builds " select cCodePrefix from BseItemA", then the inherited
            // lock-hint text, then " where cItemCodeA = " and the quoted value.
            string[] ss = new string[] { " select ", selectItem, GetWithNoLockInSqlString, " where ", keyField, " = ", SqlValue(itemValue) };
            object o = ExecuteScalar(string.Concat(ss));
            return TypeConvert.ToString(o);
        }

        /// <summary>
        /// 判断该对象是否是流程化对象
        /// </summary>
        /// <param name="voucherShowName"></param>
        /// <returns></returns>
        public bool IsEAObject(string voucherShowName)
        {
            // Databases without the BseModel table never have flow objects, so no query is run on
            // them.
            if (!this.ExistTable("BseModel"))
            {
                return false;
            }
            // True when the scalar query returns a non-null value, meaning an active (bStFlag = 0)
            // BseModel row is linked to this show name.
            return !(null == this.ExecuteScalar(" select * from BseModel where clinkojbect =" + SqlValue(voucherShowName) + " and bStFlag = 0 "));
        }

        /// <summary>
        /// 根据所给出的单据名称  判断所需仓库管理标志
        /// </summary>
        /// <param name="voucherName"></param>
        /// <returns></returns>
        public bool CheckTypeNeedWhCheck(string voucherName)
        {
            // Reads the flag straight from the database, independent of NeedWhCheck on the loaded
            // instance.
            string sqlCmd = " select bwhcheck from vDesVoucherType where cVoucherName = " + SqlValue(voucherName);
            return TypeConvert.ToBool(this.ExecuteScalar(sqlCmd));
        }

        /// <summary>
        /// 查询vDesVoucherType返回整张表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherTypeList()
        {
            // When bStop exists, a computed column named 停用 is added: '是' for bstop = 1 and '否'
            // otherwise. Without bStop, only the view's own columns come back.
            string strSql = "select *" + (ExistCol("vDesVoucherType", "bStop") ? ",case when bstop=1 then '是' else '否' end as 停用" : "")
                + " from vDesVoucherType order by cvouchershowname";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 返回统计以及窗体列表中操作数据的时候需要的数据集
        /// 不需要编号的单据不能出现在此列表中 不影响窗体上的单据列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherTypeListOfRDRecord()
        {
            // Keeps only active types (bstflag = 0) with an address that is not null and not a
            // single space, sorted by show name.
            return ExecuteTable("select * from vDesVoucherType where caddress is not null and caddress <> ' ' and bstflag = 0 order by cvouchershowname");
        }

        /// <summary>
        /// 从数据库中通过单据显示名称 查询vDesVoucherType返回多行表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherTypebyShowName(string voucherShowName)
        {
            // Can return several rows, since the show name is not the key used elsewhere.
            return ExecuteTable("select * from vDesVoucherType where cVouchershowname = " + SqlValue(voucherShowName));
        }

        /// <summary>
        /// 根据单据名称查询vDesVoucherType
        /// </summary>
        /// <returns></returns>
        public DataTable LoadVoucherTypeRowByName(string voucherName)
        {
            // Reads the same row as LoadVoucherTypeItem but returns it as a table, without
            // touching the fields.
            return ExecuteTable(" select * from vDesVoucherType where cVoucherName = " + SqlValue(voucherName));
        }

        /// <summary>
        /// 保存数据集   此功能用于编码规则界面
        /// </summary>
        /// <param name="tblVoucherType"></param>
        public void SaveVoucherType(System.Data.DataTable tblVoucherType)
        {
            // The adapter is built once for vDesVoucherType and reused by later saves, whatever
            // table is passed in.
            if (daUpdate == null)
            {
                daUpdate = CreateDataAdapter("vDesVoucherType", string.Empty, false);
            }
            // The transaction begins before the exchange setup, so a failure in that setup also
            // rolls back.
            BeginTran();
            try
            {
                _initdataExchange();

                // The exchange task receives the table before UpdateDataTable runs, so it sees the
                // rows as they were edited, ahead of the write.
                if (_dalChange != null && _dalChange.NeedExchange)
                {
                    //处理变更数据
                    _dalChange.CreateNewExchangeTask(tblVoucherType);
                }
                UpdateDataTable(daUpdate, tblVoucherType, "vDesVoucherType");
                this.CommitTran();

                // If the connection still reports a transaction after the commit, AcceptChanges is
                // skipped and the rows stay marked as changed.
                if (!_conn.HasTransaction)
                {
                    tblVoucherType.AcceptChanges();
                }
            }
            catch
            {
                // Any failure in exchange, update or commit rolls back, and throw; passes the
                // original exception on to the caller.
                this.RollbackTran();
                throw;
            }
        }
        #endregion

        #region 禁止数据库中已经存在相同的单据名
        /// <summary>
        /// 禁止数据库中已经存在相同的单据名
        /// </summary>
        /// <param name="voucherName"></param>
        /// <returns></returns>
        public bool ExistsVoucherName(String voucherName)
        {
            // True when a row with this name exists. After a load that found bStop, rows with
            // bstop other than 0 are not counted, so a stopped voucher's name is reported as free.
            return !(null == this.ExecuteScalar(" select cVoucherName from vDesVoucherType where cVoucherName = " + SqlValue(voucherName)
                + (hadstopflag ? " and bstop=0": "")
            ));
        }
        #endregion
    }
}
