/*
 * Reads and writes the inventory table and its lookup tables (warehouses, units, terms, custom
 * items, sizes, colors) through the inherited ExecuteScalar, ExecuteTable and ExecuteNonQuery
 * helpers. Each SQL statement is built by string concatenation, and string arguments go through
 * EscapeSql first. Most methods run a single independent query. UpdateInvPopularity also queues an
 * exchange task after its update. LoadInventorySizeColor(sizeCode, colorColor) builds a
 * size-by-color grid from comma lists read by GetListOfSize and GetListOfColor, and
 * UpdateInventorySizeColor replaces every size/color row stored for one inventory code.
 */
using System;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Entity;

namespace TALVITOR.DAL.BaseItem
{
    public class Inventory : TALVITOR.DAL.BaseItem.CommonBaseItem
    {
        /// <summary>
        /// 构造函数(存货档案表Inventory)
        /// </summary>
        public Inventory()
            : base("Inventory")
        {
            _Init();
        }

        private void _Init()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged and concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 如果该信息已存在则返回描述错误的文本信息，否则返回为空字符串
        /// </summary>
        /// <param name="oldInvCode">未做修改前的存货编码，如果是新增，该值为空</param>
        /// <param name="invname">存货名称</param>
        /// <param name="invstyle">规格型号</param>
        public string ValidateInventoryProperties(string oldInvCode,string invname, string invstyle)
        {
            string filter = "";
            // oldInvCode must not be null because Length is read. When editing, the record being
            // edited is excluded from the duplicate check, comparing its code after carriage
            // return and line feed characters are stripped from the stored value.
            if (oldInvCode.Length > 0)
            {
                filter = " and REGEXP_REPLACE(cinvcode, '([\r\n])+', '') <> '" + EscapeSql(oldInvCode) + "'";
            }
            System.Text.StringBuilder errorMessage = new System.Text.StringBuilder();            
            // decode turns a null cinvstd into a single space, so a record with no style only
            // matches when invstyle is " ". Any matching row makes ExecuteScalar non-null and adds
            // the message; otherwise the empty builder yields "".
            if (this.ExecuteScalar("select cinvcode from inventory where cinvname='" + EscapeSql(invname) + "'  and decode(cinvstd,null,' ',cinvstd)='" + EscapeSql(invstyle) + "'" + filter) != null)
            {
                errorMessage.Append("系统已经存在相同存货名称和规格型号的记录,如果不需要该存货信息,请删除.");
            }
            return errorMessage.ToString();
        }

        /// <summary>
        /// 判断商品是否存在 
        /// </summary>
        public bool ExistInvCode(string invCode)
        {
            // True when at least one row carries this code; the base class's
            // GetWithNoLockInSqlString text is placed right after the table name.
            return !(this.ExecuteScalar("select cinvcode from inventory " + this.GetWithNoLockInSqlString + " where cinvcode='" + EscapeSql(invCode) + "'") == null);
        }

        public DataTable LoadShopList()
        {
            return this.ExecuteTable("select warehouse.cwhcode as Code,warehouse.cwhname as Name from warehouse where bwhmaintain=1");
        }

        public DataTable LoadDefaultGrantShopList()
        {
            return this.ExecuteTable("select distinct cwhcode as Code,  cwhname as Name"
                                    + " from defaultgranttable where bwhmaintain=1");
        }

        public void UpdateInventoryPicCode(string invCode, string picCode)
        {
            // An empty picCode stores null in cpic instead of an empty string; picCode must not be
            // null.
            this.ExecuteNonQuery("update inventory set inventory.cpic=" + ((picCode.Length == 0) ? "null" : "'" + EscapeSql(picCode) + "'") + " where cinvcode='" + EscapeSql(invCode) + "'");
        }

        public DataTable LoadUserDefineItems()
        {
            return this.ExecuteTable("select distinct item_class.citem_class as Code, item_class.citem_class_name as Name , item.citem_code as Code ,item.citem_name as Name from item,item_class where item.citem_cname = 'CommonCss'");
        }

        public DataTable LoadUserDefineItems(string filter)
        {
            // A non-empty filter is joined with " and " and inserted verbatim as SQL, so callers
            // must supply valid, already-escaped condition text.
            return this.ExecuteTable(@"select distinct item_class.citem_class as Code, item_class.citem_class_name as Name , item.citem_code as Code ,item.citem_name as Name
                                                        from item,item_class where item.citem_cname = 'CommonCss' " + ((filter.Length > 0) ? " and " + filter : "") + "");
        }

        public DataTable LoadUnitList()
        {
            return this.ExecuteTable("select cComUnitCode as Code,cComUnitName as Name,bMain from ComputationUnit");
        }

        public string GetMainUnitName(string groupCode)
        {
            // BMAIN=1 selects the main unit of the group, and the scalar result goes through
            // TypeConvert.ToString.
            return TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("select cComUnitName from ComputationUnit where cGroupCode='" + EscapeSql(groupCode) + "' and BMAIN=1"));
        }

