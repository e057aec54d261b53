-- TALVITOR account-set (operation) database: the tables, views and procedures that the DAL core,
-- Sys and User classes reach on the operation connection (BaseData()), with the rows a first
-- start needs. Run for every database made by CREATE DATABASE. Plain T-SQL; batches end with GO.
-- Columns with a default are nullable in tables that generated DataAdapters write (C_USER,
-- CL_ROLE, sys_usergrant): such an adapter sends NULL for every column the caller left empty.

-- ---------------------------------------------------------------------------------------------
-- Users and roles (User.UserInfo, User.UserUpdate, User.Role, Sys.Approver)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE C_USER (
    USERID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    USERCODE  nvarchar(20)  NOT NULL,
    USERNAME  nvarchar(50)  NOT NULL,
    PASSWORD  varbinary(24) NULL,
    STATUS    int           NULL DEFAULT 1
)
GO

CREATE VIEW VW_USER AS
SELECT USERID, USERCODE, USERNAME, STATUS FROM C_USER
GO

-- USER_* for Role, USERCODE/USERNAME/DNAME (department; users keep none here) for the print logs.
CREATE VIEW sys_user AS
SELECT USERID AS USER_ID, USERCODE AS USER_CODE, USERNAME AS USER_NAME, USERID, USERCODE, USERNAME,
       CAST(NULL AS nvarchar(50)) AS DNAME
FROM C_USER
GO

CREATE TABLE CL_ROLE (
    ROLE_CODE     nvarchar(20)  NOT NULL PRIMARY KEY,
    ROLE_NAME     nvarchar(50)  NOT NULL,
    ROLE_TYPE     int           NULL DEFAULT 0,
    DESCRIPTION   nvarchar(200) NULL,
    ENABLE_FLAG   int           NULL DEFAULT 1,
    Account_Code  nvarchar(20)  NULL,
    Shop_Code     nvarchar(20)  NULL,
    src           int           NULL DEFAULT 0
)
GO

CREATE VIEW C_ROLE AS
SELECT ROLE_CODE AS ROLECODE, ROLE_NAME AS ROLENAME FROM CL_ROLE
GO

CREATE TABLE C_USERROLE (
    USERID    int           NOT NULL,
    ROLECODE  nvarchar(20)  NOT NULL,
    PRIMARY KEY (USERID, ROLECODE)
)
GO

