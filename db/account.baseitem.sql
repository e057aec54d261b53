-- TALVITOR account-set (operation) database, part for the base items and the shop chain: the
-- tables, views, procedures and functions that 003 BaseItem/* and BaseItemChain/* reach on the
-- operation connection, with the rows their jobs need. Runs after account.sql (it adds rows to
-- tbl_sysset). Plain T-SQL; batches end with GO. Columns with a default are nullable: rows added
-- through a generated DataAdapter send NULL for every column the caller left empty.

-- ---------------------------------------------------------------------------------------------
-- Base items in general (BaseItem.CommonBaseItem): table captions, reserved new codes, the
-- tables that use a code (ItemIsUsed), new codes and the end-grade flag of tree tables.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE pk_data (
    OID       nvarchar(50)  NOT NULL PRIMARY KEY,
    InfoName  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE pk_newcode (
    TableName  nvarchar(50)  NOT NULL,
    NewCode    nvarchar(50)  NOT NULL,
    PRIMARY KEY (TableName, NewCode)
)
GO

-- A code of TableName is in use while RefTable has a row whose RefField holds it.
CREATE TABLE pk_dataref (
    TableName   nvarchar(50)  NOT NULL,
    RefTable    nvarchar(50)  NOT NULL,
    RefField    nvarchar(50)  NOT NULL,
    RefCaption  nvarchar(50)  NOT NULL,
    PRIMARY KEY (TableName, RefTable, RefField)
)
GO

-- Next code under @parentv in @PrimaryKey of @TableName: the highest code (or reserved code) at
-- the level of the existing children plus one, same width; the first child is parent + '01'.
-- The code is reserved in pk_newcode until CommonBaseItem.RemoveNewCode.
CREATE PROCEDURE _Newcode
    @parentv nvarchar(20), @PrimaryKey nvarchar(20), @TableName nvarchar(30), @TableName1 nvarchar(20),
    @returnkey nvarchar(20) OUTPUT
AS
BEGIN
    DECLARE @sql nvarchar(1000), @len int, @max nvarchar(50), @reserved nvarchar(50), @next int
    SET @parentv = ISNULL(@parentv, '')
    SET @sql = N'SELECT @len = MIN(LEN(' + @PrimaryKey + N')) FROM ' + @TableName + N' WHERE ' + @PrimaryKey + N' LIKE @p + ''_%'''
    EXEC sp_executesql @sql, N'@p nvarchar(20), @len int OUTPUT', @parentv, @len OUTPUT
    IF @len IS NULL
        SELECT @len = MIN(LEN(NewCode)) FROM pk_newcode WHERE TableName = @TableName1 AND NewCode LIKE @parentv + '_%'
    IF @len IS NULL
        SET @len = LEN(@parentv) + 2
    SET @sql = N'SELECT @max = MAX(' + @PrimaryKey + N') FROM ' + @TableName + N' WHERE ' + @PrimaryKey + N' LIKE @p + ''_%'' AND LEN(' + @PrimaryKey + N') = @len'
    EXEC sp_executesql @sql, N'@p nvarchar(20), @len int, @max nvarchar(50) OUTPUT', @parentv, @len, @max OUTPUT
    SELECT @reserved = MAX(NewCode) FROM pk_newcode WHERE TableName = @TableName1 AND NewCode LIKE @parentv + '_%' AND LEN(NewCode) = @len
    IF @reserved IS NOT NULL AND (@max IS NULL OR @reserved > @max)
        SET @max = @reserved
    IF @max IS NULL
        SET @next = 1
    ELSE
        SET @next = CAST(SUBSTRING(@max, LEN(@parentv) + 1, 50) AS int) + 1
    SET @returnkey = @parentv + RIGHT(REPLICATE('0', 20) + CAST(@next AS nvarchar(20)), @len - LEN(@parentv))
    INSERT INTO pk_newcode (TableName, NewCode) VALUES (@TableName1, @returnkey)
END
GO

-- EndGrade of the row @UpGrade becomes 1 when no code starts with it, else 0.
CREATE PROCEDURE UpdateParentEndGradeByUpGrade
    @TableName nvarchar(20), @PrimaryKey nvarchar(20), @UpGrade nvarchar(20)
AS
BEGIN
    DECLARE @sql nvarchar(1000)
    SET @sql = N'UPDATE ' + @TableName + N' SET EndGrade = CASE WHEN EXISTS (SELECT 1 FROM ' + @TableName
        + N' WHERE ' + @PrimaryKey + N' LIKE @p + ''_%'') THEN 0 ELSE 1 END WHERE ' + @PrimaryKey + N' = @p'
    EXEC sp_executesql @sql, N'@p nvarchar(20)', @UpGrade
END
GO

-- @val: the captions of the tables that use @ItemCode, separated by commas; empty when unused.
CREATE PROCEDURE ItemIsUsed
    @TableName nvarchar(50), @ItemCode nvarchar(30), @val nvarchar(50) OUTPUT
AS
BEGIN
    DECLARE @refTable nvarchar(50), @refField nvarchar(50), @caption nvarchar(50), @sql nvarchar(1000), @n int
    SET @val = ''
    DECLARE refs CURSOR FOR SELECT RefTable, RefField, RefCaption FROM pk_dataref WHERE TableName = @TableName
    OPEN refs
    FETCH NEXT FROM refs INTO @refTable, @refField, @caption
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @sql = N'SELECT @n = COUNT(*) FROM ' + @refTable + N' WHERE ' + @refField + N' = @code'
        EXEC sp_executesql @sql, N'@code nvarchar(30), @n int OUTPUT', @ItemCode, @n OUTPUT
        IF @n > 0
            SET @val = @val + CASE WHEN @val = '' THEN '' ELSE ',' END + @caption
        FETCH NEXT FROM refs INTO @refTable, @refField, @caption
    END
    CLOSE refs
    DEALLOCATE refs
END
GO

-- ---------------------------------------------------------------------------------------------
-- Reference pickers (BaseItem.ReferenceBaseItem): hfloginform per base item, hrsetting for the
-- HR references (whose crefcode is also the table name).
-- ---------------------------------------------------------------------------------------------
CREATE TABLE hfloginform (
    cbaseitem1      nvarchar(50)  NOT NULL PRIMARY KEY,
    crefcode        nvarchar(50)  NOT NULL,
    crefname        nvarchar(50)  NOT NULL,
    ctable          nvarchar(50)  NOT NULL,
    ckey            nvarchar(50)  NOT NULL,
    cdispcol1       nvarchar(50)  NULL,
    cdispcol2       nvarchar(50)  NULL,
    cdispcol3       nvarchar(50)  NULL,
    cfiltercol1     nvarchar(50)  NULL,
    cfiltercol2     nvarchar(50)  NULL,
    cfiltercol3     nvarchar(50)  NULL,
    cfiltercol4     nvarchar(50)  NULL,
    cparenttable    nvarchar(50)  NULL DEFAULT '',
    cparentkey      nvarchar(50)  NULL,
    cfromtables     nvarchar(200) NULL DEFAULT '',
    cmenuid         nvarchar(20)  NULL,
    idbsource       int           NULL DEFAULT 0,
    bshowallgrade   int           NULL DEFAULT 1,
    cstopflagfield  nvarchar(50)  NULL DEFAULT '',
    ceditform       nvarchar(100) NULL,
    iformwidth      int           NULL DEFAULT 0,
    iformheight     int           NULL DEFAULT 0,
    -- Parent data of the picker (Designer.ColumnSet.LoadRefTableParentData): a query, or the id
    -- and caption fields of TableCode; LinkType 1 reads the public-data database.
    RefLinkTableCode       nvarchar(1000) NULL DEFAULT '',
    LinkType               int            NULL DEFAULT 0,
    RefCaptionFieldIDName  nvarchar(50)   NULL DEFAULT '',
    RefCaptionFieldName    nvarchar(50)   NULL,
    TableCode              nvarchar(50)   NULL
)
GO

CREATE TABLE hrsetting (
    crefcode     nvarchar(50)  NOT NULL PRIMARY KEY,
    crefname     nvarchar(50)  NOT NULL,
    ckey         nvarchar(50)  NOT NULL,
    cdispcol1    nvarchar(50)  NULL,
    bloadparent  int           NULL DEFAULT 0
)
GO

-- Rows of the reference's table matching @findValue: the key first, then each filter column,
-- else any of them containing it. @filterSqlUser is empty or " and (...)".
CREATE PROCEDURE SP_ReferenceFormGet
    @crefcode nvarchar(50), @findValue nvarchar(100), @filterSqlUser nvarchar(1000)
AS
BEGIN
    DECLARE @tbl nvarchar(50), @key nvarchar(50), @d1 nvarchar(50), @d2 nvarchar(50), @d3 nvarchar(50),
            @f1 nvarchar(50), @f2 nvarchar(50), @f3 nvarchar(50), @cols nvarchar(300), @where nvarchar(1000),
            @sql nvarchar(2000), @n int
    SELECT @tbl = ctable, @key = ckey, @d1 = ISNULL(cdispcol1, ''), @d2 = ISNULL(cdispcol2, ''), @d3 = ISNULL(cdispcol3, ''),
           @f1 = ISNULL(cfiltercol1, ''), @f2 = ISNULL(cfiltercol2, ''), @f3 = ISNULL(cfiltercol3, '')
    FROM hfloginform WHERE crefcode = @crefcode
    IF @tbl IS NULL
    BEGIN
        RAISERROR('No reference %s in hfloginform', 16, 1, @crefcode)
        RETURN
    END
    SET @filterSqlUser = ISNULL(@filterSqlUser, '')
    SET @cols = @key + CASE WHEN @d1 <> '' THEN ',' + @d1 ELSE '' END + CASE WHEN @d2 <> '' THEN ',' + @d2 ELSE '' END
        + CASE WHEN @d3 <> '' THEN ',' + @d3 ELSE '' END
    SET @where = @key + N' = @v'
    SET @sql = N'SELECT @n = COUNT(*) FROM ' + @tbl + N' WHERE ' + @where + @filterSqlUser
    EXEC sp_executesql @sql, N'@v nvarchar(100), @n int OUTPUT', @findValue, @n OUTPUT
    IF @n = 0 AND @f1 <> ''
    BEGIN
        SET @where = @f1 + N' = @v'
        SET @sql = N'SELECT @n = COUNT(*) FROM ' + @tbl + N' WHERE ' + @where + @filterSqlUser
        EXEC sp_executesql @sql, N'@v nvarchar(100), @n int OUTPUT', @findValue, @n OUTPUT
    END
    IF @n = 0
        SET @where = N'(' + @key + N' LIKE ''%'' + @v + ''%''' + CASE WHEN @f1 <> '' THEN N' OR ' + @f1 + N' LIKE ''%'' + @v + ''%''' ELSE '' END
            + CASE WHEN @f2 <> '' THEN N' OR ' + @f2 + N' LIKE ''%'' + @v + ''%''' ELSE '' END
            + CASE WHEN @f3 <> '' THEN N' OR ' + @f3 + N' LIKE ''%'' + @v + ''%''' ELSE '' END + N')'
    SET @sql = N'SELECT ' + @cols + N' FROM ' + @tbl + N' WHERE ' + @where + @filterSqlUser + N' ORDER BY ' + @key
    EXEC sp_executesql @sql, N'@v nvarchar(100)', @findValue
END
GO

CREATE PROCEDURE SP_ReferenceHRGet
    @crefcode nvarchar(50), @findValue nvarchar(100), @filterSqlUser nvarchar(1000)
AS
BEGIN
    DECLARE @key nvarchar(50), @d1 nvarchar(50), @sql nvarchar(2000)
    SELECT @key = ckey, @d1 = ISNULL(cdispcol1, '') FROM hrsetting WHERE crefcode = @crefcode
    IF @key IS NULL
    BEGIN
        RAISERROR('No reference %s in hrsetting', 16, 1, @crefcode)
        RETURN
    END
    SET @sql = N'SELECT ' + @key + CASE WHEN @d1 <> '' THEN ',' + @d1 ELSE '' END + N' FROM ' + @crefcode
        + N' WHERE (' + @key + N' LIKE ''%'' + @v + ''%''' + CASE WHEN @d1 <> '' THEN N' OR ' + @d1 + N' LIKE ''%'' + @v + ''%''' ELSE '' END + N')'
        + ISNULL(@filterSqlUser, '') + N' ORDER BY ' + @key
    EXEC sp_executesql @sql, N'@v nvarchar(100)', @findValue
END
GO

-- ---------------------------------------------------------------------------------------------
-- Customers (BaseItem.Customer, BaseItem.CustomerHelper)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE Customer (
    id               int IDENTITY(1,1) NOT NULL,
    CusCode          nvarchar(50)   NOT NULL PRIMARY KEY,
    CusName          nvarchar(100)  NOT NULL,
    CustomerCode     nvarchar(50)   NULL,
    GroupCode        nvarchar(20)   NULL,
    Phone            nvarchar(50)   NULL,
    Address          nvarchar(200)  NULL,
    AcceptNewInv     int            NULL DEFAULT 0,
    ForeignCurrency  nvarchar(30)   NULL,
    PriceClass       nvarchar(20)   NULL,
    CreditLine       decimal(18,2)  NULL DEFAULT 0,
    UserDefine1      nvarchar(50)   NULL,
    UserDefine2      nvarchar(50)   NULL,
    UserDefine3      nvarchar(50)   NULL,
    EndGrade         int            NULL DEFAULT 1,
    iauditing        int            NULL DEFAULT 0,
    bstopflag        bit            NULL DEFAULT 0,
    IsLock           bit            NULL DEFAULT 1,
    Handler          nvarchar(50)   NULL
)
GO

CREATE TABLE customerclass (
    cuscode     nvarchar(20)  NOT NULL PRIMARY KEY,
    cusname     nvarchar(50)  NULL,
    parentcode  nvarchar(20)  NULL DEFAULT '',
    direction   int           NULL DEFAULT 1
)
GO

CREATE TABLE CustomerShop (
    id        int IDENTITY(1,1) NOT NULL,
    CusCode   nvarchar(50)  NOT NULL,
    ShopCode  nvarchar(20)  NOT NULL,
    PRIMARY KEY (CusCode, ShopCode)
)
GO

CREATE TABLE CustomerBank (
    Id           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CusCode      nvarchar(50)   NOT NULL,
    BankName     nvarchar(100)  NULL,
    BankAccount  nvarchar(50)   NULL,
    BankAddress  nvarchar(200)  NULL,
    Person       nvarchar(50)   NULL,
    BankType     nvarchar(20)   NULL,
    IsDefault    int            NULL DEFAULT 0,
    OrderId      int            NULL DEFAULT 0
)
GO

CREATE TABLE Rt075 (
    MeisaiNo    int           NOT NULL PRIMARY KEY,
    RecStatus   int           NULL DEFAULT 1,
    SendFlag    nvarchar(1)   NULL,
    Cuscode     nvarchar(50)  NULL,
    OldCuscode  nvarchar(50)  NULL,
    SaveFlg     int           NULL DEFAULT 0
)
GO

CREATE TABLE ShopParam (
    ShopCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    ShopName  nvarchar(50)  NOT NULL,
    ShopSeq   int           NULL DEFAULT 1
)
GO

CREATE TABLE ViewATTR07 (Shopcode nvarchar(20) NOT NULL PRIMARY KEY)
GO

CREATE SCHEMA wmsdb
GO

CREATE TABLE wmsdb.Deletedcustomer (
    id       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cuscode  nvarchar(50)  NOT NULL
)
GO

-- Receivables (c_payflag 0) and payments (1) of a customer by order.
CREATE TABLE fc_cusrpable (
    id          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    c_cuscode   nvarchar(50)   NOT NULL,
    c_order_id  bigint         NULL DEFAULT 0,
    c_payflag   int            NULL DEFAULT 0,
    c_total     decimal(18,2)  NULL DEFAULT 0
)
GO

-- The credit still free for a customer: the credit line less the open receivables, the
-- receivables of order @f_order_id left out (the order being edited).
CREATE PROCEDURE Pd_GetCusPreFundBalance
    @u_code nvarchar(50), @f_order_id bigint, @fromtype int
AS
SELECT c.CusCode, c.CreditLine,
       ISNULL((SELECT SUM(CASE WHEN r.c_payflag = 0 THEN r.c_total ELSE -r.c_total END) FROM fc_cusrpable r
               WHERE r.c_cuscode = c.CusCode AND r.c_order_id <> @f_order_id), 0) AS Receivable,
       c.CreditLine - ISNULL((SELECT SUM(CASE WHEN r.c_payflag = 0 THEN r.c_total ELSE -r.c_total END) FROM fc_cusrpable r
               WHERE r.c_cuscode = c.CusCode AND r.c_order_id <> @f_order_id), 0) AS Balance
FROM Customer c WHERE c.CusCode = @u_code
GO

-- Moves the records of @sourceCode to @targetCode, then removes @sourceCode.
CREATE PROCEDURE Pd_Merger_Customer
    @sourceCode nvarchar(50), @targetCode nvarchar(50)
AS
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Customer WHERE CusCode = @targetCode)
    BEGIN
        RAISERROR('Customer %s does not exist', 16, 1, @targetCode)
        RETURN
    END
    UPDATE fc_cusrpable SET c_cuscode = @targetCode WHERE c_cuscode = @sourceCode
    UPDATE CustomerBank SET CusCode = @targetCode, IsDefault = 0 WHERE CusCode = @sourceCode
    UPDATE CustomerShop SET CusCode = @targetCode WHERE CusCode = @sourceCode
    DELETE FROM Customer WHERE CusCode = @sourceCode
    INSERT INTO wmsdb.Deletedcustomer (cuscode) VALUES (@sourceCode)
END
GO

-- ---------------------------------------------------------------------------------------------
-- Inventory (BaseItem.Inventory, InventoryUnit, InventoryImage, InventoryAccessary and the
-- lookups of InventoryHelper). Inventory carries both naming styles the classes use.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE Inventory (
    InvCode            nvarchar(30)   NOT NULL PRIMARY KEY,
    InvName            nvarchar(100)  NOT NULL,
    cInvCode           nvarchar(30)   NULL,
    cInvName           nvarchar(100)  NULL,
    cInvStd            nvarchar(50)   NULL,
    cInvcCode          nvarchar(20)   NULL,
    InvCCode           nvarchar(20)   NULL,
    cParentInv         nvarchar(30)   NULL,
    bInActive          int            NULL DEFAULT 0,
    INVTAG             int            NULL DEFAULT 0,
    cpic               nvarchar(30)   NULL,
    Popularity         int            NULL DEFAULT 0,
    Invcolor           nvarchar(200)  NULL,
    MultiCode          nvarchar(50)   NULL,
    ColorListCode      nvarchar(20)   NULL,
    INVPRICEZG         decimal(18,6)  NULL DEFAULT 0,
    INVHISTOPRICEMINI  decimal(18,6)  NULL DEFAULT 0,
    INVPRZCJ1          decimal(18,6)  NULL DEFAULT 0,
    SafeStore          decimal(18,6)  NULL DEFAULT 0,
    UpperLimit         decimal(18,6)  NULL DEFAULT 0,
    LowerLimit         decimal(18,6)  NULL DEFAULT 0,
    WHCode             nvarchar(20)   NULL,
    WHLocationCode     nvarchar(20)   NULL,
    CusCode            nvarchar(50)   NULL,
    DepCode            nvarchar(20)   NULL,
    ComUnitName        nvarchar(20)   NULL,
    StockUnitName      nvarchar(20)   NULL,
    PurchaseUnitName   nvarchar(20)   NULL,
    SaleUnitName       nvarchar(20)   NULL,
    ba                 nvarchar(20)   NULL,
    UnitGroupCode      nvarchar(20)   NULL,
    UnitWeight         decimal(18,6)  NULL DEFAULT 0,
    HandWeight         decimal(18,6)  NULL DEFAULT 0,
    HandNum            decimal(18,6)  NULL DEFAULT 0,
    wastage            decimal(18,6)  NULL DEFAULT 0,
    Presend            nvarchar(20)   NULL,
    buyer              int            NULL DEFAULT 0,
    iauditing          int            NULL DEFAULT 0,
    bstopflag          bit            NULL DEFAULT 0,
    IsLock             bit            NULL DEFAULT 1,
    Handler            nvarchar(50)   NULL
)
GO

CREATE TABLE InventoryClass (
    CodeID       nvarchar(20)  NOT NULL PRIMARY KEY,
    InvCClass    nvarchar(50)  NOT NULL,
    InvEndGrade  bit           NULL DEFAULT 1
)
GO

CREATE TABLE InventoryCType (
    InvCtypeCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    InvCtypeName  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE POS_Bom (
    InvCCode  nvarchar(30)  NOT NULL,
    InvCode   nvarchar(30)  NOT NULL,
    Qty       decimal(18,6) NULL DEFAULT 1,
    PRIMARY KEY (InvCCode, InvCode)
)
GO

CREATE TABLE ComputationGroup (
    cGroupCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    cGroupName  nvarchar(50)  NOT NULL,
    iGroupType  int           NULL DEFAULT 0
)
GO

-- One row per unit of a group; GroupCode/GroupUnitName/ChangeRate are the names InventoryHelper
-- reads, cGroupCode/cComUnitName/iChangRate those of Inventory and InventoryUnit.
CREATE TABLE ComputationUnit (
    cComUnitCode   nvarchar(20)   NOT NULL PRIMARY KEY,
    cComUnitName   nvarchar(20)   NOT NULL,
    cGroupCode     nvarchar(20)   NOT NULL,
    bMain          int            NULL DEFAULT 0,
    iGroupTypeNum  int            NULL DEFAULT 0,
    iChangRate     decimal(18,6)  NULL DEFAULT 1,
    GroupCode      nvarchar(20)   NULL,
    GroupUnitName  nvarchar(20)   NULL,
    ChangeRate     decimal(18,6)  NULL
)
GO

CREATE TABLE warehouse (
    cwhcode      nvarchar(20)  NOT NULL PRIMARY KEY,
    cwhname      nvarchar(50)  NOT NULL,
    bwhmaintain  int           NULL DEFAULT 1
)
GO

CREATE TABLE defaultgranttable (
    cwhcode      nvarchar(20)  NOT NULL PRIMARY KEY,
    cwhname      nvarchar(50)  NOT NULL,
    bwhmaintain  int           NULL DEFAULT 1
)
GO

CREATE TABLE item_class (
    citem_class       nvarchar(20)  NOT NULL PRIMARY KEY,
    citem_class_name  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE item (
    citem_code   nvarchar(20)  NOT NULL PRIMARY KEY,
    citem_name   nvarchar(50)  NOT NULL,
    citem_cname  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE Term (
    cTermCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    cTermName  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE Size (
    SizeCode    nvarchar(20)   NOT NULL PRIMARY KEY,
    SizeName    nvarchar(50)   NOT NULL,
    ListOfSize  nvarchar(200)  NULL
)
GO

CREATE TABLE Colors (
    ColorCode     nvarchar(20)   NOT NULL PRIMARY KEY,
    ColorName     nvarchar(50)   NOT NULL,
    ListOfColors  nvarchar(200)  NULL
)
GO

CREATE TABLE Size_Colors (
    SizeCode   nvarchar(20)  NOT NULL,
    ColorCode  nvarchar(20)  NOT NULL,
    PRIMARY KEY (SizeCode, ColorCode)
)
GO

CREATE TABLE InvSizeColor (
    InvCode    nvarchar(30)  NOT NULL,
    SizeCode   nvarchar(20)  NOT NULL,
    ColorCode  nvarchar(20)  NOT NULL,
    LegalQty   nvarchar(20)  NULL,
    PRIMARY KEY (InvCode, SizeCode, ColorCode)
)
GO

CREATE TABLE SIZECOLOR (
    BARCODE    nvarchar(50)  NOT NULL PRIMARY KEY,
    INVCODE    nvarchar(30)  NOT NULL,
    COLORCODE  nvarchar(20)  NULL,
    SIZECODE   nvarchar(20)  NULL
)
GO

CREATE TABLE ColorName (
    ColorID    nvarchar(20)  NOT NULL PRIMARY KEY,
    colorName  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE vericode (
    picturecode     nvarchar(30)   NOT NULL PRIMARY KEY,
    classname       nvarchar(50)   NOT NULL,
    description     nvarchar(200)  NULL,
    invcode         nvarchar(30)   NULL,
    relationstatus  int            NULL DEFAULT 0
)
GO

CREATE TABLE po_inventory_accessary (
    InvCode        nvarchar(30)   NOT NULL,
    AccessaryCode  nvarchar(30)   NOT NULL,
    Qty            decimal(18,6)  NULL DEFAULT 1,
    PRIMARY KEY (InvCode, AccessaryCode)
)
GO

-- Free items (colour, size ...) of the inventory: FreeColName Free1..Free10.
CREATE TABLE AA_FreeItemDefine (
    FreeColName         nvarchar(20)  NOT NULL PRIMARY KEY,
    FreeColCaption      nvarchar(50)  NOT NULL,
    dataSource          int           NULL DEFAULT 0,
    DataSourceBeanName  nvarchar(50)  NULL,
    value               nvarchar(50)  NULL,
    Orders              int           NULL DEFAULT 0
)
GO

CREATE TABLE BasInventory (
    InvCode  nvarchar(30)   NOT NULL PRIMARY KEY,
    TaxRate  decimal(18,6)  NULL DEFAULT 0
)
GO

-- Location of an item in a warehouse (InventoryHelper.GetInventoryRelationCodes).
CREATE TABLE WarehouseLocation (
    WHCode          nvarchar(20)  NOT NULL,
    InvCode         nvarchar(30)  NOT NULL,
    WHLocationCode  nvarchar(20)  NOT NULL,
    PRIMARY KEY (WHCode, InvCode)
)
GO

CREATE FUNCTION FN_getWHLocation (@InvCode nvarchar(30), @WHCode nvarchar(20))
RETURNS nvarchar(20)
AS
BEGIN
    DECLARE @loc nvarchar(20)
    SELECT @loc = WHLocationCode FROM WarehouseLocation WHERE InvCode = @InvCode AND WHCode = @WHCode
    IF @loc IS NULL
        SELECT @loc = WHLocationCode FROM Inventory WHERE InvCode = @InvCode
    RETURN @loc
END
GO

-- ---------------------------------------------------------------------------------------------
-- Prices, discounts and other codes (InventoryHelper.GetInventoryPrice, GetNumDisRate ...).
-- InvPriceList: the price of each price type (PriceEnum: 1 purchase, 2 sale, 3 ..., 8 retail)
-- per unit ('' = any unit). CusInvPrice: a customer's (or vendor's) own price for a period,
-- with its discount rate, promotion flag and the customer's code for the item.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE InvPriceList (
    InvCode    nvarchar(30)   NOT NULL,
    PriceType  int            NOT NULL,
    InvUnit    nvarchar(10)   NULL DEFAULT '',
    Price      decimal(18,6)  NOT NULL,
    PRIMARY KEY (InvCode, PriceType, InvUnit)
)
GO

CREATE TABLE CusInvPrice (
    CusCode    nvarchar(50)   NOT NULL,
    InvCode    nvarchar(30)   NOT NULL,
    PriceType  int            NOT NULL DEFAULT 2,
    InvUnit    nvarchar(10)   NOT NULL DEFAULT '',
    SDate      datetime       NOT NULL,
    EDate      datetime       NOT NULL,
    Price      decimal(18,6)  NOT NULL,
    DisRate    decimal(18,6)  NULL DEFAULT 100,
    Promotion  bit            NULL DEFAULT 0,
    PRIMARY KEY (CusCode, InvCode, PriceType, InvUnit)
)
GO

CREATE TABLE CusInvCode (
    CusCode    nvarchar(50)  NOT NULL,
    InvCode    nvarchar(30)  NOT NULL,
    OtherCode  nvarchar(20)  NOT NULL,
    PRIMARY KEY (CusCode, InvCode)
)
GO

-- Quantity discounts: from MinQty on, DisRate (percent); CusCode '' for every customer.
CREATE TABLE InvQtyDiscount (
    InvCode  nvarchar(30)   NOT NULL,
    CusCode  nvarchar(50)   NULL DEFAULT '',
    MinQty   decimal(18,6)  NOT NULL,
    DisRate  decimal(18,6)  NOT NULL,
    PRIMARY KEY (InvCode, CusCode, MinQty)
)
GO

-- Shop prices and member prices (InventoryHelper.Extended, P_BasPrice).
CREATE TABLE ShopInvPrice (
    ShopCode     nvarchar(20)   NOT NULL,
    InvCode      nvarchar(30)   NOT NULL,
    Price        decimal(18,6)  NOT NULL,
    MemberPrice  decimal(18,6)  NULL,
    PRIMARY KEY (ShopCode, InvCode)
)
GO

-- The price of @InvCode for @PriceType: the customer's price valid on @Date for the unit (or any
-- unit) first, else the list price. The base of every price procedure below.
CREATE PROCEDURE Inv_FindPrice
    @InvCode nvarchar(30), @CusCode nvarchar(50), @PriceType int, @InvUnit nvarchar(10), @Date nvarchar(20),
    @Price decimal(18,6) OUTPUT, @DisRate decimal(18,6) OUTPUT, @Promotion bit OUTPUT, @Found bit OUTPUT
AS
BEGIN
    SET @Price = NULL
    SET @Found = 0
    SET @InvUnit = ISNULL(@InvUnit, '')
    IF ISNULL(@Date, '') = ''
        SET @Date = CONVERT(nvarchar(10), GETDATE(), 120)
    IF @CusCode IS NOT NULL
        SELECT TOP 1 @Price = Price, @DisRate = DisRate, @Promotion = Promotion FROM CusInvPrice
        WHERE CusCode = @CusCode AND InvCode = @InvCode AND PriceType = @PriceType
          AND (InvUnit = @InvUnit OR InvUnit = '') AND SDate <= @Date AND EDate >= @Date
        ORDER BY InvUnit DESC, SDate DESC
    IF @Price IS NOT NULL
        SET @Found = 1
    ELSE
    BEGIN
        SELECT TOP 1 @Price = Price FROM InvPriceList
        WHERE InvCode = @InvCode AND PriceType = @PriceType AND (InvUnit = @InvUnit OR InvUnit = '')
        ORDER BY InvUnit DESC
        SET @DisRate = 100
        SET @Promotion = 0
    END
    SET @Price = ISNULL(@Price, 0)
END
GO

CREATE PROCEDURE System_GetPrice
    @cuscode nvarchar(50), @InvCode nvarchar(30), @csql nvarchar(600), @InvUnit nvarchar(10), @date nvarchar(10),
    @InvPrice decimal(18,6) OUTPUT, @PRICE decimal(18,6) OUTPUT, @RATE decimal(18,6) OUTPUT, @DISRATE decimal(18,6) OUTPUT,
    @Promotion bit OUTPUT, @CustomerOtherInvcode nvarchar(200) OUTPUT
AS
BEGIN
    DECLARE @d decimal(18,6), @p bit, @f bit
    EXEC Inv_FindPrice @InvCode, @cuscode, 1, @InvUnit, @date, @InvPrice OUTPUT, @d OUTPUT, @p OUTPUT, @f OUTPUT
    EXEC Inv_FindPrice @InvCode, @cuscode, 2, @InvUnit, @date, @PRICE OUTPUT, @DISRATE OUTPUT, @Promotion OUTPUT, @f OUTPUT
    SET @RATE = 1
    SELECT @CustomerOtherInvcode = OtherCode FROM CusInvCode WHERE CusCode = @cuscode AND InvCode = @InvCode
END
GO

CREATE PROCEDURE System_GetInventoryPrice
    @InvCode nvarchar(30), @Free1 nvarchar(30), @Free2 nvarchar(30), @Free3 nvarchar(30), @Free4 nvarchar(30),
    @Free5 nvarchar(30), @Free6 nvarchar(30), @Free7 nvarchar(30), @Free8 nvarchar(30), @Free9 nvarchar(30),
    @Free10 nvarchar(30), @cuscode nvarchar(50), @OtherInvcode nvarchar(20) OUTPUT
AS
SELECT @OtherInvcode = OtherCode FROM CusInvCode WHERE CusCode = @cuscode AND InvCode = @InvCode
GO

CREATE PROCEDURE System_CheckWeight
    @InvCode nvarchar(30), @Free1 nvarchar(30), @Free2 nvarchar(30), @Free3 nvarchar(30), @Free4 nvarchar(30),
    @Free5 nvarchar(30), @Free6 nvarchar(30), @Free7 nvarchar(30), @Free8 nvarchar(30), @Free9 nvarchar(30),
    @Free10 nvarchar(30), @HandWeight decimal(18,6) OUTPUT, @HandNum decimal(18,6) OUTPUT, @InvWeight decimal(18,6) OUTPUT
AS
BEGIN
    SET @HandWeight = 0
    SET @HandNum = 0
    SET @InvWeight = 0
    SELECT @HandWeight = HandWeight, @HandNum = HandNum, @InvWeight = UnitWeight FROM Inventory WHERE InvCode = @InvCode
END
GO

-- Purchase price (PriceEnum.Price_1): the vendor's own price first.
CREATE PROCEDURE ts_GetInveBillPriceNew
    @CustomerCode nvarchar(50), @InvCode nvarchar(30), @FreeSql nvarchar(600), @InvUnit nvarchar(10), @Date nvarchar(10),
    @InvPrice decimal(18,6) OUTPUT, @PriceFound bit OUTPUT, @ReturnStr2 nvarchar(200) OUTPUT
AS
BEGIN
    DECLARE @d decimal(18,6), @p bit
    EXEC Inv_FindPrice @InvCode, @CustomerCode, 1, @InvUnit, @Date, @InvPrice OUTPUT, @d OUTPUT, @p OUTPUT, @PriceFound OUTPUT
    SET @ReturnStr2 = CASE WHEN @PriceFound = 1 THEN 'vendor price' ELSE 'list price' END
END
GO

-- The price of @PriceType for the customer (or the list price); one body for the price types
-- that InventoryHelper sends to different procedure names.
CREATE PROCEDURE ts_GetInveBillPrice
    @InvCode nvarchar(30), @FreeSql nvarchar(600), @InvUnit nvarchar(10), @CustomerCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
BEGIN
    DECLARE @d decimal(18,6), @p bit, @f bit
    EXEC Inv_FindPrice @InvCode, @CustomerCode, @PriceType, @InvUnit, '', @Price OUTPUT, @d OUTPUT, @p OUTPUT, @f OUTPUT
END
GO

CREATE PROCEDURE spi_GetVendorInvPrice
    @InvCode nvarchar(30), @FreeSql nvarchar(600), @InvUnit nvarchar(10), @CustomerCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
EXEC ts_GetInveBillPrice @InvCode, @FreeSql, @InvUnit, @CustomerCode, @PriceType, @Price OUTPUT
GO

CREATE PROCEDURE spi_GetEnvelopePriceInject
    @InvCode nvarchar(30), @FreeSql nvarchar(600), @InvUnit nvarchar(10), @CustomerCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
EXEC ts_GetInveBillPrice @InvCode, @FreeSql, @InvUnit, @CustomerCode, @PriceType, @Price OUTPUT
GO

-- The name InventoryHelper.PriceByType calls for the remaining price types (Price_7).
CREATE PROCEDURE [什么名字1]
    @InvCode nvarchar(30), @FreeSql nvarchar(600), @InvUnit nvarchar(10), @CustomerCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
EXEC ts_GetInveBillPrice @InvCode, @FreeSql, @InvUnit, @CustomerCode, @PriceType, @Price OUTPUT
GO

CREATE PROCEDURE ts_CheckBase_FreePricesPriceType
    @InvCode nvarchar(30), @Free1 nvarchar(30), @Free2 nvarchar(30), @Free3 nvarchar(30), @Free4 nvarchar(30),
    @Free5 nvarchar(30), @Free6 nvarchar(30), @Free7 nvarchar(30), @Free8 nvarchar(30), @Free9 nvarchar(30),
    @Free10 nvarchar(30), @CustomerCode nvarchar(50), @MsgNo nvarchar(20) OUTPUT
AS
SELECT @MsgNo = OtherCode FROM CusInvCode WHERE CusCode = @CustomerCode AND InvCode = @InvCode
GO

-- Quantity discount: the customer's own step first, then the common one; 100 without a step.
CREATE PROCEDURE P_DisRate
    @CusCode nvarchar(50), @InvCode nvarchar(30), @sql nvarchar(600), @qty decimal(18,6), @disRate decimal(18,6) OUTPUT
AS
BEGIN
    SET @disRate = NULL
    SELECT TOP 1 @disRate = DisRate FROM InvQtyDiscount
    WHERE InvCode = @InvCode AND (CusCode = ISNULL(@CusCode, '') OR CusCode = '') AND MinQty <= @qty
    ORDER BY CusCode DESC, MinQty DESC
    SET @disRate = ISNULL(@disRate, 100)
END
GO

CREATE PROCEDURE PR_BC_GetNumDisRate
    @CUSTOMER nvarchar(50), @INVCODE nvarchar(30), @SQLSTR nvarchar(600), @QTY decimal(18,6), @DISRATE decimal(18,6) OUTPUT
AS
EXEC P_DisRate @CUSTOMER, @INVCODE, @SQLSTR, @QTY, @DISRATE OUTPUT
GO

-- Shop price of an item; a member card (sent as @Valdate by InventoryHelper.GetInventoryPrice,
-- whose date goes in @IsGift) gets the member price when there is one.
CREATE PROCEDURE P_BasPrice
    @ShopCode nvarchar(20), @Valdate nvarchar(30), @InvCode nvarchar(30), @Sql nvarchar(600), @IsGift nvarchar(10),
    @NewPrice decimal(18,6) OUTPUT, @DisRate decimal(18,6) OUTPUT, @Promotion bit OUTPUT, @OtherCode nvarchar(20) OUTPUT,
    @ErrMassage nvarchar(200) OUTPUT
AS
BEGIN
    DECLARE @price decimal(18,6), @member decimal(18,6)
    SELECT @price = Price, @member = MemberPrice FROM ShopInvPrice WHERE ShopCode = @ShopCode AND InvCode = @InvCode
    IF @price IS NULL
        SELECT TOP 1 @price = Price FROM InvPriceList WHERE InvCode = @InvCode AND PriceType = 8 ORDER BY InvUnit
    SET @DisRate = 100
    SET @Promotion = 0
    SET @OtherCode = ''
    SET @ErrMassage = ''
    IF @price IS NULL
        SET @ErrMassage = 'No price for ' + @InvCode
    IF ISNULL(@Valdate, '') <> '' AND @member IS NOT NULL
    BEGIN
        SET @price = @member
        SET @Promotion = 1
    END
    SET @NewPrice = ISNULL(@price, 0)
END
GO

-- The procedures named in InventoryHelper's Sql.Sql88 (GetInventoryPrice_Access/GetInventoryCost_Access).
CREATE PROCEDURE Sql88_GetPurchasePrice
    @CusCode nvarchar(50), @InvCode nvarchar(30), @InvFreeCondition nvarchar(600), @InvUnit nvarchar(10), @CDate nvarchar(10),
    @UnitPrice decimal(18,6) OUTPUT, @IsCusPrice bit OUTPUT, @Remark nvarchar(200) OUTPUT
AS
EXEC ts_GetInveBillPriceNew @CusCode, @InvCode, @InvFreeCondition, @InvUnit, @CDate, @UnitPrice OUTPUT, @IsCusPrice OUTPUT, @Remark OUTPUT
GO

CREATE PROCEDURE Sql88_GetSalePrice
    @InvCode nvarchar(30), @InvFreeCondition nvarchar(600), @InvUnit nvarchar(10), @CusCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
EXEC ts_GetInveBillPrice @InvCode, @InvFreeCondition, @InvUnit, @CusCode, @PriceType, @Price OUTPUT
GO

CREATE PROCEDURE Sql88_GetFuquansSalePrice
    @InvCode nvarchar(30), @InvFreeCondition nvarchar(600), @InvUnit nvarchar(10), @CusCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
EXEC ts_GetInveBillPrice @InvCode, @InvFreeCondition, @InvUnit, @CusCode, @PriceType, @Price OUTPUT
GO

CREATE PROCEDURE Sql88_GetPurchasePriceLastTime
    @InvCode nvarchar(30), @InvFreeCondition nvarchar(600), @InvUnit nvarchar(10), @CusCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
SELECT @Price = INVPRICEZG FROM Inventory WHERE InvCode = @InvCode
GO

CREATE PROCEDURE Sql88_GetSalePriceLastTime
    @InvCode nvarchar(30), @InvFreeCondition nvarchar(600), @InvUnit nvarchar(10), @CusCode nvarchar(50), @PriceType int,
    @Price decimal(18,6) OUTPUT
AS
SELECT @Price = INVPRZCJ1 FROM Inventory WHERE InvCode = @InvCode
GO

CREATE PROCEDURE Sql88_GetInventoryOtherCode
    @InvCode nvarchar(30), @InvFree1 nvarchar(30), @InvFree2 nvarchar(30), @InvFree3 nvarchar(30), @InvFree4 nvarchar(30),
    @InvFree5 nvarchar(30), @InvFree6 nvarchar(30), @InvFree7 nvarchar(30), @InvFree8 nvarchar(30), @InvFree9 nvarchar(30),
    @InvFree10 nvarchar(30), @CusCode nvarchar(50), @OtherCode nvarchar(20) OUTPUT
AS
SELECT @OtherCode = OtherCode FROM CusInvCode WHERE CusCode = @CusCode AND InvCode = @InvCode
GO

-- ---------------------------------------------------------------------------------------------
-- Stock, batch numbers and cost (InventoryHelper.GetInventoryStock, GroupInventoryRDBalance,
-- GetInventoryCost, LoadInventoryNumbers ...). CurrentStock: quantity, weight and amount per
-- warehouse, item and batch; StockReserve: quantities held by open orders.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE CurrentStock (
    WhCode   nvarchar(20)   NOT NULL,
    InvCode  nvarchar(30)   NOT NULL,
    Number   nvarchar(30)   NULL DEFAULT '',
    Qty      decimal(18,6)  NULL DEFAULT 0,
    Weight   decimal(18,6)  NULL DEFAULT 0,
    Amount   decimal(18,2)  NULL DEFAULT 0,
    PRIMARY KEY (WhCode, InvCode, Number)
)
GO

CREATE TABLE StockReserve (
    OrderID  bigint         NOT NULL,
    WhCode   nvarchar(20)   NOT NULL,
    InvCode  nvarchar(30)   NOT NULL,
    Qty      decimal(18,6)  NULL DEFAULT 0,
    Weight   decimal(18,6)  NULL DEFAULT 0,
    PRIMARY KEY (OrderID, WhCode, InvCode)
)
GO

-- Stock of an item in a warehouse ('' = all) and batch (NULL = all); with @calcPreNum the
-- quantities held by other orders than @curOrderID are taken off.
CREATE PROCEDURE CL_GetInventoryStock
    @whcode nvarchar(12), @invcode nvarchar(20), @freecon nvarchar(600) = '', @number nvarchar(20), @curOrderID bigint,
    @date nvarchar(20), @calcPreNum bit, @onlyReturnNewInv bit = 0, @invtotal decimal(18,6) OUTPUT
AS
BEGIN
    DECLARE @held decimal(18,6)
    SELECT @invtotal = ISNULL(SUM(Qty), 0) FROM CurrentStock
    WHERE InvCode = @invcode AND (ISNULL(@whcode, '') = '' OR WhCode = @whcode) AND (@number IS NULL OR Number = @number)
    IF @calcPreNum = 1
    BEGIN
        SELECT @held = ISNULL(SUM(Qty), 0) FROM StockReserve
        WHERE InvCode = @invcode AND (ISNULL(@whcode, '') = '' OR WhCode = @whcode) AND OrderID <> @curOrderID
        SET @invtotal = @invtotal - @held
    END
END
GO

-- Balance of weight (@GroupObject 'weight') or quantity of an item, less what other orders hold.
CREATE PROCEDURE FN_getInvRDBalance2
    @WhCode nvarchar(12), @InvCode nvarchar(20), @NewFreeItems nvarchar(600), @Number nvarchar(20), @ChangeID bigint,
    @ChangeDate nvarchar(20), @GroupObject nvarchar(20), @ChangeRate decimal(18,6) OUTPUT
AS
BEGIN
    DECLARE @held decimal(18,6)
    SELECT @ChangeRate = ISNULL(SUM(CASE WHEN @GroupObject = 'weight' THEN Weight ELSE Qty END), 0) FROM CurrentStock
    WHERE InvCode = @InvCode AND (ISNULL(@WhCode, '') = '' OR WhCode = @WhCode) AND (@Number IS NULL OR Number = @Number)
    SELECT @held = ISNULL(SUM(CASE WHEN @GroupObject = 'weight' THEN Weight ELSE Qty END), 0) FROM StockReserve
    WHERE InvCode = @InvCode AND (ISNULL(@WhCode, '') = '' OR WhCode = @WhCode) AND OrderID <> @ChangeID
    SET @ChangeRate = @ChangeRate - @held
END
GO

-- Average cost of an item in a warehouse ('' = all): amount / quantity in stock.
-- InventoryHelper.GetInventoryCost calls it "CalInvCost " with parameter names such as "@InvCode "
-- (trailing spaces), which SQL Server's name comparison ignores.
CREATE PROCEDURE CalInvCost
    @InvCode nvarchar(30), @whcode nvarchar(20), @sql nvarchar(600), @cdate nvarchar(10), @rdflag int,
    @sourceId bigint = 0, @Cost decimal(18,6) OUTPUT, @exp nvarchar(200) OUTPUT
AS
BEGIN
    DECLARE @qty decimal(18,6), @amount decimal(18,2)
    SELECT @qty = SUM(Qty), @amount = SUM(Amount) FROM CurrentStock
    WHERE InvCode = @InvCode AND (ISNULL(@whcode, '') = '' OR WhCode = @whcode)
    IF ISNULL(@qty, 0) = 0
    BEGIN
        SELECT @Cost = INVPRICEZG FROM Inventory WHERE InvCode = @InvCode
        SET @exp = 'no stock: last purchase price'
    END
    ELSE
    BEGIN
        SET @Cost = @amount / @qty
        SET @exp = ''
    END
    SET @Cost = ISNULL(@Cost, 0)
END
GO

CREATE PROCEDURE Sql88_GetCostPrice
    @InvCode nvarchar(30), @whcode nvarchar(20), @InvFreeCondition nvarchar(600), @CDate nvarchar(10), @rdflag int,
    @Cost decimal(18,6) OUTPUT, @Remark nvarchar(200) OUTPUT
AS
EXEC CalInvCost @InvCode, @whcode, @InvFreeCondition, @CDate, @rdflag, 0, @Cost OUTPUT, @Remark OUTPUT
GO

-- Cost of the goods of a delivery: the cost of the sale order line it comes from, else the
-- item's average cost.
CREATE TABLE SaleOrderDetail (
    id       bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InvCode  nvarchar(30)   NOT NULL,
    Qty      decimal(18,6)  NULL DEFAULT 0,
    Cost     decimal(18,6)  NULL
)
GO

CREATE PROCEDURE ts_Pub_GetInvCostForDeliveryOrder
    @InvCode nvarchar(30), @FreeSql nvarchar(600), @SourceSaleOrderDetailId bigint,
    @Cost decimal(18,6) OUTPUT, @ReturnStr2 nvarchar(200) OUTPUT
AS
BEGIN
    SET @Cost = NULL
    SELECT @Cost = Cost FROM SaleOrderDetail WHERE id = @SourceSaleOrderDetailId AND InvCode = @InvCode
    IF @Cost IS NULL
        EXEC CalInvCost @InvCode, '', @FreeSql, '', 0, 0, @Cost OUTPUT, @ReturnStr2 OUTPUT
    ELSE
        SET @ReturnStr2 = 'sale order'
END
GO

-- Batches (lots) of the inventory with their dates.
CREATE TABLE InventoryNumber (
    InvCode              nvarchar(30)   NOT NULL,
    Number               nvarchar(30)   NOT NULL,
    WhCode               nvarchar(20)   NULL DEFAULT '',
    InvFree1             nvarchar(30)   NULL DEFAULT '',
    InvFree2             nvarchar(30)   NULL DEFAULT '',
    InvFree3             nvarchar(30)   NULL DEFAULT '',
    InvFree4             nvarchar(30)   NULL DEFAULT '',
    InvFree5             nvarchar(30)   NULL DEFAULT '',
    InvFree6             nvarchar(30)   NULL DEFAULT '',
    InvFree7             nvarchar(30)   NULL DEFAULT '',
    InvFree8             nvarchar(30)   NULL DEFAULT '',
    InvFree9             nvarchar(30)   NULL DEFAULT '',
    InvFree10            nvarchar(30)   NULL DEFAULT '',
    ProduceDate          nvarchar(10)   NULL,
    ValidityDate         int            NULL DEFAULT 0,
    SterilizationDate    nvarchar(10)   NULL,
    SterilizationPeriod  int            NULL DEFAULT 0,
    PRIMARY KEY (InvCode, Number, WhCode)
)
GO

CREATE VIEW View_InventoryNumber AS
SELECT InvCode, Number, WhCode, InvFree1, InvFree2, InvFree3, InvFree4, InvFree5, InvFree6, InvFree7, InvFree8,
       InvFree9, InvFree10, ProduceDate, ValidityDate, SterilizationDate, SterilizationPeriod
FROM InventoryNumber
GO

-- The batches of an item in a warehouse that have stock, oldest first; with @CheckHasProduceDate
-- or @CheckHasSterilizeDate only those that carry the date.
CREATE PROCEDURE sp_SelectInventoryNumberSmart
    @InvCode nvarchar(20), @WhCode nvarchar(12), @InvFree1 nvarchar(30), @InvFree2 nvarchar(30), @InvFree3 nvarchar(30),
    @InvFree4 nvarchar(30), @InvFree5 nvarchar(30), @InvFree6 nvarchar(30), @InvFree7 nvarchar(30), @InvFree8 nvarchar(30),
    @InvFree9 nvarchar(30), @InvFree10 nvarchar(30), @CheckHasProduceDate bit, @CheckHasSterilizeDate bit,
    @ManageNumberType int, @StockType int, @Orderid bigint, @InvFree11 nvarchar(30)
AS
SELECT n.Number, n.ProduceDate, n.ValidityDate, n.SterilizationDate, n.SterilizationPeriod, s.Qty
FROM InventoryNumber n JOIN CurrentStock s ON s.InvCode = n.InvCode AND s.Number = n.Number AND s.WhCode = n.WhCode
WHERE n.InvCode = @InvCode AND (ISNULL(@WhCode, '') = '' OR n.WhCode = @WhCode) AND s.Qty > 0
  AND (@CheckHasProduceDate = 0 OR ISNULL(n.ProduceDate, '') <> '')
  AND (@CheckHasSterilizeDate = 0 OR ISNULL(n.SterilizationDate, '') <> '')
ORDER BY n.ProduceDate, n.Number
GO

-- Next batch code: @Date (prefix and date part) followed by a serial of @SerialLenght digits.
CREATE PROCEDURE sp_CreateInvBatchCode
    @InvCode nvarchar(20), @Date nvarchar(20), @SerialLenght int, @BatchCode nvarchar(30) OUTPUT
AS
BEGIN
    DECLARE @max nvarchar(30), @next int
    SELECT @max = MAX(Number) FROM InventoryNumber
    WHERE InvCode = @InvCode AND Number LIKE @Date + '%' AND LEN(Number) = LEN(@Date) + @SerialLenght
    IF @max IS NULL
        SET @next = 1
    ELSE
        SET @next = CAST(SUBSTRING(@max, LEN(@Date) + 1, 30) AS int) + 1
    SET @BatchCode = @Date + RIGHT(REPLICATE('0', 30) + CAST(@next AS nvarchar(30)), @SerialLenght)
END
GO

CREATE PROCEDURE sp_UpdateCompleteWeight
    @InvCode nvarchar(30), @InvFree1 nvarchar(30), @InvFree2 nvarchar(30), @InvFree3 nvarchar(30), @InvFree4 nvarchar(30),
    @InvFree5 nvarchar(30), @InvFree6 nvarchar(30), @InvFree7 nvarchar(30), @InvFree8 nvarchar(30), @InvFree9 nvarchar(30),
    @InvFree10 nvarchar(30), @InvWeight decimal(18,6) OUTPUT
AS
BEGIN
    SET @InvWeight = 0
    SELECT @InvWeight = UnitWeight FROM Inventory WHERE InvCode = @InvCode
END
GO

-- ---------------------------------------------------------------------------------------------
-- Gifts, accessories, POS item lists, kitchen print, warehouses, images, multi-codes
-- (InventoryHelper.PresentAndPos)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE Inv_Present (
    Present_ID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InvCode     nvarchar(20)   NOT NULL,
    CusCode     nvarchar(50)   NULL DEFAULT '',
    SubId       nvarchar(2)    NULL DEFAULT '',
    MinQty      decimal(18,6)  NULL DEFAULT 0,
    SDate       datetime       NOT NULL,
    EDate       datetime       NOT NULL,
    Memo        nvarchar(300)  NULL
)
GO

CREATE TABLE inv_PresentDetail (
    Present_ID  int            NOT NULL,
    InvCode     nvarchar(20)   NOT NULL,
    Qty         decimal(18,6)  NULL DEFAULT 1,
    PRIMARY KEY (Present_ID, InvCode)
)
GO

-- With @InvCode: the gift of the item for the customer ('' = all), module and quantity valid on
-- @sdate (0 when none); without: the gifts valid for the customer on @sdate.
CREATE PROCEDURE usp_inv_GetPresent
    @InvCode nvarchar(20) = NULL, @InvFree1 nvarchar(30) = NULL, @InvFree2 nvarchar(30) = NULL, @InvFree3 nvarchar(30) = NULL,
    @InvFree4 nvarchar(30) = NULL, @InvFree5 nvarchar(30) = NULL, @InvFree6 nvarchar(30) = NULL, @InvFree7 nvarchar(30) = NULL,
    @InvFree8 nvarchar(30) = NULL, @InvFree9 nvarchar(30) = NULL, @InvFree10 nvarchar(30) = NULL, @cuscode nvarchar(50),
    @num decimal(18,6) = 0, @sdate datetime, @subId nvarchar(2), @PresentId int = 0 OUTPUT, @Memo nvarchar(300) = '' OUTPUT
AS
BEGIN
    IF @InvCode IS NULL
    BEGIN
        SELECT Present_ID, InvCode, MinQty, SDate, EDate, Memo FROM Inv_Present
        WHERE (CusCode = @cuscode OR CusCode = '') AND (SubId = @subId OR SubId = '') AND SDate <= @sdate AND EDate >= @sdate
        ORDER BY Present_ID
        RETURN
    END
    SET @PresentId = 0
    SET @Memo = ''
    SELECT TOP 1 @PresentId = Present_ID, @Memo = ISNULL(Memo, '') FROM Inv_Present
    WHERE InvCode = @InvCode AND (CusCode = ISNULL(@cuscode, '') OR CusCode = '') AND (SubId = @subId OR SubId = '')
      AND MinQty <= @num AND SDate <= @sdate AND EDate >= @sdate
    ORDER BY CusCode DESC, MinQty DESC
END
GO

CREATE TABLE PRO_PresentInventorys (
    PresentID      int           NOT NULL PRIMARY KEY,
    sdate          datetime      NULL,
    edate          datetime      NULL,
    enable         int           NULL DEFAULT 1,
    disabled       int           NULL DEFAULT 0,
    scustomercode  nvarchar(50)  NULL
)
GO

CREATE TABLE enumv (
    name  nvarchar(20)  NOT NULL,
    code  nvarchar(20)  NOT NULL,
    PRIMARY KEY (name, code)
)
GO

CREATE TABLE Cusdoc (
    CusCode   nvarchar(50)   NOT NULL PRIMARY KEY,
    codecode  nvarchar(50)   NOT NULL,
    codename  nvarchar(100)  NOT NULL,
    CusClass  nvarchar(20)   NULL
)
GO

CREATE TABLE Customer_Ext (
    cCode      nvarchar(50)  NOT NULL PRIMARY KEY,
    cDefine26  nvarchar(50)  NULL,
    cDefine27  nvarchar(50)  NULL
)
GO

CREATE TABLE Inv_Accessories (
    InvCode        nvarchar(30)   NOT NULL,
    AccessoryCode  nvarchar(30)   NOT NULL,
    Qty            decimal(18,6)  NULL DEFAULT 1,
    PRIMARY KEY (InvCode, AccessoryCode)
)
GO

CREATE TABLE Inv_InvClass (
    InvClsCode      nvarchar(20)  NOT NULL PRIMARY KEY,
    InvClsName      nvarchar(50)  NOT NULL,
    ParentInvClass  nvarchar(20)  NULL DEFAULT '',
    Level           int           NULL DEFAULT 1,
    EndFlag         int           NULL DEFAULT 1,
    EnableFlag      int           NULL DEFAULT 1,
    InvScreenFlag   int           NULL DEFAULT 1,
    orderby         int           NULL DEFAULT 0
)
GO

CREATE TABLE Inv_InventoryDef (
    InvCode        nvarchar(30)   NOT NULL PRIMARY KEY,
    InvName        nvarchar(100)  NOT NULL,
    InvNameSpell   nvarchar(50)   NULL,
    InvClsCode     nvarchar(20)   NOT NULL,
    InvScreenFlag  int            NULL DEFAULT 1,
    inveditflag    int            NULL DEFAULT 1,
    DefaultPrice   decimal(18,6)  NULL DEFAULT 0,
    UOMDefDefine1  nvarchar(20)   NULL,
    PriceFlag      int            NULL DEFAULT 0,
    DiscFlag       int            NULL DEFAULT 0,
    WxFlag         int            NULL DEFAULT 0,
    CorrespondingSmallUnitPriceMemberCard  decimal(18,6) NULL
)
GO

CREATE TABLE Inv_PriceList (
    InvCode  nvarchar(30)  NOT NULL,
    Barcode  nvarchar(50)  NOT NULL,
    PRIMARY KEY (InvCode, Barcode)
)
GO

CREATE TABLE Inv_UOMDef (
    UOM      nvarchar(20)  NOT NULL PRIMARY KEY,
    UOMName  nvarchar(20)  NOT NULL
)
GO

CREATE TABLE Inv_FitStore (
    cInitCode  nvarchar(30)  NOT NULL,
    cInvCode   nvarchar(30)  NOT NULL,
    PRIMARY KEY (cInitCode, cInvCode)
)
GO

CREATE TABLE Inv_Kitchen (
    cInvCode   nvarchar(30)  NOT NULL PRIMARY KEY,
    PrintKit1  int           NULL DEFAULT 0,
    PrintKit2  int           NULL DEFAULT 0,
    PrintKit3  int           NULL DEFAULT 0,
    PrintKit4  int           NULL DEFAULT 0
)
GO

CREATE TABLE Inv_WarehouseDef (
    WhCode         nvarchar(20)   NOT NULL PRIMARY KEY,
    WhName         nvarchar(50)   NOT NULL,
    InvtEmtpyType  int            NULL DEFAULT 0,
    WhArea         nvarchar(50)   NULL,
    WhTelephone    nvarchar(50)   NULL,
    WhLeader       nvarchar(50)   NULL,
    WhFax          nvarchar(50)   NULL,
    WhAddress      nvarchar(200)  NULL,
    WhMemo         nvarchar(200)  NULL,
    WhDepCode      nvarchar(20)   NULL
)
GO

CREATE TABLE ck_Ext4 (
    CkCode  nvarchar(20)  NOT NULL,
    UCode   nvarchar(20)  NOT NULL,
    PRIMARY KEY (CkCode, UCode)
)
GO

CREATE TABLE Inv_makebill (cinvcode nvarchar(30) NOT NULL PRIMARY KEY)
GO

CREATE TABLE Inv_InvStandard (
    cInvCode  nvarchar(30)  NOT NULL PRIMARY KEY,
    cCodeImg  nvarchar(30)  NULL
)
GO

CREATE TABLE m_inventoryimage (
    foodid     nvarchar(30)  NOT NULL PRIMARY KEY,
    foodimage  image         NULL
)
GO

CREATE TABLE Inv_MultiCodeDef (
    MultiCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    MultiName  nvarchar(50)  NULL,
    ISDefault  int           NULL DEFAULT 0
)
GO

-- The codes of a multi-code group (Inventory.MultiCode), separated by commas.
CREATE TABLE Inv_MultiCodeItem (
    MultiCode  nvarchar(20)  NOT NULL,
    ItemCode   nvarchar(20)  NOT NULL,
    PRIMARY KEY (MultiCode, ItemCode)
)
GO

CREATE FUNCTION MultiCodeList (@MultiCode nvarchar(20))
RETURNS nvarchar(1000)
AS
BEGIN
    DECLARE @list nvarchar(1000), @code nvarchar(20)
    SET @list = ''
    SELECT @code = MIN(ItemCode) FROM Inv_MultiCodeItem WHERE MultiCode = @MultiCode
    WHILE @code IS NOT NULL
    BEGIN
        SET @list = @list + CASE WHEN @list = '' THEN '' ELSE ',' END + @code
        SELECT @code = MIN(ItemCode) FROM Inv_MultiCodeItem WHERE MultiCode = @MultiCode AND ItemCode > @code
    END
    RETURN @list
END
GO

-- ---------------------------------------------------------------------------------------------
-- Persons and departments (BaseItem.Person)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE BDS_PSNINFO (
    psnId      int IDENTITY(1,1) NOT NULL,
    PSNCODE    nvarchar(20)  NOT NULL PRIMARY KEY,
    PSNNAME    nvarchar(50)  NOT NULL,
    psnStatus  bit           NULL DEFAULT 0,
    Phone      nvarchar(50)  NULL
)
GO

CREATE TABLE BDS_DEPINFO (
    depId      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DEPCODE    nvarchar(20)  NOT NULL,
    DEPNAME    nvarchar(50)  NOT NULL,
    DEPSTATUS  int           NULL DEFAULT 1
)
GO

CREATE TABLE BDS_PSNGRADE (
    PSNGRADEID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PSNGRADECODE  nvarchar(20)  NOT NULL,
    PSNGRADENAME  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE BDS_PSNJOBS_COMP (
    psnId         int           NOT NULL,
    depId         int           NOT NULL,
    psnGradeCode  nvarchar(20)  NULL DEFAULT '',
    PRIMARY KEY (psnId, depId)
)
GO

CREATE TABLE BDS_PSNJOBS_DEP (
    psnId  int  NOT NULL,
    DepId  int  NOT NULL,
    PRIMARY KEY (psnId, DepId)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Warehouses of the shops and their use in inventory accounting (BaseItem.Warehouse)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE shopWarehouse (
    c_code  nvarchar(20)  NOT NULL PRIMARY KEY,
    c_name  nvarchar(50)  NOT NULL,
    c_type  nvarchar(20)  NULL
)
GO

CREATE TABLE pubVariable (
    c_var_name  nvarchar(50)   NOT NULL PRIMARY KEY,
    n_value     decimal(18,6)  NULL
)
GO

CREATE TABLE iaMain (
    id          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    c_wh_code   nvarchar(20)  NULL,
    c_dep_code  nvarchar(20)  NULL
)
GO

CREATE TABLE tiMain (
    id         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    c_from_wh  nvarchar(20)  NULL,
    c_to_wh    nvarchar(20)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- Foreign currencies and their rate adjustments (BaseItem.ForeignCurrency, Common.PkgCurrency).
-- An adjustment is valid from startdate to stopdate; the open one ends on 9999-12-31.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE syscurrency (
    strExchange  nvarchar(30)   NOT NULL PRIMARY KEY,
    strcode      nvarchar(10)   NOT NULL,
    strname      nvarchar(50)   NULL,
    rate         decimal(18,6)  NULL DEFAULT 1,
    deleteflag   int            NULL DEFAULT 0
)
GO

-- Rate history kept with the currency (renamed with it).
CREATE TABLE syscurrencylog (
    id           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    strExchange  nvarchar(30)   NOT NULL,
    logdate      datetime       NULL,
    rate         decimal(18,6)  NULL
)
GO

CREATE TABLE syscurrencyadjustlog (
    id           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    strExchange  nvarchar(30)   NOT NULL,
    startdate    datetime       NOT NULL,
    stopdate     datetime       NOT NULL,
    rate         decimal(18,6)  NOT NULL
)
GO

-- The currencies a user works with.
CREATE TABLE syscurrencyfilter (
    userid       int           NOT NULL,
    strExchange  nvarchar(30)  NOT NULL,
    PRIMARY KEY (userid, strExchange)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Routes and districts (BaseItem.RouteAndDistrict, BaseItemChain.POSHelper)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE [Route] (
    routeId    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    routeCode  nvarchar(20)   NOT NULL,
    routeName  nvarchar(50)   NOT NULL,
    [Begin]    nvarchar(50)   NULL,
    [End]      nvarchar(50)   NULL,
    Remark     nvarchar(200)  NULL,
    Routeno    int            NULL DEFAULT 0
)
GO

-- ---------------------------------------------------------------------------------------------
-- Shop chain: shops, routes, work times, functions, hot keys, card types, display stands
-- (BaseItemChain.POSHelper, POSHotKeys, CardType, Shop, ShopDisplaystand)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE ShopInfo (
    ShopId       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ShopCode     nvarchar(20)  NOT NULL,
    ShopName     nvarchar(50)  NOT NULL,
    routeCode    nvarchar(20)  NULL,
    shiprouteid  int           NULL,
    IsActive     nvarchar(1)   NULL DEFAULT '1'
)
GO

CREATE TABLE ShopRoute (
    ShopId     int           NOT NULL,
    routeCode  nvarchar(20)  NOT NULL,
    PRIMARY KEY (ShopId, routeCode)
)
GO

CREATE TABLE DeliverySchedule (
    ShopId       int           NOT NULL,
    ScheduleDay  int           NOT NULL,
    IsActive     nvarchar(1)   NULL DEFAULT '0',
    PRIMARY KEY (ShopId, ScheduleDay)
)
GO

CREATE TABLE FOREIGNCURRENCY (
    ForeignCurNo    int            NOT NULL PRIMARY KEY,
    ForeignCurName  nvarchar(50)   NOT NULL,
    ExchangeRate    decimal(18,6)  NULL DEFAULT 1,
    isactive        nvarchar(1)    NULL DEFAULT '1'
)
GO

CREATE TABLE PosWorkTime (
    WorkCode   nvarchar(10)  NOT NULL PRIMARY KEY,
    startTime  nvarchar(8)   NOT NULL,
    stopTime   nvarchar(8)   NOT NULL
)
GO

CREATE TABLE POSFunctions (
    FunctionCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    FunctionName  nvarchar(50)  NOT NULL,
    IsUse         int           NULL DEFAULT 1
)
GO

CREATE TABLE POSHotKeys (
    KeyValue      int           NOT NULL PRIMARY KEY,
    FunctionName  nvarchar(50)  NOT NULL,
    invCode       nvarchar(30)  NULL
)
GO

-- The items a hot key may stand for.
CREATE TABLE InventoryInfo (
    invCode  nvarchar(30)   NOT NULL PRIMARY KEY,
    invName  nvarchar(100)  NOT NULL
)
GO

CREATE TABLE CardType (
    CardTypeCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    CardTypeName  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE CardTypeItem (
    CardTypeCode  nvarchar(20)   NOT NULL,
    ItemCode      nvarchar(20)   NOT NULL,
    ItemName      nvarchar(50)   NULL,
    DisRate       decimal(18,6)  NULL DEFAULT 100,
    PRIMARY KEY (CardTypeCode, ItemCode)
)
GO

CREATE TABLE TBMBASE (
    SHOP_CODE   nvarchar(20)  NOT NULL PRIMARY KEY,
    SHOP_NAME   nvarchar(50)  NOT NULL,
    SIGN_VALUE  nvarchar(20)  NULL
)
GO

CREATE TABLE TBMSHOPPRICECLASS (
    SEQ_NO      int           NOT NULL PRIMARY KEY,
    CLASS_NAME  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE TBCOMREALM (
    REALM_TYPE  nvarchar(10)  NOT NULL,
    REALM_CODE  nvarchar(20)  NOT NULL,
    REALM_NAME  nvarchar(50)  NOT NULL,
    PRIMARY KEY (REALM_TYPE, REALM_CODE)
)
GO

CREATE TABLE ShopDisplaystand (
    StandCode  nvarchar(20)  NOT NULL PRIMARY KEY,
    StandName  nvarchar(50)  NOT NULL,
    ShopCode   nvarchar(20)  NULL
)
GO

-- ---------------------------------------------------------------------------------------------
-- POS menus (BaseItemChain.POSMenuItem). A child's MenuID is its parent's id (MenuGrade) plus
-- three digits.
-- ---------------------------------------------------------------------------------------------
CREATE TABLE Web_POSMenuItem (
    MenuID           nvarchar(20)   NOT NULL PRIMARY KEY,
    MenuName         nvarchar(50)   NOT NULL,
    MenuGrade        nvarchar(20)   NULL DEFAULT '',
    MenuGradeLength  int            NULL DEFAULT 0,
    ShowIndex        int            NULL DEFAULT 0,
    StopFlag         int            NULL DEFAULT 0,
    BeginGroup       int            NULL DEFAULT 0,
    RawBeginGroup    int            NULL DEFAULT 0,
    EndGrade         int            NULL DEFAULT 1,
    MenuPictureFile  nvarchar(100)  NULL,
    ShowDialogFlag   int            NULL DEFAULT 0,
    UseInFranchisee  int            NULL DEFAULT 0
)
GO

-- ---------------------------------------------------------------------------------------------
-- Shop users, roles and POS rights (BaseItemChain.ShopUser)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE ShopRole (
    rolecode           nvarchar(20)   NOT NULL PRIMARY KEY,
    rolename           nvarchar(50)   NOT NULL,
    grade              int            NULL DEFAULT 0,
    memo               nvarchar(200)  NULL,
    mindisrate         decimal(18,6)  NULL,
    mindissum          decimal(18,2)  NULL,
    precashminusmoney  decimal(18,2)  NULL,
    couponmindisrate   decimal(18,6)  NULL,
    cardmaxbalance     decimal(18,2)  NULL,
    createdate         datetime       NULL,
    modifydate         datetime       NULL,
    shoproleid         int IDENTITY(1,1) NOT NULL,
    shoprolename       nvarchar(50)   NULL,
    maxbuildshoplevel  int            NULL DEFAULT 0,
    shipshopid         int            NULL,
    shipshopcode       nvarchar(20)   NULL,
    shipshopname       nvarchar(50)   NULL,
    isactive           nvarchar(1)    NULL DEFAULT '1'
)
GO

-- Password: hex of HashEncode.CreateDbPassword (TypeConvert.ByteToHex); empty = no password.
CREATE TABLE ShopUser (
    UserID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserName       nvarchar(50)   NOT NULL,
    RoleCode       nvarchar(20)   NULL,
    Password       nvarchar(100)  NULL,
    ShowName       nvarchar(50)   NULL,
    StopFlag       int            NULL DEFAULT 0,
    ShopCode       nvarchar(20)   NULL,
    CreateDate     datetime       NULL,
    ModifyDate     datetime       NULL,
    associastatus  nvarchar(1)    NULL DEFAULT 'A'
)
GO

CREATE TABLE RoleGrant (
    RoleCode   nvarchar(20)  NOT NULL,
    MenuId     nvarchar(20)  NOT NULL,
    Operate    nvarchar(20)  NOT NULL,
    GrantText  nvarchar(50)  NULL,
    PRIMARY KEY (RoleCode, MenuId, Operate)
)
GO

-- The operations each POS menu knows.
CREATE TABLE PosMenuGrants (
    MenuId         nvarchar(20)  NOT NULL,
    MenuName       nvarchar(50)  NOT NULL,
    MenuGrantName  nvarchar(50)  NOT NULL,
    MenuGrantAttr  nvarchar(20)  NOT NULL,
    PRIMARY KEY (MenuId, MenuGrantAttr)
)
GO

CREATE TABLE PosMenuInfo (
    MenuId     nvarchar(20)  NOT NULL PRIMARY KEY,
    MenuName   nvarchar(50)  NOT NULL,
    orderflag  int           NULL DEFAULT 0
)
GO

CREATE TABLE POSMenu (
    menuid           nvarchar(20)  NOT NULL PRIMARY KEY,
    menuname         nvarchar(50)  NOT NULL,
    voucherShowName  nvarchar(50)  NULL,
    HelpCode         nvarchar(20)  NULL,
    mainMenu         nvarchar(20)  NULL,
    showDialog       int           NULL DEFAULT 0
)
GO

CREATE TABLE sysposid (
    posid        nvarchar(20)  NOT NULL PRIMARY KEY,
    machinename  nvarchar(50)  NOT NULL,
    posversion   nvarchar(20)  NULL,
    shopcode     nvarchar(20)  NULL
)
GO

-- Every POS menu operation with the role's grant on it (Granted 1/0).
CREATE PROCEDURE ent_rolegrant_mangevoucher
    @shopCode nvarchar(20), @roleCode nvarchar(20)
AS
SELECT g.MenuId, g.MenuName, g.MenuGrantName, g.MenuGrantAttr,
       CASE WHEN EXISTS (SELECT 1 FROM RoleGrant r WHERE r.RoleCode = @roleCode AND r.MenuId = g.MenuId AND r.Operate = g.MenuGrantAttr)
            THEN 1 ELSE 0 END AS Granted
FROM PosMenuGrants g
ORDER BY g.MenuId, g.MenuGrantAttr
GO

-- ---------------------------------------------------------------------------------------------
-- Shop data and its copies (BaseItemChain.ShopBaseItem, ShopConfig, ShopCustomer, ShopInventory)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE tbshop (
    shopcode         nvarchar(20)  NOT NULL PRIMARY KEY,
    shopname         nvarchar(50)  NOT NULL,
    lock             int           NULL,
    mintypecode      nvarchar(20)  NULL,
    checkcode1       int           NULL,
    checkcode2       int           NULL,
    checkcode3       int           NULL,
    checkcode4       int           NULL,
    checkcode5       int           NULL,
    checkcode6       int           NULL,
    checkcode7       int           NULL,
    checkcode8       int           NULL,
    checkcode9       int           NULL,
    checkcode10      int           NULL,
    autorackincom    int           NULL,
    autoapprove_ck   int           NULL,
    autodispatch_pr  int           NULL,
    autodispatch_se  int           NULL,
    autorackinpur    int           NULL,
    autorackoutpos   int           NULL,
    dbname           nvarchar(50)  NULL,
    dbip             nvarchar(50)  NULL,
    dbrule           nvarchar(50)  NULL,
    shopreqprice     int           NULL,
    shopreqdiscount  int           NULL
)
GO

CREATE TABLE tbshopinv (
    shopcode  nvarchar(20)  NOT NULL,
    invcode   nvarchar(30)  NOT NULL,
    ts        datetime      NULL,
    PRIMARY KEY (shopcode, invcode)
)
GO

CREATE TABLE tbcustomer (
    shopcode      nvarchar(20)  NOT NULL,
    customercode  nvarchar(50)  NOT NULL,
    ts            datetime      NULL,
    PRIMARY KEY (shopcode, customercode)
)
GO

CREATE TABLE tbsupplier (
    shopcode      nvarchar(20)  NOT NULL,
    suppliercode  nvarchar(50)  NOT NULL,
    ts            datetime      NULL,
    PRIMARY KEY (shopcode, suppliercode)
)
GO

CREATE TABLE tbinventoryclass (code nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
CREATE TABLE tbcustomerclass (code nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
CREATE TABLE tbdepartment (code nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
CREATE TABLE tbshopclass (code nvarchar(20) NOT NULL PRIMARY KEY, name nvarchar(50) NOT NULL)
GO
CREATE TABLE tbwarehouse (shopcode nvarchar(20) NOT NULL PRIMARY KEY, shopname nvarchar(50) NOT NULL)
GO

-- config_name comes first: ShopConfig.LoadProjectSettings keys its table on column 0.
CREATE TABLE basic_config (
    config_name   nvarchar(50)   NOT NULL,
    shop_code     nvarchar(20)   NOT NULL,
    config_value  nvarchar(200)  NULL,
    config_desc   nvarchar(100)  NULL,
    pos_id        nvarchar(20)   NULL,
    PRIMARY KEY (shop_code, config_name)
)
GO

CREATE TABLE cardposdevice (
    type_code  nvarchar(20)  NOT NULL PRIMARY KEY,
    type_name  nvarchar(50)  NOT NULL
)
GO

CREATE TABLE shopdoc (
    shop_code   nvarchar(20)  NOT NULL PRIMARY KEY,
    shop_name   nvarchar(50)  NOT NULL,
    query_code  nvarchar(20)  NULL
)
GO

CREATE TABLE bi_shop_customer (
    Shop_Code     nvarchar(20)  NOT NULL,
    Shop_CusCode  nvarchar(50)  NOT NULL,
    PRIMARY KEY (Shop_Code, Shop_CusCode)
)
GO

CREATE TABLE bi_shop_inventory (
    Shop_Code     nvarchar(20)  NOT NULL,
    Shop_InvCode  nvarchar(30)  NOT NULL,
    PRIMARY KEY (Shop_Code, Shop_InvCode)
)
GO

-- ---------------------------------------------------------------------------------------------
-- Rows the jobs start from: table captions, the tables that use a code, the reference pickers,
-- the price settings of SysParms, the POS menu operations.
-- ---------------------------------------------------------------------------------------------
INSERT INTO pk_data (OID, InfoName) VALUES ('Customer', '客户档案')
INSERT INTO pk_data (OID, InfoName) VALUES ('Inventory', '存货档案')
INSERT INTO pk_data (OID, InfoName) VALUES ('BDS_PSNINFO', '人员档案')
INSERT INTO pk_data (OID, InfoName) VALUES ('shopWarehouse', '仓库档案')
INSERT INTO pk_data (OID, InfoName) VALUES ('syscurrency', '外币档案')
INSERT INTO pk_data (OID, InfoName) VALUES ('customerclass', '客户分类')
GO

INSERT INTO pk_dataref (TableName, RefTable, RefField, RefCaption) VALUES ('Customer', 'CustomerBank', 'CusCode', '客户银行')
INSERT INTO pk_dataref (TableName, RefTable, RefField, RefCaption) VALUES ('Customer', 'fc_cusrpable', 'c_cuscode', '客户应收')
INSERT INTO pk_dataref (TableName, RefTable, RefField, RefCaption) VALUES ('Inventory', 'CurrentStock', 'InvCode', '现存量')
INSERT INTO pk_dataref (TableName, RefTable, RefField, RefCaption) VALUES ('Inventory', 'InvSizeColor', 'InvCode', '尺码颜色')
INSERT INTO pk_dataref (TableName, RefTable, RefField, RefCaption) VALUES ('customerclass', 'customerclass', 'parentcode', '下级分类')
GO

INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cdispcol2, cfiltercol1, cfiltercol2, cstopflagfield)
VALUES ('Customer', 'Customer', '客户', 'Customer', 'CusCode', 'CusName', 'Phone', 'CusName', 'Phone', '')
INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cdispcol2, cfiltercol1)
VALUES ('Inventory', 'Inventory', '存货', 'Inventory', 'InvCode', 'InvName', 'cInvStd', 'InvName')
INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cfiltercol1)
VALUES ('Warehouse', 'Warehouse', '仓库', 'shopWarehouse', 'c_code', 'c_name', 'c_name')
INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cfiltercol1)
VALUES ('Person', 'Person', '人员', 'BDS_PSNINFO', 'PSNCODE', 'PSNNAME', 'PSNNAME')
INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cfiltercol1)
VALUES ('customerclass', 'customerclass', '客户分类', 'customerclass', 'cuscode', 'cusname', 'cusname')
INSERT INTO hfloginform (cbaseitem1, crefcode, crefname, ctable, ckey, cdispcol1, cfiltercol1)
VALUES ('Shop', 'Shop', '门店', 'ShopInfo', 'ShopCode', 'ShopName', 'ShopName')
GO

INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('InvFreeItems', '', '', '参与单价计算的自由项')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('UsePriceEnable', '11111', '', '启用的价格来源')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('UseUnitPrice', '0', '', '按计量单位定价')
INSERT INTO tbl_sysset (itemname, itemvalue, subid, itemdesc) VALUES ('NonPromotionIncludePriceNew', 'false', '', '非促销客户取最新价')
GO

INSERT INTO PosMenuGrants (MenuId, MenuName, MenuGrantName, MenuGrantAttr) VALUES ('01001', '收银', '查看', '查看')
INSERT INTO PosMenuGrants (MenuId, MenuName, MenuGrantName, MenuGrantAttr) VALUES ('01001', '收银', '非查看', '非查看')
INSERT INTO PosMenuInfo (MenuId, MenuName, orderflag) VALUES ('01001', '收银', 1)
INSERT INTO POSMenu (menuid, menuname, voucherShowName, mainMenu, showDialog) VALUES ('01001', '收银', '收银单', '01', 0)
INSERT INTO Web_POSMenuItem (MenuID, MenuName, MenuGrade, MenuGradeLength, ShowIndex, EndGrade) VALUES ('01', '前台业务', '', 0, 1, 0)
GO
