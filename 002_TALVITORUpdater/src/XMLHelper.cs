using System;
using System.IO;
using System.Data;
using System.Xml;

namespace TALVITOR.Updater
{
	/// <summary>
	/// XMLHelper 包含 XML 文件基本操作
	/// </summary>
	public class XMLHelper
	{
		// 物理档路径(xml档)
		private string strDataFile = null;
		// 声明DataSet对象
		private DataSet myDs = null;

		private string strFilter = null;			// 搜寻建构语法
		private string strSort = null;				// 排序建构语法
		private string[] strFields = null;   	// 栏位数据
		private string[] strData = null;			// 栏位值
		private string strTemplateFile;					// 样本档路径(xml档)

		// XML样本档路径属性( set&Get )
		public string StrTemplateFile
		{
			set{strTemplateFile = value;}
			get{return strTemplateFile;}
		}
		// 设定XML档路径属性( set&Get )
		public string StrDataFile
		{
			set{strDataFile = value;}
			get{return strDataFile;}
		}
		// 设定搜寻条件语法属性( set )
		public string StrFilter
		{
			set{strFilter = value;}
		}
		// 设定排序条件语法属性( set )
		public string StrSort
		{
			set{strSort = value;}
		}
		// 设定栏位数据( set )
		public string[] StrFields
		{
			set{strFields = value;}
		}
		// 设定栏位数据值( set )
		public string[] StrData
		{
			set{strData = value;}
		}
		// 取得DataSet对象( set&Get )
		public DataSet MyDs
		{
			set{myDs = value;}
			get{return myDs;}
		}

		/// <summary>
		/// 建构子
		/// </summary>
		public XMLHelper() {}

		/// <summary>
		/// 将一般DataSet转成Xml档
		/// </summary>
		/// <param name="thisDataSet">DataSet</param>
		/// <param name="filename">物理档路径</param>
		public void WriteXmlToFile(DataSet thisDataSet,string filename)
		{
			FileStream fs;
			XmlTextWriter w;
			if(thisDataSet == null)
			{
				return;
			}
			// FileMode.Create truncates an existing file before writing.
			fs = new FileStream(filename,FileMode.Create);
			// Writes UTF-16 with the schema embedded, so ReadXmlFromFile can restore column types.
			w = new XmlTextWriter(fs, System.Text.Encoding.Unicode);
			thisDataSet.WriteXml(w,XmlWriteMode.WriteSchema);
			w.Close();
		}

		/// <summary>
		/// 将xml档转成一般DataSet
		/// </summary>
		/// <param name="filename">物理档路径</param>
		/// <returns>DataSet</returns>
		public DataSet ReadXmlFromFile(string filename)
		{
			DataSet ds;
			FileStream fs;
			if(!(filename == ""))
			{
				fs = new FileStream(filename,FileMode.Open);
			}
			else
			{
				return null;
			}
			ds = new DataSet();
			XmlTextReader reader = new XmlTextReader(fs);
			// A null resolver keeps external entities and DTDs referenced by the file from being
			// fetched.
			reader.XmlResolver = null;
			ds.ReadXml(reader,XmlReadMode.ReadSchema);
			fs.Close();
			reader.Close();
			return ds;
		}

