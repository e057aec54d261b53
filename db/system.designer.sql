-- TALVITOR system database: the sub-system and menu lists that the DAL's Designer and
-- Msg classes read from the system database (Designer.Query.LoadSub, Msg.SystemMessageTemplate).
-- Plain T-SQL; batches end with GO.

-- Sub-systems; status 1 = in use. Codes as TALVITOR.Entity.ModuleEnum's sub ids.
CREATE TABLE t_sys_sub (
    code    nvarchar(10)  NOT NULL PRIMARY KEY,
    name    nvarchar(50)  NOT NULL,
    status  int           NOT NULL DEFAULT 1
)
GO
INSERT INTO t_sys_sub (code, name, status) VALUES ('11', N'基础设置', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('3B', N'报表中心', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('39', N'协同办公', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('21', N'客户管理', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('26', N'供应商管理', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('31', N'仓库管理', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('22', N'产品管理', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('35', N'财务管理', 1)
INSERT INTO t_sys_sub (code, name, status) VALUES ('29', N'门店管理', 1)
GO

-- Menus of a sub-system offered to message templates.
CREATE TABLE t_sys_menud (
    menu_id    nvarchar(20)  NOT NULL PRIMARY KEY,
    menu_name  nvarchar(50)  NOT NULL,
    sub_id     nvarchar(10)  NOT NULL
)
GO
