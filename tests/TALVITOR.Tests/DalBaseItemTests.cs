using System;
using System.Collections.Generic;
using System.Data;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DAL.BaseItemChain;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// 003 BaseItem and BaseItemChain jobs against the SQL Server stand-in, on the seeded
    /// account-set database fgbssBase (the operation database of PubConstant).
    /// </summary>
    [Collection("PubConstant")]
    public class DalBaseItemTests : IClassFixture<SqlServerFixture>
    {
        public DalBaseItemTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.IsAdmin = true;
        }

        private static object Scalar(string sql)
        {
            return new BaseData().ExecuteScalar(sql);
        }

        private static void Exec(string sql)
        {
            new BaseData().ExecuteNonQuery(sql);
        }

        private static InventoryInfo Inv(string code)
        {
            InventoryInfo inv = new InventoryInfo();
            inv.InvCode = code;
            return inv;
        }

        [Fact]
        public void CommonBaseItem_AddsEditsAndDeletesARowAndLogsEachChange()
        {
            CommonBaseItem dal = new CommonBaseItem("Customer");
            Assert.Equal("CusCode", dal.PrimaryKey);
            DataRow row = dal.AddRow();
            row["CusCode"] = "C100";
            row["CusName"] = "Acme";
            dal.UpdateRow();

            dal.LoadRow("C100")["CusName"] = "Acme Ltd";
            dal.UpdateRow();
            Assert.Equal("Acme Ltd", Scalar("select CusName from Customer where CusCode='C100'"));

            dal.DeleteRow("C100");
            Assert.Null(dal.LoadRow("C100"));
            Assert.Equal(3, Convert.ToInt32(Scalar("select count(*) from z_log where objectname='客户档案' and objectvalue='C100'")));
        }

        [Fact]
        public void CommonBaseItem_AuditUnlocksAndUnauditLocksTheRow()
        {
            Exec("insert into Customer(CusCode,CusName) values('C200','Audited')");
            CommonBaseItem dal = new CommonBaseItem("Customer");
            dal.LoadRow("C200");

            Assert.True(dal.AuditingCode("C200", 1, "boss"));
            Assert.Equal(1, Convert.ToInt32(dal.RowMain[CommonBaseItem.AuditingFlagName]));
            Assert.False(Convert.ToBoolean(Scalar("select IsLock from Customer where CusCode='C200'")));
            Assert.Equal("boss", Scalar("select Handler from Customer where CusCode='C200'"));

            Assert.True(dal.UnauditingCode("C200"));
            Assert.Equal(0, Convert.ToInt32(Scalar("select iauditing from Customer where CusCode='C200'")));
            Assert.False(dal.AuditingCode("NOPE", 1, "boss"));
        }

        [Fact]
        public void CommonBaseItem_NewCodeFollowsSiblingsAndReservesUntilRemoved()
        {
            Exec("insert into Customer(CusCode,CusName) values('07','Parent');insert into Customer(CusCode,CusName) values('0701','Child')");
            CommonBaseItem dal = new CommonBaseItem("Customer");
            Assert.Equal("0702", dal.NewCode("07"));
            CommonBaseItem other = new CommonBaseItem("Customer");
            Assert.Equal("0703", other.NewCode("07"));
            dal.RemoveNewCode();
            other.RemoveNewCode();
            Assert.Equal("0702", dal.NewCode("07"));
            dal.RemoveNewCode();
            Assert.Equal("0801", dal.NewCode("08"));
        }

        [Fact]
        public void CommonBaseItem_ItemIsUsedNamesTheTablesThatHoldTheCode()
        {
            Exec("insert into Customer(CusCode,CusName) values('C300','Used');insert into CustomerBank(CusCode,BankName) values('C300','B')");
            CommonBaseItem dal = new CommonBaseItem("Customer");
            Assert.Equal("客户银行", dal.ItemIsUsed("C300"));
            Assert.Equal("", dal.ItemIsUsed("C301"));
        }

        [Fact]
        public void CommonBaseItem_MovesThroughCodesAndFallsBackAfterTheLast()
        {
            Exec("insert into customerclass(cuscode) values('K1');insert into customerclass(cuscode) values('K2');insert into customerclass(cuscode) values('K3')");
            CommonBaseItem dal = new CommonBaseItem("customerclass");
            Assert.Equal("K2", dal.MoveTo(MoveTypeEnum.MoveNext, "", "K1")["cuscode"]);
            Assert.Equal("K3", dal.MoveTo(MoveTypeEnum.MoveLast, "", "K1")["cuscode"]);
            Assert.Null(dal.MoveTo(MoveTypeEnum.MoveNext, "", "K3"));
            Assert.Equal("K2", dal.MoveTo(MoveTypeEnum.MoveAfterDelete, "", "K3")["cuscode"]);
        }

        [Fact]
        public void InventoryHelper_PriceComesFromTheCustomerPriceElseTheList()
        {
            Exec("insert into Inventory(InvCode,InvName) values('I1','Bolt')"
                + ";insert into InvPriceList(InvCode,PriceType,Price) values('I1',1,3.5)"
                + ";insert into InvPriceList(InvCode,PriceType,Price) values('I1',2,5.25)"
                + ";insert into InvPriceList(InvCode,PriceType,Price) values('I1',7,6)"
                + ";insert into CusInvPrice(CusCode,InvCode,PriceType,SDate,EDate,Price,DisRate,Promotion) values('C1','I1',2,'2024-01-01','2024-12-31',4.75,90,1)"
                + ";insert into CusInvCode(CusCode,InvCode,OtherCode) values('C1','I1','X-1')");
            InventoryHelper dal = new InventoryHelper();
            InventoryInfo inv = Inv("I1");
            dal.GetInventoryPrice(ref inv, "2024-06-01", "C1", true, true);
            Assert.Equal(4.75m, inv.NewPrice);
            Assert.Equal(90m, inv.DisRate);
            Assert.True(inv.Promotion);
            Assert.Equal("X-1", inv.OtherCode);

            dal.GetInventoryPrice(ref inv, "2025-06-01", "C1", false, true);
            Assert.Equal(5.25m, inv.NewPrice);
            Assert.False(inv.Promotion);
            dal.GetInventoryPrice(ref inv, "C2", "2024-06-01", PriceEnum.Price_1, false);
            Assert.Equal(3.5m, inv.NewPrice);
            dal.GetInventoryPrice(ref inv, "C2", "2024-06-01", PriceEnum.Price_7, false);
            Assert.Equal(6m, inv.NewPrice);
        }

        [Fact]
        public void InventoryHelper_StockLeavesOutWhatOtherOrdersHold()
        {
            Exec("insert into CurrentStock(WhCode,InvCode,Number,Qty,Weight,Amount) values('W1','I2','',10,20,100)"
                + ";insert into CurrentStock(WhCode,InvCode,Number,Qty,Weight,Amount) values('W2','I2','L1',5,10,60)"
                + ";insert into StockReserve(OrderID,WhCode,InvCode,Qty,Weight) values(7,'W1','I2',3,6)");
            InventoryHelper dal = new InventoryHelper();
            Assert.Equal(15m, dal.GetInventoryStock("", "I2", null, "2024-06-01", false));
            Assert.Equal(7m, dal.GetInventoryStock("W1", "I2", null, "2024-06-01", true));
            Assert.Equal(10m, dal.GetInventoryStock("W1", "I2", null, 7, "2024-06-01", true));
            Assert.Equal(5m, dal.GetInventoryStock("", Inv("I2"), "L1", "2024-06-01", false, false));
            Assert.Equal(14m, dal.GetInventoryStockOfWeight("W1", Inv("I2"), null, 0, "2024-06-01"));
            Assert.Equal(0m, dal.GetInventoryStock("W1", "", null, "2024-06-01", true));
        }

        [Fact]
        public void InventoryHelper_FreeItemListsHoldTheColumnNamesNotTheCaptions()
        {
            Exec("insert into AA_FreeItemDefine(FreeColName,FreeColCaption,Orders) values('Free1','Colour',1)"
                + ";insert into AA_FreeItemDefine(FreeColName,FreeColCaption,Orders) values('Free2','Size',2)");
            foreach (string key in new string[] { "REF_InvFree_STOCKSQL", "InventoryFreeItems", "InvCostSql", "InvFreeValue" })
            {
                PubConstant.AppSettingCache.Remove(key);
            }
            InventoryHelper dal = new InventoryHelper();
            InventoryInfo inv = Inv("I2");
            dal.GetInventoryStock("", inv, null, "2024-06-01", false, false);
            dal.GetInventoryStockOfWeight("", inv, null, 0, "2024-06-01");
            dal.GetInventoryCost(ref inv, "", 1, "2024-06-01");
            dal.GetInventoryCostForDeliveryOrder(ref inv, 0);
            Assert.Equal("Free1,Free2", PubConstant.AppSettingCache["REF_InvFree_STOCKSQL"]);
            Assert.Equal("Free1,Free2", PubConstant.AppSettingCache["InventoryFreeItems"]);
            Assert.Equal("Free1,Free2", PubConstant.AppSettingCache["InvCostSql"]);
            Assert.Equal("Free1|Free2", PubConstant.AppSettingCache["InvFreeValue"]);
        }

        [Fact]
        public void InventoryHelper_CostIsTheAverageOfTheStockElseTheLastPurchasePrice()
        {
            Exec("insert into Inventory(InvCode,InvName,INVPRICEZG) values('I3','Nut',2.5)"
                + ";insert into CurrentStock(WhCode,InvCode,Number,Qty,Amount) values('W1','I3','',4,10)");
            InventoryHelper dal = new InventoryHelper();
            InventoryInfo inv = Inv("I3");
            dal.GetInventoryCost(ref inv, "W1", 1, "2024-06-01");
            Assert.Equal(2.5m, inv.Cost);
            Exec("update CurrentStock set Amount=12 where InvCode='I3'");
            dal.GetInventoryCost(ref inv, "W1", 1, 0, "2024-06-01");
            Assert.Equal(3m, inv.Cost);
            Assert.Equal(2.5m, dal.GetTopPurchasePrice("I3"));
        }

        [Fact]
        public void InventoryHelper_BatchCodeTakesPrefixDateAndNextSerial()
        {
            Exec("insert into Inventory(InvCode,InvName) values('I4','Milk')"
                + ";insert into InventoryNumber(InvCode,Number) values('I4','LT2403150007')");
            InventoryHelper dal = new InventoryHelper();
            DateTime d = new DateTime(2024, 3, 15);
            Assert.Equal("LT2403150008", dal.CreateInvBatchCode("I4", "LT", d, 1, 4));
            Assert.Equal("LT240315", dal.CreateInvBatchCode("I4", "LT", d, 4, 0));
            Assert.Equal("", dal.CreateInvBatchCode("NONE", "LT", d, 1, 4));
        }

        [Fact]
        public void InventoryHelper_BarcodeFindsItemColourAndSize()
        {
            Exec("insert into SIZECOLOR(BARCODE,INVCODE,COLORCODE,SIZECODE) values('690001','I5','RED','XL')");
            InventoryHelper dal = new InventoryHelper();
            InventoryInfo inv = new InventoryInfo();
            Assert.True(dal.GetInventoryInfoByBarCode("690001", ref inv));
            Assert.Equal("I5", inv.InvCode);
            Assert.Equal("RED", inv.InvFree1);
            Assert.Equal("XL", inv.InvFree2);
            Assert.False(dal.GetInventoryInfoByBarCode("000", ref inv));
        }

        [Fact]
        public void InventoryHelper_POSItemListKeepsOnlyTheItemsOfTheClass()
        {
            Exec("insert into Inv_InvClass(InvClsCode,InvClsName) values('P1','Drinks');insert into Inv_InvClass(InvClsCode,InvClsName) values('P2','Food')"
                + ";insert into Inv_InventoryDef(InvCode,InvName,InvClsCode) values('PI1','Tea','P1');insert into Inv_InventoryDef(InvCode,InvName,InvClsCode) values('PI2','Bun','P2')");
            InventoryHelper dal = new InventoryHelper();
            Assert.Equal(new[] { "PI1" }, Codes(dal.LoadInventorysForPOS("P1", "", 0), "InvCode"));
            Assert.Equal(new[] { "PI1" }, Codes(dal.LoadInventorysForImagePOS("P1", "", 0), "InvCode"));
        }

        [Fact]
        public void ReferenceBaseItem_FindsByKeyThenByNamePart()
        {
            Exec("insert into Customer(CusCode,CusName) values('R1','Rover');insert into Customer(CusCode,CusName) values('R2','R1 Rival')");
            ReferenceBaseItem dal = new ReferenceBaseItem("Customer");
            DataTable exact = dal.ReferenceBaseItemByValue("R1");
            Assert.Single(exact.Rows);
            Assert.Equal("Rover", exact.Rows[0]["CusName"]);
            Assert.Equal(2, dal.ReferenceBaseItemByValue("R", "CusCode like 'R%'").Rows.Count);
            Assert.Single(dal.ReferenceBaseItemByValue("R", "CusCode='R2'").Rows);
        }

        [Fact]
        public void ReferenceBaseItem_PickerLoadsTheSeededColumnsOfRowsMatchingTheFindText()
        {
            Exec("insert into Customer(CusCode,CusName,Phone) values('QZ2','Quartz','1');insert into Customer(CusCode,CusName) values('QA1','Aqz');insert into Customer(CusCode,CusName) values('QB1','Other')");
            LoginInformation.LoginUserCode = "admin";
            ReferenceBaseItem dal = new ReferenceBaseItem("Customer");
            dal.InitRefTablePara();
            Assert.Equal("客户名称", dal.TblColsSetting.Rows.Find("CusName")["ColumCaption"]);
            DataTable t = dal.LoadBaseItemData("qz", false, false);
            Assert.Equal(new[] { "QA1", "QZ2" }, Codes(t, "CusCode"));
            Assert.Equal(3, t.Columns.Count);
            dal.FilterSqlByUser = "Phone='1'";
            Assert.Equal(new[] { "QZ2" }, Codes(dal.LoadBaseItemData("qz", false, false), "CusCode"));
        }

        private static string[] Codes(DataTable t, string column)
        {
            List<string> l = new List<string>();
            foreach (DataRow r in t.Rows) l.Add(r[column].ToString());
            return l.ToArray();
        }

        [Fact]
        public void BaseItemRelation_SavesAddedAndDeletedPairs()
        {
            Exec("insert into Size_Colors(SizeCode,ColorCode) values('S','OLD')");
            BaseItemRelation dal = new BaseItemRelation("Size_Colors");
            DataTable t = new BaseData().ExecuteTable("select * from Size_Colors");
            t.Rows.Add("S", "NEW");
            t.Rows[0].Delete();
            dal.UpdateDataSet(t);
            Assert.Equal("NEW", Scalar("select ColorCode from Size_Colors where SizeCode='S'"));
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from Size_Colors")));
        }

        [Fact]
        public void BaseItemRelation_DeletesAPairSavedByTheSameTable()
        {
            BaseItemRelation dal = new BaseItemRelation("CustomerShop");
            DataTable t = new BaseData().ExecuteTable("select * from CustomerShop");
            t.Rows.Add(null, "01001", "S01");
            dal.UpdateDataSet(t);
            t.AcceptChanges();
            t.Rows[0].Delete();
            dal.UpdateDataSet(t);
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from CustomerShop")));
        }

        [Fact]
        public void ForeignCurrency_AdjustmentsCloseThePreviousPeriodAndSetTheRate()
        {
            Exec("insert into syscurrency(strExchange,strcode,rate) values('USD','USD',7)");
            ForeignCurrency dal = new ForeignCurrency();
            int first = dal.AddAdjustLog("USD", new DateTime(2024, 1, 1), 7.1m);
            int second = dal.AddAdjustLog("USD", new DateTime(2024, 3, 1), 7.2m);
            Assert.True(second > first);
            Assert.Equal(7.2m, Convert.ToDecimal(Scalar("select rate from syscurrency where strExchange='USD'")));
            Assert.Equal("2024-02-29 23:59:59", TypeConvert.ToDateString(dal.LoadAdjustLog(first).Rows[0]["stopdate"], "yyyy-MM-dd HH:mm:ss"));
            Assert.Equal("2024-03-01", dal.GetLastAdjustDate("USD"));

            Assert.Throws<Exception>(() => dal.AddAdjustLog("USD", new DateTime(2024, 2, 1), 7.3m));
            Assert.Throws<Exception>(() => dal.DeleteAdjustLog("USD", first));
            dal.DeleteAdjustLog("USD", second);
            Assert.Equal(7.1m, Convert.ToDecimal(Scalar("select rate from syscurrency where strExchange='USD'")));
        }

        [Fact]
        public void ShopUser_VerifiesThePasswordItStored()
        {
            ShopUser dal = new ShopUser();
            int id = dal.InsertUser("S01", "cashier", "", "secret", "Cashier", new DateTime(2024, 1, 2));
            Assert.True(id > 0);
            Assert.True(dal.Verify("cashier", "secret"));
            Assert.False(dal.Verify("cashier", "wrong"));
            Assert.False(dal.Verify("nobody", "secret"));

            dal.ModifyUser(id, "S01", "cashier", "", Password.ClientChangePassword, "Cashier 1", false, new DateTime(2024, 1, 3));
            Assert.True(dal.Verify(id, "secret"));
            Assert.True(dal.ChangePassword("cashier", "new"));
            Assert.True(dal.Verify(id, "new"));
        }

        [Fact]
        public void ShopUser_RoleGrantsDecideMenuRights()
        {
            ShopUser dal = new ShopUser();
            dal.InsertRole("R9", "Clerk", 1, "", "95", "", "", "", "", new DateTime(2024, 1, 2));
            dal.InsertRoleGrand("R9", "01001", "查看", "查看");
            Assert.Equal(new List<string> { "查看" }, dal.GetRoleGrantOfMenu("R9", "01001"));
            LoginInformation.IsAdmin = false;
            Assert.True(ShopUser.HasMenuGrant("R9", "01001", "查看", false));
            Assert.False(ShopUser.HasMenuWriteGrant("R9", "01001", false));
            Assert.Throws<Exception>(() => ShopUser.HasMenuGrant("R9", "01002", "", true));
        }

        [Fact]
        public void POSMenuItem_CreatesModifiesAndDeletesAMenu()
        {
            POSMenuItem dal = new POSMenuItem();
            dal.CreatePOSMenu("02", "Back office", false, 2, true, false);
            dal.ModifyPOSMenu("02", "Office", 3, false, true);
            DataRow row = dal.LoadPOSMenuItem("02").Rows[0];
            Assert.Equal("Office", row["MenuName"]);
            Assert.Equal(3, Convert.ToInt32(row["ShowIndex"]));
            Assert.True(dal.ExistsMenuName("01", "Office"));
            Assert.True(dal.SetMenudStopFlag("Office", true));
            Assert.False(dal.SetMenudStopFlag("Office", true));
            dal.DeletePOSMenu("02");
            Assert.Equal(0, dal.LoadPOSMenuItem("02").Rows.Count);
        }

        [Fact]
        public void POSMenuItem_ListsEveryMenuUnderAFolderWithoutASubId()
        {
            Exec("insert into Web_POSMenuItem(MenuID,MenuName,MenuGrade) values('0101','Sale','01')");
            DataTable t = new POSMenuItem().LoadMenuList("");
            Assert.Equal(1, t.Select("MenuID='0101'").Length);
            Assert.Equal(0, t.Select("MenuID='01'").Length);
        }

        [Fact]
        public void POSHotKeys_ChecksKeysNamesAndItemNames()
        {
            Exec("insert into POSHotKeys(KeyValue,FunctionName) values(112,'Pay');insert into InventoryInfo(invCode,invName) values('H1','Tea')");
            POSHotKeys dal = new POSHotKeys();
            Assert.True(dal.ExistedKeyValue(112));
            Assert.True(dal.ExistedFunctionName("Pay", 0));
            Assert.False(dal.ExistedFunctionName("Pay", 112));
            Assert.Equal("Tea", dal.GetInvName("H1"));
        }

        [Fact]
        public void POSHelper_BuildsShiftsThatEndAtTheCloseOfDay()
        {
            new POSHelper().BuildPOSWorkTime(new DateTime(2024, 1, 1, 8, 0, 0), new DateTime(2024, 1, 1, 20, 0, 0), 5);
            DataTable t = new BaseData().ExecuteTable("select WorkCode,startTime,stopTime from PosWorkTime order by WorkCode");
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal("18:00:00", t.Rows[2]["startTime"]);
            Assert.Equal("20:00:00", t.Rows[2]["stopTime"]);
        }

        [Fact]
        public void POSHelper_LoadsTheActiveDeliverySchedulesOfShopsOnARoute()
        {
            Exec("insert into Route(routeCode,routeName) values('D1','East');insert into ShopInfo(ShopCode,ShopName,shiprouteid) values('D01','Dock',(select max(routeId) from Route))"
                + ";insert into DeliverySchedule(ShopId,ScheduleDay,IsActive) select max(ShopId),2,'1' from ShopInfo;insert into DeliverySchedule(ShopId,ScheduleDay,IsActive) select max(ShopId),5,'0' from ShopInfo");
            DataTable t = new POSHelper().LoadShopDeliverySchedule();
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("Dock", t.Rows[0]["ShopName"]);
            Assert.Equal(2, Convert.ToInt32(t.Rows[0]["ScheduleDay"]));
        }

        [Fact]
        public void POSHelper_ListsTheActiveShopsOfARoute()
        {
            Exec("insert into ShopRoute(ShopId,routeCode) select ShopId,'R7' from ShopInfo where ShopCode='S01';update ShopInfo set routeCode='R7' where ShopCode='S01'");
            DataTable t = new POSHelper().LoadShopListOfRoute("R7");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal(Scalar("select ShopId from ShopInfo where ShopCode='S01'"), t.Rows[0]["ShopId"]);
        }

        [Fact]
        public void CustomerHelper_MergeMovesReceivablesAndBalanceLeavesOutTheOrder()
        {
            Exec("insert into Customer(CusCode,CusName,CreditLine) values('M1','Old',0);insert into Customer(CusCode,CusName,CreditLine) values('M2','New',1000)"
                + ";insert into fc_cusrpable(c_cuscode,c_order_id,c_payflag,c_total) values('M1',5,0,300)"
                + ";insert into fc_cusrpable(c_cuscode,c_order_id,c_payflag,c_total) values('M2',6,0,200)");
            CustomerHelper dal = new CustomerHelper();
            dal.MergerCustomer("M1", "M2");
            Assert.Null(Scalar("select CusCode from Customer where CusCode='M1'"));
            Assert.Equal(300m, dal.GetCustomerRPable("M2", 5, 0));
            Assert.Equal(700m, Convert.ToDecimal(dal.GetCusPreFundBalance("M2", 6, 0).Rows[0]["Balance"]));
            Assert.ThrowsAny<Exception>(() => dal.MergerCustomer("M2", "NONE"));
        }
    }
}
