-- TALVITOR account-set (operation) database, part for the reference pickers: the default column
-- layout (BDTableColumn, UserCode '') of each hfloginform reference, which
-- BaseItem.ReferenceBaseItem reads through Designer.ColumnSet (TableCode = the reference code).
-- Runs after account.baseitem.sql and account.designer.sql. Plain T-SQL; batches end with GO.
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('Customer', 'CusCode', '', 1, '客户编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Customer', 'CusName', '', 2, '客户名称', 200)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Customer', 'Phone', '', 3, '电话', 120)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('Inventory', 'InvCode', '', 1, '存货编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Inventory', 'InvName', '', 2, '存货名称', 200)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Inventory', 'cInvStd', '', 3, '规格型号', 120)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('Warehouse', 'c_code', '', 1, '仓库编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Warehouse', 'c_name', '', 2, '仓库名称', 200)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('Person', 'PSNCODE', '', 1, '人员编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Person', 'PSNNAME', '', 2, '人员名称', 200)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('customerclass', 'cuscode', '', 1, '分类编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('customerclass', 'cusname', '', 2, '分类名称', 200)
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width, SortType) VALUES ('Shop', 'ShopCode', '', 1, '门店编码', 100, 'ASC')
INSERT INTO BDTableColumn (TableCode, ColumName, UserCode, [Order], ColumCaption, Width) VALUES ('Shop', 'ShopName', '', 2, '门店名称', 200)
GO
