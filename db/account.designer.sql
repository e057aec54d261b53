-- TALVITOR account-set (operation) database: the tables, views, procedures and functions
-- that the DAL's Designer, EA and Msg classes reach on the operation connection, with the rows
-- their jobs need. Plain T-SQL; batches end with GO.

-- Tables that the classes save through generated adapters take NULL in the columns a caller
-- leaves empty, so their columns other than the keys and required names are nullable.

-- ---------------------------------------------------------------------------------------------
-- Query design (Designer.Query): the queries, items and source tables are the tables QueryApply
-- runs (qrydict, qrydict_detail, qrydict_table, below)
-- ---------------------------------------------------------------------------------------------
CREATE SCHEMA Designer
GO

CREATE TABLE Designer.DataType (
    DataType      int           NOT NULL PRIMARY KEY,
    DataTypeName  nvarchar(50)  NOT NULL,
    SortIndex     int           NOT NULL DEFAULT 0
)
GO
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (1, N'字符串', 1)
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (2, N'正整数', 2)
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (3, N'整数', 3)
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (4, N'数值', 4)
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (5, N'日期', 5)
INSERT INTO Designer.DataType (DataType, DataTypeName, SortIndex) VALUES (6, N'逻辑', 6)
GO

-- Voucher types used by filled-in drafts (Query.LoadVoucherTypesOfRDRecord).
CREATE TABLE Designer.RDRecord (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    VoucherType  nvarchar(50)  NOT NULL DEFAULT '',
    VoucherCode  nvarchar(50)  NULL
)
GO

CREATE TABLE Designer.Images (
    ImageIndex  int             NOT NULL PRIMARY KEY,
    ImageData   varbinary(max)  NULL
)
GO

-- Filter rules and column sets kept per query (removed by Query.DeleteQuery).
CREATE TABLE Sys.ColFilterChooseRule (
    QueryId   int            NOT NULL,
    RuleName  nvarchar(50)   NOT NULL,
    RuleText  nvarchar(max)  NULL
)
GO

CREATE TABLE Sys.ColumnSet (
    QueryId     int            NOT NULL,
    UserCode    nvarchar(20)   NOT NULL DEFAULT '',
    ColumnText  nvarchar(max)  NULL
)
GO

-- Copies a query with its items and source tables under a new code; returns the new id.
CREATE PROCEDURE Designer.UP_CopyQuery
    @iQryId_src int, @cQueryName nvarchar(50)
AS
BEGIN
    DECLARE @newId int
    SELECT @newId = ISNULL(MAX(iQryId), 0) + 1 FROM qrydict
    IF @newId < 10001 SET @newId = 10001
    SELECT * INTO #q FROM qrydict WHERE iQryId = @iQryId_src
    UPDATE #q SET iQryId = @newId, cQueryName = @cQueryName, cHjCaption = @cQueryName
    INSERT INTO qrydict SELECT * FROM #q
    SELECT * INTO #i FROM qrydict_detail WHERE iqryid = @iQryId_src
    UPDATE #i SET iqryid = @newId
    INSERT INTO qrydict_detail SELECT * FROM #i
    SELECT * INTO #t FROM qrydict_table WHERE iQryId = @iQryId_src
    UPDATE #t SET iQryId = @newId
    INSERT INTO qrydict_table SELECT * FROM #t
    SELECT @newId
END
GO

-- Tables that designers may pick (Query.LoadRefTableList, GetTableNameCN).
CREATE TABLE Sys_AllTables (
    TableName       nvarchar(100)  NOT NULL PRIMARY KEY,
    TableNameCN     nvarchar(100)  NOT NULL,
    IsVoucherClass  bit            NOT NULL DEFAULT 0,
    IsStop          bit            NOT NULL DEFAULT 0,
    SortIndex       int            NOT NULL DEFAULT 0
)
GO
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('C_USER', N'用户', 0, 0, 1)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('CL_ROLE', N'角色', 0, 0, 2)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('Card', N'表单', 1, 0, 3)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('CardItem', N'表单项目', 1, 0, 4)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('vDesVoucherType', N'单据类型', 1, 0, 5)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('Customer', N'客户', 0, 0, 6)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('customerclass', N'客户分类', 0, 0, 7)
INSERT INTO Sys_AllTables (TableName, TableNameCN, IsVoucherClass, IsStop, SortIndex) VALUES ('Inventory', N'存货', 0, 0, 8)
GO

-- The fields of those tables (Query.LoadSourceField); idatatype as DataTypeEnum, OuterQuery 1 hides
-- a field from the designers.
CREATE TABLE Sys_AllFields (
    TableName     nvarchar(100)  NOT NULL,
    iindex        int            NOT NULL DEFAULT 0,
    cfieldname    nvarchar(100)  NOT NULL,
    cfieldnamecn  nvarchar(100)  NOT NULL,
    idatatype     int            NOT NULL DEFAULT 1,
    OuterQuery    bit            NOT NULL DEFAULT 0,
    PRIMARY KEY (TableName, cfieldname)
)
GO
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('C_USER', 1, 'USERCODE', N'用户编码', 1)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('C_USER', 2, 'USERNAME', N'用户名称', 1)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('C_USER', 3, 'STATUS', N'状态', 3)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype, OuterQuery) VALUES ('C_USER', 4, 'PASSWORD', N'口令', 1, 1)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('CL_ROLE', 1, 'ROLE_CODE', N'角色编码', 1)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('CL_ROLE', 2, 'ROLE_NAME', N'角色名称', 1)
INSERT INTO Sys_AllFields (TableName, iindex, cfieldname, cfieldnamecn, idatatype) VALUES ('CL_ROLE', 3, 'DESCRIPTION', N'说明', 1)
GO

CREATE TABLE Sys_TableRelationShips (
    TableName       nvarchar(100)  NOT NULL,
    ParentTable     nvarchar(100)  NOT NULL,
    KeyField        nvarchar(100)  NOT NULL,
    ParentKeyField  nvarchar(100)  NOT NULL
)
GO
INSERT INTO Sys_TableRelationShips (TableName, ParentTable, KeyField, ParentKeyField) VALUES ('C_USERROLE', 'C_USER', 'USERID', 'USERID')
INSERT INTO Sys_TableRelationShips (TableName, ParentTable, KeyField, ParentKeyField) VALUES ('CardItem', 'Card', 'CardID', 'CardID')
GO

-- Data-right classes offered to query items (Query.LoadDataGrantList).
CREATE TABLE Sys_DataGrant (
    GrantCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    GrantName  nvarchar(50)  NOT NULL,
    SortIndex  int           NOT NULL DEFAULT 0
)
GO

