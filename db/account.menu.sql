-- TALVITOR account-set (operation) database, the menus: one menu row per screen of TALVITOR.Win with
-- the command that opens it (FunHelper.BuildFormByCommand: "Namespace.Class(args)", @menuid and
-- @subid replaced). A module row has MENU_PARENT_ID = MENU_ID and MENU_GRADE 0; a child id starts
-- with its parent's id. The administrator (role 01) opens every menu (func_sys_grantadmin_upper).
-- Operations a menu defines are its T_Open_Menu_1_Grant rows.
-- Plain T-SQL; batches end with GO.

-- A menu's SUBID in CMENUDATA is its module (the first two characters of its id), as
-- Grant.GetMenuIdbyName and LoadMenuDirectory read it; a module keeps '-1'.
DROP VIEW CMENUDATA
GO
CREATE VIEW CMENUDATA AS
SELECT MENU_ID AS MENUID, MENU_NAME AS MENUNAME, MENU_NAME AS MENUNAMECAPTION,
       CASE WHEN MENU_PARENT_ID = MENU_ID THEN '-1' ELSE SUBSTRING(MENU_ID, 1, 2) END AS SUBID,
       CASE WHEN END_FLAG = 1 THEN '2' ELSE '1' END AS MENUTYPE,
       MENU_ICON AS MENUIMAGE, MENU_ICON AS MENUFACE, SHOW_DIALOG AS OPENDIALOG, MENU_COMMAND AS COMMAND,
       0 AS ITEMTYPE, NULL AS JSONGRANTDATALIST, NULL AS GRANTDATANAMES, NULL AS OPERATE
FROM T_Open_Menu_1
UNION ALL
SELECT g.MENU_ID, m.MENU_NAME, g.OPERATE, g.MENU_ID, '3', NULL, NULL, 0, NULL, 0, g.OPERATE, g.OPERATE, g.OPERATE
FROM T_Open_Menu_1_Grant g JOIN T_Open_Menu_1 m ON m.MENU_ID = g.MENU_ID
GO

-- The first menus of account.sql get commands that open their screens.
UPDATE T_Open_Menu_1 SET MENU_COMMAND = 'TALVITOR.Win.User.frmChangeUserPassword()', SUB_MENU_ID = '11' WHERE MENU_ID = '1101'
UPDATE T_Open_Menu_1 SET MENU_COMMAND = 'TALVITOR.Win.User.frmGrant()', SUB_MENU_ID = '11' WHERE MENU_ID = '1102'
UPDATE T_Open_Menu_1 SET SUB_MENU_ID = '11' WHERE MENU_ID = '11'
GO

INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1103', '账套管理', '11', 1, 3, 0, 0, 1, '11', NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110301', '账套列表', '1103', 2, 1, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(view)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110302', '结转账套', '1103', 2, 2, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(account)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110303', '备份账套', '1103', 2, 3, 1, 0, 1, '11', 'TALVITOR.Win.AccManager.frmDBManager(backup)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110304', '恢复账套', '1103', 2, 4, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(restore)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110305', '修复账套', '1103', 2, 5, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(repair)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110306', '清除账套', '1103', 2, 6, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(clear)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110307', '停用账套', '1103', 2, 7, 1, 0, 1, '11', 'TALVITOR.Win.AccManager.frmDBManager(stop)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110308', '启用账套', '1103', 2, 8, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(reuse)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110309', '删除账套', '1103', 2, 9, 1, 0, 0, '11', 'TALVITOR.Win.AccManager.frmDBManager(delete)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('110310', '账套数据修复', '1103', 2, 10, 1, 1, 1, '11', 'TALVITOR.Win.Sys.frmDBRepair()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1104', '系统参数设置', '11', 1, 4, 1, 1, 1, '11', 'TALVITOR.Win.Sys.frmSystemSettings()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1105', '系统数据精度设置', '11', 1, 5, 1, 1, 0, '11', 'TALVITOR.Win.Sys.frmDataScale()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1106', '数据权限控制', '11', 1, 6, 1, 1, 1, '11', 'TALVITOR.Win.Sys.frmDataGrantControl()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1107', '用户数据权限', '11', 1, 7, 1, 0, 0, '11', 'TALVITOR.Win.Sys.frmUserDataGrant()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1108', 'SQL语句执行器', '11', 1, 8, 1, 0, 1, '11', 'TALVITOR.Win.Sys.frmExecuteSQL()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1109', '数据导出', '11', 1, 9, 1, 1, 0, '11', 'TALVITOR.Win.DBIO.frmExportData()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1110', '新建菜单目录', '11', 1, 10, 1, 1, 1, '11', 'TALVITOR.Win.Sys.frmMenuEdit(11)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1111', '审批人确认', '11', 1, 11, 1, 1, 0, '11', 'TALVITOR.Win.Sys.frmApproverControl(超出信用额度，需要审批人确认,审批控制,credit)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('1112', '软件注册', '11', 1, 12, 1, 1, 1, '11', 'TALVITOR.Win.Register.frmRegister(1)')
GO

INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3B', '报表中心', '3B', 0, 2, 0, 0, 0, '3B', NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3B01', '业务类型设置', '3B', 1, 1, 1, 1, 0, '3B', 'TALVITOR.Win.Designer.frmVoucherType()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3B02', '图片资源', '3B', 1, 2, 1, 1, 1, '3B', 'TALVITOR.Win.Designer.frmImageResource(T_Sys_Image)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3B03', 'FTP图片资源', '3B', 1, 3, 1, 1, 0, '3B', 'TALVITOR.Win.FTP.frmFTPImageResource(bas_goods)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3B04', '流程设计', '3B', 1, 4, 1, 1, 1, '3B', 'TALVITOR.Win.DesignerWorkFlow.frmDesignerWorkFlow(10,0)')
GO

INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('39', '协同办公', '39', 0, 3, 0, 0, 0, '39', NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3901', '系统消息模板', '39', 1, 1, 1, 0, 0, '39', 'TALVITOR.Win.SysMessage.frmSystemMessageTemplate(@menuid)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3902', '手工创建消息', '39', 1, 2, 1, 1, 1, '39', 'TALVITOR.Win.SysMessage.frmCreateMessageByUser()')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('3903', '创建短消息', '39', 1, 3, 1, 1, 0, '39', 'TALVITOR.Win.SysMessage.frmCreatePhoneMessageByUser()')
GO

INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('28', '门店收银', '28', 0, 5, 0, 0, 0, '28', NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2801', '数量输入', '28', 1, 1, 1, 1, 0, '28', 'TALVITOR.Win.POSControls.frmInputNumber(数量,4)')
GO

-- Customers: the base-item screens of 001 (master data list with its edit form, the simple list
-- with its edit panel, the customer-shop relation) and a report, over the designed queries below.
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('21', '客户管理', '21', 0, 4, 0, 0, 0, '21', NULL)
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2101', '客户档案', '21', 1, 1, 1, 0, 0, '21', 'TALVITOR.frmCustomer(@menuid)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2102', '客户档案(简)', '21', 1, 2, 1, 0, 0, '21', 'TALVITOR.frmCustomerSmp(@menuid)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2103', '客户门店', '21', 1, 3, 1, 0, 0, '21', 'TALVITOR.frmCustomerShop(@menuid)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2104', '客户列表', '21', 1, 4, 1, 0, 1, '21', 'TALVITOR.Win.Query.frmBaseQuery(客户档案,@subid)')
INSERT INTO T_Open_Menu_1 (MENU_ID, MENU_NAME, MENU_PARENT_ID, MENU_GRADE, SHOW_INDEX, END_FLAG, SHOW_DIALOG, BEGIN_GROUP, SUB_MENU_ID, MENU_COMMAND) VALUES ('2105', '客户价格', '21', 1, 5, 1, 0, 0, '21', 'TALVITOR.frmCustomerPrice(@menuid)')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) SELECT MENU_ID, 'audit' FROM T_Open_Menu_1 WHERE MENU_ID IN ('2101', '2102')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) SELECT MENU_ID, 'unau' FROM T_Open_Menu_1 WHERE MENU_ID IN ('2101', '2102')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) VALUES ('2103', '修改')
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) VALUES ('2105', '修改')
GO

INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, iCommandType, cPrimaryFactTable, bAllowResetColumn) VALUES (801, '客户档案', '21', '客户档案', 0, 'Customer', 1)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth) VALUES (801, 1, 'CusCode', '编码', 1, 'CusCode', 'Customer', 1, 1, 90)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, cgroupby, bfilterbyuser, busuallyfilter, cfilter0) VALUES (801, 2, 'CusName', '名称', 1, 'CusName', 'Customer', 2, 2, 160, 'WhereClause', 1, 1, 'like ''%?%''')
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth) VALUES (801, 3, 'GroupCode', '分类', 1, 'GroupCode', 'Customer', 3, 3, 70)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth) VALUES (801, 4, 'Phone', '电话', 1, 'Phone', 'Customer', 4, 4, 110)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth) VALUES (801, 5, 'Address', '地址', 1, 'Address', 'Customer', 5, 5, 200)
INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, iCommandType, cPrimaryFactTable, bAllowResetColumn) VALUES (802, '客户门店', '21', '客户门店', 0, 'CustomerShop', 1)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, creferqry) VALUES (802, 1, 'CusCode', '客户编码', 1, 'CustomerShop.CusCode', 'CustomerShop', 1, 1, 100, 'Customer')
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, creferqry) VALUES (802, 2, 'ShopCode', '门店编码', 1, 'CustomerShop.ShopCode', 'CustomerShop', 2, 2, 100, 'Shop')
-- The customers' prices that System_GetPrice reads: the codes pick from their references, the
-- price (idatatype 4, numeric) is what 批量调整 adjusts; the type, unit, discount and promotion
-- columns are kept but not shown.
INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, iCommandType, cPrimaryFactTable, bAllowResetColumn) VALUES (803, '客户价格', '21', '客户价格', 0, 'CusInvPrice', 1)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 1, 'CusCode', '客户编码', 1, 'CusInvPrice.CusCode', 'CusInvPrice', 1, 1, 100, 1, 1, 'Customer', NULL)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 2, 'InvCode', '存货编码', 1, 'CusInvPrice.InvCode', 'CusInvPrice', 2, 2, 100, 1, 1, 'Inventory', NULL)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 3, 'Price', '价格', 1, 'CusInvPrice.Price', 'CusInvPrice', 3, 3, 90, 4, 1, NULL, '#,##0.00')
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 4, 'SDate', '起始日期', 1, 'CusInvPrice.SDate', 'CusInvPrice', 4, 4, 90, 5, 1, NULL, 'yyyy-MM-dd')
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 5, 'EDate', '结束日期', 1, 'CusInvPrice.EDate', 'CusInvPrice', 5, 5, 90, 5, 1, NULL, 'yyyy-MM-dd')
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 6, 'PriceType', '价格类型', 1, 'CusInvPrice.PriceType', 'CusInvPrice', 6, 6, 60, 3, 0, NULL, NULL)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 7, 'InvUnit', '单位', 1, 'CusInvPrice.InvUnit', 'CusInvPrice', 7, 7, 60, 1, 0, NULL, NULL)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 8, 'DisRate', '折扣率', 1, 'CusInvPrice.DisRate', 'CusInvPrice', 8, 8, 60, 4, 0, NULL, NULL)
INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect, cqryfield, ctblcode, icolpos, iOrder, icolwidth, idatatype, bvisible, creferqry, cformat) VALUES (803, 9, 'Promotion', '促销', 1, 'CusInvPrice.Promotion', 'CusInvPrice', 9, 9, 60, 6, 0, NULL, NULL)
-- The references the relation columns pick from (creferqry, the hfloginform codes), as queries
-- whose fact table holds the fields a pick fills in (QueryApply.GetReferenceFactTableName).
INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, cPrimaryFactTable, cFactTablename) VALUES (811, 'Customer', '21', '客户', 'Customer', 'Customer')
INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, cPrimaryFactTable, cFactTablename) VALUES (812, 'Inventory', '21', '存货', 'Inventory', 'Inventory')
INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, cPrimaryFactTable, cFactTablename) VALUES (813, 'Shop', '21', '门店', 'ShopInfo', 'ShopInfo')
GO

