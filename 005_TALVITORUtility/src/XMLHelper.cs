using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace TALVITOR.Utility
{
	/// <summary>
	/// Summary description for XMLHelper.
	///
	/// </summary>
	public class XMLHelper
	{
		public XMLHelper()
		{

		}


		/// <summary>
		/// Write all the DataSet object data into xml file
		/// </summary>
		/// <param name="thisDataSet"></param>
		/// <param name="filename"></param>
		public void WriteXmlToFile(DataSet thisDataSet, string filename)
		{
			try 
			{			
				System.IO.FileStream fs = null;
				System.Xml.XmlTextWriter writer = null;

				// A null data set writes nothing and leaves any existing file as it was; otherwise
				// FileMode.Create replaces the whole file.
				if(thisDataSet != null)
				{
					fs = new System.IO.FileStream(filename,System.IO.FileMode.Create);
					writer =new System.Xml.XmlTextWriter(fs,System.Text.Encoding.Unicode);
					thisDataSet.WriteXml(writer,XmlWriteMode.WriteSchema);
					writer.Close();	
				}
			}
			catch
			{
				throw;
			}

		}

		/// <summary>
		/// Read all the xml file data into DataSet object
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public DataSet ReadXmlFromFile(string filename)
		{
			DataSet  thisDataSet =null;
			try 
			{
				System.IO.FileStream fs = null;
				System.Xml.XmlTextReader reader = null;

				// Only an empty name returns null; any other name is opened as given, so a missing
				// file throws.
				if(filename !="")
				{
					fs = new System.IO.FileStream(filename,System.IO.FileMode.Open);
					reader =new System.Xml.XmlTextReader(fs);
					// Resolving is turned off so DTD or entity references in the file are not
					// fetched from outside while the schema and data are read.
					reader.XmlResolver = null;
					thisDataSet = new DataSet();
					thisDataSet.ReadXml(reader,XmlReadMode.ReadSchema);
					fs.Close();
					reader.Close();
				}
				else
				{
					return null;
				}
			}
			catch
			{
				throw;
			}
			return thisDataSet;
		}

		/// <summary>
		/// Open the xml file
		/// </summary>
		private void Open()
		{
			System.IO.FileStream fs=null;
			try
			{
				myDs = new DataSet();
				// ReadWrite sharing lets the file be read while another handle holds it open for
				// writing. No read mode is given, so the schema written by Save is used if
				// present.
				fs = new System.IO.FileStream(strDataFile,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite);
				myDs.ReadXml(fs);
				fs.Close();
			}
			catch
			{
				throw;
			}

		}


		/// <summary>
		/// Save xml data to the current file
		/// </summary>
		public void Save()
		{
			try
			{
				// The schema is written with the data so column types survive the next load.
				myDs.WriteXml(strDataFile,System.Data.XmlWriteMode.WriteSchema);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Select all xml data into DataView object
		/// </summary>
		/// <returns></returns>
		public DataView SelectView()
		{
			DataView myView=null;
			// The data set is loaded once and then reused. Changes made to the file elsewhere are
			// not seen until MyDs is replaced.
			if( myDs == null)
			{
				Open();
			}
			// Only the first table of the file is used by all select and edit methods.
			myView = new DataView(myDs.Tables[0]);
			if( strFilter != null)
			{
				myView.RowFilter = strFilter;
			}
			// A null or empty sort leaves rows in stored order.
			myView.Sort = strSort;

			return myView;
		}


		/// <summary>
		/// Select all xml data into DataRow[] object
		/// </summary>
		/// <returns></returns>
		public DataRow[] SelectRows()
		{
			DataRow[] rows=null;
			if( myDs == null)
			{
				Open();
			}
			// A null filter selects every row.
			rows = myDs.Tables[0].Select(strFilter);

			return rows;
		}

		/// <summary>
		///According to the condition to insert record, add them to xml file
		/// </summary>
		/// <returns></returns>
		public bool Insert()
		{
			if( myDs == null)
				Open();
			try
			{
                DataRow newRow = myDs.Tables[0].NewRow();
				// StrFields and StrData are paired by index, so StrData must have at least as many
				// entries as StrFields.
				for(int i=0;i<strFields.Length;i++)
				{
					newRow[strFields[i]] = strData[i];
				}
				myDs.Tables[0].Rows.Add(newRow);
				Save();
				return true;
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// According to the condition to update record of xml file
		/// </summary>
		/// <returns></returns>
		public bool Update()
		{
			if( myDs == null)
				Open();
			try
			{
				DataRow[] rows =myDs.Tables[0].Select(strFilter);
				// Every matching row receives the same values. With no match the file is still
				// saved unchanged.
				for(int i=0;i<rows.Length;i++)
				{
					for(int j=0;j<strFields.Length;j++)
					{
						rows[i][strFields[j]] = strData[j];
					}
				}
				Save();
				return true;
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// According to the condition to delete some record of xml file
		/// </summary>
		/// <returns></returns>
		public bool Delete()
		{
 			if( myDs == null)
 				Open();
			try
			{
				DataRow[] rows = myDs.Tables[0].Select(strFilter);
				for(int i=0;i<rows.Length;i++)
				{
					// Rows are only marked deleted here. Save writes current rows, so they drop
					// out of the file.
					rows[i].Delete();
				}
				Save();
				return true;
			}
			catch 
			{
				throw;
			}
		}

		/// <summary>
		/// Create a XML file
		/// </summary>
		/// <returns></returns>
		public bool Create()
		{
			try
			{
				XmlDocument myDoc = new XmlDocument();
				XmlTextReader read = new XmlTextReader(strTemplateFile);
				read.XmlResolver = null;
				myDoc.Load(read);
				XmlNode root= myDoc.DocumentElement;

				for (int i=0;i<strFields.Length;i++)
				{			
					// Each field becomes a child element appended under the template's root, in
					// StrFields order. Names must be valid XML element names.
					XmlElement newNode= myDoc.CreateElement(strFields[i].ToString()) ;
					newNode.InnerText = strData[i].ToString();
					root.AppendChild(newNode);
 				}
				// A null encoding writes UTF-8. The output goes to StrDataFile, not back to the
				// template.
				XmlTextWriter writer = new XmlTextWriter(strDataFile,null);
				writer.Formatting = Formatting.Indented;
				myDoc.Save(writer);				
				writer.Close();
				read.Close();
				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Create a file according to the DataSet object
		/// </summary>
		/// <param name="thisDataSet"></param>
		public void Create(DataSet thisDataSet)
		{
			if(strDataFile.Length ==0)
			{
				throw new Exception(SystemMsg.GetString(18640));
			}
			WriteXmlToFile(thisDataSet,strDataFile);
		}

		/// <summary>
		/// Clear Local references 
		/// </summary>
		public void Clear()
		{
			if(myDs != null)
			{
				myDs.Dispose();
			}
		}

		#region 成员变量
		/// <summary>
		/// Path of the xml data file
		/// </summary>
		private string strDataFile;
		private DataSet myDs;
		private string strFilter;
		private string strSort;
		private string[] strFields;
		private string[] strData;
		private string strTemplateFile;

		public string StrTemplateFile
		{
			get { return strTemplateFile; }
			set { strTemplateFile = value; }
		}
		public string StrDataFile
		{
			get { return strDataFile; }
			set { strDataFile = value; }
		}
		public string StrFilter
		{
			set { strFilter = value; }
		}
		public string StrSort
		{
			set { strSort = value; }
		}
		public string[] StrFields
		{
			set { strFields = value; }
		}
		public string[] StrData
		{
			set { strData = value; }
		}

		public System.Data.DataSet MyDs
		{
			get { return myDs; }
			set { myDs = value; }
		}
		#endregion



	}
}
