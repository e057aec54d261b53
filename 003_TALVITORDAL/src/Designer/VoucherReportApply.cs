/*
 * Loads a voucher report layout from the pbasereport table into row and column counts for each
 * section and page-sum settings, and keeps the report's item rows for lookup by item code or by
 * section, row and column. It also serves print images, print permissions and print-log reads,
 * writes and deletes. LoadReportItems must run before FindItemRow, because it is what fills
 * _tblItem, and each instance caches item tables by report id in htItem so a repeated load skips
 * the item query. All SQL is built by concatenation, with text values passed through SqlText, and
 * some queries change syntax depending on the connection's database provider.
 */
namespace TALVITOR.DAL.Designer
{
	using System;
	using TALVITOR.DBUtility;
	using System.Data;
	using System.Collections;

	public class VoucherReportApply : BaseData
	{
		/// <summary>
		/// Stays 0 until LoadReportItems finds a pbasereport row, so 0 means no layout has been
		/// loaded on this instance.
		/// </summary>
		private long irptid=0;
		private int iheaderrows=0;
		private int iheadercols=0;
		private int itoprows=0;
		private int itopcols=0;
		private int ibodyrows=0;
		private int ibodyfixrows=0;
		private int ibodycols=0;
		private int ibodypagerows=0;
		private int ibodycolsection=0;
		private int ibody1toprows=0;
		private int ibody1topcols=0;
		private int ibodyrows1=0;
		private int ibodyfixrows1=0;
		private int ibodycols1=0;
		private int ibodypagerows1=0;
		private int ibodycolsection1=0;
		private int ibottomrows=0;
		private int ibottomcols=0;
		private int ifooterrows=0;
		private int ifootercols=0;
		/// <summary>
		/// These defaults hold until LoadReportItems overwrites them from the stored row.
		/// </summary>
		private bool bneedpagesum=true;
		private bool bneedsum=false;
		private string cpagesumcaption="本页合计";
		private int isumheight=25;
		private bool bsumdefaultfont=false;
		private string csumfontfamily="Tahoma";
		private string csidetext="";
		private bool bbodyautoheight=false;

		/// <summary>
		/// Item rows of the last loaded report; null before the first successful LoadReportItems,
		/// in which case FindItemRow throws NullReferenceException.
		/// </summary>
		private DataTable _tblItem=null;
		/// <summary>
		/// FindRowColItemRow calls Rows.Find with three key values (section as int, row, col), so
		/// this table needs a three-column primary key in that order.
		/// </summary>
		private DataTable _tblRowColItem=null;

		/// <summary>
		/// Per-instance cache from report id (boxed long) to its item table, created on first use.
		/// </summary>
		private Hashtable htItem=null;

		public VoucherReportApply()
		{}

		private void _Init()
		{
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted literal, e.g. a'b becomes
		/// a''b; null comes back as null, and concatenating it gives an empty literal ''.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?value:value.Replace("'","''");
		}

		public long ReportID
		{
			get
			{
				return irptid;
			}
		}
		public int HeaderRows
		{
			set
			{
				iheaderrows=value;
			}
			get
			{
				return iheaderrows;
			}
		}
		public int HeaderCols
		{
			set
			{
				iheadercols=value;
			}
			get
			{
				return iheadercols;
			}
		}
		public int TopRows
		{
			set
			{
				itoprows=value;
			}
			get
			{
				return itoprows;
			}
		}
		public int TopCols
		{
			set
			{
				itopcols=value;
			}
			get
			{
				return itopcols;
			}
		}
		public int BodyRows
		{
			set
			{
				ibodyrows=value;
			}
			get
			{
				return ibodyrows;
			}
		}
		public int BodyFixRows
		{
			set
			{
				ibodyfixrows=value;
			}
			get
			{
				return ibodyfixrows;
			}
		}
		public int BodyCols
		{
			set
			{
				ibodycols=value;
			}
			get
			{
				return ibodycols;
			}
		}
		public int BodyPageRows
		{
			set
			{
				ibodypagerows=value;
			}
			get
			{
				return ibodypagerows;
			}
		}
		public int BodyColSection
		{
			set
			{
				ibodycolsection=value;
			}
			get
			{
				return ibodycolsection;
			}
		}
		