        public DataTable LoadAccessaries(string parentInvCode)
        {
            // isnull treats a null bInActive as active, so those accessories are included.
            return this.ExecuteTable("select * from Inventory where cParentInv='" + EscapeSql(parentInvCode) + "' and isnull(bInActive,0)=0");
        }

        public DataTable LoadTermList()
        {
            return this.ExecuteTable("select cTermCode as Code,cTermName as Name from Term");
        }

        public DataTable LoadInvListForSetHostList(string invCCode)
        {
            // Unlike LoadAccessaries, rows with a null bInactive fail the bInactive=0 test and are
            // left out.
            return this.ExecuteTable("select cInvCode as Code,cInvName as Name,cInvStd as StyleNum from Inventory where cInvcCode='" + EscapeSql(invCCode) + "' and bInactive=0");
        }

        public void UpdateInvPopularity(string invCode, int popularity)
        {
            this.ExecuteNonQuery("update inventory set Popularity=" + popularity.ToString() + " where cinvcode='" + EscapeSql(invCode) + "'");
            // Runs only after the update has been issued, and only when an exchange helper exists
            // and reports that exchange is needed.
            if (_dalChange != null && _dalChange.NeedExchange == true)
            {
                _dalChange.CreateNewExchangeTask(invCode, DataActionEnum.Update);
            }
        }

        /// <summary>
        /// 当前使用的商品尺码有哪些
        /// </summary>
        public DataTable LoadSizeList()
        {
            // Lists only sizes referenced in Size_Colors; distinct removes repeats across colors.
            return this.ExecuteTable("select distinct Size.SizeCode as Code,Size.SizeName as Name from Size_Colors,Size where Size.SizeCode=Size_Colors.SizeCode");
        }

        /// <summary>
        /// 有哪些可用的颜色
        /// </summary>
        public DataTable LoadColorList()
        {
            // Lists only colors referenced in Size_Colors, each appearing once.
            return this.ExecuteTable("select distinct Colors.ColorCode as Code,Colors.ColorName as Name from Size_Colors,Colors where Colors.ColorCode=Size_Colors.ColorCode");
        }

        /// <summary>
        /// 商品尺码名称
        /// </summary>
        public string GetListOfSize(string sizeCode)
        {
            return TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("select ListOfSize from Size where SizeCode='" + EscapeSql(sizeCode) + "'"));
        }
        /// <summary>
        /// 商品颜色名称
        /// </summary>
        public string GetListOfColor(string colorCode)
        {
            return TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("select ListOfColors from Colors where ColorCode='" + EscapeSql(colorCode) + "'"));
        }

        public void UpdateInventorySizeColor(string invCode, DataTable tblSizeColor)
        {
            //删除样式的尺码颜色对照关系
            this.ExecuteNonQuery("delete from InvSizeColor where InvCode='" + EscapeSql(invCode) + "'");
            // The delete runs before this check, so passing null clears all mappings for the
            // inventory code.
            if (tblSizeColor == null)
            {
                return;
            }
            // Only rows whose IsCheck is true are inserted. Each row is a separate statement, and
            // LegalQty is written as a quoted string.
            DataRow[] rows = tblSizeColor.Select("IsCheck=True");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                this.ExecuteNonQuery("insert into InvSizeColor(InvCode,SizeCode,ColorCode,LegalQty) values('" + EscapeSql(invCode) + "','"
                                                                + EscapeSql(TALVITOR.Utility.TypeConvert.ToString(row["SizeCode"])) + "','" + EscapeSql(TALVITOR.Utility.TypeConvert.ToString(row["ColorCode"]))
                                                                + "','" + EscapeSql(TALVITOR.Utility.TypeConvert.ToString(row["LegalQty"])) + "')");
            }
        }

        public DataTable LoadInventorySizeColor(string invCode)
        {
            return this.ExecuteTable("select SizeCode,ColorCode,LegalQty from InvSizeColor where InvCode='" + EscapeSql(invCode) + "'");
        }

        public DataTable LoadInventorySizeColor(string sizeCode, string colorColor)
        {
            DataTable tbl = new DataTable();
            // An empty list splits into one empty element, which the length test below skips, so
            // the result table then has no rows.
            string[] RListOfSize = GetListOfSize(sizeCode).Split(',');
            string[] RListOfColors = GetListOfColor(colorColor).Split(',');
            tbl.Columns.Add("SizeCode", Type.GetType("System.String"));
            tbl.Columns.Add("ColorCode", Type.GetType("System.String"));
            tbl.Columns.Add("LegalQty", Type.GetType("System.String"));
            // Colors form the outer loop, so rows are grouped by color. For example, sizes "S,M"
            // and colors "Red" give the rows (S,Red) and (M,Red).
            for (int i = 0; i < RListOfColors.Length; i++)
            {
                string color = RListOfColors[i];
                for (int j = 0; j < RListOfSize.Length; j++)
                {
                    string size = RListOfSize[j];
                    if (size.Length > 0 && color.Length > 0)
                    {
                        // LegalQty starts blank and is filled in by the caller before
                        // UpdateInventorySizeColor saves the rows.
                        tbl.Rows.Add(new object[] { size, color, "" });
                    }
                }
            }
            return tbl;
        }
    }
}
