-- database: TALVITOR_SYS
-- TALVITOR system database: account sets (ACCOUNT), the platform user/role catalog and the
-- menu operation catalog that the DAL reaches through PubConstant.SysDBName / SysSchema.
-- Run once when the system database is created. Plain T-SQL; batches are separated by GO.

-- Account sets (Sys.Account, Sys.Account.CreateAccount -> AccountControl).
CREATE TABLE ACCOUNT (
    ACCT_CODE     nvarchar(20)  NOT NULL PRIMARY KEY,
    ACCT_NAME     nvarchar(100) NOT NULL,
    DB_NAME       nvarchar(128) NOT NULL,
    MID_DB_NAME   nvarchar(128) NULL,
    CARD_DB_NAME  nvarchar(128) NULL,
    OA_DB_NAME    nvarchar(128) NULL,
    STOP_FLAG     int           NOT NULL DEFAULT 0,
    HAS_POS       int           NOT NULL DEFAULT 0,
    IS_DEFAULT    int           NOT NULL DEFAULT 0,
    PASSWORD_PROTECTED int      NOT NULL DEFAULT 0,
    SETS          nvarchar(50)  NOT NULL DEFAULT '',
    CREATE_DATE   datetime      NULL,
    GENDATE       datetime      NULL
)
GO

-- Cross-account query settings, removed with their account set.
CREATE TABLE QUERYDIMSET (
    ACCT_CODE   nvarchar(20)  NOT NULL,
    QUERY_CODE  nvarchar(50)  NOT NULL,
    DIM_VALUE   nvarchar(200) NULL
)
GO

-- Account list in the form User.Grant.LoadAccounts reads it.
CREATE VIEW tbSystemAccounts AS
SELECT ACCT_CODE AS accCode, ACCT_NAME AS accName, PASSWORD_PROTECTED AS ispasswordprotected,
       SETS AS sets, IS_DEFAULT AS isDefault, ACCT_CODE AS accGuid,
       ACCT_CODE AS cacccode, ACCT_NAME AS caccname
FROM ACCOUNT WHERE STOP_FLAG = 0
GO

-- Registers (C), stops (S) or deletes (D) an account set. The account database itself is made
-- by SQLDBManager (CREATE DATABASE / copy / attach).
CREATE PROCEDURE AccountControl
    @mode nvarchar(1), @acct_code nvarchar(20), @acct_name nvarchar(100), @db_name nvarchar(128),
    @mid_db_name nvarchar(128), @card_db_name nvarchar(128), @oa_db_name nvarchar(128),
    @stop_flag int, @has_pos int, @create_date datetime
AS
BEGIN
    IF @mode = 'C'
    BEGIN
        IF EXISTS (SELECT ACCT_CODE FROM ACCOUNT WHERE ACCT_CODE = @acct_code)
            UPDATE ACCOUNT SET ACCT_NAME = @acct_name, DB_NAME = @db_name, MID_DB_NAME = @mid_db_name,
                   CARD_DB_NAME = @card_db_name, OA_DB_NAME = @oa_db_name, STOP_FLAG = @stop_flag,
                   HAS_POS = @has_pos
             WHERE ACCT_CODE = @acct_code
        ELSE
            INSERT INTO ACCOUNT (ACCT_CODE, ACCT_NAME, DB_NAME, MID_DB_NAME, CARD_DB_NAME, OA_DB_NAME, STOP_FLAG, HAS_POS, CREATE_DATE, GENDATE)
            VALUES (@acct_code, @acct_name, @db_name, @mid_db_name, @card_db_name, @oa_db_name, @stop_flag, @has_pos, @create_date, @create_date)
    END
    IF @mode = 'S'
        UPDATE ACCOUNT SET STOP_FLAG = 1 WHERE ACCT_CODE = @acct_code
    IF @mode = 'D'
    BEGIN
        DELETE FROM QUERYDIMSET WHERE ACCT_CODE = @acct_code
        DELETE FROM ACCOUNT WHERE ACCT_CODE = @acct_code
    END
END
GO

CREATE TABLE CusergradeUpperAdmin (
    userId         int          NOT NULL PRIMARY KEY,
    SysAdminGrade  nvarchar(2)  NOT NULL
)
GO

-- Operations each menu defines (User.Grant.CheckMenuHasGrant through PubConstant.SysSchema):
-- one row per menu (MENUTYPE 1 directory, 2 command) and one per menu operation (MENUTYPE 3).
CREATE TABLE CMENUDATA (
    MENUID           nvarchar(20)  NOT NULL,
    MENUNAME         nvarchar(50)  NOT NULL,
    MENUNAMECAPTION  nvarchar(50)  NOT NULL,
    SUBID            nvarchar(20)  NOT NULL,
    MENUTYPE         nvarchar(1)   NOT NULL,
    OPERATE          nvarchar(20)  NULL
)
GO

-- First start: one account set and the menus of the account seed.
INSERT INTO ACCOUNT (ACCT_CODE, ACCT_NAME, DB_NAME, MID_DB_NAME, CARD_DB_NAME, OA_DB_NAME, STOP_FLAG, HAS_POS, IS_DEFAULT, CREATE_DATE, GENDATE)
VALUES ('001', '演示账套', 'TALVITOR_001', '', '', '', 0, 0, 1, GETDATE(), GETDATE())
GO
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE) VALUES ('11', '系统管理', '系统管理', '-1', '1', NULL)
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE) VALUES ('1101', '修改密码', '修改密码', '11', '2', NULL)
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE) VALUES ('1102', '用户授权', '用户授权', '11', '2', NULL)
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE) VALUES ('1102', '用户授权', '仅浏览', '1102', '3', '仅浏览')
INSERT INTO CMENUDATA (MENUID, MENUNAME, MENUNAMECAPTION, SUBID, MENUTYPE, OPERATE) VALUES ('1102', '用户授权', '修改', '1102', '3', '修改')
GO

-- The operation database of the seeded account set (made from account.sql).
CREATE DATABASE [TALVITOR_001]
GO

-- Platform users and roles (User.Grant.LoadUsers/LoadRoles/LoadUserRoleList through SysSchema):
-- the users, roles and memberships that frmUser, frmRole and login keep in the account set's
-- C_USER, CL_ROLE and C_USERROLE. A user of role 01 is an administrator.
CREATE VIEW sys_loginUsers AS
SELECT u.USERID AS iuserid, u.USERCODE AS userCode, u.USERCODE AS cusercode, u.USERNAME AS cusername,
       CASE WHEN EXISTS (SELECT 1 FROM TALVITOR_001.dbo.C_USERROLE r WHERE r.USERID = u.USERID AND r.ROLECODE = '01') THEN 1 ELSE 0 END AS isadmin
FROM TALVITOR_001.dbo.C_USER u
GO

CREATE VIEW CUSERROLEDATA AS
SELECT ROLE_TYPE AS roletype, ROLE_CODE AS rolecode, ROLE_NAME AS rolename, ROLE_CODE AS crolecode, ROLE_NAME AS crolename
FROM TALVITOR_001.dbo.CL_ROLE
GO

CREATE VIEW CUSERROLEGRADE AS
SELECT USERID AS userId, ROLECODE AS roleCode FROM TALVITOR_001.dbo.C_USERROLE
GO