		public int Body1TopRows
		{
			set
			{
				ibody1toprows=value;
			}
			get
			{
				return ibody1toprows;
			}
		}
		public int Body1TopCols
		{
			set
			{
				ibody1topcols=value;
			}
			get
			{
				return ibody1topcols;
			}
		}
		public int BodyRows1
		{
			set
			{
				ibodyrows1=value;
			}
			get
			{
				return ibodyrows1;
			}
		}
		public int BodyFixRows1
		{
			set
			{
				ibodyfixrows1=value;
			}
			get
			{
				return ibodyfixrows1;
			}
		}
		public int BodyCols1
		{
			set
			{
				ibodycols1=value;
			}
			get
			{
				return ibodycols1;
			}
		}
		public int BodyPageRows1
		{
			set
			{
				ibodypagerows1=value;
			}
			get
			{
				return ibodypagerows1;
			}
		}
		public int BodyColSection1
		{
			set
			{
				ibodycolsection1=value;
			}
			get
			{
				return ibodycolsection1;
			}
		}
		public int BottomRows
		{
			set
			{
				ibottomrows=value;
			}
			get
			{
				return ibottomrows;
			}
		}
		public int BottomCols
		{
			set
			{
				ibottomcols=value;
			}
			get
			{
				return ibottomcols;
			}
		}
		public int FooterRows
		{
			set
			{
				ifooterrows=value;
			}
			get
			{
				return ifooterrows;
			}
		}
		public int FooterCols
		{
			set
			{
				ifootercols=value;
			}
			get
			{
				return ifootercols;
			}
		}
		
		public bool NeedPageSum
		{
			set
			{
				bneedpagesum=value;
			}
			get
			{
				return bneedpagesum;
			}
		}
		public bool NeedSum
		{
			set
			{
				bneedsum=value;
			}
			get
			{
				return bneedsum;
			}
		}
		public string PageSumCaption
		{
			set
			{
				cpagesumcaption=value;
			}
			get
			{
				return cpagesumcaption;
			}
		}
		public int PageSumRowHeight
		{
			set
			{
				isumheight=value;
			}
			get
			{
				return isumheight;
			}
		}
		public bool PageSumIsDefaultFont
		{
			set
			{
				bsumdefaultfont=value;
			}
			get
			{
				return bsumdefaultfont;
			}
		}
		public string PageSumFontFamily
		{
			set
			{
				csumfontfamily=value;
			}
			get
			{
				return csumfontfamily;
			}
		}
		public string SideText
		{
			set
			{
				csidetext=value;
			}
			get
			{
				return csidetext;
			}
		}
		public bool BodyAutoHeight
		{
			set
			{
				bbodyautoheight=value;
			}
			get
			{
				return bbodyautoheight;
			}
		}

		public DataTable tblReportItem
		{
			get
			{
				return _tblItem;
			}
		}
		public DataTable tblReportRowCol
		{
			get
			{
				return _tblRowColItem;
			}
		}

