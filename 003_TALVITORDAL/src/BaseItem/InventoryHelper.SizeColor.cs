/*
 * Looks up a size/colour variant by barcode in the SIZECOLOR table and fills the caller's
 * InventoryInfo with its inventory, colour and size codes. The other methods each read a single
 * column by code, from Inventory or ColorName. Every code is passed through EscapeSqlText before
 * it is put into the query text.
 */
using System;
using TALVITOR.Entity.BaseItem;
using TALVITOR.Utility;
using System.Data;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        public bool GetInventoryInfoByBarCode(string barCode, ref InventoryInfo stinv)
        {
            DataTable tblData;
            DataRow row;

            // -1 means the table check has not run yet; after one ExistTable call the answer is
            // kept as 1 or 0, and later calls reuse it.
            if (_existsSizeColor == -1)
            {
                if (ExistTable("SIZECOLOR"))
                    _existsSizeColor = 1;
                else
                    _existsSizeColor = 0;
            }
            // Without the SIZECOLOR table the lookup fails and stinv is left as it was.
            if (_existsSizeColor == 0)
                return false;
            tblData = ExecuteTable("select * from dbo.SIZECOLOR where BARCODE='" + EscapeSqlText(barCode) + "'");
            // No row for this barcode also returns false with stinv unchanged.
            if (tblData.Rows.Count <= 0)
                return false;
            // If several rows share the barcode, only the first one is used.
            row = tblData.Rows[0];
            stinv.InvCode = row["INVCODE"].ToString();//该型号商品编码
            // A database NULL comes back as DBNull rather than C# null, and DBNull.ToString()
            // gives an empty string, so both branches end up empty for a missing code.
            stinv.InvFree1 = (row["COLORCODE"]!=null)?row["COLORCODE"].ToString():"";
            stinv.InvFree2 = (row["SIZECODE"]!=null)?row["SIZECODE"].ToString():"";

            return true;
        }

        // 获取指定存货记录的多单位编码
        public string GetInventoryMultiCode(string invCode)
        {
            return TypeConvert.ToString(ExecuteScalar("select MultiCode from Inventory where InvCode='" + EscapeSqlText(invCode) + "'"));
        }

        public string GetInventoryColorCode(string invCode)//获取存货的规则颜色代码
        {
            return TypeConvert.ToString(ExecuteScalar("select ColorListCode from Inventory where InvCode='" + EscapeSqlText(invCode) + "'"));
        }

        public string GetColorList(string colorcode)
        {
            return TypeConvert.ToString(ExecuteScalar("select colorName from ColorName where ColorID='" + EscapeSqlText(colorcode) + "'"));
        }

    }
}
