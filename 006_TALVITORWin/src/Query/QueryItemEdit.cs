/*
 * Edits one column row of a query design inside a WinForms user control. Init fills the lookup
 * combos from the Query data layer, InitSourceTables builds the source-table list, LoadItem copies
 * a DataRow into the controls, and SaveItem validates the controls and writes them back, either
 * into the row being edited or into a new row added to TblItem. Several combos are paired
 * index-for-index with private string lists, so a selected index becomes a stored code by indexing
 * the list. While code fills controls, _isloading is raised so the handlers they fire do not count
 * as edits. The first user edit sets _ischange and raises BeginEdit, and a save or delete raises
 * UpdatedItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraEditors;

using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 查询-设计-项目信息控件
    /// </summary>
    public partial class QueryItemEdit : XtraUserControl
    {
        #region 变量定义

        /// <summary>
        /// Data layer passed to Init; every lookup list, TblItem, TblMain and TblSourceTable come
        /// from it, so Init must run before any other method.
        /// </summary>
        TALVITOR.DAL.Designer.Query _dalQuery;
        /// <summary>
        /// Row currently shown; AddItem sets it to null, and SaveItem creates it when the item is
        /// new.
        /// </summary>
        DataRow _rowItem;

        /// <summary>
        /// Holds the codes of creferqry's items at the same indexes, because the combo shows
        /// "name[code]" text while the row stores only the code.
        /// </summary>
        List<string> lstRefTable;//存储参照档案
        /// <summary>
        /// Parallel to creferqry_hr's items, and stays null until the HR reference type is first
        /// chosen.
        /// </summary>
        List<string> lstHRRefTable;//存储人事档案
        /// <summary>
        /// Parallel to cdatagrant's items; both start with an empty entry, so index 0 means no data
        /// grant.
        /// </summary>
        List<string> lstDataGrant; //存储数据权限
        /// <summary>
        /// Parallel to ctblcode's items; each entry is the alias of a table, or its name when it
        /// has no alias, and entry 0 is empty.
        /// </summary>
        List<string> lstSourceTable; //存储来源表
        /// <summary>
        /// 新增标示 
        /// </summary>
        private bool _isNewItem = false;
        /// <summary>
        /// 加载标示 
        /// </summary>
        private bool _isloading = false;
        /// <summary>
        /// 修改标示 
        /// </summary>
        private bool _ischange = false;
        #endregion

        #region 属性定义
        /// <summary>
        /// 是否修改数据
        /// </summary>
        public bool HasChangeItem
        {
            get
            {
                // Set by ChangeStatus on the first user edit and cleared by LoadItem, AddItem and
                // a successful SaveItem.
                return _ischange;
            }
        }

        /// <summary>
        /// 查询数据行
        /// </summary>
        public DataRow CurrentRowItem
        {
            get
            {
                // Null after AddItem and after a delete that leaves the row in the Deleted state.
                return _rowItem;
            }
        }
        #endregion

        #region 构造函数
        public QueryItemEdit()
        {
            // Builds the controls only; the combos stay empty until Init is called.
            InitializeComponent();
            
        }
        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="dalQuery"></param>
        public void Init(TALVITOR.DAL.Designer.Query dalQuery)
        {
            // Setting SelectedIndex below fires the designer-wired handlers, and the flag keeps
            // them from marking the item as changed.
            _isloading = true;
            _dalQuery = dalQuery;

            //加载数据类型列表
            DataTable table = dalQuery.LoadDataTypeList();
            idatatype.Items.Clear();
            foreach ( DataRow row in table.Rows )
            {
                // Items read "[code]name", and their order matters: the selected index plus one is
                // what SaveItem stores as idatatype and what CreateFilter casts to DataTypeEnum.
                idatatype.Items.Add("[" + row[0].ToString() + "]" + row[1].ToString());
            }
            //加载字段格式列表
            idatatype.SelectedIndex = 0;
            

            //加载汇总类型
            ineedsum.Items.AddRange( new string[]{"不合计","合计" ,"最小值" ,"最大值" ,"数量" ,"平均值"} );
            // ineedsum is stored as its plain index, so this list order defines the saved values 0
            // to 5.
            ineedsum.SelectedIndex = 0;
            // The four alignment entries map to stored codes 0, 1, 4 and 7 in LoadItem and
            // SaveItem.
            itextalign.Items.AddRange(new string[] { "默认", "左对齐", "居中对齐", "右对齐" });
            itextalign.SelectedIndex = 0;
            //加载排序方式
            cordertype.Items.AddRange(new string[] { "", "升序", "降序" });
            // Index 0 is the blank entry and means no sort; 1 and 2 become "asc" and "desc".
            cordertype.SelectedIndex = 0;
            //初始化分组
            cfldproperty.Items.AddRange(new string[] { "", "分组汇总", "表达式", "备注" ,"变量列" });
            // Selecting index 0 runs cfldproperty_SelectedIndexChanged, which empties cgroupby and
            // leaves it editable.
            cfldproperty.SelectedIndex = 0;
            //筛选条件参照
            txtFilterOperation.Items.AddRange(new string[] {
                "等于(=?)","大于(>?)","大于等于(>=?)","小于(<?)","小于等于(<=?)","范围(between ? and ?)", "模糊查询(like '%?%')",
                "左边模糊查询(like '%?')","右边模糊查询(like '?%')", "其他"
            });
            //加载参照类型
            irefertype.Items.AddRange(new string[] { 
                    "[0]无参照", "[1]档案参照", "[4]列表参照", "[7]查询语句参照", "[8]人事档案参照" ,"[11]档案名称参照","[14]语句列表参照"
            });
            // Index 0 is "[0]无参照"; its handler makes creferlist read-only with empty text.
            irefertype.SelectedIndex = 0;
            //加载档案参照列表
            if (lstRefTable == null)
                lstRefTable = new List<string>();
            else
            {
                // On a repeated Init, the list and the combo are emptied together so they stay
                // index-aligned.
                lstRefTable.Clear();
                creferqry.Items.Clear();
            }
            
            DataTable tablerefer = dalQuery.LoadRefTableList();
            foreach (DataRow row in tablerefer.Rows)
            {
                // Adds the display text and the code in the same step; this keeps lstRefTable and
                // creferqry.Items aligned by index.
                this.creferqry.Items.Add(row[1].ToString() + "[" + row[0].ToString() + "]");
                lstRefTable.Add(row[0].ToString());
            }

            //加载数据权限
            lstDataGrant = new List<string>();
            // The blank first item and the blank first list entry keep cdatagrant and lstDataGrant
            // aligned.
            cdatagrant.Items.Add(string.Empty);
            lstDataGrant.Add(string.Empty);

            try
            {
                DataTable tabledg = _dalQuery.LoadDataGrantList();
                foreach (DataRow row in tabledg.Rows)
                {
                    lstDataGrant.Add(row[0].ToString());
                    cdatagrant.Items.Add(row[1]);
                }
                // The price type combo is filled only when the grant list has a row whose cgrantid
                // is 'pricetype'; its first item is blank, so index 0 means no price type.
                if (tabledg.Select("cgrantid='pricetype'").Length > 0)
                {
                    DataTable tableprice = _dalQuery.LoadPriceType();
                    ipricetype.Items.Add("");
                    foreach (DataRow row in tableprice.Rows)
                    {
                        ipricetype.Items.Add("[" + row["ipricetype"].ToString() + "]" + row["cpricename"].ToString());
                    }
                }
            }
            catch
            {
            }
            // Cleared only after every combo has its items and default selection.
            _isloading = false;
        }

        /// <summary>
        /// 初始化人事档案
        /// </summary>
        void InitHRRefTableList()
        {
            // Loads the HR reference list once; later calls return at once. LoadItem's HR branch
            // reads lstHRRefTable after selecting the reference type, so it depends on that
            // selection having run irefertype_SelectedIndexChanged.
            if (lstHRRefTable != null)
                return;
            
            lstHRRefTable = new List<string>();
            DataTable tablerefer = _dalQuery.LoadHRRefTableList();
            foreach (DataRow row in tablerefer.Rows)
            {
                // Unlike creferqry, these items read "[code]name"; the list keeps the bare code at
                // the same index.
                this.creferqry_hr.Items.Add("[" + row[0].ToString() + "]"+ row[1].ToString() );
                lstHRRefTable.Add(row[0].ToString());
            }
        }
        /// <summary>
        /// 初始化来源表
        /// </summary>
        public void InitSourceTables()
        {
            // Rebuilds the source-table combo from the current relations, so it can be called
            // again whenever they change.
            ctblcode.Items.Clear();
            if (lstSourceTable == null)
                lstSourceTable = new List<string>();
            else
                lstSourceTable.Clear();

            // Entry 0 is blank in both the combo and the list, and SaveItem stores an empty
            // ctblcode for it.
            ctblcode.Items.Add(string.Empty);
            lstSourceTable.Add(string.Empty);

            DataTable tableSource = _dalQuery.TblSourceTable;
            // With no relation rows, the main query table is the only source; this reads the first
            // row of TblMain, so TblMain must hold at least one row.
            if (tableSource.Select().Length == 0)
            {
                string mainTable = TypeConvert.ToString(_dalQuery.TblMain.Rows[0]["cprimarytable"]);
                if (mainTable.Length > 0)
                {
                    ctblcode.Items.Add(_dalQuery.GetTableNameCN(mainTable));
                    lstSourceTable.Add(mainTable);
                }
            }
            else
            {
                // Sorted by irelationindex, the first relation supplies the primary table, then
                // every relation adds its sub table. Example: a relation with primary "so" and no
                // alias, then sub "sod" with alias "d", gives the list ["", "so", "d"].
                DataRow[] orows = tableSource.Select("", "irelationindex",System.Data.DataViewRowState.CurrentRows );
                AddSourceTable( TypeConvert.ToString( orows[0]["cprimarytbl"] ) , TypeConvert.ToString(orows[0]["cprimarytblalias"]) );
                foreach (DataRow row in orows )
                {
                    AddSourceTable(TypeConvert.ToString(row["csubtbl"]), TypeConvert.ToString(row["csubtblalias"]));
                }
            }

            // Reselects the current item's table after the rebuild; the comparison here is
            // case-sensitive, while LoadItem ignores case.
            if (_rowItem != null && TypeConvert.ToString(_rowItem["ctblcode"]).Length > 0)
            {
                string oldSelectItem = TypeConvert.ToString(_rowItem["ctblcode"]);
                for (int i = 0; i < lstSourceTable.Count; i++)
                {
                    if (oldSelectItem == lstSourceTable[i])
                    {
                        ctblcode.SelectedIndex = i;
                        break;
                    }
                }

            }

        }
        /// <summary>
        /// 寄存来源表数据源
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="aliasName"></param>
        private void AddSourceTable( string tableName , string aliasName )
        {
            // The combo shows GetTableNameCN's text, while the list keeps the alias when there is
            // one, so the stored ctblcode is the alias in that case.
            ctblcode.Items.Add(_dalQuery.GetTableNameCN(tableName, aliasName));
            if (aliasName.Length > 0)
                lstSourceTable.Add(aliasName);
            else
                lstSourceTable.Add(tableName);
        }
        /// <summary>
        /// 加载display_item中的查询数据信息
        /// </summary>
        /// <param name="fldCode"></param>
        public void LoadItem(string fldCode)
        {
            // FindItemRow looks the row up by column code; when it returns null the overload below
            // does nothing.
            DataRow rowItem = _dalQuery.FindItemRow(fldCode);
            LoadItem(rowItem);
        }

        public void LoadItem(DataRow rowItem)
        {
            // A null row leaves the controls and the flags as they were.
            if (rowItem == null)
                return;
            _isloading = true;
           
            
            // Stored before any control is set, so handlers that run during loading already see
            // the new row.
            _rowItem = rowItem;
            //基本属性
            this.bselect.Checked = TypeConvert.ToBool(rowItem["bselect"]);
            this.bfilterbyuser.Checked = TypeConvert.ToBool(rowItem["bfilterbyuser"]);
            this.bformula.Checked = TypeConvert.ToBool(rowItem["bformula"]);
            this.buse.Checked = TypeConvert.ToBool(rowItem["buse"]);
            this.bvisible.Checked = TypeConvert.ToBool(rowItem["bvisible"]);
            this.bmustsel.Checked = TypeConvert.ToBool(rowItem["bmustsel"]);
            this.bsysflag.Checked = TypeConvert.ToBool(rowItem["bsysflag"]);
            this.cfldcode.Text = rowItem["cfldcode"].ToString();
            this.ccaption.Text = TypeConvert.ToString(rowItem["ccaption"]);
            string selectTable = TypeConvert.ToString(rowItem["ctblcode"]);
            // Without a source list, or when the row names no table, the blank entry is selected.
            if (selectTable.Length == 0 || lstSourceTable == null)
                ctblcode.SelectedIndex = 0;
            else
            {
                bool isFind = false;
                for (int i = 0; i < lstSourceTable.Count; i++)
                {
                    // Matched without regard to case against the alias or name kept in
                    // lstSourceTable.
                    if (lstSourceTable[i].Equals(selectTable, StringComparison.OrdinalIgnoreCase ))
                    {
                        isFind = true;
                        ctblcode.SelectedIndex = i;
                        break;
                    }
                }
                if (!isFind)
                {
                    // A table no longer among the sources is cleared in the row itself at once;
                    // the combo keeps its previous selection.
                    rowItem["ctblcode"] = String.Empty ;
                }
            }
            //公式
            if (this.bformula.Checked)
                this.cformula.Text = TypeConvert.ToString(rowItem["cqryfield"]);
            else
                this.cqryfield.Text = TypeConvert.ToString(rowItem["cqryfield"]);
            //格式化
            string cformat = TypeConvert.ToString(rowItem["cformat"]);
            // idatatype is stored 1-based: a stored 2 selects index 1. The type is selected before
            // cformat is filled because the type handler clears cformat's text.
            int idatatype = TypeConvert.ToInt(rowItem["idatatype"], 1);
            this.idatatype.SelectedIndex = idatatype - 1;
            // For stored type 4 the format code is turned into its display name; any other type
            // shows the stored text as it is.
            if (idatatype == 4)
                this.cformat.Text = VariableHelper.GetFormatShowName(cformat);
            else
                this.cformat.Text = cformat;
            this.icolpos.Text = rowItem["icolpos"].ToString();
            //文本对齐
            int itextalign = TypeConvert.ToInt(rowItem["itextalign"]);
            // Reverse of SaveItem's mapping: stored 0, 1, 4 and 7 select indexes 0 to 3, and any
            // other value falls back to "默认".
            switch (itextalign)
            {
                case 0: this.itextalign.SelectedIndex = 0;
                    break;
                case 1: this.itextalign.SelectedIndex = 1;
                    break;
                case 4: this.itextalign.SelectedIndex = 2;
                    break;
                case 7: this.itextalign.SelectedIndex = 3;
                    break;
                default: this.itextalign.SelectedIndex = 0;
                    break;
            }
            //排序
            switch (TypeConvert.ToString(rowItem["cordertype"]).ToLower())
            {
                case "" :
                    this.cordertype.SelectedIndex = 0;
                    break;
                case "asc":
                    this.cordertype.SelectedIndex = 1;
                    break;
                case "desc":
                    this.cordertype.SelectedIndex = 2;
                    break;
            }
            // The order index is shown only when a sort direction is chosen; otherwise the box is
            // left empty.
            if (this.cordertype.SelectedIndex > 0)
                this.iorderindex.Text = TypeConvert.ToInt(rowItem["iorderindex"]).ToString();
            else
                this.iorderindex.Text = string.Empty;
            
            //分组属性
            string strGroupby = TypeConvert.ToString(rowItem["cgroupby"]).ToLower();
            // Compared in lower case. For filter columns, SaveItem writes a FilterPart name, which
            // lower-cased becomes "whereclause" or "having".
            switch (strGroupby)
            {
                case "" :
                    this.cfldproperty.SelectedIndex = 0;
                    break;
                case "group" :
                    this.cfldproperty.SelectedIndex = 1 ;
                    break;
                // The filter parts (FilterPart names) are not column properties. They mark a user
                // filter and select the matching radio item. The property combo stays empty.
                case "whereclause" :
                    this.cfldproperty.SelectedIndex = 0;
                    this.bfilterbyuser.Checked = true;
                    this.rgfiltertype.EditValue = "where";
                    break;
                case "having" :
                    this.cfldproperty.SelectedIndex = 0;
                    this.bfilterbyuser.Checked = true;
                    this.rgfiltertype.EditValue = "having";
                    break;
                case "express" :
                    this.cfldproperty.SelectedIndex = 2;
                    break;
                case "comment" :
                    this.cfldproperty.SelectedIndex = 3;
                    break;
                case "var":
                    this.cfldproperty.SelectedIndex = 4;
                    break;
                default:
                    this.cfldproperty.SelectedIndex = 0;
                    break;
            }
            // The stored number is used directly as the combo index, matching SaveItem's write of
            // SelectedIndex.
            this.ineedsum.SelectedIndex = TypeConvert.ToInt(rowItem["ineedsum"]);

            this.cfilter0.Text = TypeConvert.ToString(rowItem["cfilter0"]);
            // Called after cfilter0 is filled, so the operation combo reflects the stored
            // condition.
            SelectFilterType(this.cfilter0.Text);
            string defaultvalue = TypeConvert.ToString(rowItem["cdefaultvalue"]);
            if (defaultvalue.Length > 0)
            {
                // The stored value is a variable code, shown here under its Chinese name; SaveItem
                // converts it back with GetVariableNameEN.
                this.cdefaultvalue.Text = TALVITOR.DBUtility.VariableHelper.GetVariableNameCN(defaultvalue);
            }
            else
                this.cdefaultvalue.Text = string.Empty;
            // The checkbox is the inverse of the stored bsingle flag, as in SaveItem.
            this.bwholeshow.Checked = !TypeConvert.ToBool(rowItem["bsingle"]);

            this.busuallyfilter.Checked = TypeConvert.ToBool(rowItem["busuallyfilter"]);
            //参照
            int irefertype = TypeConvert.ToInt(rowItem["irefertype"]);

            // Reference type items read "[n]text"; the stored number is passed as text so the
            // matching item can be chosen.
            this.irefertype.SelectComboItem(irefertype.ToString());
            
            // Cleared first; it is filled again only when the stored creferqry matches an entry in
            // the reference list.
            this.creferfilter.Text = string.Empty;

            switch (irefertype)
            {
                case 0: //无参照
                    break;
                //档案参照
                case 1: 
                case 8:
                case 11:

                    // Lower-cased, then compared to each list entry by length and ordinal
                    // case-insensitive equality; with no match, the combo keeps its old selection
                    // and creferfilter stays empty.
                    string creferqry = TypeConvert.ToString(rowItem["creferqry"]).ToLower();
                    if (creferqry.Length == 0)
                    {
                        if (irefertype == 8)
                            this.creferqry_hr.SelectedIndex = 0;
                        else
                            this.creferqry.SelectedIndex = 0;
                    }
                    else
                    {
                        if (irefertype == 8)
                        {
                            for (int i = 0; i < lstHRRefTable.Count; i++)
                            {
                                if (creferqry.Length == lstHRRefTable[i].Length
                                    && creferqry.Equals(lstHRRefTable[i], StringComparison.OrdinalIgnoreCase))
                                {
                                    this.creferqry_hr.SelectedIndex = i;
                                    this.creferfilter.Text = TypeConvert.ToString(rowItem["creferfilter"]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < lstRefTable.Count; i++)
                            {
                                if (creferqry.Length == lstRefTable[i].Length
                                    && creferqry.Equals(lstRefTable[i], StringComparison.OrdinalIgnoreCase))
                                {
                                    this.creferqry.SelectedIndex = i;
                                    this.creferfilter.Text = TypeConvert.ToString(rowItem["creferfilter"]);
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
            // Set after the reference type is selected, because that selection's handler empties
            // creferlist for list-style types.
            this.creferlist.Text = TypeConvert.ToString(rowItem["creferlist"]);
            //加载权限
            string dataGrant = TypeConvert.ToString(rowItem["cdatagrant"]);
            
            if (dataGrant.Length > 0)
            {
                
                int itemIndex = -1;
                if (dataGrant.StartsWith("pricetype" ) )
                {
                    // Price type grants are stored as "pricetype" followed by the price type key,
                    // so they are matched by prefix.
                    itemIndex = lstDataGrant.IndexOf("pricetype");
                    cdatagrant.SelectedIndex = itemIndex;
                    //加载单价类型
                    int iprice_type = TypeConvert.ToInt(dataGrant.Substring("pricetype".Length), -1);
                    if (iprice_type >= 0)
                    {
                        this.ipricetype.SelectComboItem(iprice_type.ToString()); 
                    }
                    else
                        ipricetype.SelectedIndex = 0;
                        
                }
                else
                {
                    itemIndex  = lstDataGrant.IndexOf(dataGrant); 
                    cdatagrant.SelectedIndex = itemIndex;
                }

                // An exact match, searched from index 1 to skip the blank entry; "pricetype3"
                // equals no entry, so the prefix selection above stays.
                for (int i = 1; i < lstDataGrant.Count; i++)
                {
                    if (dataGrant.Equals(lstDataGrant[i]))
                    {
                        cdatagrant.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
                cdatagrant.SelectedIndex = 0;

            // Flags are cleared last, so every handler fired while loading is ignored and the
            // freshly loaded item starts unchanged.
            _isNewItem = false;
            _ischange = false;
            _isloading = false;

        }

        public void AddItem()
        {

            // Only code, source field and caption are cleared; all other controls keep what they
            // show, and SaveItem uses those values for the new row.
            _isloading = true;
            _rowItem = null;
            this.cfldcode.Text = string.Empty;
            this.cqryfield.Text = string.Empty;
            this.ccaption.Text = string.Empty;
            _isNewItem = true;
            _ischange = false;
            _isloading = false;
        }
        #endregion

        #region 事件定义

        /// <summary>
        /// 获取项目索引顺序
        /// </summary>
        /// <returns></returns>
        public int GetItemNewIndex()
        {
            // Takes the highest iindex in TblItem. New items are numbered from 1001: a maximum of
            // 3 gives 1001, and a maximum of 1005 gives 1006.
            int newiindex = TypeConvert.ToInt(this._dalQuery.TblItem.Compute("max(iindex)", string.Empty));
            if ( newiindex <= 1000 )
                return 1001;

            return ++newiindex;
        }
        /// <summary>
        /// 删除栏目信息
        /// </summary>
        public void DeleteItem()
        {
            // Nothing is deleted unless the user confirms.
            if (MsgBox.ShowQuestionMessage("确定要删除该字段吗?", "删除字段")
                == DialogResult.No)
                return;
            // Delete on an Added row detaches it; on any other row it only marks it Deleted until
            // the table's changes are accepted.
            _rowItem.Delete();
            if (this.UpdatedItem != null)
                UpdatedItem.Invoke(this, new EventArgs());

            // The reference is dropped only when the row is marked Deleted; a detached new row
            // stays referenced.
            if (_rowItem != null && _rowItem.RowState == DataRowState.Deleted)
                _rowItem = null;

        }
        /// <summary>
        /// 验证项目信息
        /// </summary>
        public bool ValiDateItem()
        {
            // Failures are thrown as exceptions carrying the message, with focus moved to the
            // offending control, so callers must catch them.
            if (this.cfldcode.Text.Length == 0)
            {
                cfldcode.Focus();
                throw new Exception(cfldcode.Caption + "不允许为空！");
            }
            if (this.ccaption.Text.Length == 0)
            {
                ccaption.Focus();
                throw new Exception(ccaption.Caption + "不允许为空！");
            }
            // A price type grant needs a real price type; index 0 of ipricetype is the blank
            // entry.
            if (cdatagrant.SelectedIndex > 0 
                && lstDataGrant[cdatagrant.SelectedIndex] == "pricetype"
                && ipricetype.SelectedIndex <= 0)
            {
                ipricetype.Focus();
                throw new Exception("请选择该项目所属的单价类型！");
            }
            // The duplicate check runs only when the code differs from the row's current code; for
            // a new item the old code is empty, so any code is checked.
            string oldItemCode = string.Empty;
            if (this._rowItem != null)
                oldItemCode = TypeConvert.ToString(_rowItem["cfldcode"]);
            if (oldItemCode != this.cfldcode.Text)
            {
                DataRow rowFind = _dalQuery.FindItemRow(cfldcode.Text);
                if (rowFind != null)
                {
                    cfldcode.Focus();
                    throw new Exception("已经存在值为" + cfldcode.Text + "的字段，无法重复！");
                }
            }

            return true;
        }

        /// <summary>
        /// 保存项目信息
        /// </summary>
        public void SaveItem()
        {
            // ValiDateItem reports problems by throwing, so a failure reaches the caller before
            // any row is created or edited.
            if (ValiDateItem() == false)
                return;
            
            if (_isNewItem)
            {
                // A new row is filled but joins TblItem only after every column is written, so a
                // failure never leaves a partly filled row in the table.
                this._rowItem = this._dalQuery.TblItem.NewRow();
                this._rowItem["iqryid"] = _dalQuery.TblMain.Rows[0]["iqryid"];
                this._rowItem["iindex"] = GetItemNewIndex();
                _rowItem["bprint"] = false;
                // A new column takes the default width 100; when all have it, CLGrid fits them to the data.
                _rowItem["icolwidth"] = 100;
            }
            else
            {
                // Existing rows are edited inside BeginEdit, so CancelEdit in the catch block can
                // restore their old values.
                _rowItem.BeginEdit();
            }

            try
            {
                //基本属性
                this._rowItem["bselect"] = this.bselect.Checked;
                // Saved as a filter column only when the filter group is enabled and the condition
                // is empty, contains a '?' placeholder or contains "iif(". Example: ">='?'" saves
                // true, while "='A'" saves false.
                this._rowItem["bfilterbyuser"] = this.clGroupBox2.Enabled && (cfilter0.Text.Length == 0
                     || cfilter0.Text.IndexOf('?') != -1
                     || cfilter0.Text.IndexOf("iif(",StringComparison.OrdinalIgnoreCase) != -1) ;
                this._rowItem["bformula"] = this.bformula.Checked;
                this._rowItem["buse"] = this.buse.Checked;
                this._rowItem["bvisible"] = this.bvisible.Checked;
                this._rowItem["bmustsel"] = this.bmustsel.Checked;
                this._rowItem["bsysflag"] = this.bsysflag.Checked;
                this._rowItem["cfldcode"] = this.cfldcode.Text;
                this._rowItem["ccaption"] = this.ccaption.Text;
                // Index 0 is the blank entry; any other index is turned into the table alias or
                // name through lstSourceTable.
                if (ctblcode.SelectedIndex > 0)
                {
                    this._rowItem["ctblcode"] = lstSourceTable[ctblcode.SelectedIndex];
                }
                else
                    this._rowItem["ctblcode"] = String.Empty;
                // Formula and source field share the cqryfield column; the formula checkbox
                // decides which editor's text is saved.
                if (this.bformula.Checked)
                    this._rowItem["cqryfield"] = this.cformula.Text;
                else
                    this._rowItem["cqryfield"] = this.cqryfield.Text;
                // Stored 1-based, the reverse of LoadItem's SelectedIndex = idatatype - 1.
                this._rowItem["idatatype"] = idatatype.SelectedIndex + 1;
                // Empty text stays empty; otherwise the display text is converted to a format
                // code.
                this._rowItem["cformat"] = cformat.Text.Length == 0 ? string.Empty : VariableHelper.GetFromatCode(cformat.Text);
                this._rowItem["icolpos"] = TypeConvert.ToInt(this.icolpos.Text);

                // Combo indexes 0 to 3 are written as 0, 1, 4 and 7; LoadItem reverses this
                // mapping.
                switch (this.itextalign.SelectedIndex)
                {
                    case 0: this._rowItem["itextalign"] = 0; 
                        break;
                    case 1: this._rowItem["itextalign"] = 1;
                        break;
                    case 2: this._rowItem["itextalign"] = 4;
                        break;
                    case 3: this._rowItem["itextalign"] = 7;
                        break;
                    default: this._rowItem["itextalign"] = 0;
                        break;
                }
                
                switch ( cordertype.SelectedIndex )
                {
                    case 0 :
                        _rowItem["cordertype"] = string.Empty;
                        break ;
                    case 1 :
                        _rowItem["cordertype"] = "asc";
                        break ;
                    case 2 :
                        _rowItem["cordertype"] = "desc";
                        break ;
                }
                // The order index is kept only when a direction is chosen; otherwise it is reset
                // to 0.
                if (cordertype.SelectedIndex > 0)
                {
                    this._rowItem["iorderindex"] = TypeConvert.ToInt(this.iorderindex.Text);
                }
                else
                    this._rowItem["iorderindex"] = 0;

                //分组属性
                if (this.clGroupBox2.Enabled)
                    this._rowItem["cgroupby"] = (this.rgfiltertype.EditValue.ToString() == "having" ? FilterPart.Having : FilterPart.WhereClause).ToString();
                else
                    this._rowItem["cgroupby"] = this.cgroupby.Text;
                // Stored as the plain combo index, which LoadItem uses directly as SelectedIndex.
                this._rowItem["ineedsum"] = this.ineedsum.SelectedIndex;
                this._rowItem["cfilter0"] = this.cfilter0.Text;
                // The shown Chinese variable name is converted back to its code; LoadItem converts
                // the other way.
                if (cdefaultvalue.Text.Length > 0)
                {
                    this._rowItem["cdefaultvalue"] = TALVITOR.DBUtility.VariableHelper.GetVariableNameEN(cdefaultvalue.Text);
                }
                else
                    this._rowItem["cdefaultvalue"] = string.Empty;

                // bsingle is the inverse of the whole-row checkbox, as LoadItem reads it.
                this._rowItem["bsingle"] = !this.bwholeshow.Checked;
                this._rowItem["busuallyfilter"] = this.busuallyfilter.Checked;
                //档案参照
                int irefer = TypeConvert.ToInt(this.irefertype.GetKeyFromComboItem(this.irefertype.Text));
                this._rowItem["irefertype"] = irefer;
                // All three reference columns are cleared first, so only the columns for the
                // current type keep a value.
                this._rowItem["creferqry"] = string.Empty;
                this._rowItem["creferfilter"] = string.Empty;
                this._rowItem["creferlist"] = string.Empty ;

                // Types 1 and 11 store the code from lstRefTable, type 8 stores it from
                // lstHRRefTable, and every other type, including 0, stores creferlist's text.
                if ( irefer == 1 || irefer == 11 )
                {
                    if (creferqry.SelectedIndex >= 0)
                    {
                        this._rowItem["creferqry"] = lstRefTable[creferqry.SelectedIndex];
                        this._rowItem["creferfilter"] = this.creferfilter.Text;
                    }
                }
                else if (irefer == 8 ) //人事档案
                {
                    if (creferqry_hr.SelectedIndex >= 0)
                    {
                        this._rowItem["creferqry"] = lstHRRefTable[creferqry_hr.SelectedIndex];
                        this._rowItem["creferfilter"] = this.creferfilter.Text;
                    }
                }
                else
                {
                    this._rowItem["creferlist"] = this.creferlist.Text;
                }

                //加载权限
                if (cdatagrant.SelectedIndex > 0)
                {
                    // A price type grant stores the grant id with the price type key appended: key
                    // 3 gives "pricetype3", which LoadItem splits again.
                    string grantID = lstDataGrant[cdatagrant.SelectedIndex];
                    if (grantID == "pricetype")
                        _rowItem["cdatagrant"] = grantID + ipricetype.GetKeyFromComboItem(ipricetype.Text);
                    else
                        _rowItem["cdatagrant"] = grantID;
                }
                else
                    _rowItem["cdatagrant"] = string.Empty;

                // The new row is added to TblItem only here, after every column has been set.
                if (_isNewItem)
                {
                    this._dalQuery.TblItem.Rows.Add(this._rowItem);
                    _isNewItem = false;
                }
                else
                    _rowItem.EndEdit();

                _isNewItem = false;
                _ischange = false;
            }
            catch
            {
                // A failed new row was never added, so it is simply dropped; an existing row gets
                // its old values back. _isNewItem stays set, so a retry builds a fresh row.
                if (_isNewItem)
                    _rowItem = null;
                else
                    _rowItem.CancelEdit();
                throw;
            }

            // Raised only after a successful save, so the designer layout is refreshed with the
            // saved values.
            if ( UpdatedItem!= null )
                UpdatedItem.Invoke(this, new EventArgs());
        }
        
        /// <summary>
        /// 开始编辑事件
        /// </summary>
        public event EventHandler BeginEdit;

        /// <summary>
        /// 刷新设计器布局事件
        /// </summary>
        public event EventHandler UpdatedItem;
        #endregion

        #region 私有函数
        /// <summary>
        /// 选择筛选条件类型
        /// </summary>
        /// <param name="filter"></param>
        void SelectFilterType( string filter )
        {
            // An empty condition selects the last entry, "其他".
            if (filter.Length == 0)
            {
                this.txtFilterOperation.SelectedIndex = txtFilterOperation.Items.Count - 1 ;
                if ( this.cfilter0.Text.Length > 0 )
                     this.cfilter0.Text = string.Empty ;
                return ;
            }
            //统一小写，以便匹配字符串
            string lowerFiter = filter.Trim().ToLower();
            //特殊情况处理
            if (!lowerFiter.StartsWith("like"))
            {
                // Quotes and the end-of-day time are stripped, except for like patterns, so text
                // built by CreateFilter matches its template again. Example: "<='? 23:59:59'"
                // becomes "<=?".
                lowerFiter = lowerFiter.Replace("'", "");
                lowerFiter = lowerFiter.Replace(" 23:59:59", "");
            }
            // Wrapped in parentheses to match the bracketed part of each item, for example "(<=?)"
            // inside "小于等于(<=?)".
            lowerFiter = "(" + lowerFiter + ")";

            // The last entry, "其他", has no template, so the loop stops before it.
            for (int i = 0; i < txtFilterOperation.Items.Count - 1; i++)
            {
                // The first item containing the template wins; an item's caption always comes
                // before its bracket, so a real match is at a position greater than 0.
                if (txtFilterOperation.Items[i].ToString().IndexOf(lowerFiter)>0)
                {
                    txtFilterOperation.SelectedIndex = i;
                    return ;
                }
            }
            
            // Text with no match is treated as a custom condition: "其他" is selected and the
            // original text is kept.
            txtFilterOperation.SelectedIndex = txtFilterOperation.Items.Count - 1;
            if ( this.cfilter0.Text != filter )
                this.cfilter0.Text = filter ;
        }

        /// <summary>
        /// 创建查询条件
        /// </summary>
        /// <returns></returns>
        string CreateFilter()
        {
            // Returns an empty string when no operation is chosen, or when the chosen item has no
            // bracket, as with "其他".
            string filter = string.Empty;
            if(this.txtFilterOperation.Text.Length > 0 )
            {
                // The template is the text between the first '(' and the last character, which is
                // dropped as the closing bracket. Example: "大于等于(>=?)" gives ">=?".
                int findex = this.txtFilterOperation.Text.IndexOf('(');
                if (findex > 0)
                {
                    filter = this.txtFilterOperation.Text.Substring(findex + 1, this.txtFilterOperation.Text.Length - findex - 2);
                    // Only the first six items (comparisons and between) get quotes by data type;
                    // like patterns keep their own quotes.
                    if (this.txtFilterOperation.SelectedIndex <= 5)
                    {
                        // Relies on the data type list order matching DataTypeEnum values starting
                        // at 1.
                        DataTypeEnum dataType = (DataTypeEnum)(this.idatatype.SelectedIndex + 1);
                        if (dataType == DataTypeEnum.String)
                        {
                            filter = filter.Replace("?", "'?'");
                        }
                        else if (dataType == DataTypeEnum.DateTime)
                        {
                            // For the "less than" and "less than or equal" items the date bound is
                            // moved to the end of the day: "<=?" becomes "<='? 23:59:59'".
                            if (this.txtFilterOperation.SelectedIndex == 3
                                || this.txtFilterOperation.SelectedIndex == 4)
                            {
                                filter = filter.Replace("?", "'? 23:59:59'");
                            }
                            else if (this.txtFilterOperation.SelectedIndex == 5)
                            {
                                // A date range always becomes "between '?' and '? 23:59:59'", so
                                // the upper day is included.
                                filter = "between '?' and '? 23:59:59'";
                            }
                            else
                            {
                                filter = filter.Replace("?", "'?'");
                            }
                        }
                    }
                }
            }
            return filter;
        }
        /// <summary>
        /// 修改状态为Change
        /// </summary>
        void ChangeStatus()
        {
            // Changes made by code while loading are not edits.
            if (_isloading)
                return;
            // BeginEdit is raised once per item, on the first change after the flag was cleared by
            // LoadItem, AddItem or SaveItem.
            if (!_ischange)
            {
                _ischange = true;

                if (this.BeginEdit != null)
                    BeginEdit(this, new EventArgs());
            }
        }
        #endregion

        #region 控件事件定义

        /// <summary>
        /// cgroupby has no change handler of its own, so the change is recorded here through
        /// ChangeStatus.
        /// </summary>
        private void cfldproperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 leaves cgroupby empty and editable; the other indexes write a fixed keyword
            // that LoadItem reads back, and lock the box.
            switch (cfldproperty.SelectedIndex)
            {
                case 0 :
                    cgroupby.Text = "";
                    cgroupby.ReadOnly = false;
                    break ;
                case 1 :
                    cgroupby.Text = "group";
                    cgroupby.ReadOnly = true ;
                    break ;
                case 2 :
                    cgroupby.Text = "express";
                    cgroupby.ReadOnly = true;
                    break ;
                case 3 :
                    cgroupby.Text = "comment";
                    cgroupby.ReadOnly = true;
                    break;
                case 4:
                    cgroupby.Text = "var";
                    cgroupby.ReadOnly = true ;
                    break ;
            }
            // A column with a group, expression, comment or variable keyword cannot also be a
            // filter column.
            if (cgroupby.Text.Length > 0)
                bfilterbyuser.Enabled = false;
            else
                bfilterbyuser.Enabled = true;
            ChangeStatus();
        }

        /// <summary>
        /// Handles changes to the filter checkbox.
        /// </summary>
        private void bfilterbyuser_CheckedChanged(object sender, EventArgs e)
        {
            // These lines run even while loading, so LoadItem's setting of the checkbox also
            // enables or disables the filter group; SaveItem tests that group's Enabled state.
            this.clGroupBox2.Enabled = this.cdefaultvalue.Enabled = this.bfilterbyuser.Checked;
            this.bformula.Enabled = !this.bfilterbyuser.Checked;
            if (_isloading)
                return ;

            if (bfilterbyuser.Checked)
            {
                // A filter column cannot carry a column property, so the property is reset and
                // locked, and the first where/having option is selected when none is chosen.
                cfldproperty.Enabled = false;
                cgroupby.Enabled = false;
                cfldproperty.SelectedIndex = 0;
                if (this.rgfiltertype.EditValue == null)
                    this.rgfiltertype.SelectedIndex = 0;
            }
            else
            {
                cfldproperty.Enabled = true;
                cgroupby.Enabled = true;
            }

            ChangeStatus();
            
        }

        /// <summary>
        /// Handles changes to the display checkbox.
        /// </summary>
        private void bselect_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables the display column group and resets the column property, which
            // runs its handler and empties cgroupby.
            this.clGroupBox1.Enabled = bselect.Checked;
            this.bformula.Visible = this.bvisible.Enabled = bselect.Checked ;
            if (!bselect.Checked)
                this.cfldproperty.SelectedIndex = 0;
            ChangeStatus();
        }

        /// <summary>
        /// Handles changes to the formula checkbox.
        /// </summary>
        private void bformula_CheckedChanged(object sender, EventArgs e)
        {
            // A formula column has no source table, column property or filter; cformula replaces
            // cqryfield at the same position.
            if (bformula.Checked)
            {
                bfilterbyuser.Enabled = false;
                this.cfldproperty.SelectedIndex = 0;
                this.cfldproperty.Enabled = false;
                this.ctblcode.Text = string.Empty;
                this.ctblcode.Enabled = false;
                this.cformula.Visible = true;
                this.cqryfield.Visible = false;
            }
            else
            {
                // When unchecked, filtering is allowed again only if cgroupby is empty, the same
                // rule the column property handler applies.
                this.bfilterbyuser.Enabled = this.cgroupby.Text.Length == 0;
                this.cfldproperty.Enabled = true;
                this.ctblcode.Enabled = true;
                this.cqryfield.Visible = true;
                cformula.Visible = false;
            }
            ChangeStatus();
        }

        /// <summary>
        /// Handles changes to the data type.
        /// </summary>
        private void idatatype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The format and default value choices depend on the type, so both lists are rebuilt
            // and the format text is cleared.
            DataTypeEnum dataType = (DataTypeEnum)(idatatype.SelectedIndex + 1);

            cformat.Text = string.Empty;
            cformat.Items.Clear();
            cdefaultvalue.Items.Clear();

            if (dataType == DataTypeEnum.Numeric)
            {
                cformat.Enabled = true;
                ineedsum.Enabled = true;
                cformat.Items.AddRange(new string[] 
                    {
                        "数量格式", "件数格式" , "重量格式","单价格式" ,"金额格式" ,"税率格式","转换率格式" , "开票单价格式","#,###.00","####.00"
                    });                
            }
            else if (dataType == DataTypeEnum.DateTime)
            {
                cformat.Enabled = true;
                ineedsum.Enabled = true;
                cformat.Items.AddRange(new string[]
                    {
                        "yyyy-MM-dd", "yyyy年MM月dd日","yyyy-MM-dd HH:mm:ss"
                    });
                cdefaultvalue.Items.AddRange(new string[] { "当前日期", "本月起始日期", "本月结束日期" });
            }
            else if (dataType == DataTypeEnum.Bool)
            {
                cformat.Enabled = false;
                ineedsum.Enabled = false;
                cdefaultvalue.Items.AddRange(new string[] { "是", "否" });
            }
            else
            {
                cformat.Enabled = false;
                ineedsum.Enabled = true;
                cdefaultvalue.Items.AddRange(new string[] { "当前月份", "当前年度", "当前期间" });
            }

            // Outside loading, the condition is rebuilt for the new type's quoting. An empty
            // result, as with "其他", keeps the current custom text.
            if (!_isloading)
            {
                string filter  = CreateFilter();
                if (filter.Length > 0)
                    this.cfilter0.Text = filter ;
                ChangeStatus();
            }
        }
        
        /// <summary>
        /// Handles changes to the filter operation.
        /// </summary>
        private void txtFilterOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( ! _isloading )
            {
                // Replaces the condition with the chosen template, so a hand-edited condition is
                // overwritten.
                cfilter0.Text = CreateFilter();
                ChangeStatus();
            }
        }

        /// <summary>
        /// Handles changes to the reference type.
        /// </summary>
        private void irefertype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Types 1 and 11 show the reference list, type 8 shows the HR list (loading it on
            // first use), and all other types show the list text box.
            int refer = TypeConvert.ToInt(this.irefertype.GetKeyFromComboItem(this.irefertype.Text));
            if (refer == 1 || refer == 11)//档案参照
            {
                creferqry.Visible = true;
                creferlist.Visible = false ;
                this.creferqry_hr.Visible = false;
            }
            else if (refer == 8)//人事档案参照
            {
                InitHRRefTableList();
                creferqry_hr.Visible = true;
                creferqry.Visible = false;
                creferlist.Visible = false;
            }
            else
            {
                creferlist.Visible = true;
                creferqry.Visible = false;
                this.creferqry_hr.Visible = false;
                this.creferlist.Text = string.Empty;
                //加载列表参照
                if (this.irefertype.SelectedIndex == 0)
                {
                    // Index 0 is "[0]无参照", so the list text is kept empty and read-only.
                    this.creferlist.ReadOnly = true;//没有参照，列表参照固定为空值
                }
                else 
                {
                    this.creferlist.ReadOnly = false;
                    if (!_isloading)
                    {
                        // Outside loading, a sample is filled in as a starting point:
                        // pipe-separated values for the list type, a select statement for the
                        // statement type.
                        if (irefertype.SelectedIndex == 2)
                            creferlist.Text = "|值1|值2|值3";
                        else if (irefertype.SelectedIndex == 3
                            || irefertype.SelectedIndex == 5)
                            creferlist.Text = "select 字段 from 表名";
                    }

                }
            }

            ChangeStatus();
        }

        /// <summary>
        /// Handles the formula editor's button.
        /// </summary>
        private void cformula_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string formula = cformula.Text;
            // The text is replaced only when the input dialog returns OK.
            if (TALVITOR.Win.MsgBox.ShowInputForm(ref formula, "公式设置(以列编码为变量,比如[dnum]*[dprice])")
                == DialogResult.OK)
            {
                cformula.Text = formula;
            }
        }

        /// <summary>
        /// Handles the source field editor's button.
        /// </summary>
        private void cqryfield_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // With a source table chosen, fields are picked from that table by its alias or
                // name; without one, the field text is edited in the input dialog.
                if (ctblcode.SelectedIndex > 0)
                {
                    frmRefSourceField frmref = new frmRefSourceField(_dalQuery, lstSourceTable[ctblcode.SelectedIndex]);
                    if (frmref.ShowDialog() == DialogResult.OK)
                    {
                        cqryfield.Text = frmref.SelectedFieldName;
                        // Code and caption are filled from the chosen field only while they are
                        // still empty, so entries the user already made are kept.
                        if (cfldcode.Text.Length == 0)
                            cfldcode.Text = frmref.SelectedFieldName;
                        if (ccaption.Text.Length == 0)
                            ccaption.Text = frmref.SelectedFieldNameCN;
                    }
                }
                else
                {
                    string formula = cqryfield.Text;
                    if (TALVITOR.Win.MsgBox.ShowInputForm(ref formula, "公式设置(以列编码为变量,比如[dnum]*[dprice])") == DialogResult.OK)
                    {
                        cqryfield.Text = formula;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the picker are shown to the user and not rethrown.
                MsgBox.ShowErrorMessage(ex.Message, "字段选择");
            }
        }

        /// <summary>
        /// Shared change handler that most editors and checkboxes are wired to in the designer.
        /// </summary>
        private void txt_TextChange(object sender, EventArgs e)
        {
            if (_isloading)
                return;
            
            ChangeStatus();
        }

        /// <summary>
        /// Handles changes to the data grant.
        /// </summary>
        private void cdatagrant_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The price type combo is shown only for the "pricetype" grant, whose saved value also
            // carries the price type key.
            if (cdatagrant.SelectedIndex >= 0 && lstDataGrant[cdatagrant.SelectedIndex] == "pricetype")
            {
                ipricetype.Visible = true;
            }
            else
                ipricetype.Visible = false;
        }
        #endregion
    }
}