		/// <summary>
		/// Lists the stored report layouts for one bill type code, ordered by rptid, each with an
		/// empty RPTFILENAME column.
		/// </summary>
		public DataTable LoadList(string CardCode)
		{
			//首先判断是否有权限

			string sGrantsql="";

            TALVITOR.DAL.Sys.DataItemGrant gt;
            string sItemCode="PB";

			// Admins, and users for whom item "PB" is not under grant control, get no extra
			// filter; otherwise the grant SQL is appended with " and ".
			if(!TALVITOR.DBUtility.LoginInformation.IsAdmin)
			{
				gt=new TALVITOR.DAL.Sys.DataItemGrant();
				if(gt.NeedControlGrant(sItemCode))
				{
					sGrantsql=(string)gt.CreateGrantFilterSql(TALVITOR.DBUtility.LoginInformation.LoginUserId,sItemCode,false);
				}
			}

			string sql="select PBaseReport.*, '' AS RPTFILENAME  FROM  PBaseReport  LEFT OUTER JOIN restbill ON PBaseReport.RSTBTYPECODE COLLATE DATABASE_DEFAULT = restbill.RSTBTYPECODE COLLATE DATABASE_DEFAULT where PBaseReport.RSTBTYPECODE='"+SqlText(CardCode)+"'"+
				(sGrantsql.Length>0?" and "+sGrantsql:"")+
				" order by rptid";

			return ExecuteTable(sql);
		}
		/// <summary>
		/// Reads one layout row into the fields, then loads or reuses that report's item table.
		/// </summary>
		public void LoadReportItems(long reportID)
		{
			//本报表格式是预留的，可以不存
			DataTable tbl=ExecuteTable("select * from pbasereport where rptid="+reportID.ToString());
			// With no row, nothing changes: irptid, the layout fields and _tblItem keep whatever
			// an earlier load left.
			if(tbl.Rows.Count==0)
			{
				return;
			}

			irptid=reportID;

			//读取表格样式信息
			DataRow row=tbl.Rows[0];
			iheaderrows=TALVITOR.Utility.TypeConvert.ToInt(row["headerrows"]);
			iheadercols=TALVITOR.Utility.TypeConvert.ToInt(row["headercols"]);
			itoprows=TALVITOR.Utility.TypeConvert.ToInt(row["toprows"]);
			itopcols=TALVITOR.Utility.TypeConvert.ToInt(row["topcols"]);
			ibodyrows=TALVITOR.Utility.TypeConvert.ToInt(row["bodyrows"]);
			ibodyfixrows=TALVITOR.Utility.TypeConvert.ToInt(row["bodyfixrows"]);
			ibodycols=TALVITOR.Utility.TypeConvert.ToInt(row["bodycols"]);
			ibodypagerows=TALVITOR.Utility.TypeConvert.ToInt(row["bodypagerows"]);
			ibodyrows1=TALVITOR.Utility.TypeConvert.ToInt(row["bodyrows1"]);
			ibodyfixrows1=TALVITOR.Utility.TypeConvert.ToInt(row["bodyfixrows1"]);
			ibodycols1=TALVITOR.Utility.TypeConvert.ToInt(row["bodycols1"]);
			ibodypagerows1=TALVITOR.Utility.TypeConvert.ToInt(row["bodypagerows1"]);
			ibottomrows=TALVITOR.Utility.TypeConvert.ToInt(row["bottomrows"]);
			ibottomcols=TALVITOR.Utility.TypeConvert.ToInt(row["bottomcols"]);
			ifooterrows=TALVITOR.Utility.TypeConvert.ToInt(row["footerrows"]);
			ifootercols=TALVITOR.Utility.TypeConvert.ToInt(row["footercols"]);
			bneedpagesum=TALVITOR.Utility.TypeConvert.ToBool(row["needpagesum"]);
			bneedsum=TALVITOR.Utility.TypeConvert.ToBool(row["needsum"]);
			cpagesumcaption=TALVITOR.Utility.TypeConvert.ToString(row["pagesumcaption"]);
			isumheight=TALVITOR.Utility.TypeConvert.ToInt(row["summarizeheight"]);
			bsumdefaultfont=TALVITOR.Utility.TypeConvert.ToBool(row["isdefaultfont"]);
			csumfontfamily=TALVITOR.Utility.TypeConvert.ToString(row["fontfamily"]);
			csidetext=TALVITOR.Utility.TypeConvert.ToString(row["sidetext"]);
			// The column is looked up by the spelling "bodyautoheigth"; if the table lacks it,
			// auto height is reset to false.
			if(!tbl.Columns.Contains("bodyautoheigth"))
			{
				bbodyautoheight=false;
			}
			else
			{
				bbodyautoheight=TALVITOR.Utility.TypeConvert.ToBool(row["bodyautoheigth"]);
			}
			// Unlike auto height, these values keep their previous contents when the column is
			// absent. If bodycolsection exists, bodycolsection1 must exist too, or the row indexer
			// throws.
			if(tbl.Columns.Contains("bodycolsection"))
			{
				ibodycolsection=TALVITOR.Utility.TypeConvert.ToInt(row["bodycolsection"]);
				ibodycolsection1=TALVITOR.Utility.TypeConvert.ToInt(row["bodycolsection1"]);
			}
			if(tbl.Columns.Contains("body1toprows"))
			{
				ibody1toprows=TALVITOR.Utility.TypeConvert.ToInt(row["body1toprows"]);
				ibody1topcols=TALVITOR.Utility.TypeConvert.ToInt(row["body1topcols"]);
			}

			// On a cache hit the layout fields above have already been refreshed; only the item
			// query is skipped.
			if(htItem!=null && htItem.Contains(reportID))
			{
				_tblItem=htItem[reportID] as DataTable;
				return;
			}

			//该报表格式所对应的单据项目的内容
			_tblItem=ExecuteTable("select * from pbasereportitem where rptid="+irptid.ToString());

			//保存元素单据项目定义数据表快速访问索引
			if(_tblItem.PrimaryKey.Length==0)
			{
				// Keys the table on REPORTITEMID so rows can be found by that id; a key the query
				// already supplied is kept.
				_tblItem.PrimaryKey=new DataColumn[]{_tblItem.Columns["REPORTITEMID"]};
			}

			if(htItem==null)
		    {
                htItem=new Hashtable();
            }
			// Hashtable.Add throws on a duplicate key, hence the check.
			if(!htItem.Contains(reportID))
			{
				htItem.Add(reportID,_tblItem);
			}
		}

