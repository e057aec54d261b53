/*
 * Converts data in memory to text and back: DataTable, DataSet and List<object> go to and from XML
 * through XmlSerializer, and tables, data readers, reflected objects and sequences become
 * hand-built JSON text. Every JSON writer that handles typed values passes each one through
 * StringFormat, which quotes it by type and calls StringToJson to escape characters.
 * JsonToDataTable parses table-shaped JSON back into a DataTable and uses JsonStringToNormal to
 * undo those escapes. ObjectToJson and ArrayToJsonString call each other, so nested collections
 * are written recursively. A separate routine retries XML serialization of a string after removing
 * a character named in the error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace TALVITOR.Utility
{

    /// <summary>
    /// Declares no fields, so its static methods share no state and can be called in any order.
    /// </summary>
    public class SerializeHelper
    {
        #region DataTable与string的XML序列化与反序列化


        /// <summary>
        /// DataTable序列化为XML
        /// </summary>
        /// <param name="dataTable"></param>
        public static string SerializeDataTableXml(DataTable dataTable)
        {
            // DataTable's XML serialization fails when the table has no name, so an unnamed table
            // gets a fixed one. This renames the caller's table, and that name appears in the
            // output.
            if (dataTable.TableName.Length == 0)
                dataTable.TableName = "tstSerializeDataTable";
            StringBuilder sb = new StringBuilder();
            // The writer is disposed when the using block ends, which flushes its buffered output
            // into sb before sb is read. With a StringBuilder target, the XML declaration states
            // UTF-16.
            using (XmlWriter myWriter = XmlWriter.Create(sb))
            {
                XmlSerializer serializer =
                    new XmlSerializer(typeof(DataTable));
                serializer.Serialize(myWriter, dataTable);
            }

            return sb.ToString();
        }

        public static DataTable DeserializeDataTable(string pXml)
        {
            // Empty input returns null, and so does XML that does not deserialize to a DataTable,
            // because of the as cast. Input is expected in the shape SerializeDataTableXml writes.
            if (pXml.Length == 0)
            {
                return null;
            }

            StringReader sr = new StringReader(pXml);
            using (XmlReader xr = XmlReader.Create(sr))
            {
                XmlSerializer serializer =
                new XmlSerializer(typeof(DataTable));
                DataTable dataSet = serializer.Deserialize(xr) as DataTable;
                return dataSet;
            }
        }

        #endregion


        #region DataSet与string的XML序列化与反序列化

        public static string SerializeDataSetXml(DataSet dataSet)
        {
            // Same pattern as SerializeDataTableXml, but no name is set first.
            StringBuilder sb = new StringBuilder();
            using (XmlWriter myWriter = XmlWriter.Create(sb))
            {
                XmlSerializer serializer =
                    new XmlSerializer(typeof(DataSet));
                serializer.Serialize(myWriter, dataSet);
            }
            return sb.ToString();
        }

        public static DataSet DeserializeDataSet(string pXml)
        {
            // Empty input returns null rather than an empty DataSet.
            if (pXml.Length == 0)
            {
                return null;
            }

            StringReader sr = new StringReader(pXml);
            XmlReader xr = XmlReader.Create(sr);

            XmlSerializer serializer =
              new XmlSerializer(typeof(DataSet));
            DataSet dataSet = serializer.Deserialize(xr) as DataSet;
            return dataSet;
        }

        #endregion


        #region List与string的XML序列化与反序列化

        public static string SerializeArrayListXml(List<object> lst)
        {
            // Elements are written through the object element type, so an element of a type
            // XmlSerializer does not know for object makes Serialize throw.
            StringBuilder sb = new StringBuilder();
            using (XmlWriter myWriter = XmlWriter.Create(sb))
            {
                XmlSerializer serializer =
                    new XmlSerializer(typeof(List<object>));
                serializer.Serialize(myWriter, lst);
            }
            return sb.ToString();
        }

        public static List<object> DeserializeArrayList(string pXml)
        {
            // Empty input returns null, not an empty list.
            if (pXml.Length == 0)
            {
                return null;
            }

            StringReader sr = new StringReader(pXml);
            XmlReader xr = XmlReader.Create(sr);
            XmlSerializer serializer =
              new XmlSerializer(typeof(List<object>));
            List<object> list = serializer.Deserialize(xr) as List<object>;
            return list;
        }

        #endregion


        #region 正则检查


        /// <summary>
        /// 自动检测及修改字符写入XML的嵌套错误
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool RepairStringFoSerialize(ref string s)
        {
            #region 校验写入XML是否正确
            // Returns false without touching s when s serializes to XML without error. It returns
            // true only after the repair below has rewritten s.
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(sb);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(string));
                serializer.Serialize(xmlWriter, s);
                xmlWriter.Close();  //先close，再读取

                return false;
            }
            catch (Exception ex)
            {
                xmlWriter.Close();  //先close，再读取
                // Only a failure whose inner exception message starts with one fixed localized
                // text starts a repair. Any other failure returns false and leaves s as it was.
                String message = (ex.InnerException.Message);
                if (message.Length > 3 && message.StartsWith(("意外的限制符在结束标记"))) //意外的限制符在结束标记
                {
                    // The character at index 1 of the message is used as a separator. s is split
                    // on it, each piece is repaired recursively, and the pieces are joined without
                    // it, so every occurrence is dropped. For example, with separator x, "axb"
                    // becomes "ab".
                    char c = message[1];
                    string[] sr = s.Split(c);
                    // When the separator does not occur in s, Split returns a single piece, so
                    // nothing changes and the method returns false.
                    if (sr.Length > 1)
                    {
                        StringBuilder sb1 = new StringBuilder();
                        foreach (string srt in sr)
                        {
                            string srtr = srt;
                            if (RepairStringFoSerialize(ref  srtr))
                            {
                                sb1.Append(srtr);
                            }
                            else
                            {
                                sb1.Append(srt);
                            }
                        }
                        s = sb1.ToString();
                        return true;
                    }
                }
                return false;
            }
            #endregion
        }
        #endregion
        #region 序列化类型

        /*
         * 字符转换为输出格式
         */
        private static string StringToJson(object s)
        {
            StringBuilder sb = new StringBuilder();
            // Escapes the text form of s character by character. For example, a"b\c becomes
            // a\"b\\c, a tab becomes \t and '/' becomes \/. Characters not listed, other control
            // characters included, are copied unchanged.
            for (int i = 0; i < s.ToString().Length; i++)
            {
                char c = s.ToString().ToCharArray()[i];
                switch (c)
                {
                    // ']' is written as "\]", and further down '[' as "\[" (not standard JSON escapes);
                    // '}' and '{' as "\u007d" and "\u007b". JsonStringToNormal reverses all four.
                    case ']':
                    case '}':
                        {
                            sb.Append(c == ']' ? "\\]" : "\\u007d");
                            break;
                        }
                    case '/':
                        {
                            sb.Append("\\" + c);
                            break;
                        }
                    // (char)0x8 is backspace and (char)0xc is form feed, written as the escapes \b
                    // and \f.
                    case (char)0x8:
                        {
                            sb.Append("\\b");
                            break;
                        }
                    case '\t':
                        {
                            sb.Append("\\t");
                            break;
                        }
                    case '\n':
                        {
                            sb.Append("\\n");
                            break;
                        }
                    case (char)0xc:
                        {
                            sb.Append("\\f");
                            break;
                        }
                    case '\r':
                        {
                            sb.Append("\\r");
                            break;
                        }
                    case '"':
                        {
                            sb.Append("\\\"");
                            break;
                        }
                    case '[':
                    case '{':
                        {
                            sb.Append(c == '[' ? "\\[" : "\\u007b");
                            break;
                        }
                    case '\\':
                        {
                            sb.Append("\\\\");
                            break;
                        }
                    default:
                        {
                            sb.Append(c);
                            break;
                        }
                }

            }

            return sb.ToString();
        }

        /*
         * Json转回转义前的字符
         */
        private static string JsonStringToNormal(object s)
        {
            // s must hold a string, or the cast throws. Each escape produced by StringToJson is
            // replaced in turn. The double-backslash step runs last, so a backslash it restores
            // cannot be taken as the start of another escape by an earlier step.
            s = ((string)s).Replace("\\\"", "\"");
            s = ((string)s).Replace("\\/", "/");
            s = ((string)s).Replace("\\b", "\b");
            s = ((string)s).Replace("\\f", "\f");
            s = ((string)s).Replace("\\n", "\n");
            s = ((string)s).Replace("\\r", "\r");
            s = ((string)s).Replace("\\t", "\t");
            s = ((string)s).Replace("\\]", "]");
            s = ((string)s).Replace("\\[", "[");
            s = ((string)s).Replace("\\u007d", "}");
            s = ((string)s).Replace("\\u007b", "{");
            s = ((string)s).Replace("\\\\", @"\");

            return (string)s;
        }

        /*
         * 具体类型加上引号
         */
        public static string StringFormat(object obj, Type type)
        {
            string result;
            // Missing values are filled in by declared type. An int column holding DBNull writes
            // 0, a bool writes "false" in quotes, and any other type writes the bare literal null.
            if (obj == null || obj == System.DBNull.Value)
            {
                if (type == typeof(int) || type == typeof(long) || type == typeof(short)
                    || type == typeof(decimal) || type == typeof(double))
                {
                    result = "0";
                }
                else if (type == typeof(bool))
                {
                    result = "\"false\"";
                }
                else
                {
                    result = "null";
                }
                return result;
            }

            if (type == typeof(string))
            {
                // CRLF is reduced to LF before escaping, so "a\r\nb" is written as "a\nb" in
                // quotes with a single \n escape.
                result = "\"" + StringToJson(obj.ToString().Replace("\r\n", "\n")) + "\"";
            }
            else if (type == typeof(bool))
            {
                // Booleans are written as quoted strings, not JSON literals. JsonToDataTable
                // strips the quotes and still turns "true" and "false" back into bool values.
                result = "\"" + ((TypeConvert.ToBool(obj)) ? ("true") : ("false")) + "\"";
            }
            else if (type == typeof(byte[]))
            {
                result = "\"" + System.Convert.ToBase64String((byte[])obj) + "\"";
            }
            else if (type == typeof(decimal))
            {
                decimal r = TypeConvert.ToDecimal(obj);
                // Decimals are written unquoted with exactly two places: 5 becomes 5.00 and
                // 3.14159 becomes 3.14. The decimal separator follows the current culture.
                result = r.ToString(("#0.00"));
            }
            else if (type == typeof(System.DateTime))
            {
                result = "\"" + TypeConvert.ToDateTimeString(obj) + "\"";
            }
            else if (type == typeof(Guid) || type == typeof(char) || type == typeof(TimeSpan) || type.IsEnum)
            {
                // These types are written as their text form, escaped and quoted.
                result = "\"" + StringToJson(obj) + "\"";
            }
            else if (!string.IsNullOrEmpty(TypeConvert.ToString(obj)))
            {
                // Any remaining type, such as int 42, is written unquoted as its ToString text,
                // here 42. A value whose converted text is empty is written as "" instead.
                result = obj.ToString();
            }
            else
            {
                result = "\"" + obj.ToString() + "\"";
            }

            return result;
        }

        /*
         * 集合转换为Json格式
         * 集合必须 大于等于1，JsonName为可空参数
         */
        public static string ListToJson<T>(IList<T> list)
        {
            // The list must hold at least one element, because list[0] is read to name the result.
            // A List<Person> yields {"Person":[{...},...]}.
            object JsonName = list[0];
            return ListToJson<T>(list, JsonName.GetType().Name);
        }
        private static string ListToJson<T>(IList<T> list, object JsonName)
        {
            StringBuilder Json = new StringBuilder();
            // JsonName must be a string here, or the cast throws. An empty name falls back to the
            // first element's type name.
            if (string.IsNullOrEmpty((string)JsonName))
            {
                JsonName = (list[0]).GetType().Name;
            }

            Json.Append(("{\"") + JsonName + ("\":["));
            int i;
            if (list.Count > 0)
            {
                for (i = 0; i < list.Count; i++)
                {
                    // A new T is built for each element only to read its property list, so T needs
                    // a public parameterless constructor. The properties are those of T itself,
                    // and their values are read from list[i].
                    T t = System.Activator.CreateInstance<T>();
                    System.Reflection.PropertyInfo[] pi = t.GetType().GetProperties();
                    Json.Append(("{"));
                    int j;
                    for (j = 0; j < pi.Length; j++)
                    {
                        // A null value uses the declared property type. Values are passed on as
                        // strings, so StringFormat quotes them by runtime type only for string;
                        // the type only drives the other branches.
                        object value = pi[j].GetValue(list[i], null);
                        Type type = value == null ? pi[j].PropertyType : value.GetType();
                        Json.Append(("\"") + pi[j].Name.ToString() + ("\":") + StringFormat(value == null ? null : value.ToString(), type));

                        // Commas are written only between properties and between elements, so no
                        // trailing comma has to be removed.
                        if (j < pi.Length - 1)
                        {
                            Json.Append((","));
                        }
                    }
                    Json.Append(("}"));
                    if (i < list.Count - 1)
                    {
                        Json.Append((","));
                    }
                }
            }
            Json.Append(("]}"));

            return Json.ToString();
        }

        /*
         * 对象转换为Json格式
         * 输出时只输出对象公共属性
         */
        public static string ObjectToJson(object jsonObject)
        {
            // Builds the text by repeated concatenation, with a comma after each pair, and removes
            // the last comma at the end. An object with no public properties yields {}.
            string Json = "{";

            System.Reflection.PropertyInfo[] propertyinfo = jsonObject.GetType().GetProperties();
            for (int i = 0; i < propertyinfo.Length; i++)
            {
                // Each value is read by invoking the property's public getter on jsonObject.
                object objectValue = propertyinfo[i].GetGetMethod().Invoke(jsonObject, null);
                string Value = string.Empty;
                if (objectValue == null)
                {
                    Value = "null";
                }
                else if (objectValue is string)
                {
                    Value = ("\"") + StringToJson(objectValue.ToString()) + ("\"");
                }
                else if (objectValue is System.TimeSpan)
                {
                    // TimeSpan, Guid and DateTime values are quoted but not escaped. A DateTime
                    // uses its default ToString format, so the text depends on the current
                    // culture, unlike StringFormat's date path.
                    Value = ("\"") + objectValue.ToString() + ("\"");
                }
                else if (objectValue is System.Guid)
                {
                    Value = ("\"") + objectValue.ToString() + ("\"");
                }
                else if (objectValue is System.DateTime)
                {
                    Value = ("\"") + objectValue.ToString() + ("\"");
                }
                else if (objectValue is System.Collections.IEnumerable)
                {
                    // Strings are caught by an earlier branch, so they are never enumerated here.
                    // Other collections recurse through ArrayToJsonString, which calls
                    // ObjectToJson for each element.
                    Value = ArrayToJsonString((System.Collections.IEnumerable)objectValue);
                }
                else
                {
                    // Other values are written unquoted from their text form. int 5 becomes 5 and
                    // bool true becomes True.
                    Value = StringToJson(objectValue.ToString());
                }

                string[] attrval = new string[6];

                attrval[0] = Json;
                attrval[1] = ("\"");
                attrval[2] = StringToJson(propertyinfo[i].Name);
                attrval[3] = ("\":");
                attrval[4] = Value;
                attrval[5] = (",");

                Json = string.Concat(attrval);
            }

            if (Json.EndsWith(","))
            {
                Json = Json.Remove(Json.Length - 1, 1);
            }

            return Json + "}";
        }

        /*
         * 数组转换为Json格式
         */
        public static string ArrayToJsonString(IEnumerable array)
        {
            // Writes an object keyed by position, not a JSON array. Two elements give
            // {"0":{...},"1":{...}}, with each value built by ObjectToJson, and an empty sequence
            // gives {}.
            string Json = "{";

            int i = 0;
            foreach (object obj in array)
            {
                string[] arrva = new string[6];

                arrva[0] = Json;
                // Each element is written as an index key followed by its object.
                arrva[1] = "\"";
                arrva[2] = i.ToString();
                arrva[3] = "\":";
                arrva[4] = ObjectToJson(obj);
                arrva[5] = ",";

                Json = string.Concat(arrva);
                i++;
            }
            if (Json.EndsWith(","))
            {
                Json = Json.Remove(Json.Length - 1, 1);
            }

            return Json + "}";
        }

        /*
         * 数组转换为JsonArray输出
         */
        public static string ArrayToJsonArrayString(IEnumerable array)
        {
            // Also writes an object keyed by position, with every value as a quoted string. The
            // elements 1 and "a" give {"0":"1","1":"a"}.
            string Json = "{";

            int i = 0;
            foreach (object obj in array)
            {
                string[] arrva = new string[5];

                arrva[0] = "\"";
                arrva[1] = i.ToString();
                arrva[2] = "\":";
                // Each element is converted to text first and written as a quoted string.
                arrva[3] = "\"" + StringToJson(obj.ToString()) + "\"";
                arrva[4] = ",";

                Json = Json + string.Concat(arrva);
                i++;
            }
            if (Json.EndsWith(","))
            {
                Json = Json.Remove(Json.Length - 1, 1);
            }

            return Json + "}";
        }



        /*
         * DataSet转换为Json格式
         */
        public static string DataSetToJson(DataSet dataSet)
        {
            // Each table is keyed by its TableName. A DataSet with tables T1 (one row) and T2 (no
            // rows) gives {"T1":[{...}],"T2":[]}.
            string json = "{";

            foreach (DataTable dt in dataSet.Tables)
            {
                string[] js = new string[6];

                js[0] = json;
                js[1] = ("\"");
                js[2] = dt.TableName;
                js[3] = ("\":");
                // A table with no rows is written as [] here because DataTableToJson returns an
                // empty string for it.
                js[4] = dt.Rows.Count == 0 ? "[]" : DataTableToJson(dt);
                js[5] = (",");

                json = string.Concat(js);
            }
            // Removes the comma after the last table. A DataSet with no tables gives {}.
            json = json.TrimEnd(',');

            return json + "}";
        }

        /*
         * DataRow[]转换为Json格式
         */
        public static string DataTableToJson(DataRow[] drc)
        {
            // An empty array returns an empty string, not []. The columns come from the first
            // row's table, and every row is read by column position, so all rows must share that
            // schema.
            if (drc.Length == 0)
                return string.Empty;

            StringBuilder jsonBuilder = new StringBuilder();
            jsonBuilder.Append("[");
            DataTable dt = drc[0].Table;

            int i = 0;
            string jsonName;
            Type dataType;
            string jsonValue;
            foreach (DataRow r in drc)
            {
                jsonBuilder.Append("{");
                for (i = 0; i < dt.Columns.Count; i++)
                {
                    jsonName = dt.Columns[i].ColumnName;
                    dataType = dt.Columns[i].DataType;
                    jsonBuilder.Append("\"" + jsonName + "\":");
                    jsonValue = StringFormat(r[i], dataType);
                    if (i < dt.Columns.Count - 1)
                    {
                        jsonBuilder.Append(jsonValue + ",");
                    }
                    else
                    {
                        jsonBuilder.Append(jsonValue);
                    }
                }
                jsonBuilder.Append("},");
            }

            // Each row ends with "},". Removing one character drops the final comma, and the
            // length check above ensures at least one row exists.
            jsonBuilder.Remove(jsonBuilder.Length - 1, 1); //移去最后的逗号
            jsonBuilder.Append("]");
            return jsonBuilder.ToString();
        }


        /*
         * DataTable转换为Json格式
         */
        public static string DataTableToJson(DataTable dt)
        {
            // A null table or one with no rows returns an empty string, not [].
            if (dt == null)
                return string.Empty;

            DataRowCollection drc = dt.Rows;
            if (drc.Count == 0)
                return string.Empty;

            StringBuilder jsonBuilder = new StringBuilder();
            jsonBuilder.Append("[");

            int i = 0;
            string jsonName;
            Type dataType;   //获取数据类型
            string jsonValue;
            for (int j = 0; j < drc.Count; j++)
            {
                jsonBuilder.Append("{");
                for (i = 0; i < dt.Columns.Count; i++)
                {
                    jsonName = dt.Columns[i].ColumnName;
                    dataType = dt.Columns[i].DataType;
                    jsonBuilder.Append("\"" + jsonName + "\":");
                    // drc[j][i] is the value of row j in column i. It is formatted by the column's
                    // declared type, so DBNull in an int column becomes 0.
                    jsonValue = StringFormat(drc[j][i], dataType);
                    if (i < dt.Columns.Count - 1)
                    {
                        jsonBuilder.Append(jsonValue + ",");
                    }
                    else
                    {
                        jsonBuilder.Append(jsonValue);
                    }
                }
                jsonBuilder.Append("},");
            }

            jsonBuilder.Remove(jsonBuilder.Length - 1, 1); //移去最后的逗号
            jsonBuilder.Append("]");
            return jsonBuilder.ToString();
        }

        /*
         * DataTable转换为Json格式
         */
        public static string DataTableToJson(DataTable dt, string jsonName)
        {
            if (dt == null)
                return string.Empty;

            DataRowCollection ro = dt.Rows;
            if (ro.Count == 0)
                return string.Empty;

            StringBuilder jsonBuilder = new StringBuilder();
            // A null or empty jsonName falls back to the table name. The rows are wrapped as
            // {"name":[{...},...]}.
            if (string.IsNullOrEmpty(jsonName))
            {
                jsonName = dt.TableName;
            }

            jsonBuilder.Append("{\"" + jsonName + "\":[");

            int i = 0;
            int j = 0;
            Type dataType;
            if (dt.Rows.Count > 0)
            {
                for (; i < ro.Count; i++)
                {
                    jsonBuilder.Append("{");
                    for (j = 0; j < dt.Columns.Count; j++)
                    {
                        dataType = dt.Columns[j].DataType;
                        // Each cell is written as "column":value, with the value formatted by
                        // StringFormat for the column's type.
                        jsonBuilder.Append(("\"") + dt.Columns[j].ColumnName.ToString() + ("\":") + StringFormat(ro[i][j], dataType));

                        if (j < dt.Columns.Count - 1)
                        {
                            jsonBuilder.Append(",");
                        }
                    }
                    jsonBuilder.Append("}");
                    if (i < dt.Rows.Count - 1)
                    {
                        jsonBuilder.Append(",");
                    }
                }
            }

            jsonBuilder.Append("]}");
            return jsonBuilder.ToString();
        }

        public static string DataTableToSimpleJson(DataTable dt)
        {
            // Writes every cell of every row as one flat comma-separated list, with no brackets or
            // names. Rows (1,"a") and (2,"b") give 1,"a",2,"b". A table without rows gives an
            // empty string.
            DataRowCollection drc = dt.Rows;
            if (drc.Count == 0)
                return string.Empty;

            StringBuilder jsonBuilder = new StringBuilder();

            int i = 0;
            int j = 0;
            object dataValue;
            Type dataType;
            while (i < drc.Count)
            {
                for (j = 0; j < dt.Columns.Count; j++)
                {
                    dataValue = drc[i][j];
                    dataType = dt.Columns[j].DataType;
                    jsonBuilder.Append(StringFormat(dataValue, dataType));
                    if (j < dt.Columns.Count - 1)
                    {
                        jsonBuilder.Append(",");
                    }
                }
                if (i < dt.Rows.Count - 1)
                {
                    jsonBuilder.Append(",");
                }
                i++;
            }

            return jsonBuilder.ToString();
        }


        /*
         * DataReader转换为Json
         */
        public static string DataReaderToJson(DbDataReader dataReader)
        {
            // Reads the reader to its end and then closes it, so the caller cannot use it
            // afterwards.
            StringBuilder jsonBuilder = new StringBuilder();
            jsonBuilder.Append("[");
            int i = 0;
            Type dataType;   //获取数据类型
            string dataValue;
            while (dataReader.Read())
            {
                jsonBuilder.Append("{");
                for (i = 0; i < dataReader.FieldCount; i++)
                {
                    dataType = dataReader.GetFieldType(i);
                    string jsonName = dataReader.GetName(i);
                    // Each non-binary value is converted to text before formatting. For string columns the
                    // text is quoted and escaped, and DBNull becomes an empty string rather than
                    // null.
                    dataValue = StringFormat(dataType == typeof(byte[]) ? dataReader[i] : dataReader[i].ToString(), dataType);
                    jsonBuilder.Append("\"" + jsonName + "\":" + dataValue);
                    if (i < dataReader.FieldCount - 1)
                    {
                        jsonBuilder.Append(",");
                    }
                }

                jsonBuilder.Append("},");
            }
            dataReader.Close();
            // With no rows the last character is '[', so nothing is removed and the result is [].
            if (jsonBuilder[jsonBuilder.Length - 1] == ',')
            {
                jsonBuilder.Remove(jsonBuilder.Length - 1, 1);
            }
            jsonBuilder.Append("]");
            return jsonBuilder.ToString();
        }
        #endregion


        #region 反序列化类
        /// <summary>
        ///  JSON 格式转换为 DataTable
        ///  只针对类似于 {"表名":[{...},{...},{...}]} 格式的字符
        /// </summary>
        /// <param name="strJson">JSON字符类型</param>
        /// <returns></returns>
        public static DataTable JsonToDataTable(string strJson)
        {
            // Text of four characters or fewer returns null.
            if (strJson.Length <= 4)
            {
                return null;
            }

            //取出表名
            Regex tableNameRegex = new Regex(@"(?<=\{"")[^""]+(?="":\[)", RegexOptions.IgnoreCase);
            // The table name is the text after the first {" and before ":[ that contains no quote,
            // so {"Users":[...]} gives Users. With no match the name is empty.
            string tableName = tableNameRegex.Match(strJson).Value;
            DataTable table = null;

            //去除表名，只保留 [ ] 中的内容
            strJson = strJson.Trim();
            // Keeps only the text between the first '[' and the last ']'. The input must contain
            // ']', or the second Substring throws.
            strJson = strJson.Substring(strJson.IndexOf("[") + 1);
            strJson = strJson.Substring(0, strJson.LastIndexOf("]"));

            // Two characters or fewer, such as {}, cannot hold a field and return null.
            if (strJson.Length <= 2)
            {
                return null;
            }

            strJson = strJson.Trim();

            //判断是否为Json类型
            if (strJson[0] != '{' && strJson[strJson.Length - 1] != '}')
            {
                return null;
            }

            //拆分出每一行
            string[] rows;
            // Strips the outer braces and splits into rows. Text with line breaks splits on } , {
            // with any whitespace around the comma; text without them splits only on the exact
            // "},{".
            if (strJson.IndexOf('\n') != -1)
            {
                Regex rowRegex = new Regex(@"\}\s*,\s*\{");
                rows = rowRegex.Split(strJson.Substring(1, strJson.Length - 2));
            }
            else
            {
                rows = strJson.Substring(1, strJson.Length - 2).Split(new string[] { "},{" }, StringSplitOptions.None);
            }

            //拆分出每一行中的键值对
            Regex fieldRegex = new Regex(@",(?=(?:[^""]*""[^""]*"")*[^""]*$)");

            foreach (string row in rows)
            {
                if (row.Trim().Length == 0)
                {
                    continue;
                }

                // Splits on commas followed by an even number of quotes up to the end, that is,
                // commas outside quoted strings. "a":"x,y","b":1 gives "a":"x,y" and "b":1.
                string[] fields = fieldRegex.Split(row.Trim());
                List<string> jsonList = new List<string>();
                // Fields are gathered in reverse order and blank ones are dropped. Columns
                // therefore appear in reverse of their JSON order, and every row is reversed the
                // same way, so they still line up.
                for (int i = fields.Length - 1; i >= 0; i--)
                {
                    if (fields[i].Trim().Length > 0)
                    {
                        jsonList.Add(fields[i].Trim());
                    }
                }

                if (table == null)
                {
                    //根据第一行创建列
                    table = new DataTable();
                    // The first non-blank row defines the columns. Each name is the text before
                    // the first ':' with quotes removed, and no data type is set.
                    table.TableName = tableName;
                    foreach (string key in jsonList)
                    {
                        DataColumn column = new DataColumn();
                        int index = key.IndexOf(':');
                        if (index <= 0)
                        {
                            continue;
                        }
                        column.ColumnName = key.Substring(0, index).Trim().Replace("\"", "");
                        table.Columns.Add(column);
                    }
                    table.AcceptChanges();
                }
                else if (jsonList.Count != table.Columns.Count)
                {
                    //列数不一致的行跳过
                    continue;
                }

                // Rows whose field count differs from the column count are skipped. Values are
                // matched to columns by position, not by key, so every row must list its keys in
                // the same order.
                DataRow dr = table.NewRow();
                for (int i = 0; i < jsonList.Count; i++)
                {
                    string key = jsonList[i];
                    int index = key.IndexOf(':');
                    if (index <= 0)
                    {
                        continue;
                    }

                    // The value is everything after the first ':'. When it starts with a quote,
                    // its first and last characters are removed and its escapes are undone.
                    string value = key.Substring(index + 1).Trim();
                    if (value.StartsWith("\""))
                    {
                        value = JsonStringToNormal(value.Trim().Substring(1, value.Length - 2));
                    }

                    // null, true and false are matched without regard to case, including after
                    // unquoting, so "true" written by StringFormat becomes a bool. Every other
                    // value is stored as its text.
                    if (value.Equals("null", StringComparison.OrdinalIgnoreCase))
                    {
                        dr[i] = System.DBNull.Value;
                    }
                    else if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                    {
                        dr[i] = true;
                    }
                    else if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        dr[i] = false;
                    }
                    else
                    {
                        dr[i] = value;
                    }
                }
                table.Rows.Add(dr);
            }

            // Marks every added row as Unchanged, so the table reports no pending changes.
            table.AcceptChanges();

            return table;
        }

        #endregion
    }
}