INSERT INTO customerclass (cuscode, cusname) VALUES ('01', '批发客户')
INSERT INTO customerclass (cuscode, cusname) VALUES ('02', '零售客户')
INSERT INTO Customer (CusCode, CusName, GroupCode, Phone, Address) VALUES ('01001', '华东批发', '01', '021-5550100', '上海市')
INSERT INTO Inventory (InvCode, InvName, cInvStd) VALUES ('001', '矿泉水', '550ml')
INSERT INTO Inventory (InvCode, InvName, cInvStd) VALUES ('002', '绿茶', '500ml')
INSERT INTO ShopInfo (ShopCode, ShopName) VALUES ('S01', '南京路店')
INSERT INTO ShopInfo (ShopCode, ShopName) VALUES ('S02', '淮海路店')
GO

-- What the system screens list: a voucher type (frmVoucherType), a data-right class over the
-- customers (frmDataGrantControl, frmUserDataGrant) with the table it filters (sys_tableref, read
-- by CommonBaseItem), the approvers' class of 审批人确认 (credit) and the base data frmExportData exports.
INSERT INTO vDesVoucherType (cVoucherName, cVouchershowname, csimplename, cappname, cSubId, cCodePrefix0, iSerialDecimal) VALUES ('SaleOut', '销售出库单', 'XC', '销售', '21', '单据前缀', 4)
INSERT INTO sys_datagranttype (dmgranttypecode, dmgranttypename, refcode, dmdatatableidfield, dmdatatablenamefield, cmemo) VALUES ('customer', '客户', 'Customer', 'CusCode', 'CusCode,CusName', '按客户限定用户可处理的客户档案')
INSERT INTO sys_datagranttype (dmgranttypecode, dmgranttypename, refcode, dmdatatableidfield, dmdatatablenamefield, cmemo) VALUES ('credit', '信用审批', 'Customer', 'CusCode', 'CusCode,CusName', '审批人确认(1111)：可确认超出信用额度的客户')
INSERT INTO sys_tableref (rtcode, tablename, refcode, datarefcode) VALUES ('customer', 'Customer', 'Customer', 'customer')
INSERT INTO base_codeList (listid, ctblnamecn, ctblname) VALUES (1, '客户档案', 'Customer')
INSERT INTO base_codeList (listid, ctblnamecn, ctblname) VALUES (2, '客户分类', 'customerclass')
GO

-- Copied reports of a module go under the module itself.
INSERT INTO T_Open_Menu_1_Emp (MENU_ID, SUB_MENU_ID) SELECT MENU_ID, MENU_ID + '000' FROM T_Open_Menu_1 WHERE MENU_PARENT_ID = MENU_ID
GO

-- Operations, named as frmGrant's columns: read and write on every command menu.
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) SELECT MENU_ID, 'read' FROM T_Open_Menu_1 WHERE END_FLAG = 1
INSERT INTO T_Open_Menu_1_Grant (MENU_ID, OPERATE) SELECT MENU_ID, 'write' FROM T_Open_Menu_1 WHERE END_FLAG = 1
GO