CREATE TABLE C_COMPANYGRANT (
    USERCODE  nvarchar(20)  NOT NULL,
    CMPCODE   nvarchar(20)  NOT NULL,
    PRIMARY KEY (USERCODE, CMPCODE)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Menus and menu rights (Sys.MenuItem, User.Grant)
-- ---------------------------------------------------------------------------------------------
-- A module row has MENU_PARENT_ID = MENU_ID; a child id starts with its parent's id.
-- MENU_GRADE is the level under the module (1 = directly under it).
CREATE TABLE T_Open_Menu_1 (
    MENU_ID              nvarchar(20)  NOT NULL PRIMARY KEY,
    MENU_NAME            nvarchar(50)  NOT NULL,
    MENU_PARENT_ID       nvarchar(20)  NULL,
    MENU_GRADE           int           NOT NULL DEFAULT 1,
    SHOW_INDEX           int           NOT NULL DEFAULT 0,
    STOP_FLAG            int           NOT NULL DEFAULT 0,
    IS_PROHIBIT          int           NOT NULL DEFAULT 0,
    END_FLAG             int           NOT NULL DEFAULT 0,
    BEGIN_GROUP          int           NOT NULL DEFAULT 0,
    SHOW_DIALOG          int           NOT NULL DEFAULT 0,
    DEFAULT_IMAGE_INDEX  int           NOT NULL DEFAULT 0,
    MENU_ICON            nvarchar(50)  NULL,
    MENU_COMMAND         nvarchar(200) NULL,
    COMMAND_TEXT         nvarchar(200) NULL,
    SUB_MENU_ID          nvarchar(20)  NULL
)
GO

-- A menu added without its parent and module (Sys.MenuItem.CreateMyMenu, for a copied report)
-- takes them from its id: the parent is the longest other menu id it begins with.
CREATE TRIGGER T_Open_Menu_1_Parent ON T_Open_Menu_1 AFTER INSERT AS
UPDATE T_Open_Menu_1
SET MENU_PARENT_ID = (SELECT MAX(p.MENU_ID) FROM T_Open_Menu_1 p
                      WHERE p.MENU_ID <> T_Open_Menu_1.MENU_ID AND T_Open_Menu_1.MENU_ID LIKE p.MENU_ID + '%'),
    SUB_MENU_ID = SUBSTRING(MENU_ID, 1, 2)
WHERE MENU_PARENT_ID IS NULL AND MENU_ID IN (SELECT MENU_ID FROM inserted)
GO

-- Per module (MENU_ID): the menu whose id less its last three characters is the folder that
-- frmQueryCopy puts copied reports in (Sys.MenuItem.LoadMenuItemOfManagerbySub).
CREATE TABLE T_Open_Menu_1_Emp (
    MENU_ID      nvarchar(20) NOT NULL PRIMARY KEY,
    SUB_MENU_ID  nvarchar(20) NOT NULL
)
GO

-- Operations (buttons) a menu defines.
CREATE TABLE T_Open_Menu_1_Grant (
    MENU_ID  nvarchar(20) NOT NULL,
    OPERATE  nvarchar(20) NOT NULL,
    PRIMARY KEY (MENU_ID, OPERATE)
)
GO

-- The menu catalog as User.Grant reads it: MENUTYPE 1 directory, 2 command, 3 operation;
-- a module has SUBID '-1'; an operation row has SUBID = its menu.
CREATE VIEW CMENUDATA AS
SELECT MENU_ID AS MENUID, MENU_NAME AS MENUNAME, MENU_NAME AS MENUNAMECAPTION,
       CASE WHEN MENU_PARENT_ID = MENU_ID THEN '-1' ELSE MENU_PARENT_ID END AS SUBID,
       CASE WHEN END_FLAG = 1 THEN '2' ELSE '1' END AS MENUTYPE,
       MENU_ICON AS MENUIMAGE, MENU_ICON AS MENUFACE, SHOW_DIALOG AS OPENDIALOG, MENU_COMMAND AS COMMAND,
       0 AS ITEMTYPE, NULL AS JSONGRANTDATALIST, NULL AS GRANTDATANAMES, NULL AS OPERATE
FROM T_Open_Menu_1
UNION ALL
SELECT g.MENU_ID, m.MENU_NAME, g.OPERATE, g.MENU_ID, '3', NULL, NULL, 0, NULL, 0, g.OPERATE, g.OPERATE, g.OPERATE
FROM T_Open_Menu_1_Grant g JOIN T_Open_Menu_1 m ON m.MENU_ID = g.MENU_ID
GO

-- Menu rights of roles (roleCode) and users (userId), per account set (accCode).
-- User.Grant writes isrole 0 on both kinds of row and reads them back with isrole=0.
CREATE TABLE CROLEGRANTPOWERSET (
    dataid    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    accCode   nvarchar(20)  NULL,
    roleCode  nvarchar(20)  NULL,
    userId    int           NULL,
    menuid    nvarchar(20)  NOT NULL,
    operate   nvarchar(20)  NOT NULL,
    isrole    int           NOT NULL DEFAULT 0,
    root      int           NOT NULL DEFAULT 1
)
GO

CREATE VIEW cuserrolegrant AS
SELECT ROLE_CODE AS rolecode, ROLE_NAME AS rolename FROM CL_ROLE
GO

CREATE VIEW syscuserrolegrantdata AS
SELECT USERID AS usercode, ROLECODE AS rolecode FROM C_USERROLE
GO

CREATE VIEW syscuserrolegrantoper AS
SELECT ur.USERID AS usercode, g.roleCode AS rolecode, g.menuid AS menuId, g.operate AS operate
FROM C_USERROLE ur JOIN CROLEGRANTPOWERSET g ON g.roleCode = ur.ROLECODE
GO

CREATE VIEW syscusergrantdata AS
SELECT userId AS userid, menuid AS menuId, operate FROM CROLEGRANTPOWERSET WHERE userId IS NOT NULL
GO

-- Menus of module @v_subid the user may open (role 01 opens every menu), in the columns the
-- main window builds its menus from.
CREATE PROCEDURE func_sys_grantadmin_upper
    @v_iacccode nvarchar(20), @v_userid int, @v_subid nvarchar(20)
AS
SELECT m.MENU_ID AS cmenuid, m.MENU_NAME AS cmenuname, m.MENU_PARENT_ID AS cparentmenuid,
       m.SHOW_INDEX AS iorder, m.MENU_GRADE AS igrade, m.END_FLAG AS bendgrade,
       m.BEGIN_GROUP AS bbegingroup, m.SHOW_DIALOG AS bshowdialog, m.MENU_COMMAND AS ccommand
FROM T_Open_Menu_1 m
WHERE SUBSTRING(m.MENU_ID, 1, LEN(@v_subid)) = @v_subid AND m.MENU_ID <> @v_subid
  AND m.STOP_FLAG = 0 AND m.IS_PROHIBIT = 0
  AND (EXISTS (SELECT 1 FROM C_USERROLE r WHERE r.USERID = @v_userid AND r.ROLECODE = '01')
       OR EXISTS (SELECT 1 FROM CROLEGRANTPOWERSET g
                  WHERE SUBSTRING(g.menuid, 1, LEN(m.MENU_ID)) = m.MENU_ID
                    AND (g.accCode = @v_iacccode OR g.accCode IS NULL OR @v_iacccode = '')
                    AND (g.userId = @v_userid
                         OR g.roleCode IN (SELECT r.ROLECODE FROM C_USERROLE r WHERE r.USERID = @v_userid))))
ORDER BY m.MENU_ID
GO

-- Every menu the user may open, all modules.
CREATE PROCEDURE func_sys_grantadmin_all_uper
    @v_iacccode nvarchar(20), @v_userid int
AS
SELECT m.MENU_ID AS cmenuid, m.MENU_NAME AS cmenuname, m.MENU_PARENT_ID AS cparentmenuid,
       m.SHOW_INDEX AS iorder, m.MENU_GRADE AS igrade, m.END_FLAG AS bendgrade,
       m.BEGIN_GROUP AS bbegingroup, m.SHOW_DIALOG AS bshowdialog, m.MENU_COMMAND AS ccommand
FROM T_Open_Menu_1 m
WHERE m.STOP_FLAG = 0 AND m.IS_PROHIBIT = 0
  AND (EXISTS (SELECT 1 FROM C_USERROLE r WHERE r.USERID = @v_userid AND r.ROLECODE = '01')
       OR EXISTS (SELECT 1 FROM CROLEGRANTPOWERSET g
                  WHERE SUBSTRING(g.menuid, 1, LEN(m.MENU_ID)) = m.MENU_ID
                    AND (g.accCode = @v_iacccode OR g.accCode IS NULL OR @v_iacccode = '')
                    AND (g.userId = @v_userid
                         OR g.roleCode IN (SELECT r.ROLECODE FROM C_USERROLE r WHERE r.USERID = @v_userid))))
ORDER BY m.MENU_ID
GO

-- Operations the user holds on one menu: role 01 holds every operation the menu defines,
-- others those granted to them or to their roles.
CREATE PROCEDURE func_sys_user_grant_operate
    @v_iacccode nvarchar(20), @v_userid int, @v_menuid nvarchar(20)
AS
SELECT o.OPERATE AS operate FROM T_Open_Menu_1_Grant o
WHERE o.MENU_ID = @v_menuid
  AND EXISTS (SELECT 1 FROM C_USERROLE r WHERE r.USERID = @v_userid AND r.ROLECODE = '01')
UNION
SELECT g.operate FROM CROLEGRANTPOWERSET g
WHERE g.menuid = @v_menuid
  AND (g.accCode = @v_iacccode OR g.accCode IS NULL OR @v_iacccode = '')
  AND (g.userId = @v_userid
       OR g.roleCode IN (SELECT r.ROLECODE FROM C_USERROLE r WHERE r.USERID = @v_userid))
GO

-- 1 when the user belongs to the administrator role 01.
CREATE PROCEDURE func_sys_check_grantadmin
    @v_iacccode nvarchar(20), @v_userid int, @v_isSuperAdmin int OUTPUT
AS
SELECT @v_isSuperAdmin = COUNT(*) FROM C_USERROLE WHERE USERID = @v_userid AND ROLECODE = '01'
GO

-- ---------------------------------------------------------------------------------------------
-- Row-level data rights (Sys.DataItemGrant, Sys.Approver)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE sys_datagranttype (
    dmgranttypecode       nvarchar(20)  NOT NULL PRIMARY KEY,
    dmgranttypename       nvarchar(50)  NULL,
    granttype             int           NOT NULL DEFAULT 0,
    dmsyscontrolbysite    int           NOT NULL DEFAULT 0,
    dmisadminsetallow     int           NOT NULL DEFAULT 0,
    refcode               nvarchar(50)  NULL,
    dmdatatableidfield    nvarchar(50)  NULL,
    dmdatatablenamefield  nvarchar(200) NULL,
    dmdatafilter          nvarchar(200) NULL,
    dmissystable          int           NOT NULL DEFAULT 0,
    dmgroupdatagrant      int           NOT NULL DEFAULT 0,
    dmgrantenums          nvarchar(200) NULL,
    cmemo                 nvarchar(200) NULL
)
GO

CREATE TABLE sys_usergrant (
    userid         int           NOT NULL,
    granttypecode  nvarchar(20)  NOT NULL,
    enumcodevalue  nvarchar(50)  NOT NULL,
    allowread      int           NULL DEFAULT 1,
    allowwrite     int           NULL DEFAULT 1,
    PRIMARY KEY (userid, granttypecode, enumcodevalue)
)
GO

CREATE TABLE sys_tableref (
    rtcode             nvarchar(50)  NOT NULL PRIMARY KEY,
    tablename          nvarchar(50)  NOT NULL,
    refcode            nvarchar(50)  NULL,
    datarefcode        nvarchar(20)  NULL,
    parentdatarefcode  nvarchar(20)  NULL
)
GO

CREATE TABLE sys_dict_field (
    enumname      nvarchar(50)  NOT NULL PRIMARY KEY,
    enumenumcode  nvarchar(200) NOT NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Settings (Sys.AppSetting). Column order matters: the loaders read column 0 as the item name
-- and column 1 as its value.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE tbl_sysset (
    itemname   nvarchar(50)  NOT NULL,
    itemvalue  nvarchar(200) NULL,
    subid      nvarchar(20)  NOT NULL DEFAULT '',
    enable     int           NOT NULL DEFAULT 1,
    itemdesc   nvarchar(100) NULL,
    PRIMARY KEY (subid, itemname)
)
GO

CREATE TABLE tbl_SHOPCONFIG (
    itemname   nvarchar(50)  NOT NULL,
    itemvalue  nvarchar(200) NULL,
    shopcode   nvarchar(20)  NOT NULL DEFAULT '',
    posid      nvarchar(20)  NULL
)
GO

CREATE TABLE tbl_DataToExchange (serverid nvarchar(50) NULL, itemcode int NOT NULL, itemtable nvarchar(50) NOT NULL)
GO
CREATE TABLE invbaseinfo (itemname nvarchar(50) NOT NULL PRIMARY KEY, buseprice int NOT NULL DEFAULT 0)
GO
CREATE TABLE tbl_voucher (itemname nvarchar(50) NOT NULL, itemtable nvarchar(50) NOT NULL, itemtype int NOT NULL DEFAULT 0, buseflag int NOT NULL DEFAULT 1)
GO
CREATE TABLE tbl_voucherdetail (itemname nvarchar(50) NOT NULL, itemcode nvarchar(50) NULL, itemtable nvarchar(50) NOT NULL, buseprice int NOT NULL DEFAULT 0, buseflag int NOT NULL DEFAULT 1)
GO
CREATE TABLE tmp_voucher (itemname nvarchar(50) NOT NULL, itemcode nvarchar(50) NULL, itemtable nvarchar(50) NOT NULL, buseprice int NOT NULL DEFAULT 0, buseflag int NOT NULL DEFAULT 1)
GO
CREATE TABLE tbl_exchangetable (itemname nvarchar(50) NOT NULL, tablename_english nvarchar(50) NOT NULL, buseflag int NOT NULL DEFAULT 1)
GO
CREATE TABLE tbl_OrderMain (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, IsAudit int NOT NULL DEFAULT 0)
GO
CREATE TABLE tbl_AccountPendingList (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, IsCreateAccount int NOT NULL DEFAULT 0)
GO
CREATE TABLE sys_AuditTrail (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, ItemType int NOT NULL, AfterChange nvarchar(1000) NULL)
GO
CREATE TABLE tbl_cardexchangemode (itemname nvarchar(50) NOT NULL PRIMARY KEY, itemdesc nvarchar(100) NULL)
GO

-- ---------------------------------------------------------------------------------------------
-- Logs, logins, version, periods (BaseData.InsertLog, Sys.SysLog, User.RegisterUser,
-- Sys.Version, Sys.MonthEnd)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE z_log (
    logid       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    logdate     datetime       NOT NULL,
    loguser     nvarchar(50)   NULL,
    objectname  nvarchar(100)  NULL,
    objectvalue nvarchar(200)  NULL,
    descript    nvarchar(1000) NULL
)
GO

CREATE TABLE TB_LOG_USER (
    LOG_ID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LOG_TIME  datetime       NULL,
    PERS_ID   nvarchar(50)   NULL,
    CAPTION   nvarchar(200)  NULL,
    IP        nvarchar(50)   NULL,
    HANDLE    nvarchar(50)   NULL
)
GO

CREATE VIEW V_LOG_USER AS
SELECT LOG_ID, LOG_TIME, PERS_ID, CAPTION, IP, HANDLE FROM TB_LOG_USER
GO

CREATE TABLE TBPUBLOGIN (
    C_LOGINID      int           NOT NULL,
    C_SUBSYSID     nvarchar(20)  NOT NULL,
    C_ACCOUNTCODE  nvarchar(20)  NULL,
    C_MACHINE      nvarchar(100) NULL,
    D_LOGIN        datetime      NULL,
    C_REGISTED     int           NOT NULL DEFAULT 1,
    C_STATE        int           NOT NULL DEFAULT 1
)
GO

CREATE TABLE tb_sys_para (VersionDate datetime NULL)
GO
CREATE TABLE tb_sys_list (Version int NOT NULL PRIMARY KEY, VersionDate datetime NULL)
GO

CREATE TABLE SYS_MONTH_END (
    PERIOD       int           NOT NULL PRIMARY KEY,
    SUBID        nvarchar(20)  NULL,
    DESCRIPTION  nvarchar(100) NULL,
    BEGIN_DATE   datetime      NULL,
    END_DATE     datetime      NULL,
    IF_USE       nvarchar(1)   NULL
)
GO
CREATE TABLE SYS_INFORMATION (SUBID nvarchar(20) NOT NULL PRIMARY KEY, USERMASTER int NOT NULL DEFAULT 0)
GO
CREATE TABLE COM_OPTIONS (PATH nvarchar(200) NOT NULL, MEMO int NULL, STOP_MEMO nvarchar(1) NULL)
GO

-- ---------------------------------------------------------------------------------------------
-- Persons who log in by their own password or card (User.PersonValidate)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE TBHRPERSON (
    c_psncode    nvarchar(20)  NOT NULL PRIMARY KEY,
    c_psnname    nvarchar(50)  NOT NULL,
    c_subsys_id  nvarchar(20)  NOT NULL,
    C_PASSWORD   nvarchar(60)  NULL
)
GO
CREATE VIEW V_HRPERSONS AS
SELECT c_psncode, c_psnname, c_subsys_id, C_PASSWORD FROM TBHRPERSON
GO
-- Person passwords by configuration id (each person has its own c_subsys_id).
CREATE VIEW TBCLCONFIG AS
SELECT c_subsys_id AS C_SUBSYS_ID, C_PASSWORD FROM TBHRPERSON
GO
CREATE TABLE TBPUBPERSONCARD (c_psncode nvarchar(20) NOT NULL, vc_cardcode nvarchar(50) NOT NULL PRIMARY KEY)
GO

-- ---------------------------------------------------------------------------------------------
-- Resources (Sys.FTPResource, Sys.ImageResource)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE Sys_FTPResource (
    ResourceIndex  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TableName      nvarchar(50)  NOT NULL,
    ClassName      nvarchar(50)  NULL,
    ResourceName   nvarchar(100) NOT NULL,
    ResourcePath   nvarchar(200) NULL,
    Var1           int           NOT NULL DEFAULT 0,
    ExtensionName  nvarchar(20)  NULL,
    Memo           nvarchar(200) NULL,
    -- Set when the file is replaced, so the desktop fetches it again (WorkFlowApply).
    NeedDownload   bit           NOT NULL DEFAULT 0
)
GO

CREATE TABLE T_Sys_Image (
    IMAGE_INDEX  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CLASS_NAME   nvarchar(50)   NULL,
    IMAGE_NAME   nvarchar(100)  NOT NULL,
    IMAGE_DATA   varbinary(max) NULL,
    IMAGE_MEMO   nvarchar(200)  NULL,
    EXTENSION    nvarchar(20)   NULL,
    SIZE         int            NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Data exchange tasks (DataExchangeTask). Rows with DataAction 0 are configuration rows: they
-- name the PrimaryField (and FilterSQL) of an upload item listed in base_UplItem.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE base_UplItem (
    UplItemName   nvarchar(50) NOT NULL PRIMARY KEY,
    UplItemCaption nvarchar(50) NULL
)
GO

CREATE TABLE GNDataExchangeTaskInfo_Auto (
    ExchangeID            nvarchar(32)  NOT NULL PRIMARY KEY,
    BaseItemPrimaryValue  nvarchar(200) NULL,
    BaseItemName          nvarchar(50)  NOT NULL,
    DataAction            int           NOT NULL DEFAULT 0,
    TargetShopString      nvarchar(500) NULL,
    InputTime             datetime      NULL,
    Maker                 nvarchar(50)  NULL,
    ContentTxt            nvarchar(max) NULL,
    VchCodeName           nvarchar(50)  NULL,
    VchCodeTableName      nvarchar(50)  NULL,
    PrimaryField          nvarchar(100) NULL,
    FilterSQL             nvarchar(500) NULL,
    UNIQUE (BaseItemPrimaryValue, BaseItemName, DataAction)
)
GO

CREATE TABLE jmDataExchangeTaskInfo (
    ExchangeID            nvarchar(32)  NOT NULL PRIMARY KEY,
    BaseItemPrimaryValue  nvarchar(200) NULL,
    BaseItemName          nvarchar(50)  NOT NULL,
    DataAction            int           NOT NULL,
    TargetShopString      nvarchar(500) NULL,
    InputTime             datetime      NULL,
    Maker                 nvarchar(50)  NULL,
    ContentTxt            nvarchar(max) NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Document numbers (MainDetailTableData, VoucherTableData)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE MEDP_NEWVOUCHERID (
    tablename  nvarchar(50) NOT NULL,
    voucherid  bigint       NOT NULL,
    flag       nvarchar(1)  NOT NULL DEFAULT '1',
    PRIMARY KEY (tablename, voucherid)
)
GO

-- Reserves @count numbers for @table and returns the highest in @voucherid.
CREATE PROCEDURE INSRT_NewVoucherId
    @table nvarchar(30), @field nvarchar(30), @count int, @voucherid bigint OUTPUT
AS
BEGIN
    SELECT @voucherid = ISNULL(MAX(voucherid), 0) + @count FROM MEDP_NEWVOUCHERID WHERE tablename = @table
    INSERT INTO MEDP_NEWVOUCHERID (tablename, voucherid, flag) VALUES (@table, @voucherid, '1')
END
GO

CREATE TABLE Sys_RecNo (TableName nvarchar(50) NOT NULL, TableID nvarchar(50) NOT NULL, InDate datetime NULL, PRIMARY KEY (TableName, TableID))
GO

CREATE TABLE Sys_PeriodMonth (SubID nvarchar(2) NOT NULL, YearMonth int NOT NULL, IsEnd bit NOT NULL DEFAULT 0, PRIMARY KEY (SubID, YearMonth))
GO

-- Reserves @Count ids above the larger of the table's highest id and the ids reserved in
-- Sys_RecNo; returns the highest in @RetRecNo.
CREATE PROCEDURE p_GetMaxID
    @TableName nvarchar(30), @IDColumnName nvarchar(30), @Count int, @RetRecNo bigint OUTPUT
AS
BEGIN
    DECLARE @max bigint, @sql nvarchar(400)
    SET @sql = N'SELECT @m = MAX(' + @IDColumnName + N') FROM ' + @TableName
    EXEC sp_executesql @sql, N'@m bigint OUTPUT', @max OUTPUT
    SELECT @RetRecNo = ISNULL(MAX(CAST(TableID AS bigint)), 0) FROM Sys_RecNo WHERE TableName = @TableName
    IF ISNULL(@max, 0) > @RetRecNo SET @RetRecNo = ISNULL(@max, 0)
    SET @RetRecNo = @RetRecNo + @Count
    INSERT INTO Sys_RecNo (TableName, TableID, InDate) VALUES (@TableName, CAST(@RetRecNo AS nvarchar(50)), GETDATE())
END
GO

-- Next code @PrefixCode + number padded to @CodeLength digits (at least @StrartID), above the
-- codes reserved in Sys_RecNo; the new code is reserved too.
CREATE PROCEDURE p_GetNewCode_CustomSerial
    @TableName nvarchar(30), @PrefixCode nvarchar(30), @CodeLength int, @StrartID int, @NewCode nvarchar(30) OUTPUT
AS
BEGIN
    DECLARE @max nvarchar(50), @n int
    SELECT @max = MAX(TableID) FROM Sys_RecNo
     WHERE TableName = @TableName AND LEN(TableID) = LEN(@PrefixCode) + @CodeLength
       AND SUBSTRING(TableID, 1, LEN(@PrefixCode)) = @PrefixCode
    IF @max IS NULL
        SET @n = @StrartID
    ELSE
        SET @n = CAST(SUBSTRING(@max, LEN(@PrefixCode) + 1, @CodeLength) AS int) + 1
    IF @n < @StrartID SET @n = @StrartID
    SET @NewCode = @PrefixCode + RIGHT(REPLICATE('0', @CodeLength) + CAST(@n AS nvarchar(20)), @CodeLength)
    INSERT INTO Sys_RecNo (TableName, TableID, InDate) VALUES (@TableName, @NewCode, GETDATE())
END
GO

-- Whether the month of @Date is closed for subsystem @SubID.
CREATE PROCEDURE p_SubSys_MonthIsEnd
    @SubID nvarchar(2), @Date datetime, @IsEnd bit OUTPUT
AS
SELECT @IsEnd = ISNULL(MAX(CAST(IsEnd AS int)), 0) FROM Sys_PeriodMonth
 WHERE SubID = @SubID AND YearMonth = YEAR(@Date) * 100 + MONTH(@Date)
GO

-- ---------------------------------------------------------------------------------------------
-- Import and export of data items and documents (Sys.DataItemIO)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE base_sysControl (iid int NOT NULL PRIMARY KEY, control_value nvarchar(50) NULL)
GO
CREATE TABLE STO_inventoryClass (iid int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, isSysOnly int NULL DEFAULT 0, valid_flag int NULL DEFAULT 1)
GO
CREATE TABLE STO_warehouse (iid int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, isSysOnly int NULL DEFAULT 0, valid_flag int NULL DEFAULT 1)
GO
CREATE TABLE CW_settleStyle (iid int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, isSysOnly int NULL DEFAULT 0, valid_flag int NULL DEFAULT 1)
GO
CREATE TABLE base_customerClass (iid int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL)
GO
CREATE TABLE base_voucherType (iid int IDENTITY(1,1) NOT NULL PRIMARY KEY, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, voucher_type nvarchar(20) NULL)
GO
CREATE TABLE STO_unitGroup (iid nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL, order_no nvarchar(50) NULL, isSales int NULL DEFAULT 1, isSupply int NULL DEFAULT 1)
GO
CREATE TABLE STO_unit (com nvarchar(20) NULL, iid nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, ch_rate decimal(18,4) NULL, en_rate decimal(18,4) NULL, is_basicUnit int NULL)
GO
-- Optional codes offered for an export (codeName = the code list) and the ones chosen.
CREATE TABLE base_codeTable (codeName nvarchar(50) NOT NULL, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL, PRIMARY KEY (codeName, code))
GO
CREATE TABLE exp_tempBaseCode (codeName nvarchar(50) NOT NULL, code nvarchar(20) NOT NULL, name nvarchar(50) NOT NULL)
GO
-- Base-code tables that may be exported, and the tables an import may fill.
CREATE TABLE base_codeList (listid int NOT NULL PRIMARY KEY, ctblnamecn nvarchar(50) NOT NULL, ctblname nvarchar(50) NOT NULL, isSystem int NULL DEFAULT 1)
GO
CREATE TABLE base_tableName (code nvarchar(50) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
-- Excel import templates: the main tables (codeType '主表') and the columns of each.
CREATE TABLE FND_ExcellInterPortCode (
    codeType     nvarchar(50)  NOT NULL,
    COLUMN_NAME  nvarchar(50)  NOT NULL,
    Description  nvarchar(100) NULL,
    DATA_DEFAULT nvarchar(200) NULL,
    SORTID       int           NULL,
    RELATIONTYPE nvarchar(50)  NULL,
    NAMEVAL      nvarchar(50)  NULL,
    CODEVAL      nvarchar(50)  NULL
)
GO

-- Documents the operation export carries: sales deliveries (get_getincomebill with lines),
-- sales discounts (get_getIncomeSA), purchase receipts (pay_pushBill with lines), and the
-- receipts/payments maintained against them.
CREATE TABLE get_getincomebill (billcode nvarchar(30) NOT NULL PRIMARY KEY, billdate datetime NULL, cuscode nvarchar(20) NULL, goods_amount decimal(18,2) NULL, acctualReceiveMoney decimal(18,2) NULL)
GO
CREATE TABLE get_getincomebill_sub (billcode nvarchar(30) NOT NULL, rowno int NOT NULL, invcode nvarchar(30) NULL, whcode nvarchar(20) NULL, qty decimal(18,4) NULL, price decimal(18,4) NULL, PRIMARY KEY (billcode, rowno))
GO
CREATE TABLE get_getincomemaintain (billcode nvarchar(30) NOT NULL, maintaindate datetime NULL, money decimal(18,2) NULL)
GO
CREATE TABLE get_getIncomeSA (billcode nvarchar(30) NOT NULL PRIMARY KEY, billdate datetime NULL, cuscode nvarchar(20) NULL, Fs_goods_amount decimal(18,2) NULL, acctualReceiveMoney decimal(18,2) NULL, localprice decimal(18,4) NULL)
GO
CREATE TABLE pay_pushBill (billcode nvarchar(30) NOT NULL PRIMARY KEY, billdate datetime NULL, vendorcode nvarchar(20) NULL, goods_amount decimal(18,2) NULL, acctualTakeMoney decimal(18,2) NULL)
GO
CREATE TABLE pay_pushBillDetail (billcode nvarchar(30) NOT NULL, rowno int NOT NULL, invcode nvarchar(30) NULL, qty decimal(18,4) NULL, price decimal(18,4) NULL, PRIMARY KEY (billcode, rowno))
GO
CREATE TABLE STO_TYCorrespondent (code nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
-- Work tables of one export run.
CREATE TABLE exp_getIncomeBill (billcode nvarchar(30) NOT NULL, billdate datetime NULL, cuscode nvarchar(20) NULL, goods_amount decimal(18,2) NULL, acctualReceiveMoney decimal(18,2) NULL)
GO
CREATE TABLE exp_tempBill (billcode nvarchar(30) NOT NULL, billtype nvarchar(20) NULL)
GO
CREATE TABLE tmpBillExportStatus (billcode nvarchar(30) NOT NULL, status nvarchar(20) NULL)
GO
CREATE TABLE exp_pushBillDetail (billcode nvarchar(30) NOT NULL, rowno int NOT NULL)
GO
CREATE TABLE exp_pushbill_detailTemp (billcode nvarchar(30) NOT NULL, rowno int NOT NULL)
GO
CREATE TABLE exp_pushBill (billcode nvarchar(30) NOT NULL)
GO
CREATE VIEW view_exportGetIncomeBill AS
SELECT billcode, billdate, cuscode, goods_amount, acctualReceiveMoney FROM get_getincomebill
GO
CREATE VIEW view_exportGetIncomeBillSubStock AS
SELECT billcode, rowno, invcode, whcode, qty FROM get_getincomebill_sub
GO
CREATE VIEW view_exportGetIncomeBillSubAll AS
SELECT billcode, rowno, invcode, whcode, qty, price FROM get_getincomebill_sub
GO
CREATE VIEW view_exportGetIncomeOrPayMaintain AS
SELECT m.billcode, m.maintaindate, m.money FROM get_getincomemaintain m JOIN exp_getIncomeBill e ON e.billcode = m.billcode
GO
CREATE VIEW view_exportStatusList AS
SELECT billcode, status FROM tmpBillExportStatus
GO
CREATE VIEW view_expTempBill AS
SELECT billcode, billtype FROM exp_tempBill
GO
CREATE VIEW Exp_GetInComeSALocalPriceMax AS
SELECT cuscode, MAX(localprice) AS localprice FROM get_getIncomeSA GROUP BY cuscode
GO
CREATE VIEW get_getincomesabill_exp AS
SELECT billcode, billdate, cuscode, Fs_goods_amount, acctualReceiveMoney FROM get_getIncomeSA
GO
CREATE VIEW view_exportpushbill_addMainDetail AS
SELECT b.billcode, b.billdate, b.vendorcode, d.rowno, d.invcode, d.qty, d.price FROM pay_pushBill b JOIN pay_pushBillDetail d ON d.billcode = b.billcode
GO
CREATE VIEW pay_pushbill_exp AS
SELECT billcode, billdate, vendorcode, goods_amount, acctualTakeMoney FROM pay_pushBill
GO
CREATE VIEW pay_pushbilldetailall_exp AS
SELECT billcode, rowno, invcode, qty, price FROM pay_pushBillDetail
GO

-- Clears the documents (the base data stays).
CREATE PROCEDURE SYS_clearData
AS
BEGIN
    DELETE FROM get_getincomebill_sub
    DELETE FROM get_getincomebill
    DELETE FROM get_getincomemaintain
    DELETE FROM get_getIncomeSA
    DELETE FROM pay_pushBillDetail
    DELETE FROM pay_pushBill
END
GO

-- ---------------------------------------------------------------------------------------------
-- Account-set maintenance (Sys.Account: usp_RepairGAIA, usp_Audit, USRGAIAPARAM)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE USRGAIAPARAM (
    GRP_CODE   nvarchar(20)  NOT NULL,
    ITEM_CODE  nvarchar(50)  NOT NULL,
    VALUE      nvarchar(200) NULL,
    PRIMARY KEY (GRP_CODE, ITEM_CODE)
)
GO

-- Rebuild (no mode), clear all history (CF) or initialise the booking year (IA).
CREATE PROCEDURE usp_RepairGAIA
    @mode nvarchar(2) = '', @year int = 0, @month int = 1, @clearOpData int = 0, @rebuildLog int = 0
AS
BEGIN
    IF @mode = 'CF' OR (@mode = 'IA' AND @clearOpData = 1)
    BEGIN
        DELETE FROM z_log
        DELETE FROM TB_LOG_USER
        DELETE FROM SYS_MONTH_END
    END
    IF @mode = 'IA'
    BEGIN
        DELETE FROM USRGAIAPARAM WHERE GRP_CODE = 'Audit' AND ITEM_CODE = 'StartYear'
        INSERT INTO USRGAIAPARAM (GRP_CODE, ITEM_CODE, VALUE) VALUES ('Audit', 'StartYear', CAST(@year AS nvarchar(10)))
    END
    DELETE FROM USRGAIAPARAM WHERE GRP_CODE = 'system' AND ITEM_CODE = 'RepairDate'
    INSERT INTO USRGAIAPARAM (GRP_CODE, ITEM_CODE, VALUE) VALUES ('system', 'RepairDate', CONVERT(nvarchar(19), GETDATE(), 120))
END
GO

-- Month-end close up to @endDate: remembered as the audit cut-off date.
CREATE PROCEDURE usp_Audit
    @endDate nvarchar(30), @user nvarchar(50), @rebuildLog int = 0
AS
BEGIN
    DELETE FROM USRGAIAPARAM WHERE GRP_CODE = 'Audit' AND ITEM_CODE = 'CurtailSJ'
    INSERT INTO USRGAIAPARAM (GRP_CODE, ITEM_CODE, VALUE) VALUES ('Audit', 'CurtailSJ', @endDate)
    INSERT INTO z_log (logdate, loguser, objectname, objectvalue, descript) VALUES (GETDATE(), @user, 'usp_Audit', @endDate, 'month-end close')
END
GO

-- ---------------------------------------------------------------------------------------------
-- First start: the administrator (user admin, password admin, role 01), the module settings
-- the modules load, and the system menu.
-- ---------------------------------------------------------------------------------------------
-- PASSWORD = SHA1(UTF-8 password + 4-byte salt) followed by the salt (HashEncode.CreateDbPassword).
INSERT INTO C_USER (USERCODE, USERNAME, PASSWORD, STATUS) VALUES ('admin', '系统管理员', 0xB3B5C1AC5344AA16A2A9BE363AFAB76BE3EDBBFF54414C56, 1)
INSERT INTO CL_ROLE (ROLE_CODE, ROLE_NAME, ROLE_TYPE, DESCRIPTION, ENABLE_FLAG) VALUES ('01', '系统管理员', 0, '拥有全部菜单权限', 1)
INSERT INTO C_USERROLE (USERID, ROLECODE) VALUES (1, '01')
GO

INSERT INTO USRGAIAPARAM (GRP_CODE, ITEM_CODE, VALUE) VALUES ('system', 'Version', '1.0')
GO

INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('SystemStartDate', '2024-01-01', '', '系统启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('11FirstDate', '2024-01-01', '11', '基础资料启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('21FirstDate', '2024-01-01', '21', '客户管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('22FirstDate', '2024-01-01', '22', '产品管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('24FirstDate', '2024-01-01', '24', '项目管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('25FirstDate', '2024-01-01', '25', '成本中心启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('26FirstDate', '2024-01-01', '26', '供应商管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('28FirstDate', '2024-01-01', '28', '门店管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('29FirstDate', '2024-01-01', '29', '会员管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('31FirstDate', '2024-01-01', '31', '仓库管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('35FirstDate', '2024-01-01', '35', '财务管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('39FirstDate', '2024-01-01', '39', '办公管理启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('3AFirstDate', '2024-01-01', '3A', '数据接口启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('3BFirstDate', '2024-01-01', '3B', '报表中心启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('3CFirstDate', '2024-01-01', '3C', '绩效考核启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('17FirstDate', '2024-01-01', '17', '固定资产启用日期')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('3FirstDate', '2024-01-01', '3', '门店服务启用日期')
GO

INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, MENU_COMMAND) VALUES ('11', '系统管理', '11', 0, 1, 0, NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, MENU_COMMAND) VALUES ('1101', '修改密码', '11', 1, 1, 1, 1, 'frmChangeUserPassword')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, MENU_COMMAND) VALUES ('1102', '用户授权', '11', 1, 2, 1, 'frmGrant')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) VALUES ('1102', '仅浏览')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) VALUES ('1102', '修改')
GO