		/// <summary>
		/// Maps a section to its upper-case name; any value not listed gives an empty string.
		/// </summary>
		private string GetPartName(TALVITOR.Entity.ReportSectionEnum part)
		{
			switch(part)
			{
				case TALVITOR.Entity.ReportSectionEnum.Header:
					return "HEADER";
				case TALVITOR.Entity.ReportSectionEnum.Top:
					return "TOP";
				case TALVITOR.Entity.ReportSectionEnum.Body:
					return "BODY";
				case TALVITOR.Entity.ReportSectionEnum.Footer:
					return "FOOTER";
				case TALVITOR.Entity.ReportSectionEnum.Bottom:
					return "BOTTOM";
				default:
					return "";
			}
		}

		/// <summary>
		/// A row's height is stored on the entry at column 0 of that row, e.g. section Body, row 3
		/// reads the (Body, 3, 0) entry; with no entry it returns 0.
		/// </summary>
		public int GetRowHeight(TALVITOR.Entity.ReportSectionEnum part,int row)
		{
			//根据指定的部分行列返回该部分指定行的行高
			DataRow r=FindRowColItemRow(part,row,0);
			if(r!=null)
			{
				return TALVITOR.Utility.TypeConvert.ToInt(r["rowheight"]);
			}
			return 0;
		}
		/// <summary>
		/// A column's width is stored on the entry at row 0, e.g. (Top, 0, 2) for column 2 of Top;
		/// with no entry it returns 0.
		/// </summary>
		public int GetColWidth(TALVITOR.Entity.ReportSectionEnum part,int col)
		{
			//根据指定的部分行列返回该部分指定列的列宽
			DataRow r=FindRowColItemRow(part,0,col);
			if(r!=null)
			{
				return TALVITOR.Utility.TypeConvert.ToInt(r["colwidth"]);
			}
			return 0;
		}
		/// <summary>
		/// DataTable.Select expressions also quote text with single quotes, so SqlText's doubling
		/// keeps the filter valid; gives the first match or null.
		/// </summary>
		public DataRow FindItemRow(string itemcode)
		{
			DataRow[] rows=_tblItem.Select("itemcode='"+SqlText(itemcode)+"'");
			return rows.Length>0?rows[0]:null;
		}
		public DataRow FindRowColItemRow(TALVITOR.Entity.ReportSectionEnum section,int row,int col)
		{
			return _tblRowColItem.Rows.Find(new object[] { (int)section,row,col });
		}

		/// <summary>
		/// Returns null both when no row matches the folder id and when the stored image is DBNull.
		/// </summary>
		public byte[] GetOrderImage(int imageindex)
		{
			object o=ExecuteScalar("select boImage from RESTBUILDERIMAGE where folderid="+imageindex.ToString());

			if(o==null)
			{
				return null;
			}
			if(o==System.DBNull.Value)
			{
				return null;
			}
			return (byte[])o;
		}