		/// <summary>
		/// 开启xml档将资料填入DataSet内并产生DataView.
		/// </summary>
		private void Open()
		{
			try
			{
				// 开启一个新的DataSet或清掉已存在的资料
				myDs = new DataSet();
				FileStream fs;
      
				// 采ReadOnly模式开启xml档
				fs = new FileStream(strDataFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				// 将xml档资料填入DataSet
				myDs.ReadXml(fs);
      
				fs.Close();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Save仅储存目前DataSet内资料
		/// </summary>
		public void Save()
		{
			try
			{
				// 储存资料
				myDs.WriteXml(strDataFile,XmlWriteMode.WriteSchema);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 查询 DataView
		/// </summary>
		public DataView SelectView()
		{
			DataView myDv;
     
			//在未开启 xml档之前DataSet如果为空表示没有资料,需重新开启档案建立资料
			if(myDs == null)
			{
				// 开启档案
				Open();
			}
			// Only the first table is used; a file that loads with no tables throws here rather
			// than returning an empty view.
			myDv = new DataView(myDs.Tables[0]);
			//设定搜寻规则 SQL句型
			if(strFilter != null)
			{
				// The filter uses DataColumn expression syntax, and a column name it does not know
				// throws when the filter is set.
				myDv.RowFilter = strFilter;
			}
			//设定排序规则 SQL句型
			myDv.Sort = strSort;

			return myDv;
		}

		/// <summary>
		/// 查询 Rows(数据阵列)
		/// </summary>
		public DataRow[] SelectRows()
		{
			DataRow[] myRows;

			//在未开启 xml档之前DataSet如果为空表示没有资料,需重新开启档案建立资料
			if(myDs == null)
			{
				// 开启档案
				Open();
			}

			// Select符合设定条件写在SQL句型内的资料
			myRows = myDs.Tables[0].Select(strFilter);

			return myRows;
		}

		/// <summary>
		/// 在 DataSet 内新增一笔资料列(Row)
		/// </summary>
		public bool Insert()
		{
			int i;

			//在未开启 xml档之前DataSet如果为空表示没有资料,需重新开启档案建立资料
			if(myDs == null)
			{
				// 开启档案
				Open();
			}

			try
			{
				// 产生一个新的资料列
				DataRow myRow;
				// The row is built before any field is set, so a name in StrFields that matches no
				// column throws before anything is added or saved.
				myRow = myDs.Tables[0].NewRow();

				// 填入各栏位数据
				for(i = 0 ; i < strFields.Length ; i++)
				{
					myRow[strFields[i]] = strData[i];
				}

				// 将产生好的新资料列插入 DataSet 内
				myDs.Tables[0].Rows.Add(myRow);
				// 物理写档
				this.Save();

				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 更新符合条件的资料列(Rows)
		/// </summary>
		public bool Update()
		{
			int i,j;

			//在未开启 xml档之前DataSet如果为空表示没有资料,需重新开启档案建立资料
			if(myDs == null)
			{
				// 开启档案
				Open();
			}

			try
			{
				// Select符合设定条件写在SQL句型内的资料
				DataRow[] myRows;
				// A null or empty filter selects every row, so each row in the table receives the
				// same field values.
				myRows = myDs.Tables[0].Select(strFilter);

				// 依序更新相符合的资料列
				for(i = 0 ; i < myRows.Length ; i++)
				{
					// 依序赋值各栏位
					for(j = 0 ; j < strFields.Length ; j++)
					{
						myRows[i][strFields[j]] = strData[j];
					}
				}
				// 物理写档
				this.Save();

				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 删除符合条件的资料列(Rows)
		/// </summary>
		public bool Delete()
		{
			int i;

			//在未开启 xml档之前DataSet如果为空表示没有资料,需重新开启档案建立资料
			if(myDs == null)
			{
				// 开启档案
				Open();
			}

			try
			{
				// Select符合设定条件写在SQL句型内的资料
				DataRow[] myRows;
				// A null or empty filter matches every row, and all of them are removed from the
				// file on save.
				myRows = myDs.Tables[0].Select(strFilter);

				// 依序删除相符合的资料列
				for(i = 0 ; i < myRows.Length ; i++)
				{
					// Rows are only marked deleted here; Save writes the DataSet without them.
					myRows[i].Delete();
				}
				// 物理写档
				this.Save();

				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 作第一次建立XML档案用（依样本档建立）
		/// </summary>
		public bool Create()
		{
			int i;				// 序数
			XmlElement xe;  	// XML元素结点
			XmlNode xndoc;	// XML父结点
			XmlTextWriter tw;

			try
			{
				XmlDocument xmldoc = new XmlDocument();
				XmlTextReader reader = new XmlTextReader(strTemplateFile);
				reader.XmlResolver = null;
				xmldoc.Load(reader);

				// 依序放入栏位资料
				for(i = 0 ; i < strFields.Length ; i++)
				{
					// 子结点
					xe = xmldoc.CreateElement(strFields[i].ToString());
					xe.InnerText = strData[i].ToString();   // 元素的值
					// 父结点
					xndoc = xmldoc.DocumentElement;
					xndoc.AppendChild(xe);
				}

				// A null encoding lets the writer use its default UTF-8 with no encoding
				// declaration.
				tw = new XmlTextWriter(strDataFile,null);

				// 缩排
				tw.Formatting = Formatting.Indented;
				xmldoc.Save(tw);

				// 物理写档
				tw.Close();
				reader.Close();
				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 使用DataSet方式第一次建立XML档案用
		/// </summary>
		public void Create(DataSet thisDataSet)
		{
			// A null data file path throws a NullReferenceException here rather than this
			// exception.
			if(strDataFile.Length == 0)
			{
				throw new Exception("DataBase Table Length is Null");
			}
			else
			{
				WriteXmlToFile(thisDataSet,strDataFile);
			}
		}

		/// <summary>
		/// 释放DataSet(但不作储存动作,资料还存在档案内)
		/// </summary>
		public void Clear()
		{
			if(myDs != null)
			{
				// myDs keeps its reference after disposal, so later calls do not reopen the file
				// and keep using the disposed DataSet.
				myDs.Dispose();
			}
		}
	}
}
