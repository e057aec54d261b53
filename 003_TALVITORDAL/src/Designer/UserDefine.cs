/*
 * Reads and updates user-defined field definitions kept in S_DataDefine, grouped by class name,
 * through the ExecuteTable, ExecuteScalar and ExecuteNonQuery helpers inherited from BaseData.
 * Lookups return raw DataTables or a single DataRow. UpdateUserDefine rewrites one definition row
 * and then, through UpdateVoucherItem, copies its caption and reference settings into dat, pacdat,
 * pacdat_item and ADOX_COLUMNS, all inside one transaction. Text values are put straight into SQL
 * strings after EscapeSql doubles their single quotes.
 */
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;

namespace TALVITOR.DAL.Designer
{
  /// <summary>
  /// Data access for custom field definitions; every statement runs on the connection chosen by
  /// whichever base constructor is used.
  /// </summary>
  public class UserDefine : BaseData
  {
    /// <summary>
    /// 自定义项(业务数据库)
    /// </summary>
    public UserDefine()
    {
      // _Init has an empty body, so the two constructors differ only in which base constructor
      // supplies the connection.
      this._Init();
    }

    /// <summary>
    /// 自定义项(使用指定的连接)
    /// </summary>
    /// <param name="connection">数据连接</param>
    public UserDefine(CLConnection connection)
      : base(connection)
    {
      this._Init();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void _Init()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable LoadClass()
    {
      return this.ExecuteTable("select * from S_ClassName order by className");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable LoadDefineList(string className)
    {
      // A null className escapes to null and concatenates as an empty string, so it matches rows
      // whose className is ''.
      return this.ExecuteTable("Select * from S_DataDefine where  className = '" + UserDefine.EscapeSql(className) + "'");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable LoadDefineListCN(string className)
    {
      // An empty className returns the definitions of three fixed classes, without ordering; any
      // other value returns that class sorted by lineid. A null className throws here because of
      // the Length check.
      if (className.Length == 0)
        return this.ExecuteTable("Select * from S_DataDefine where  className in('StyInfo','VenInfo','CusInfo')");
      return this.ExecuteTable("Select * from S_DataDefine where  className = '" + UserDefine.EscapeSql(className) + "' order by lineid");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable LoadRefTableList()
    {
      // In the LIKE pattern, [_] matches a literal underscore, so '%[_]A' selects table names
      // ending in _A.
      return this.ExecuteTable("select object_name(id) tablename from syscolumns where ((name='GUID') and (object_name(id) like '%[_]A') and (xtype=35)) or (name='ItemGUID') or  (name='FabCode') or  (name='AccountCode') and (object_name(id) not in('G_NewYearSaleDateInterval_A','G_NewYearSaleDateInterval_Std','XIN_B_Ven','XIN_PurOrder_Style'))");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable LoadUserDefine(string className, string itemName)
    {
      return this.ExecuteTable("Select * from S_DataDefine where  className = '" + UserDefine.EscapeSql(className) + "' and Column_Name = '" + UserDefine.EscapeSql(itemName) + "'");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataRow LoadUserDefineByTableName(string tableName, string itemName)
    {
      string className = string.Empty;
      // Matching is case-insensitive because of ToLower. For example, "S_PalletCarton_A" maps to
      // PackInfo. Table names other than the two listed return null without running a query.
      string lowerName = tableName.ToLower();
      if (lowerName == "s_palletcarton_a")
        className = "PackInfo";
      else if (lowerName == "b_item")
        className = "B_Item";
      if (className == string.Empty)
        return null;
      // className can only be one of the two literals here, so it is not escaped. When several
      // rows match, only the first is returned.
      DataTable dataTable = this.ExecuteTable("Select * from S_DataDefine where  className = '" + className + "' and Column_Name = '" + UserDefine.EscapeSql(itemName) + "'");
      return dataTable.Rows.Count == 0 ? null : dataTable.Rows[0];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateUserDefine(string className, string itemName, string itemCaption, int dataSource, string refrenceTable, string refrenceList, string defaultValue)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("Update S_DataDefine set ");
      stringBuilder.Append("Caption = '" + UserDefine.EscapeSql(itemCaption) + "'");
      // dataSource is an int, so it is appended without quotes.
      stringBuilder.Append(",DataSource = " + dataSource);
      stringBuilder.Append(",RefrenceTable = '" + UserDefine.EscapeSql(refrenceTable) + "'");
      stringBuilder.Append(",RefrenceList = '" + UserDefine.EscapeSql(refrenceList) + "'");
      stringBuilder.Append(",ItemDefaultValue = '" + UserDefine.EscapeSql(defaultValue) + "'");
      stringBuilder.Append(" where className = '" + UserDefine.EscapeSql(className) + "' and Column_Name = '" + UserDefine.EscapeSql(itemName) + "'");
      bool para = false;
      // FldCode and the stored Caption are read before the update runs, because after it Caption
      // would already equal itemCaption and a caption change could no longer be detected.
      string fldCode = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("Select FldCode from S_DataDefine where className = '" + UserDefine.EscapeSql(className) + "' and Column_Name = '" + UserDefine.EscapeSql(itemName) + "'"));
      if (itemCaption != TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("Select Caption from S_DataDefine where className = '" + UserDefine.EscapeSql(className) + "' and Column_Name = '" + UserDefine.EscapeSql(itemName) + "'")))
      {
        // para is true only when the caption text actually changes. It decides whether labels and
        // default captions in the dependent tables are rewritten.
        para = true;
      }
      // The definition update and all dependent updates share one transaction. Any exception rolls
      // all of them back and is rethrown unchanged.
      this.BeginTran();
      try
      {
        this.ExecuteNonQuery(stringBuilder.ToString());
        this.UpdateVoucherItem(className, fldCode, itemCaption, para, refrenceTable, refrenceList);
        this.CommitTran();
      }
      catch
      {
        this.RollbackTran();
        throw;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateVoucherItem(string className, string fldCode, string itemCaption, bool changepara, string refrenceTable, string refrenceList)
    {
      // An empty class or field code skips every dependent update, while the S_DataDefine change
      // made by the caller still commits.
      if (className.Length == 0 || fldCode.Length == 0)
        return;
      // isFabCode marks PackInfo fields whose code begins with "FabCode"; those get ItemRefType 3
      // and special Visible/Pattern handling below.
      bool isFabCode = className == "PackInfo" && fldCode.StartsWith("FabCode");
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("Update dat set ");
      // A non-empty caption sets Label and sets ItemUserDefine to 1 for FabCode fields or C_Order,
      // otherwise 0. An empty caption sets Label to null and ItemUserDefine to 0.
      if (changepara)
      {
        stringBuilder.Append("Label = ");
        if (itemCaption.Length != 0)
        {
          stringBuilder.Append("'");
          stringBuilder.Append(UserDefine.EscapeSql(itemCaption));
          stringBuilder.Append("', ItemUserDefine = ");
          stringBuilder.Append(isFabCode || className == "C_Order" ? "1" : "0");
        }
        else
          stringBuilder.Append("null, ItemUserDefine = 0");
        stringBuilder.Append(", ");
      }
      stringBuilder.Append("ItemRefClass = '");
      stringBuilder.Append(UserDefine.EscapeSql(refrenceTable));
      stringBuilder.Append("', ItemRefList = '");
      stringBuilder.Append(UserDefine.EscapeSql(refrenceList));
      stringBuilder.Append("'");
      // ItemRefType priority: a reference table gives 2, otherwise a reference list gives 1,
      // otherwise 0, except FabCode fields, which get 3. For example, refrenceTable "" with
      // refrenceList "A,B" gives 1.
      if (refrenceTable.Length != 0)
        stringBuilder.Append(", ItemRefType = 2");
      else if (refrenceList.Length > 0)
        stringBuilder.Append(", ItemRefType = 1");
      else if (!isFabCode)
        stringBuilder.Append(", ItemRefType = 0");
      else
        stringBuilder.Append(", ItemRefType = 3");
      stringBuilder.Append(" where fldcode = '");
      stringBuilder.Append(UserDefine.EscapeSql(fldCode));
      stringBuilder.Append("'");
      // Order classes also update the prefixed copy of the field. For example, fldCode Uex1 in
      // P_Order also matches PUex1.
      if (className == "P_Order")
        stringBuilder.Append(" or fldcode = 'P" + UserDefine.EscapeSql(fldCode) + "'");
      else if (className == "C_Order")
        stringBuilder.Append(" or fldcode = 'C" + UserDefine.EscapeSql(fldCode) + "'");
      this.ExecuteNonQuery(stringBuilder.ToString());
      if (changepara)
      {
        stringBuilder.Remove(0, stringBuilder.Length);
        // The {0} placeholder is filled later, so the same statement runs once against pacdat and
        // once against pacdat_item.
        stringBuilder.Append("Update {0} set TabFieldDefault = '");
        if (itemCaption.Length != 0)
        {
          stringBuilder.Append(UserDefine.EscapeSql(itemCaption));
          stringBuilder.Append("'");
          if (isFabCode)
            stringBuilder.Append(", Pattern = null");
        }
        else
        {
          // An empty caption restores the default caption from GetDefaultCaption and clears
          // Pattern. A non-empty caption clears Pattern only for FabCode fields.
          stringBuilder.Append(UserDefine.EscapeSql(this.GetDefaultCaption(className, fldCode)));
          stringBuilder.Append("', Pattern = null");
        }
        stringBuilder.Append(" where packfld = '");
        stringBuilder.Append(UserDefine.EscapeSql(fldCode));
        stringBuilder.Append("'");
        // For P_Order with fldCode Uex1, packfld also matches PUex1, P_Uex1 and P_Item_Uex1. For
        // C_Order, only the C and C_ forms are added.
        if (className == "P_Order")
        {
          stringBuilder.Append(" or packfld in ('P");
          stringBuilder.Append(UserDefine.EscapeSql(fldCode));
          stringBuilder.Append("', 'P_");
          stringBuilder.Append(UserDefine.EscapeSql(fldCode));
          stringBuilder.Append("', 'P_Item_");
          stringBuilder.Append(UserDefine.EscapeSql(fldCode));
          stringBuilder.Append("')");
        }
        else if (className == "C_Order")
        {
          stringBuilder.Append(" or packfld in ('C");
          stringBuilder.Append(UserDefine.EscapeSql(fldCode));
          stringBuilder.Append("', 'C_");
          stringBuilder.Append(UserDefine.EscapeSql(fldCode));
          stringBuilder.Append("')");
        }
        this.ExecuteNonQuery(string.Format(stringBuilder.ToString(), "pacdat"));
        this.ExecuteNonQuery(string.Format(stringBuilder.ToString(), "pacdat_item"));
      }
      stringBuilder.Remove(0, stringBuilder.Length);
      // ADOX_COLUMNS gets the same reference settings. Unlike dat, an empty caption writes the
      // default caption instead of null, and Visible is false only for a FabCode field that has a
      // caption.
      stringBuilder.Append("Update ADOX_COLUMNS set ");
      if (changepara)
      {
        stringBuilder.Append("Label = '");
        if (itemCaption.Length != 0)
        {
          stringBuilder.Append(UserDefine.EscapeSql(itemCaption));
          stringBuilder.Append("'");
          stringBuilder.Append(isFabCode ? ", Visible = false" : ", Visible = true");
        }
        else
        {
          stringBuilder.Append(UserDefine.EscapeSql(this.GetDefaultCaption(className, fldCode)));
          stringBuilder.Append("', Visible = true");
        }
        stringBuilder.Append(", ");
      }
      stringBuilder.Append("ItemRefClass = '");
      stringBuilder.Append(UserDefine.EscapeSql(refrenceTable));
      stringBuilder.Append("', ItemRefList = '");
      stringBuilder.Append(UserDefine.EscapeSql(refrenceList));
      stringBuilder.Append("'");
      if (refrenceTable.Length != 0)
        stringBuilder.Append(", ItemRefType = 2");
      else if (refrenceList.Length > 0)
        stringBuilder.Append(", ItemRefType = 1");
      else if (!isFabCode)
        stringBuilder.Append(", ItemRefType = 0");
      else
        stringBuilder.Append(", ItemRefType = 3");
      stringBuilder.Append(" where Column_Name = '");
      stringBuilder.Append(UserDefine.EscapeSql(fldCode));
      stringBuilder.Append("'");
      // Here the order classes narrow the match by TableName prefix, whereas the dat and pacdat
      // updates widen it with extra field codes.
      if (className == "P_Order")
        stringBuilder.Append(" and TableName like 'P_Order%'");
      else if (className == "C_Order")
        stringBuilder.Append(" and TableName like 'C_Order%'");
      this.ExecuteNonQuery(stringBuilder.ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string GetDefaultCaption(string className, string fldCode)
    {
      // The default caption is a fixed prefix plus whatever follows the first three characters of
      // fldCode; for example, C_Order "Uex5" yields the customer prefix followed by "5". Only the
      // length of the stripped part is used, not its text, and codes shorter than three characters
      // throw ArgumentOutOfRangeException.
      switch (className)
      {
        case "C_Order":
          return "客户自定义" + fldCode.Substring("Uex".Length);
        case "P_Order":
          return "供应商自定义" + fldCode.Substring("Uex".Length);
        case "PackInfo":
          // FabCode is checked case-insensitively at position 0, so "FabCode2" keeps "2" after the
          // fabric-type prefix. Other PackInfo codes drop three characters. Unknown classes return
          // an empty string.
          if (fldCode.IndexOf("FabCode", StringComparison.OrdinalIgnoreCase) == 0)
            return "面料类型" + fldCode.Substring("FabCode".Length);
          return "包装" + fldCode.Substring("Pex".Length);
        case "B_Item":
          return "Item" + fldCode.Substring("Iex".Length);
        case "B_Material":
          return "Material" + fldCode.Substring("Mex".Length);
        default:
          return string.Empty;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataTable GetInventoryFreeItems()
    {
      // Returns ADOX_COLUMNS entries of BarCodeSnap_Detail whose column names contain "free".
      return this.ExecuteTable("select column_name from adox_columns where tablename='BarCodeSnap_Detail' and column_name like '%free%'");
    }

    private static string EscapeSql(string value)
    {
      // Doubling single quotes keeps the value inside a SQL string literal; for example, O'Neil
      // becomes O''Neil. A null input is returned as null.
      return value == null ? null : value.Replace("'", "''");
    }
  }
}
