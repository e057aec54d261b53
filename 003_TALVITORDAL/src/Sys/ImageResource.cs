namespace TALVITOR.DAL.Sys
{
	using System;
	using System.Data;
	using TALVITOR.DBUtility;
	using TALVITOR.Utility;
	using System.Text;

	/// <summary>
	/// 图片资源表的数据处理类。
	/// </summary>
	public class ImageResource: BaseData
	{
		            
		private string _tablename="T_Sys_Image";

		/// <summary>
		/// 构造函数。各业务表(如card)的图片都存放在T_Sys_Image中，该表没有区分业务表的字段。
		/// </summary>
		/// <param name="tableName">使用图片的业务表名</param>
		public ImageResource(string tableName)
		{
		}

		/// <summary>
		/// 取图片分类集合
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable LoadImageClass()
		{
			// DISTINCT yields each class once, so a class exists only while at least one image row
			// carries it.
			return this.ExecuteTable("SELECT DISTINCT CLASS_NAME FROM "+_tablename +" ORDER BY CLASS_NAME");
		}

		/// <summary>
		/// 取某一个图片索引的图片
		/// </summary>
		/// <param name="imageIndex">图片索引</param>
		/// <returns>DataTable(fields:IMAGE_INDEX,CLASS_NAME,IMAGE_NAME,IMAGE_DATA,IMAGE_MEMO,EXTENSION,SIZE)</returns>
		public DataTable LoadImage(int imageIndex)
		{
			// frmImageResource reads the class as cclass and the bytes as pimage.
			return this.ExecuteTable("SELECT IMAGE_INDEX,CLASS_NAME,IMAGE_NAME,IMAGE_DATA,IMAGE_MEMO,EXTENSION,SIZE,CLASS_NAME AS cclass,IMAGE_DATA AS pimage FROM T_Sys_Image WHERE IMAGE_INDEX ="+imageIndex);
		}

		/// <summary>
		/// 取某分类的图片集合
		/// </summary>
		/// <param name="className">分类</param>
		/// <returns>DataTable(fields:IMAGE_INDEX,CLASS_NAME,IMAGE_NAME,EXTENSION)</returns>
		public DataTable LoadImageList(string className)
		{
			// IMAGE_DATA is left out of the list query so browsing a class does not fetch image
			// bytes; LoadImage fetches them one index at a time. frmImageResource reads iimgindex and cimgname.
			return this.ExecuteTable("SELECT IMAGE_INDEX,CLASS_NAME,IMAGE_NAME,EXTENSION,IMAGE_INDEX AS iimgindex,IMAGE_NAME AS cimgname FROM "+_tablename +" WHERE CLASS_NAME ='"
				+SqlText(className)+"' ORDER BY IMAGE_NAME");
		}

		/// <summary>
		/// 查询是否已存在的图片
		/// </summary>
		/// <param name="imgName">图片名称</param>
		/// <returns>存在则返回True</returns>
		public bool ExistImageName(string imgName)
		{
			// Only the presence of a row is tested, across every class, so the same name in
			// another class still counts as existing.
			return (null!=this.ExecuteScalar("SELECT IMAGE_INDEX FROM "+_tablename +" WHERE IMAGE_NAME='"+SqlText(imgName)+"'"));
		}

		/// <summary>
		/// 添加图片
		/// </summary>
		/// <param name="className">分类</param>
		/// <param name="imgName">图片名称</param>
		/// <param name="image">图片</param>
		/// <param name="extensionName">图片扩展名</param>
		/// <param name="memo">备注</param>
		/// <returns>插入记录的图片索引ID</returns>
		public int CreateImage(string className,string imgName,byte[] image,string extensionName,string memo)
		{
			StringBuilder sbSQL = new StringBuilder();

			sbSQL.Append("INSERT INTO ");
		    sbSQL.Append(_tablename );
			sbSQL.Append(" (CLASS_NAME,IMAGE_NAME,IMAGE_DATA,EXTENSION,IMAGE_MEMO) ");
			sbSQL.Append(" VALUES (");
			sbSQL.Append("'");
			sbSQL.Append(SqlText(className));
			sbSQL.Append("'");
			sbSQL.Append(",");
			sbSQL.Append("'");
			sbSQL.Append(SqlText(imgName));
			sbSQL.Append("'");
			sbSQL.Append(",");
			// The image bytes are spliced in as a literal from ByteToHex with no surrounding
			// quotes, so the column receives whatever that text form evaluates to.
			sbSQL.Append(TypeConvert.ByteToHex(image));
			sbSQL.Append(",");
			sbSQL.Append("'");
			sbSQL.Append(SqlText(extensionName));
			sbSQL.Append("'");
			sbSQL.Append(",");
			sbSQL.Append("'");
			sbSQL.Append(SqlText(memo));
			sbSQL.Append("'");
			sbSQL.Append(");select @@IDENTITY");

			// The identity read after the INSERT is the new image's index.
			return TypeConvert.ToInt(this.ExecuteScalar(sbSQL.ToString()));

		}

		/// <summary>
		/// 修改图片
		/// </summary>
		/// <param name="imgIndex">图片ID</param>
		/// <param name="image">图片</param>
		/// <param name="extensionName">图片扩展名</param>
		public void EditImage(int imgIndex,byte[] image,string extensionName)
		{
			// Only IMAGE_DATA and EXTENSION change here; CLASS_NAME, IMAGE_NAME and IMAGE_MEMO
			// keep their stored values.
			this.ExecuteNonQuery("UPDATE "+_tablename +" SET IMAGE_DATA="+ TypeConvert.ByteToHex(image) 
				+",EXTENSION='"+SqlText(extensionName)
				+"' WHERE IMAGE_INDEX="+imgIndex);
		}

		/// <summary>
		/// 删除图片
		/// </summary>
		/// <param name="imgIndex">图片ID</param>
		public void DeleteImage(int imgIndex)
		{
			this.ExecuteNonQuery("DELETE FROM "+_tablename +" WHERE IMAGE_INDEX="+imgIndex);
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">字符串值</param>
		/// <returns>转义后的字符串</returns>
		private static string SqlText(string value)
		{
			// Doubles each single quote so a value can sit inside a '...' SQL literal; null passes
			// through and concatenates as an empty literal.
			return value==null?null:value.Replace("'","''");
		}
	}
}