-- Data exchange versions (Query.LoadSourceTable).
CREATE TABLE Sys_Account (
    AccountCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    AccountName  nvarchar(100) NOT NULL,
    Status       int           NOT NULL DEFAULT 1,
    SortIndex    int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE Inventory_SupplierPriceType (
    PriceType              nvarchar(50)  NOT NULL PRIMARY KEY,
    SortIndex              int           NOT NULL DEFAULT 0,
    RelationSupplierValue  nvarchar(50)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Running a designed query (Designer.QueryApply), print log
-- ---------------------------------------------------------------------------------------------
-- iCommandType 0 builds the select from the items, 1 runs the stored procedure cCommandText, 2
-- runs cCommandText as it is. The designer (Designer.Query) writes cqryname, cqrycaption, csubid,
-- cprimarytable, bneedpagesum, bneedsum into cQueryName, cHjCaption, cSub, cPrimaryFactTable,
-- bNeedHjRow, bNeedSumRow.
CREATE TABLE qrydict (
    iQryId              int            NOT NULL PRIMARY KEY,
    cQueryName          nvarchar(50)   NOT NULL,
    cSub                nvarchar(10)   NULL DEFAULT '',
    cHjCaption          nvarchar(100)  NULL,
    iCommandType        int            NULL DEFAULT 0,
    cCommandText        nvarchar(max)  NULL,
    cOriginalSelectSql  nvarchar(max)  NULL,
    cPrimaryFactTable   nvarchar(200)  NULL,
    cFactTablename      nvarchar(100)  NULL,
    bSysflag            bit            NULL DEFAULT 0,
    bChartReport        bit            NULL DEFAULT 0,
    cChartParas         nvarchar(500)  NULL,
    bAllowAutoGroup     bit            NULL DEFAULT 1,
    cHderFontFamily     nvarchar(50)   NULL,
    cBodyFontFamily     nvarchar(50)   NULL,
    cHeadFontFamily     nvarchar(50)   NULL,
    iHeaderRows         int            NULL DEFAULT 0,
    iHeaderCols         int            NULL DEFAULT 0,
    iTopRows            int            NULL DEFAULT 0,
    iTopCols            int            NULL DEFAULT 0,
    iBodyRows           int            NULL DEFAULT 0,
    iBodyFixRows        int            NULL DEFAULT 0,
    iBodyCols           int            NULL DEFAULT 0,
    iBodyPageRows       int            NULL DEFAULT 0,
    iBottomRows         int            NULL DEFAULT 0,
    iBottomCols         int            NULL DEFAULT 0,
    iFooterRows         int            NULL DEFAULT 0,
    iFooterCols         int            NULL DEFAULT 0,
    bNeedHjRow          bit            NULL DEFAULT 0,
    bNeedSumRow         bit            NULL DEFAULT 0,
    bAllowResetColumn   bit            NULL DEFAULT 0,
    bRelation           bit            NULL DEFAULT 0,
    cRelationTable      nvarchar(100)  NULL,
    cRelationColumn     nvarchar(100)  NULL,
    cRelationKeyColumn  nvarchar(100)  NULL,
    bPrintRowid         bit            NULL DEFAULT 0,
    cSumCaption         nvarchar(50)   NULL,
    iSumRowHeight       int            NULL DEFAULT 0,
    bSumDefaultFont     bit            NULL DEFAULT 1,
    cSumFontFamily      nvarchar(50)   NULL,
    iFixRows            int            NULL DEFAULT 1,
    iFixRowHeight       int            NULL DEFAULT 21,
    iRowHeight          int            NULL DEFAULT 21,
    iShowDataTime       int            NULL DEFAULT 0,
    iDataFrom           int            NULL DEFAULT 0,
    cParameter          nvarchar(500)  NULL,
    IsStop              bit            NULL DEFAULT 0,
    SortIndex           int            NULL DEFAULT 0
)
GO

-- The items as the query screens name them: bselect marks a column of the select; cgroupby is
-- 'group' (group by), 'var' (a column per value) or the filter part (Designer.FilterPart: WhereClause,
-- Having ...) whose condition is cfilter0 (cValue2..4 further OR-ed conditions); cqryfield is the
-- expression, ctblcode its table alias. QueryApply reads cqryfield, ctblcode, cgroupby, cordertype,
-- busuallyfilter, cfilter0, iindex as cExpCode, cTableAlias, cField, cSortFlag, bUsually, cValue1, iId.
-- Rows with IsSortTotalField = 1 are the query's parameter items (Query.LoadQueryParaItems).
CREATE TABLE qrydict_detail (
    iqryid                 int            NOT NULL,
    iindex                 int            NOT NULL,
    cfldcode               nvarchar(50)   NOT NULL,
    ccaption               nvarchar(100)  NULL,
    cqryfield              nvarchar(500)  NULL,
    ctblcode               nvarchar(50)   NULL,
    idatatype              int            NULL DEFAULT 1,
    bselect                bit            NULL DEFAULT 0,
    bvisible               bit            NULL DEFAULT 1,
    buse                   bit            NULL DEFAULT 1,
    bprint                 bit            NULL DEFAULT 1,
    bformula               bit            NULL DEFAULT 0,
    bsysflag               bit            NULL DEFAULT 0,
    cformat                nvarchar(50)   NULL,
    itextalign             int            NULL DEFAULT 0,
    icolpos                int            NULL DEFAULT 0,
    icolwidth              int            NULL DEFAULT 80,
    bfixed                 bit            NULL DEFAULT 0,
    bmergerow              bit            NULL DEFAULT 0,
    corder                 nvarchar(10)   NULL,
    cordertype             nvarchar(10)   NULL,
    iorderindex            int            NULL DEFAULT 0,
    cgroupby               nvarchar(50)   NULL,
    ineedsum               int            NULL DEFAULT 0,
    bneedsum               bit            NULL DEFAULT 0,
    bneedsubsum            bit            NULL DEFAULT 0,
    bfilterbyuser          bit            NULL DEFAULT 0,
    busuallyfilter         bit            NULL DEFAULT 0,
    bmustsel               bit            NULL DEFAULT 0,
    bsingle                bit            NULL DEFAULT 1,
    cfilter0               nvarchar(500)  NULL,
    cValue2                nvarchar(500)  NULL,
    cValue3                nvarchar(500)  NULL,
    cValue4                nvarchar(500)  NULL,
    bNoFilter              bit            NULL DEFAULT 0,
    cdefaultvalue          nvarchar(200)  NULL,
    irefertype             int            NULL DEFAULT 0,
    creferqry              nvarchar(100)  NULL,
    creferfilter           nvarchar(500)  NULL,
    creferlist             nvarchar(500)  NULL,
    cdatagrant             nvarchar(50)   NULL,
    iGrantCol              int            NULL DEFAULT 0,
    cParameter             nvarchar(100)  NULL,
    iOrder                 int            NULL DEFAULT 0,
    bHidden                bit            NULL DEFAULT 0,
    bDeleted               bit            NULL DEFAULT 0,
    iPrintPart             int            NULL DEFAULT 0,
    irow                   int            NULL DEFAULT 0,
    icol                   int            NULL DEFAULT 0,
    irowspan               int            NULL DEFAULT 1,
    icolspan               int            NULL DEFAULT 1,
    iwidth                 int            NULL DEFAULT 0,
    iheight                int            NULL DEFAULT 0,
    iimgindex              int            NULL DEFAULT 0,
    cfontfamily            nvarchar(200)  NULL,
    bhasborder             bit            NULL DEFAULT 0,
    ItemCode               int            NULL DEFAULT 0,
    ItemName               nvarchar(100)  NULL,
    ItemDataIndex          int            NULL DEFAULT 0,
    SQLString              nvarchar(max)  NULL,
    ParaType               int            NULL DEFAULT 0,
    ParaValue              nvarchar(200)  NULL,
    [Precision]            int            NULL DEFAULT 0,
    ShowAlign              int            NULL DEFAULT 0,
    ShowData               bit            NULL DEFAULT 1,
    ShowOrder              int            NULL DEFAULT 0,
    ShowZeroIsEmpty        bit            NULL DEFAULT 0,
    UseThousandsSeparator  int            NULL DEFAULT 0,
    AddNew                 int            NULL DEFAULT 0,
    Edit                   int            NULL DEFAULT 0,
    IsData                 bit            NULL DEFAULT 1,
    IsHide                 bit            NULL DEFAULT 0,
    IsNameField            bit            NULL DEFAULT 0,
    IsParameter            bit            NULL DEFAULT 0,
    IsReadOnly             bit            NULL DEFAULT 0,
    IsSortTotalField       bit            NULL DEFAULT 0,
    PRIMARY KEY (iqryid, iindex)
)
GO

-- The first row gives the base table (cFieldName cAlias); every row joins cJoinTable cJoinAlias
-- on cJoinColumn1 = cJoinColumn2 [and 3 = 4] [and 5 = 6] [and cJoinCondition]. The designer writes
-- irelationindex, cprimarytbl, cprimarytblalias, csubtbl, csubtblalias, crelationfilter, bmustsel into
-- iOrder, cFieldName, cAlias, cJoinTable, cJoinAlias, cJoinCondition, bMustJoin, and its join
-- columns cprimaryfld0..2 = csubfld0..2 into cJoinColumn1 = 2, 3 = 4, 5 = 6.
CREATE TABLE qrydict_table (
    iQryId          int            NOT NULL,
    iOrder          int            NOT NULL,
    cFieldName      nvarchar(100)  NOT NULL,
    cFieldCation    nvarchar(100)  NULL,
    cAlias          nvarchar(50)   NULL,
    cJoinType       nvarchar(20)   NULL,
    cJoinTable      nvarchar(100)  NULL,
    cJoinAlias      nvarchar(50)   NULL,
    cJoinColumn1    nvarchar(100)  NULL,
    cJoinColumn2    nvarchar(100)  NULL,
    cJoinColumn3    nvarchar(100)  NULL,
    cJoinColumn4    nvarchar(100)  NULL,
    cJoinColumn5    nvarchar(100)  NULL,
    cJoinColumn6    nvarchar(100)  NULL,
    cJoinCondition  nvarchar(500)  NULL,
    bMustJoin       bit            NULL DEFAULT 0,
    PRIMARY KEY (iQryId, iOrder)
)
GO

CREATE TABLE qrydict_action (
    iId          int            NOT NULL,
    iQryId       int            NOT NULL,
    cActionName  nvarchar(50)   NOT NULL,
    cCommand     nvarchar(200)  NULL,
    PRIMARY KEY (iQryId, iId)
)
GO

CREATE TABLE fmprintlog (
    iLogId      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cType       nvarchar(50)  NOT NULL,
    cCode       nvarchar(50)  NOT NULL,
    iMakerUser  int           NOT NULL DEFAULT 0,
    dPrintDate  datetime      NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE syspic (
    iPicIndex  int             NOT NULL PRIMARY KEY,
    iImageObj  varbinary(max)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Grid column settings (Designer.ColumnSet, GridColumnSetting)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE BDTable (
    TableCode  nvarchar(50)   NOT NULL PRIMARY KEY,
    TableName  nvarchar(100)  NULL
)
GO

-- UserCode '' holds the default layout, '#<module>' a named module layout.
CREATE TABLE BDTableColumn (
    TableCode          nvarchar(50)   NOT NULL,
    ColumName          nvarchar(50)   NOT NULL,
    UserCode           nvarchar(50)   NULL DEFAULT '',
    RefModule          nvarchar(500)  NULL,
    [Order]            int            NULL DEFAULT 0,
    ColumCaption       nvarchar(100)  NULL,
    DisableColumnSort  bit            NULL DEFAULT 0,
    Visible            bit            NULL DEFAULT 1,
    CanModify          bit            NULL DEFAULT 1,
    Width              int            NULL DEFAULT 80,
    DataType           int            NULL DEFAULT 0,
    SortType           nvarchar(10)   NULL,
    IsHide             bit            NULL DEFAULT 0,
    DecLength          int            NULL DEFAULT 0,
    CanEmpty           bit            NULL DEFAULT 1,
    ShowInNewRow       bit            NULL DEFAULT 0,
    IsSortBy           bit            NULL DEFAULT 0,
    FormulaSql         nvarchar(500)  NULL,
    ExcludeAutoFlush   bit            NULL DEFAULT 0,
    IsSum              bit            NULL DEFAULT 0,
    IsFormula          bit            NULL DEFAULT 0,
    ModuleName         nvarchar(50)   NULL,
    Row_ID             int            NULL,
    Def_ID             nvarchar(50)   NULL,
    Noc_No             int            NULL,
    DataChange_Date    datetime       NULL,
    Change_User_ID     nvarchar(50)   NULL,
    Update_User_ID     nvarchar(50)   NULL,
    qryId              int            NULL,
    cdefaultvalue      nvarchar(200)  NULL,
    id                 int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

CREATE TABLE BDTableColumn_Setting (
    TableCode    nvarchar(50)   NOT NULL,
    SettingName  nvarchar(50)   NOT NULL,
    SettingText  nvarchar(max)  NULL
)
GO

-- The select items of the designed queries, as ColumnSet.CreateColumnFromQuery registers them.
CREATE VIEW BDQuery AS
SELECT iqryid AS ID, iqryid AS Query_id, CAST(iqryid AS nvarchar(20)) AS Code,
       cfldcode AS AttrCode, ccaption AS AttrCaption, ctblcode AS TableCode
FROM qrydict_detail WHERE bselect = 1
GO

CREATE TABLE HRSetDict (
    TableCode  nvarchar(50)   NOT NULL,
    FieldCode  nvarchar(50)   NOT NULL,
    FieldName  nvarchar(100)  NULL,
    PRIMARY KEY (TableCode, FieldCode)
)
GO

CREATE TABLE BDKeywordRef (
    KeyRefCode             nvarchar(50)   NOT NULL,
    TableName              nvarchar(100)  NULL,
    TableCode              nvarchar(100)  NULL,
    LinkDepth              int            NOT NULL DEFAULT 0,
    LinkType               int            NOT NULL DEFAULT 0,
    RefParentLinkCol       nvarchar(100)  NULL,
    RefLinkTableCode       nvarchar(1000) NULL,
    RefCaptionFieldIDName  nvarchar(100)  NULL,
    RefCaptionFieldName    nvarchar(100)  NULL
)
GO

CREATE TABLE FW_GRIDCOLUMNSETTING (
    GRIDNAME     nvarchar(50)   NOT NULL,
    COLUMNNAME   nvarchar(50)   NOT NULL,
    CAPTION      nvarchar(100)  NULL,
    WIDTH        int            NULL DEFAULT 80,
    VISIBLE      int            NULL DEFAULT 1,
    SORTINDEX    int            NULL DEFAULT 0,
    PRIMARY KEY (GRIDNAME, COLUMNNAME)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Voucher types (Designer.VoucherType)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE vDesVoucherType (
    cVoucherName            nvarchar(50)   NOT NULL PRIMARY KEY,
    cVouchershowname        nvarchar(50)   NOT NULL,
    csimplename             nvarchar(20)   NULL,
    cappname                nvarchar(50)   NULL,
    cSubId                  nvarchar(10)   NULL,
    caddress                nvarchar(100)  NULL,
    iRDFlag                 int            NULL DEFAULT 0,
    iRDFlagVirtual          int            NULL DEFAULT 0,
    iOpFlag                 int            NULL DEFAULT 0,
    iCostStyle              int            NULL DEFAULT 0,
    iRpableFlag             int            NULL DEFAULT 0,
    iRPFlag                 int            NULL DEFAULT 0,
    iPreRPFlag              int            NULL DEFAULT 0,
    iPayFlag                int            NULL DEFAULT 0,
    iOutProcess             int            NULL DEFAULT 0,
    iPriceStyle             int            NULL DEFAULT 0,
    cCodePrefix0            nvarchar(20)   NULL,
    cCodePrefix1            nvarchar(20)   NULL,
    cCodePrefix2            nvarchar(20)   NULL,
    cUserDefinePrefix       nvarchar(20)   NULL,
    cDateFormat             nvarchar(20)   NULL,
    iSerialStartid          int            NULL DEFAULT 1,
    iSerialDecimal          int            NULL DEFAULT 4,
    bStFlag                 bit            NULL DEFAULT 0,
    bStop                   bit            NULL DEFAULT 0,
    bwhcheck                bit            NULL DEFAULT 0,
    bAutocreateCode         bit            NULL DEFAULT 1,
    bAllowchangebyuser      bit            NULL DEFAULT 0,
    bautoaudit              bit            NULL DEFAULT 0,
    bAllowchangeimage       bit            NULL DEFAULT 0,
    bImagefromFtp           bit            NULL DEFAULT 0,
    bAllowprintbeforeaudit  bit            NULL DEFAULT 1,
    bacccheck               bit            NULL DEFAULT 0,
    cRelationVoucherName    nvarchar(50)   NULL,
    bFinishFlag             bit            NULL DEFAULT 0,
    cFinishText             nvarchar(20)   NULL,
    cReStartText            nvarchar(20)   NULL,
    bAutofetchcost          bit            NULL DEFAULT 0,
    iOrderBy                int            NULL DEFAULT 0,
    balloworedrecord        bit            NULL DEFAULT 1,
    rpcash                  bit            NULL DEFAULT 0,
    bdisabletaxedprint      bit            NULL DEFAULT 1,
    inventorytype           int            NULL DEFAULT 0,
    customertype            int            NULL DEFAULT 0,
    personcheck             int            NULL DEFAULT 0,
    payinorder              int            NULL DEFAULT 0,
    iFlag1                  int            NULL DEFAULT 0,
    iFlag2                  int            NULL DEFAULT 0,
    iFlag3                  int            NULL DEFAULT 0
)
GO

-- Code prefix sources of the coding rule (VoucherType.GetCodePrefix ItemA..ItemE).
CREATE TABLE BseItemA (cItemCodeA nvarchar(20) NOT NULL PRIMARY KEY, cCodePrefix nvarchar(10) NULL)
GO
CREATE TABLE BseItemB (cItemCodeB nvarchar(20) NOT NULL PRIMARY KEY, cCodePrefix nvarchar(10) NULL)
GO
CREATE TABLE BseItemC (cItemCodeC nvarchar(20) NOT NULL PRIMARY KEY, cCodePrefix nvarchar(10) NULL)
GO
CREATE TABLE BseItemD (cItemCodeD nvarchar(20) NOT NULL PRIMARY KEY, cCodePrefix nvarchar(10) NULL)
GO
CREATE TABLE BseItemE (cItemCodeE nvarchar(20) NOT NULL PRIMARY KEY, cCodePrefix nvarchar(10) NULL)
GO

-- Objects under an approval process (VoucherType.IsEAObject).
CREATE TABLE BseModel (
    clinkojbect  nvarchar(50)  NOT NULL PRIMARY KEY,
    bStFlag      bit           NOT NULL DEFAULT 0
)
GO

-- ---------------------------------------------------------------------------------------------
-- Voucher cards (Designer.Voucher design, Designer.VoucherApply run)
-- ---------------------------------------------------------------------------------------------
-- Base cards have ids below 10000; copies made by Voucher.CopyAndAddNewVoucher get 10000 on.
CREATE TABLE Card (
    CardID           int IDENTITY(10000,1) NOT NULL PRIMARY KEY,
    CardType         nvarchar(50)   NOT NULL,
    CardCaption      nvarchar(100)  NULL,
    IsDefault        bit            NULL DEFAULT 0,
    AllowMultiCode   bit            NULL DEFAULT 0,
    AllowMergeShow   bit            NULL DEFAULT 0,
    DefaultNum       decimal(18,4)  NULL DEFAULT 0,
    DefaultReportId  int            NULL DEFAULT 0,
    FontFamily       nvarchar(50)   NULL,
    MainTable        nvarchar(100)  NULL,
    DetailTable      nvarchar(100)  NULL
)
GO

-- CardSection: T head, B body (TALVITOR.Entity.CardSection). An item shows Expression, or the
-- detail table's FieldName when there is no expression.
CREATE TABLE CardItem (
    CardID       int            NOT NULL,
    ItemCode     nvarchar(50)   NOT NULL,
    ItemName     nvarchar(100)  NULL,
    CardSection  nvarchar(2)    NULL DEFAULT 'T',
    TabIndex     int            NULL DEFAULT 0,
    FieldName    nvarchar(100)  NULL,
    Expression   nvarchar(500)  NULL,
    Width        int            NULL DEFAULT 80,
    Visible      bit            NULL DEFAULT 1,
    PRIMARY KEY (CardID, ItemCode)
)
GO

CREATE TABLE CardOtherItem (
    CardID    int            NOT NULL,
    ItemID    int            NOT NULL,
    ItemType  int            NULL DEFAULT 0,
    Caption   nvarchar(200)  NULL,
    PosLeft   int            NULL DEFAULT 0,
    PosTop    int            NULL DEFAULT 0,
    Width     int            NULL DEFAULT 0,
    Height    int            NULL DEFAULT 0,
    PRIMARY KEY (CardID, ItemID)
)
GO

CREATE TABLE ER_Report (
    ReportID    int            NOT NULL PRIMARY KEY,
    ReportName  nvarchar(100)  NOT NULL,
    CardType    nvarchar(50)   NOT NULL
)
GO

CREATE TABLE OrderImage (
    OrderImageId  int             NOT NULL PRIMARY KEY,
    OrderImage    varbinary(max)  NULL
)
GO

-- TableType 0 = head table, 1 = detail table.
CREATE TABLE ReferenceTable (
    TableName     nvarchar(100)  NOT NULL PRIMARY KEY,
    TableCaption  nvarchar(100)  NOT NULL,
    TableType     int            NOT NULL DEFAULT 0
)
GO

-- ---------------------------------------------------------------------------------------------
-- Voucher print templates (Designer.VoucherReport design, Designer.VoucherReportApply run)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE tblreportdesigner (
    RDID                int IDENTITY(10000,1) NOT NULL PRIMARY KEY,
    CardCode            nvarchar(50)   NOT NULL,
    RDNAME              nvarchar(100)  NULL,
    AppName             nvarchar(50)   NULL,
    MODULENAME          nvarchar(50)   NULL,
    DefaultModule       bit            NULL DEFAULT 0,
    IsDefault           bit            NULL DEFAULT 0,
    NeedPageTotal       bit            NULL DEFAULT 0,
    NeedGrossTotal      bit            NULL DEFAULT 0,
    PageSummaryCaption  nvarchar(50)   NULL,
    SUMHIGHT            int            NULL DEFAULT 25,
    DEFAULTFONT         bit            NULL DEFAULT 1,
    FONTFAMILY          nvarchar(50)   NULL,
    SIDETEXT            nvarchar(200)  NULL,
    BODYAUTOHEIGHT      bit            NULL DEFAULT 0,
    RptEnabled          bit            NULL DEFAULT 1,
    MODIFYTIME          datetime       NULL
)
GO

CREATE TABLE TBLREPORTDESIGNERITEM (
    RDID         int            NOT NULL,
    Code         nvarchar(50)   NOT NULL,
    ITEMNAME     nvarchar(100)  NULL,
    ITEMTYPE     int            NULL DEFAULT 0,
    ALIAS        nvarchar(100)  NULL,
    ALIASCODE    nvarchar(50)   NULL,
    FIELDTYPEID  int            NULL DEFAULT 0,
    PRIMARY KEY (RDID, Code)
)
GO

-- AppName holds the report section (TALVITOR.Entity.ReportSectionEnum); Row 0 sizes columns,
-- Col 0 sizes rows.
CREATE TABLE tblRowColItem (
    RDID        int           NOT NULL,
    AppName     int           NOT NULL,
    [Row]       int           NOT NULL,
    [Col]       int           NOT NULL,
    ModuleName  nvarchar(50)  NULL,
    ItemType    int           NULL DEFAULT 0,
    ItemIndex   int           NULL DEFAULT 0,
    PRIMARY KEY (RDID, AppName, [Row], [Col])
)
GO

CREATE TABLE tblvoucherCard (
    Id                int           NOT NULL PRIMARY KEY,
    CardCode          nvarchar(50)  NOT NULL,
    HaveBody1         bit           NOT NULL DEFAULT 0,
    ITEMTYPEPARENTID  int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE tblItemType (
    Code      nvarchar(50)   NOT NULL PRIMARY KEY,
    NAME      nvarchar(100)  NOT NULL,
    ParentId  int            NOT NULL DEFAULT 0
)
GO

CREATE TABLE tblItemTypeItem (
    CODE          nvarchar(50)   NOT NULL PRIMARY KEY,
    NAME          nvarchar(100)  NOT NULL,
    ITEMTYPECODE  nvarchar(50)   NOT NULL,
    CardCodes     nvarchar(500)  NULL
)
GO

CREATE TABLE tblvoucherorderimage (
    OrderImageID  int             NOT NULL PRIMARY KEY,
    OrderImage    varbinary(max)  NULL
)
GO

CREATE TABLE PBaseReport (
    rptid             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RSTBTYPECODE      nvarchar(50)   NOT NULL,
    rptname           nvarchar(100)  NULL,
    headerrows        int NOT NULL DEFAULT 0,
    headercols        int NOT NULL DEFAULT 0,
    toprows           int NOT NULL DEFAULT 0,
    topcols           int NOT NULL DEFAULT 0,
    bodyrows          int NOT NULL DEFAULT 0,
    bodyfixrows       int NOT NULL DEFAULT 0,
    bodycols          int NOT NULL DEFAULT 0,
    bodypagerows      int NOT NULL DEFAULT 0,
    bodycolsection    int NOT NULL DEFAULT 0,
    body1toprows      int NOT NULL DEFAULT 0,
    body1topcols      int NOT NULL DEFAULT 0,
    bodyrows1         int NOT NULL DEFAULT 0,
    bodyfixrows1      int NOT NULL DEFAULT 0,
    bodycols1         int NOT NULL DEFAULT 0,
    bodypagerows1     int NOT NULL DEFAULT 0,
    bodycolsection1   int NOT NULL DEFAULT 0,
    bottomrows        int NOT NULL DEFAULT 0,
    bottomcols        int NOT NULL DEFAULT 0,
    footerrows        int NOT NULL DEFAULT 0,
    footercols        int NOT NULL DEFAULT 0,
    needpagesum       bit NOT NULL DEFAULT 1,
    needsum           bit NOT NULL DEFAULT 0,
    pagesumcaption    nvarchar(50)   NULL,
    summarizeheight   int NOT NULL DEFAULT 25,
    isdefaultfont     bit NOT NULL DEFAULT 0,
    fontfamily        nvarchar(50)   NULL,
    sidetext          nvarchar(200)  NULL,
    bodyautoheigth    bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE pbasereportitem (
    rptid         int            NOT NULL,
    REPORTITEMID  nvarchar(50)   NOT NULL,
    itemcode      nvarchar(50)   NOT NULL,
    itemname      nvarchar(100)  NULL,
    section       int            NOT NULL DEFAULT 0,
    [row]         int            NOT NULL DEFAULT 0,
    [col]         int            NOT NULL DEFAULT 0,
    PRIMARY KEY (rptid, REPORTITEMID)
)
GO

CREATE TABLE restbill (
    RSTBTYPECODE  nvarchar(50)   NOT NULL PRIMARY KEY,
    RSTBNAME      nvarchar(100)  NULL
)
GO

CREATE TABLE RESTBUILDERIMAGE (
    folderid  int             NOT NULL PRIMARY KEY,
    boImage   varbinary(max)  NULL
)
GO

CREATE TABLE voucherprintlog (
    logid      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    type       nvarchar(50)   NOT NULL,
    ordercode  nvarchar(50)   NOT NULL,
    printtime  datetime       NOT NULL DEFAULT GETDATE(),
    printman   nvarchar(50)   NULL,
    contents   nvarchar(500)  NULL
)
GO

CREATE TABLE BasePrintLog (
    logid      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    type       nvarchar(50)  NOT NULL,
    ordercode  nvarchar(50)  NOT NULL,
    printbyid  int           NOT NULL DEFAULT 0,
    printtime  datetime      NOT NULL DEFAULT GETDATE()
)
GO

CREATE VIEW sysemp AS
SELECT USERID AS empid, USERNAME AS empname FROM C_USER
GO

-- ---------------------------------------------------------------------------------------------
-- Grid report templates (Designer.GridReport design, Designer.GridReportApply run)
-- ---------------------------------------------------------------------------------------------
-- QryId names the designed query (qrydict) the report takes its items from.
CREATE TABLE SysRptMain (
    RTP_ID        int IDENTITY(10000,1) NOT NULL PRIMARY KEY,
    CardCode      nvarchar(50)   NOT NULL,
    RepeortName   nvarchar(100)  NULL,
    AppName       nvarchar(50)   NULL,
    ModuleName    nvarchar(50)   NULL,
    IsDefault     bit            NULL DEFAULT 0,
    NeedPageSum   bit            NULL DEFAULT 0,
    NeedSum       bit            NULL DEFAULT 0,
    PageSumLabel  nvarchar(50)   NULL,
    SumHeight     int            NULL DEFAULT 25,
    DefaultFont   bit            NULL DEFAULT 1,
    FontFamily    nvarchar(50)   NULL,
    SideText      nvarchar(200)  NULL,
    UploadDate    datetime       NULL,
    QryId         int            NULL DEFAULT 0
)
GO

CREATE TABLE SysRptItem (
    RTP_Id    int            NOT NULL,
    ItemCode  nvarchar(50)   NOT NULL,
    ItemName  nvarchar(100)  NULL,
    ItemType  int            NULL DEFAULT 0,
    [Row]     int            NULL DEFAULT 0,
    [Col]     int            NULL DEFAULT 0,
    Width     int            NULL DEFAULT 0,
    PRIMARY KEY (RTP_Id, ItemCode)
)
GO

CREATE TABLE SysRptQuerys (
    RTP_ID      int            NOT NULL,
    RtpName     nvarchar(100)  NULL,
    QryId       int            NOT NULL DEFAULT 0,
    QryTitle    nvarchar(100)  NULL,
    Ssqry       nvarchar(max)  NULL,
    Makevis     int            NOT NULL DEFAULT 0,
    isWhere     int            NOT NULL DEFAULT 0,
    QryDefault  int            NOT NULL DEFAULT 0,
    RptAuthor   nvarchar(50)   NULL,
    WinAuthor   nvarchar(50)   NULL,
    ContactWay  nvarchar(100)  NULL,
    UploadDate  datetime       NULL
)
GO

CREATE TABLE System_OrderImage (
    ImageIndex  int             NOT NULL PRIMARY KEY,
    Image       varbinary(max)  NULL
)
GO

CREATE SCHEMA SYSDATA
GO

CREATE VIEW SYSDATA.V_VOUSTYLE_ALL AS
SELECT ImageIndex AS NO, Image AS image FROM System_OrderImage
GO

CREATE TABLE DD_QUERY (
    QRYID    int            NOT NULL PRIMARY KEY,
    TABNAME  nvarchar(100)  NOT NULL
)
GO

CREATE TABLE DD_QUERYITEM (
    QRYID     int            NOT NULL,
    FLDCODE   nvarchar(50)   NOT NULL,
    FLDNAME   nvarchar(100)  NULL,
    ORDERNUM  int            NOT NULL DEFAULT 0,
    PRIMARY KEY (QRYID, FLDCODE)
)
GO

CREATE TABLE DD_RPT (
    RPTID  int  NOT NULL PRIMARY KEY,
    QRYID  int  NOT NULL DEFAULT 0,
    ROWS   int  NOT NULL DEFAULT 0,
    COLS   int  NOT NULL DEFAULT 0
)
GO

CREATE TABLE DD_RPTITEM (
    RPTID      int            NOT NULL,
    ITEM_CODE  nvarchar(50)   NOT NULL,
    ITEM_TEXT  nvarchar(200)  NULL,
    ROW        int            NOT NULL DEFAULT 0,
    COL        int            NOT NULL DEFAULT 0,
    PRIMARY KEY (RPTID, ITEM_CODE)
)
GO

-- COLS lists extra print-log columns of a project (GridReportApply.LoadOrderLog).
CREATE TABLE DD_VP (
    PROJECTNAME  nvarchar(50)   NOT NULL PRIMARY KEY,
    COLS         nvarchar(200)  NOT NULL
)
GO

CREATE TABLE PUB_PRTLOG (
    LOGID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PTYPE    nvarchar(50)  NOT NULL,
    PEXTENT  nvarchar(50)  NOT NULL,
    PMDATE   datetime      NOT NULL,
    MAKER    nvarchar(20)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Express (waybill) print templates (Designer.ExpressPrint design, ExpressPrintApply run)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE DesignerExpMain (
    ExpId              int            NOT NULL PRIMARY KEY,
    CardCode           nvarchar(50)   NOT NULL,
    ExpressCompany     nvarchar(100)  NULL,
    ExpressModuleName  nvarchar(100)  NOT NULL,
    AppName            nvarchar(50)   NULL,
    ModuleName         nvarchar(50)   NULL,
    IsDefault          bit            NULL DEFAULT 0,
    PageWidth          decimal(18,2)  NULL DEFAULT 0,
    PageHeight         decimal(18,2)  NULL DEFAULT 0,
    MarginLeft         decimal(18,2)  NULL DEFAULT 0,
    MarginRight        decimal(18,2)  NULL DEFAULT 0,
    MarginTop          decimal(18,2)  NULL DEFAULT 0,
    MarginBottom       decimal(18,2)  NULL DEFAULT 0,
    BackgroundImage    nvarchar(500)  NULL,
    ModifyTime         datetime       NULL,
    CEXPTYPE           nvarchar(20)   NULL
)
GO

-- ccarditemcode is the item's number on the template.
CREATE TABLE DesignerExpDetail (
    ExpId          int            NOT NULL,
    ccarditemcode  int            NOT NULL,
    ItemText       nvarchar(500)  NULL,
    PosLeft        decimal(18,2)  NULL DEFAULT 0,
    PosTop         decimal(18,2)  NULL DEFAULT 0,
    Width          decimal(18,2)  NULL DEFAULT 0,
    Height         decimal(18,2)  NULL DEFAULT 0,
    FontName       nvarchar(50)   NULL,
    FontSize       decimal(8,2)   NULL DEFAULT 9,
    PRIMARY KEY (ExpId, ccarditemcode)
)
GO

-- The designed templates as the printing side reads them.
CREATE VIEW printset AS
SELECT CardCode AS code, ExpressModuleName AS exppriname, IsDefault AS flag FROM DesignerExpMain
GO

CREATE VIEW PrintTmp AS
SELECT ExpId AS exppriid, ExpressModuleName AS exppriname, PageWidth AS pagewidth, PageHeight AS pageheight,
       MarginLeft AS marginleft, MarginRight AS marginright, MarginTop AS margintop, MarginBottom AS marginbottom
FROM DesignerExpMain
GO

CREATE VIEW printing AS
SELECT ExpId AS exppriid, ccarditemcode AS itemno, ItemText AS itemtext, PosLeft AS itemleft, PosTop AS itemtop,
       Width AS itemwidth, Height AS itemheight, FontName AS fontname, FontSize AS fontsize
FROM DesignerExpDetail
GO

CREATE TABLE printlist (
    id         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PR_NO      nvarchar(50)  NOT NULL,
    printtype  nvarchar(50)  NOT NULL,
    printdate  datetime      NOT NULL,
    maker      nvarchar(50)  NULL
)
GO

CREATE TABLE printslist (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PR_NO       nvarchar(50)  NOT NULL,
    PRINTTYPE   nvarchar(50)  NOT NULL,
    ARTICLEID   int           NOT NULL DEFAULT 0,
    PRINTSLIST  int           NOT NULL DEFAULT 0,
    printdate   datetime      NULL
)
GO

CREATE TABLE printsort (
    printtype  nvarchar(50)  NOT NULL,
    sortname   nvarchar(50)  NOT NULL,
    sorttype   int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE articlelist (
    ArticleID      int            NOT NULL PRIMARY KEY,
    ArticleNumber  nvarchar(50)   NULL,
    ArticleName    nvarchar(100)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Work flows (Designer.WorkFlow designs FlowMainType/FlowItemType, WorkFlowApply shows them)
-- ---------------------------------------------------------------------------------------------
-- System flows have ids below 10000 (WorkFlow.DeleteWorkFlow refuses them); FlowType 10 is a
-- user's desktop ("0#").
CREATE TABLE FlowMainType (
    FlowId      int IDENTITY(10000,1) NOT NULL PRIMARY KEY,
    FlowName    nvarchar(100)  NOT NULL,
    FlowType    int            NULL DEFAULT 0,
    ShowIndex   int            NULL DEFAULT 0,
    SubId       nvarchar(10)   NULL,
    RoleCode    nvarchar(20)   NULL,
    UserId      int            NULL,
    IsPublic    bit            NULL DEFAULT 0,
    CreateDate  datetime       NULL,
    IsStop      bit            NULL DEFAULT 0,
    bsystem     bit            NULL DEFAULT 0
)
GO

-- ItemId numbers the steps within a flow (the designer gives the next one).
CREATE TABLE FlowItemType (
    FlowId                       int            NOT NULL,
    ItemId                       int            NOT NULL,
    ItemCode                     nvarchar(50)   NULL,
    ItemName                     nvarchar(100)  NULL,
    ShowIndex                    int            NULL DEFAULT 0,
    CheckSummaryId               int            NULL DEFAULT 0,
    OrderTypeCode                nvarchar(50)   NULL,
    ResultInNumber               int            NULL DEFAULT 0,
    ResultOutNumber              int            NULL DEFAULT 0,
    ResultDataType               int            NULL DEFAULT 0,
    ResultPrint                  bit            NULL DEFAULT 0,
    IsPublic                     bit            NULL DEFAULT 0,
    PrintFileName                nvarchar(200)  NULL,
    AutoQuality                  bit            NULL DEFAULT 0,
    IsMasterCheck                bit            NULL DEFAULT 0,
    MasterQueueCode              nvarchar(50)   NULL,
    ResultInCount                int            NULL DEFAULT 0,
    ResultInSort                 int            NULL DEFAULT 0,
    ResultInSurface              int            NULL DEFAULT 0,
    HttpPath                     nvarchar(200)  NULL,
    CanOperReturnType            int            NULL DEFAULT 0,
    ComputeType                  int            NULL DEFAULT 0,
    StartTimeComputeType         int            NULL DEFAULT 0,
    EndTimeComputeType           int            NULL DEFAULT 0,
    TimeComputeInterval          int            NULL DEFAULT 0,
    TimeoutInterval              int            NULL DEFAULT 0,
    MasterQueueCodeProdTypeCode  nvarchar(50)   NULL,
    ProdTypeCode                 nvarchar(50)   NULL,
    OpenPaperMode                int            NULL DEFAULT 0,
    ImageIndex                   int            NULL DEFAULT 0,
    [Left]                       int            NULL DEFAULT 0,
    [Top]                        int            NULL DEFAULT 0,
    [Right]                      int            NULL DEFAULT 0,
    [Bottom]                     int            NULL DEFAULT 0,
    PagesCount                   int            NULL DEFAULT 0,
    -- The flow screens' own columns: section (F flow, B base data, Q query), kind (0 menu button,
    -- 1 line, 2 arrow, 3 text or picture), size, look and image.
    citemsection                 nvarchar(1)    NULL DEFAULT 'F',
    iitemtype                    int            NULL DEFAULT 0,
    citemcaption                 nvarchar(100)  NULL,
    iwidth                       int            NULL DEFAULT 0,
    iheight                      int            NULL DEFAULT 0,
    bresourceimage               bit            NULL DEFAULT 0,
    cresourceimagename           nvarchar(100)  NULL,
    pimage                       varbinary(max) NULL,
    bimgfromftp                  bit            NULL DEFAULT 0,
    bstretch                     bit            NULL DEFAULT 0,
    iforecolor                   int            NULL DEFAULT 0,
    ilinewidth                   int            NULL DEFAULT 0,
    iarrowdirect                 int            NULL DEFAULT 0,
    cfontfamily                  nvarchar(200)  NULL,
    ctext                        nvarchar(500)  NULL,
    itextalign                   int            NULL DEFAULT 0,
    iborder                      int            NULL DEFAULT 0,
    PRIMARY KEY (FlowId, ItemId)
)
GO

CREATE TABLE FlowImportParams (
    FlowId      int            NOT NULL,
    ParamName   nvarchar(50)   NOT NULL,
    ParamValue  nvarchar(200)  NULL
)
GO

-- The flow screens read the image library (T_Sys_Image, Sys.ImageResource) and the FTP resources
-- (Sys_FTPResource, Sys.FTPResource) under these names: WorkFlow the designer's, WorkFlowApply
-- the desktop's.
CREATE VIEW IEWorkResource AS
SELECT *, TableName AS ctablename, ClassName AS cclass, ExtensionName AS cextname FROM Sys_FTPResource
GO

CREATE VIEW ProductImages AS
SELECT IMAGE_INDEX AS imageIndex, IMAGE_DATA AS imageContent FROM T_Sys_Image
GO

CREATE VIEW SYS_PICTURE AS
SELECT IMAGE_INDEX AS PIC_INDEX, IMAGE_DATA AS PIC_DATA FROM T_Sys_Image
GO

CREATE VIEW CL_FTP_RESOURCE AS
SELECT *, ResourceIndex AS RESOURCE_INDEX, TableName AS ctablename, ClassName AS cclass, ExtensionName AS cextname,
       NeedDownload AS bdownload FROM Sys_FTPResource
GO

-- ---------------------------------------------------------------------------------------------
-- Quick menu, user-defined fields (Designer.MyQuickMenu, Designer.UserDefine)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE MenuItem (
    MenuKeyNo      nvarchar(20)   NOT NULL PRIMARY KEY,
    MenuReference  nvarchar(200)  NULL,
    MenuItemTitle  nvarchar(100)  NULL
)
GO

CREATE TABLE MyQuickMenu (
    User_Id        int            NOT NULL,
    MenuKeyNo      nvarchar(20)   NOT NULL,
    MenuReference  nvarchar(200)  NULL,
    Position       int            NOT NULL DEFAULT 0,
    PRIMARY KEY (User_Id, MenuKeyNo)
)
GO

CREATE TABLE S_ClassName (
    className  nvarchar(50)   NOT NULL PRIMARY KEY,
    classDesc  nvarchar(100)  NULL
)
GO

CREATE TABLE S_DataDefine (
    className         nvarchar(50)   NOT NULL,
    Column_Name       nvarchar(50)   NOT NULL,
    Caption           nvarchar(100)  NULL,
    FldCode           nvarchar(50)   NULL,
    lineid            int            NOT NULL DEFAULT 0,
    DataSource        int            NOT NULL DEFAULT 0,
    RefrenceTable     nvarchar(100)  NULL,
    RefrenceList      nvarchar(500)  NULL,
    ItemDefaultValue  nvarchar(100)  NULL,
    PRIMARY KEY (className, Column_Name)
)
GO

-- Voucher field dictionaries that follow a user-defined field's caption and reference.
CREATE TABLE dat (
    fldcode         nvarchar(50)   NOT NULL PRIMARY KEY,
    Label           nvarchar(100)  NULL,
    ItemUserDefine  int            NOT NULL DEFAULT 0,
    ItemRefClass    nvarchar(100)  NULL,
    ItemRefList     nvarchar(500)  NULL,
    ItemRefType     int            NOT NULL DEFAULT 0
)
GO

CREATE TABLE pacdat (
    packfld          nvarchar(50)   NOT NULL PRIMARY KEY,
    TabFieldDefault  nvarchar(100)  NULL,
    Pattern          nvarchar(100)  NULL
)
GO

CREATE TABLE pacdat_item (
    packfld          nvarchar(50)   NOT NULL PRIMARY KEY,
    TabFieldDefault  nvarchar(100)  NULL,
    Pattern          nvarchar(100)  NULL
)
GO

CREATE TABLE ADOX_COLUMNS (
    TableName     nvarchar(100)  NOT NULL,
    Column_Name   nvarchar(50)   NOT NULL,
    Label         nvarchar(100)  NULL,
    Visible       bit            NOT NULL DEFAULT 1,
    ItemRefClass  nvarchar(100)  NULL,
    ItemRefList   nvarchar(500)  NULL,
    ItemRefType   int            NOT NULL DEFAULT 0,
    PRIMARY KEY (TableName, Column_Name)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Approval flows (EA.EAFlowDesigner design: CL_EA_*; EA.EAFlow run: tblEA* views and tables)
-- ---------------------------------------------------------------------------------------------
-- EAFFlag, one character per switch: [0] a return goes back one level (else to the level's
-- EAPBackLevel), [3] a level in its limits finishes the flow, [4] approvers are roles.
CREATE TABLE CL_EA_Flow (
    EAFID        int            NOT NULL PRIMARY KEY,
    EAFCode      nvarchar(20)   NOT NULL,
    EAFName      nvarchar(100)  NOT NULL,
    EAFOneState  nvarchar(10)   NULL,
    EAFFlag      nvarchar(10)   NULL DEFAULT '00000'
)
GO

-- The levels of a flow; EAPLevel counts from 1.
CREATE TABLE CL_EA_Position (
    EAPID         int            NOT NULL PRIMARY KEY,
    EAFID         int            NOT NULL,
    EAPLevel      int            NOT NULL,
    EAPName       nvarchar(50)   NULL,
    EAPBackLevel  int            NULL DEFAULT 1
)
GO

-- Level limits (ECCode qty/amount/rate, ECValue -1 = no limit).
CREATE TABLE CL_EA_Position_Constraint (
    EAPCID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EAPID    int            NOT NULL,
    ECCode   nvarchar(20)   NOT NULL,
    ECValue  decimal(18,4)  NULL DEFAULT -1
)
GO

-- The approvers of a level: a user code, or a role code when the flow's approvers are roles.
CREATE TABLE CL_EA_Audit_Person (
    EAUPID         int            NOT NULL PRIMARY KEY,
    EAFID          int            NOT NULL,
    EAPID          int            NOT NULL,
    EAUPCode       nvarchar(20)   NOT NULL,
    EAUPAgentCode  nvarchar(20)   NULL,
    EAUPMemo       nvarchar(200)  NULL
)
GO

-- Approver limits (ECCode num/sum/profit, ECValue -1 = no limit).
CREATE TABLE CL_EA_Audit_Person_Constraint (
    EAUPCID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EAUPID   int            NOT NULL,
    ECCode   nvarchar(20)   NOT NULL,
    ECValue  decimal(18,4)  NULL DEFAULT -1
)
GO

CREATE TABLE CL_EA_Notify_Person (
    EANPID     int            NOT NULL PRIMARY KEY,
    EAFID      int            NOT NULL,
    EAPID      int            NULL DEFAULT 0,
    EANPCode   nvarchar(20)   NOT NULL,
    EANPType   nvarchar(10)   NULL
)
GO

-- Objects under approval (a voucher type, a role, a user ...) and the flow they follow.
CREATE TABLE CL_EA_Order_Object (
    EAOID     nvarchar(20)   NOT NULL PRIMARY KEY,
    EAOValue  nvarchar(100)  NOT NULL,
    EAOType   nvarchar(20)   NULL,
    EAFID     int            NOT NULL DEFAULT 0,
    EAOFlag   bit            NOT NULL DEFAULT 0
)
GO

CREATE TABLE CL_EA_Flow_Object_Scope (
    EAFOSID               int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EAFID                 int            NOT NULL,
    EAFOID                nvarchar(20)   NOT NULL,
    EAFOSEntityClassCode  nvarchar(50)   NULL,
    EAFOSEntityID         nvarchar(50)   NULL,
    EAFOSEntityValue      nvarchar(100)  NULL,
    EAFOSEntityStatus     nvarchar(10)   NULL
)
GO

CREATE TABLE CL_EA_Entity_Class (
    ECCode   nvarchar(50)   NOT NULL PRIMARY KEY,
    ECName   nvarchar(50)   NOT NULL,
    ECAlias  nvarchar(50)   NULL,
    ECTable  nvarchar(100)  NULL
)
GO
INSERT INTO CL_EA_Entity_Class (ECCode, ECName, ECAlias, ECTable) VALUES ('User', N'用户', N'用户', 'CL_Sys_User')
INSERT INTO CL_EA_Entity_Class (ECCode, ECName, ECAlias, ECTable) VALUES ('CL_EA_Order_Object', N'审批对象', N'对象', 'CL_EA_Order_Object')
GO

CREATE TABLE CL_EA_PC_Template (
    EAPCID    int            NOT NULL PRIMARY KEY,
    EAPCCode  nvarchar(20)   NOT NULL,
    EAPCName  nvarchar(50)   NOT NULL,
    EAPCType  nvarchar(20)   NULL
)
GO
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (1, 'num', N'数量', 'Person')
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (2, 'sum', N'金额', 'Person')
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (3, 'profit', N'利润率', 'Person')
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (4, 'qty', N'数量', 'Position')
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (5, 'amount', N'金额', 'Position')
INSERT INTO CL_EA_PC_Template (EAPCID, EAPCCode, EAPCName, EAPCType) VALUES (6, 'rate', N'利润率', 'Position')
GO

-- EA names a user by the user code (approvers, EAFlowDesigner.GetUserName, object scopes).
CREATE VIEW CL_Sys_User AS
SELECT USERCODE AS UserId, USERNAME AS UserName FROM C_USER
GO

CREATE VIEW CL_Sys_Role AS
SELECT ROLE_CODE AS RoleId, ROLE_NAME AS RoleName FROM CL_ROLE
GO

-- The designed flows as the approval run reads them: one row per approver of a level.
CREATE VIEW tblEAObject AS
SELECT EAOID AS eaoID, EAOValue AS eaoName, EAOType AS eaoType, EAFID AS eafID FROM CL_EA_Order_Object
GO

CREATE VIEW tblEAFlow AS
SELECT f.EAFID AS eafID, p.EAPID AS eafdID, p.EAPLevel AS eafLevel, p.EAPID AS eafEntryCode,
       a.EAUPCode AS eafOPUserId, o.EAOID AS eaoID, a.EAUPAgentCode AS eafAgentCode,
       f.EAFFlag AS eafUsebyEmployeeFlag, a.EAUPID AS eafcID, a.EAUPMemo AS eafMemo,
       s.EAFOSEntityClassCode AS ecCode, s.EAFOSEntityValue AS ecValue, p.EAPBackLevel AS eafBackLevel
FROM CL_EA_Flow f
INNER JOIN CL_EA_Position p ON p.EAFID = f.EAFID
INNER JOIN CL_EA_Audit_Person a ON a.EAPID = p.EAPID
INNER JOIN CL_EA_Order_Object o ON o.EAFID = f.EAFID
LEFT JOIN CL_EA_Flow_Object_Scope s ON s.EAFID = f.EAFID AND s.EAFOID = o.EAOID
GO

-- Approver limits by eafcID, level limits by eafdID.
CREATE VIEW tblEAFlowCondition AS
SELECT EAUPID AS eafcID, 0 AS eafdID, ECCode AS ecCode, ECValue AS ecValue FROM CL_EA_Audit_Person_Constraint
UNION ALL
SELECT 0, EAPID, ECCode, ECValue FROM CL_EA_Position_Constraint
GO

-- One submitted document. eaStatus: 40318 in approval, 40326 approved, 5696 returned.
-- NewEASID reserves an id with a row whose eaaID is NULL; saved streams keep eaaID ''.
CREATE TABLE tblEAStream (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    easID        int            NOT NULL,
    eafID        int            NULL,
    eaoName      nvarchar(100)  NULL,
    eaoType      nvarchar(20)   NULL,
    eaoID        nvarchar(20)   NULL,
    eaoCode      nvarchar(50)   NULL,
    cmpCode      nvarchar(20)   NULL,
    orderCode    nvarchar(50)   NULL,
    submitCode   nvarchar(20)   NULL,
    submitTime   nvarchar(30)   NULL,
    modifyCode   nvarchar(20)   NULL,
    modifyTime   nvarchar(30)   NULL,
    eaCurrLevel  int            NOT NULL DEFAULT 1,
    num          decimal(18,4)  NOT NULL DEFAULT 0,
    sum          decimal(18,4)  NOT NULL DEFAULT 0,
    profitRate   decimal(18,4)  NOT NULL DEFAULT 0,
    eaStatus     nvarchar(10)   NULL,
    eamOpinion   nvarchar(200)  NULL,
    eaaID        nvarchar(20)   NULL DEFAULT ''
)
GO

-- Reserves the next approval stream id.
CREATE PROCEDURE tblEAStreamNewEASID
    @EASID int, @NewEASID int OUTPUT
AS
BEGIN
    SELECT @NewEASID = ISNULL(MAX(easID), 0) + @EASID FROM tblEAStream
    INSERT INTO tblEAStream (easID, eaaID) VALUES (@NewEASID, NULL)
END
GO

-- The approval tasks of a stream; a task is done once its eaaID (the action) is set.
CREATE TABLE tblEaTaskNotify (
    ID             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    easID          int            NOT NULL,
    createCode     nvarchar(20)   NULL,
    createTime     nvarchar(30)   NULL,
    isRole         bit            NOT NULL DEFAULT 0,
    eafOPUserId    nvarchar(20)   NULL,
    eafEntryCode   int            NOT NULL DEFAULT 0,
    auditlevel     int            NOT NULL DEFAULT 1,
    eafdID         int            NULL,
    eapID          int            NULL,
    notifyType     nvarchar(10)   NULL,
    opType         nvarchar(2)    NULL,
    eaaID          nvarchar(20)   NULL,
    auditCode      nvarchar(20)   NULL,
    auditMemo      nvarchar(200)  NULL,
    auditTime      nvarchar(30)   NULL,
    levelSequence  int            NOT NULL DEFAULT 0,
    isAudit        bit            NOT NULL DEFAULT 0
)
GO

CREATE FUNCTION tblEAStreamCurrentTask (@easID int)
RETURNS TABLE
AS
RETURN
SELECT n.ID, a.EAPID AS eafdID, n.eafOPUserId AS opUserCode, n.isRole AS opUserType, n.auditlevel AS eafLevel,
       n.createCode AS entryCode, n.createTime AS notdate
FROM tblEaTaskNotify n
INNER JOIN CL_EA_Audit_Person a ON a.EAPID = n.eafEntryCode AND a.EAUPCode = n.eafOPUserId
WHERE n.easID = @easID AND n.eaaID IS NULL AND n.isAudit = 0
GO

CREATE TABLE tblEAStreamTrack (
    ID             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    easID          int            NOT NULL,
    userCode       nvarchar(20)   NULL,
    eafLevel       int            NOT NULL DEFAULT 0,
    levelSequence  int            NOT NULL DEFAULT 0,
    eafdID         int            NOT NULL DEFAULT 0,
    eaaID          nvarchar(20)   NULL,
    eaaText        nvarchar(50)   NULL,
    entryTime      nvarchar(30)   NULL,
    text           nvarchar(500)  NULL
)
GO

-- Approval actions; eaaDirection 40318 passes the document on, 5696 returns it.
CREATE TABLE dtEAQCAction (
    eaaID         nvarchar(20)  NOT NULL PRIMARY KEY,
    eaaText       nvarchar(50)  NOT NULL,
    eaaDirection  nvarchar(10)  NOT NULL,
    eaqCategory   nvarchar(20)  NOT NULL
)
GO
INSERT INTO dtEAQCAction (eaaID, eaaText, eaaDirection, eaqCategory) VALUES ('01', N'同意', '40318', N'审批消息')
INSERT INTO dtEAQCAction (eaaID, eaaText, eaaDirection, eaqCategory) VALUES ('02', N'退回', '5696', N'审批消息')
GO

-- Approval messages to users: ID is the receiving user's id.
CREATE TABLE tblEAFeedback (
    FeedbackNo  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ID          int            NOT NULL,
    createCode  int            NOT NULL DEFAULT 0,
    title       nvarchar(200)  NULL,
    context     nvarchar(max)  NULL,
    ordercode   nvarchar(50)   NULL,
    orderstyle  nvarchar(100)  NULL,
    cstyle      nvarchar(100)  NULL,
    easID       int            NOT NULL DEFAULT 0,
    maker       nvarchar(50)   NULL,
    isRead      bit            NOT NULL DEFAULT 0
)
GO

CREATE TABLE tblEAFeedbackMessage (
    easfID    nvarchar(20)   NOT NULL PRIMARY KEY,
    eaaID     nvarchar(20)   NOT NULL,
    eafmMemo  nvarchar(200)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- System messages (Msg.MessgeHelper, Msg.SystemMessageTemplate, Msg.ShopMessageTemplate)
-- ---------------------------------------------------------------------------------------------
-- The columns are those of frmSystemMessageTemplate; the engine (MessgeHelper, TbCLMsgTemplate)
-- reads them too and keeps its own: Repeatable, AllRows, RunOnce, MaxField, LastValue.
-- iitemtype 0: polling (csql selects the rows, igrouptype groups them), 1: triggered by changes of
-- the table ctablename (itriggertime = TALVITOR.Entity.DataActionEnum). [column] in cmsgformat
-- takes a row's value. The receivers are t_user_msg_config and t_role_msg_config (below).
CREATE TABLE CL_sys_CLMsgTemplate (
    citemcode        nvarchar(20)    NOT NULL PRIMARY KEY,
    citemname        nvarchar(100)   NULL,
    iitemtype        int             NULL DEFAULT 0,
    bstopflag        int             NULL DEFAULT 0,
    csubid           nvarchar(10)    NULL,
    igrouptype       int             NULL DEFAULT 0,
    csql             nvarchar(max)   NULL,
    cidfieldname     nvarchar(50)    NULL,
    ctablename       nvarchar(100)   NULL,
    itriggerobjtype  int             NULL DEFAULT 0,
    ctriggerobjname  nvarchar(100)   NULL,
    ctriggertime     nvarchar(20)    NULL,
    itriggertime     int             NULL DEFAULT 0,
    irelationtype    int             NULL DEFAULT 0,
    crelationtext    nvarchar(100)   NULL,
    crelationfield   nvarchar(100)   NULL,
    cmsgformat       nvarchar(1000)  NULL,
    Repeatable       int             NULL DEFAULT 0,
    AllRows          int             NULL DEFAULT 0,
    RunOnce          int             NULL DEFAULT 0,
    MaxField         nvarchar(50)    NULL,
    LastValue        nvarchar(100)   NULL
)
GO

-- Unread messages; read ones move to the H table (same columns) where the message table is
-- not CL_sys_CLMessage.
CREATE TABLE CL_sys_CLMessage (
    MessageID     bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SerialNumber  bigint          NOT NULL DEFAULT 0,
    title         nvarchar(200)   NULL,
    description   nvarchar(1000)  NULL,
    MessageText   nvarchar(1000)  NULL,
    subjectid     nvarchar(10)    NULL,
    RelationType  int             NOT NULL DEFAULT 0,
    RelationText  nvarchar(100)   NULL,
    RelationField nvarchar(100)   NULL,
    RelationValue nvarchar(200)   NULL,
    status        int             NOT NULL DEFAULT 1,
    IsShow        bit             NOT NULL DEFAULT 0,
    ShowedTime    datetime        NULL,
    receiver      nvarchar(20)    NOT NULL,
    CreatedBy     nvarchar(20)    NULL,
    CreatedDate   datetime        NOT NULL DEFAULT GETDATE(),
    OperatorId    int             NOT NULL DEFAULT 0,
    Operator      nvarchar(50)    NULL
)
GO

CREATE TABLE CL_sys_CLMessageH (
    MessageID     bigint          NOT NULL PRIMARY KEY,
    SerialNumber  bigint          NOT NULL DEFAULT 0,
    title         nvarchar(200)   NULL,
    description   nvarchar(1000)  NULL,
    MessageText   nvarchar(1000)  NULL,
    subjectid     nvarchar(10)    NULL,
    RelationType  int             NOT NULL DEFAULT 0,
    RelationText  nvarchar(100)   NULL,
    RelationField nvarchar(100)   NULL,
    RelationValue nvarchar(200)   NULL,
    status        int             NOT NULL DEFAULT 1,
    IsShow        bit             NOT NULL DEFAULT 0,
    ShowedTime    datetime        NULL,
    receiver      nvarchar(20)    NOT NULL,
    CreatedBy     nvarchar(20)    NULL,
    CreatedDate   datetime        NOT NULL DEFAULT GETDATE(),
    OperatorId    int             NOT NULL DEFAULT 0,
    Operator      nvarchar(50)    NULL
)
GO

-- The same set for the shops (POS).
CREATE TABLE TB_SYSTEM_CLMsgTemplate (
    citemcode        nvarchar(20)    NOT NULL PRIMARY KEY,
    citemname        nvarchar(100)   NULL,
    iitemtype        int             NULL DEFAULT 0,
    bstopflag        int             NULL DEFAULT 0,
    csubid           nvarchar(10)    NULL,
    igrouptype       int             NULL DEFAULT 0,
    csql             nvarchar(max)   NULL,
    cidfieldname     nvarchar(50)    NULL,
    ctablename       nvarchar(100)   NULL,
    itriggerobjtype  int             NULL DEFAULT 0,
    ctriggerobjname  nvarchar(100)   NULL,
    ctriggertime     nvarchar(20)    NULL,
    itriggertime     int             NULL DEFAULT 0,
    irelationtype    int             NULL DEFAULT 0,
    crelationtext    nvarchar(100)   NULL,
    crelationfield   nvarchar(100)   NULL,
    cmsgformat       nvarchar(1000)  NULL,
    Repeatable       int             NULL DEFAULT 0,
    AllRows          int             NULL DEFAULT 0,
    RunOnce          int             NULL DEFAULT 0,
    MaxField         nvarchar(50)    NULL,
    LastValue        nvarchar(100)   NULL
)
GO

CREATE TABLE TB_SYSTEM_CLMsgTemplateUser (
    TemplateId  nvarchar(20)    NOT NULL,
    receiver    int             NOT NULL,
    FilterSql   nvarchar(1000)  NULL,
    PRIMARY KEY (TemplateId, receiver)
)
GO

CREATE TABLE TB_SYSTEM_CLMsgTemplateRole (
    TemplateId  nvarchar(20)    NOT NULL,
    RoleId      nvarchar(20)    NOT NULL,
    FilterSql   nvarchar(1000)  NULL,
    PRIMARY KEY (TemplateId, RoleId)
)
GO

CREATE TABLE TB_SYSTEM_CLMessage (
    MessageID     bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SerialNumber  bigint          NOT NULL DEFAULT 0,
    title         nvarchar(200)   NULL,
    description   nvarchar(1000)  NULL,
    MessageText   nvarchar(1000)  NULL,
    subjectid     nvarchar(10)    NULL,
    RelationType  int             NOT NULL DEFAULT 0,
    RelationText  nvarchar(100)   NULL,
    RelationField nvarchar(100)   NULL,
    RelationValue nvarchar(200)   NULL,
    status        int             NOT NULL DEFAULT 1,
    IsShow        bit             NOT NULL DEFAULT 0,
    ShowedTime    datetime        NULL,
    receiver      nvarchar(20)    NOT NULL,
    CreatedBy     nvarchar(20)    NULL,
    CreatedDate   datetime        NOT NULL DEFAULT GETDATE(),
    OperatorId    int             NOT NULL DEFAULT 0,
    Operator      nvarchar(50)    NULL
)
GO

CREATE TABLE TB_SYSTEM_CLMessageH (
    MessageID     bigint          NOT NULL PRIMARY KEY,
    SerialNumber  bigint          NOT NULL DEFAULT 0,
    title         nvarchar(200)   NULL,
    description   nvarchar(1000)  NULL,
    MessageText   nvarchar(1000)  NULL,
    subjectid     nvarchar(10)    NULL,
    RelationType  int             NOT NULL DEFAULT 0,
    RelationText  nvarchar(100)   NULL,
    RelationField nvarchar(100)   NULL,
    RelationValue nvarchar(200)   NULL,
    status        int             NOT NULL DEFAULT 1,
    IsShow        bit             NOT NULL DEFAULT 0,
    ShowedTime    datetime        NULL,
    receiver      nvarchar(20)    NOT NULL,
    CreatedBy     nvarchar(20)    NULL,
    CreatedDate   datetime        NOT NULL DEFAULT GETDATE(),
    OperatorId    int             NOT NULL DEFAULT 0,
    Operator      nvarchar(50)    NULL
)
GO

-- On-demand templates a user may run: sent to the user or to one of the roles in @RoleList
-- (role codes separated by commas).
CREATE PROCEDURE CL_sys_MsgTemplateListNew
    @UserID int, @RoleList nvarchar(200)
AS
BEGIN
    SELECT t.* FROM CL_sys_CLMsgTemplate t
    WHERE t.iitemtype = 0
      AND (EXISTS (SELECT 1 FROM CL_sys_CLMsgTemplateUser u WHERE u.TemplateId = t.citemcode AND u.receiver = @UserID)
           OR EXISTS (SELECT 1 FROM CL_sys_CLMsgTemplateRole r WHERE r.TemplateId = t.citemcode
                      AND ',' + @RoleList + ',' LIKE '%,' + r.RoleId + ',%'))
    ORDER BY t.citemcode
END
GO

CREATE PROCEDURE ROC_SP_CL_MsgTemplateListNew
    @UserID int
AS
BEGIN
    SELECT t.* FROM TB_SYSTEM_CLMsgTemplate t
    WHERE t.iitemtype = 0
      AND EXISTS (SELECT 1 FROM TB_SYSTEM_CLMsgTemplateUser u WHERE u.TemplateId = t.citemcode AND u.receiver = @UserID)
    ORDER BY t.citemcode
END
GO

-- Captions of the template tables (CommonBaseItem.GetTableCNName, for the change log).
INSERT INTO pk_data (OID, InfoName) VALUES ('CL_sys_CLMsgTemplate', N'系统消息模版')
INSERT INTO pk_data (OID, InfoName) VALUES ('TB_SYSTEM_CLMsgTemplate', N'门店消息模版')
GO

-- Business tables (TableName) and their class names, and the key field of each class.
CREATE TABLE cl_base_ItemClass (
    TableName     nvarchar(100)  NOT NULL PRIMARY KEY,
    ClassCName    nvarchar(100)  NOT NULL,
    CustomField1  nvarchar(100)  NULL
)
GO

CREATE TABLE cl_base_GeneralTypes (
    TypeOfTable  nvarchar(100)  NOT NULL PRIMARY KEY,
    TableRef     nvarchar(100)  NOT NULL
)
GO

-- Vouchers offered by the template editor (SystemMessageTemplate.LoadVoucherTypes).
CREATE TABLE t_user_message_voucher (
    voucher_code   nvarchar(50)   NOT NULL PRIMARY KEY,
    voucher_name   nvarchar(100)  NOT NULL,
    voucher_table  nvarchar(100)  NULL,
    voucher_field  nvarchar(100)  NULL,
    voucher_value  nvarchar(100)  NULL
)
GO

-- Receivers of the templates; SystemMessageTemplate reaches them as fgbssBase..<table>, the
-- account set's database (db/system.sql), and MessgeHelper through CL_sys_CLMsgTemplateUser/Role.
CREATE TABLE t_user_msg_config (
    template_code  nvarchar(20)    NOT NULL,
    user_id        int             NOT NULL,
    is_receiver    int             NOT NULL DEFAULT 1,
    is_conditions  nvarchar(1000)  NULL,
    is_condtext    nvarchar(1000)  NULL,
    PRIMARY KEY (template_code, user_id)
)
GO

CREATE TABLE t_role_msg_config (
    template_code  nvarchar(20)    NOT NULL,
    role_code      nvarchar(20)    NOT NULL,
    is_conditions  nvarchar(1000)  NULL,
    is_condtext    nvarchar(1000)  NULL,
    PRIMARY KEY (template_code, role_code)
)
GO

CREATE VIEW CL_sys_CLMsgTemplateUser AS
SELECT template_code AS TemplateId, user_id AS receiver, is_conditions AS FilterSql FROM t_user_msg_config
GO

CREATE VIEW CL_sys_CLMsgTemplateRole AS
SELECT template_code AS TemplateId, role_code AS RoleId, is_conditions AS FilterSql FROM t_role_msg_config
GO

CREATE VIEW t_user AS
SELECT USERID AS user_id, USERCODE AS user_code, USERNAME AS user_name, STATUS AS valid FROM C_USER
GO

CREATE VIEW t_user_role AS
SELECT u.USERID AS user_id, u.ROLECODE AS role_code FROM C_USERROLE u
GO

CREATE TABLE ShopTemplateRole (
    c_code            nvarchar(20)    NOT NULL,
    c_role_code       nvarchar(20)    NOT NULL,
    c_condition       nvarchar(1000)  NULL,
    c_condition_text  nvarchar(1000)  NULL,
    PRIMARY KEY (c_code, c_role_code)
)
GO

CREATE TABLE ShopMenu (
    N_SEQ      int            NOT NULL PRIMARY KEY,
    C_MENU_ID  nvarchar(20)   NOT NULL,
    C_NAME     nvarchar(50)   NOT NULL
)
GO

CREATE TABLE CC_VOUCHER (
    C_NAME           nvarchar(50)   NOT NULL PRIMARY KEY,
    C_TABLE_NAME     nvarchar(100)  NOT NULL,
    C_PRIMARY_FIELD  nvarchar(100)  NULL,
    N_SEQ            int            NOT NULL DEFAULT 0,
    N_STATE          int            NOT NULL DEFAULT 1
)
GO

-- ---------------------------------------------------------------------------------------------
-- Phone messages (Msg.PhoneMessage)
-- ---------------------------------------------------------------------------------------------
-- Sql selects the receivers (? takes LastSendTime); MsgFormat may hold [column] marks.
CREATE TABLE tm_MsgTemplate (
    ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name            nvarchar(100)   NOT NULL,
    MsgFormat       nvarchar(1000)  NULL,
    [Sql]           nvarchar(max)   NULL,
    SqlWhenSend     nvarchar(max)   NULL,
    PhoneFieldName  nvarchar(50)    NULL,
    IDFieldName     nvarchar(50)    NULL,
    SendStartTime   nvarchar(20)    NULL,
    SendEndTime     nvarchar(20)    NULL,
    SendType        int             NOT NULL DEFAULT 0,
    StopFlag        bit             NOT NULL DEFAULT 0,
    LastSendTime    nvarchar(50)    NULL
)
GO

CREATE TABLE tm_MsgTemplate_Member (
    ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MemberName      nvarchar(100)  NOT NULL,
    [Sql]           nvarchar(max)  NULL,
    PhoneFieldName  nvarchar(50)   NULL,
    [Group]         nvarchar(50)   NULL
)
GO

-- Messages waiting to be sent.
CREATE TABLE tm_msg (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Phone     nvarchar(20)    NOT NULL,
    Content   nvarchar(1000)  NOT NULL,
    SendTime  datetime        NULL
)
GO

CREATE TABLE tm_msghislog (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Phone     nvarchar(20)    NOT NULL,
    content   nvarchar(1000)  NULL,
    senddate  datetime        NULL
)
GO

CREATE TABLE tm_MsgTask (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Phone     nvarchar(20)    NOT NULL,
    Content   nvarchar(1000)  NULL,
    SendTime  datetime        NULL,
    status    int             NOT NULL DEFAULT 0
)
GO

CREATE TABLE tm_MsgTask_Log (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MsgID       int             NOT NULL,
    Phone       nvarchar(20)    NULL,
    Content     nvarchar(1000)  NULL,
    CreateDate  datetime        NULL,
    SendDate    datetime        NULL,
    Status      nvarchar(20)    NULL
)
GO

CREATE TABLE members (
    MemberID    nvarchar(20)   NOT NULL PRIMARY KEY,
    MemberName  nvarchar(100)  NOT NULL,
    Phone       nvarchar(20)   NULL
)
GO

CREATE TABLE tm_orderdishtail (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Distributor  nvarchar(20)  NOT NULL,
    dDate        datetime      NOT NULL,
    bEndLog      int           NOT NULL DEFAULT 0
)
GO