		/// <summary>
		/// Delegates to DataItemGrant, which sets the three ref flags.
		/// </summary>
		public bool GetPrintDataGrant(int userid,ref bool bAllowPrint,ref bool bAllowExport,ref bool bOnlyAllowPrintOneTime)
		{
			TALVITOR.DAL.Sys.DataItemGrant dt=new TALVITOR.DAL.Sys.DataItemGrant();
			return dt.GetPrintDataGrant(userid,ref bAllowPrint,ref bAllowExport,ref bOnlyAllowPrintOneTime);
		}
		/// <summary>
		/// True when at least one print-log row exists for this order code and type.
		/// </summary>
		public bool HadPrintedOrder(string type,string ordercode)
		{
			object o=ExecuteScalar("select logid from voucherprintlog where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(type)+"'");
			return (null!=o);
		}
		public long InsertPrintLog(string type,string orderCode,string maker)
		{
			// On SQL Server the insert and ident_current run in one batch, so the scalar returned
			// is the table's current identity value.
			if(_conn.DBProvider==DBProviderEnum.SqlServer)
			{
				return TALVITOR.Utility.TypeConvert.ToLng(ExecuteScalar("insert into voucherprintlog (type,ordercode,printtime,printman,contents) values ('"+
					SqlText(type)+"','"+SqlText(orderCode)+"',"+ ServerTimeFunctionName +" ,'"+SqlText(maker)+"',''); select ident_current('voucherprintlog')"));
			}
			else
			{
				// Other providers insert first and then read the highest logid with LIMIT 1.
				ExecuteNonQuery("insert into voucherprintlog (type,ordercode,printtime,printman,contents) values ('"+
					SqlText(type)+"','"+SqlText(orderCode)+"',"+ ServerTimeFunctionName +" ,'"+SqlText(maker)+"','')");
				return TALVITOR.Utility.TypeConvert.ToLng(ExecuteScalar("select logid from voucherprintlog order by logid desc limit 1"));
			}
		}
		/// <summary>
		/// Returns the order's print-log rows, newest first.
		/// </summary>
		public DataTable LoadOrderPrintLog(string ordername, string ordercode)
		{
			// MyODBC gets no with(nolock), which is a SQL Server table hint.
			if(_conn.DBProvider==DBProviderEnum.MyODBC)
			{
				return ExecuteTable("select * from voucherprintlog where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(ordername)+"' order by logid desc");
			}
			else
			{
				return ExecuteTable("select * from voucherprintlog with(nolock) where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(ordername)+"' order by logid desc");
			}
		}
		/// <summary>
		/// Counts log rows for the order code and type; the result goes through TypeConvert.ToInt.
		/// </summary>
		public int GetPrintCountOfVoucher(string ordername, string ordercode)
		{
			if(_conn.DBProvider==DBProviderEnum.MyODBC)
			{
				return TALVITOR.Utility.TypeConvert.ToInt(ExecuteScalar("select count(1) as cc from voucherprintlog where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(ordername)+"'"));
			}
			else
			{
				return TALVITOR.Utility.TypeConvert.ToInt(ExecuteScalar("select count(1) as cc from voucherprintlog where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(ordername)+"'"));
			}
		}
		/// <summary>
		/// Reads baseprintlog rows for an order with the printer's employee name; the inner join to
		/// sysemp drops log rows whose printbyid has no employee.
		/// </summary>
		public DataTable LoadOrderLog(string ordername, string ordercode)
		{
			DataTable tbl;
            string sMid="";

			tbl=ExecuteTable("select pbaseReport.RSTBTYPECODE from pbaseReport inner join pbasereportitem on pbaseReport.rptid=pbasereportitem.rptid where pbasereportitem.itemcode='ID' and pbasereport.RSTBTYPECODE='"+
						SqlText(ordername)+"'");

			// One report of this type with an 'ID' item gives an equality filter. Several give an
			// IN list, e.g. two reports for type SO give " and a.type in ('SO','SO')". None gives
			// no type filter, so every type's log for that order code is returned.
			if(tbl.Rows.Count==1)
			{
				sMid=" and a.type='"+SqlText(tbl.Rows[0][0].ToString())+"'";
			}
			else if(tbl.Rows.Count>1)
			{
				System.Text.StringBuilder sb=new System.Text.StringBuilder();
				foreach(DataRow r in tbl.Rows)
				{
					if(sb.Length>0)
					{
						sb.Append(",");
					}
					sb.Append("'");
					sb.Append(SqlText(r[0].ToString()));
					sb.Append("'");
				}
				sMid=" and a.type in ("+sb.ToString()+")";
			}
			else
			{
				sMid=string.Empty;
			}


			if(_conn.DBProvider==DBProviderEnum.MyODBC)
			{
				return ExecuteTable("select b.empname,a.* from baseprintlog a,sysemp b where a.printbyid=b.empid and "+
					"a.ordercode='"+SqlText(ordercode)+"'"+sMid);
			}
			else
			{
				return ExecuteTable("select b.empname,a.* from baseprintlog a with(nolock),sysemp b where a.printbyid=b.empid and "+
					"a.ordercode='"+SqlText(ordercode)+"'"+sMid);
			}
		}

		/// <summary>
		/// Deletes from BasePrintLog, the table LoadOrderLog reads, not from voucherprintlog.
		/// </summary>
		public void DeletePrintLog(string ordername, string ordercode)
		{
			ExecuteNonQuery("delete FROM dbo.BasePrintLog where ordercode='"+SqlText(ordercode)+"' and type='"+SqlText(ordername)+"'");
		}
		/// <summary>
		/// Removes a single voucherprintlog row by its id.
		/// </summary>
		public void DeletePrintLog(long logid)
		{
			ExecuteNonQuery("delete from voucherprintlog where logid="+logid.ToString());
		}
	}
}
