// Stand-in for SQL Server: the T-SQL data types, how they are written in SQLite column
// declarations, and how values convert between them.
using System;
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public enum TypeKind
    {
        Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real,
        NVarChar, VarChar, NChar, Char, NText, Text, Xml,
        DateTime, SmallDateTime, Date, Time,
        VarBinary, Binary, Image, Guid, Variant
    }

    public sealed class SqlType
    {
        public TypeKind Kind;
        /// <summary>Characters or bytes; -1 for max.</summary>
        public int Length;
        public int Precision;
        public int Scale;
        public bool Identity;
        public long Seed = 1, Increment = 1;

        public SqlType(TypeKind kind, int length = 0, int precision = 0, int scale = 0)
        {
            Kind = kind;
            Length = length;
            Precision = precision;
            Scale = scale;
        }

        public static readonly SqlType Int = new SqlType(TypeKind.Int);
        public static readonly SqlType BigInt = new SqlType(TypeKind.BigInt);
        public static readonly SqlType Bit = new SqlType(TypeKind.Bit);
        public static readonly SqlType Float = new SqlType(TypeKind.Float);
        public static readonly SqlType DateTime = new SqlType(TypeKind.DateTime);
        public static readonly SqlType Guid = new SqlType(TypeKind.Guid);
        public static SqlType NVarChar(int len) { return new SqlType(TypeKind.NVarChar, len); }
        public static readonly SqlType NVarCharMax = new SqlType(TypeKind.NVarChar, -1);
        public static readonly SqlType VarBinaryMax = new SqlType(TypeKind.VarBinary, -1);
        public static SqlType Decimal(int p, int s) { return new SqlType(TypeKind.Decimal, 0, p, s); }

        public bool IsString { get { return Kind >= TypeKind.NVarChar && Kind <= TypeKind.Xml; } }
        public bool IsInteger { get { return Kind <= TypeKind.Bit; } }
        public bool IsNumeric { get { return Kind <= TypeKind.Real; } }
        public bool IsDate { get { return Kind >= TypeKind.DateTime && Kind <= TypeKind.Time; } }
        public bool IsBinary { get { return Kind >= TypeKind.VarBinary && Kind <= TypeKind.Image; } }

        public SqlType Clone()
        {
            return (SqlType)MemberwiseClone();
        }

        public SqlType WithoutIdentity()
        {
            if (!Identity) return this;
            SqlType t = Clone();
            t.Identity = false;
            return t;
        }

        /// <summary>The declaration kept in SQLite, e.g. "nvarchar(50)", "int identity(1,1)".</summary>
        public override string ToString()
        {
            string s;
            switch (Kind)
            {
                case TypeKind.Decimal: s = "decimal(" + Precision + "," + Scale + ")"; break;
                case TypeKind.NVarChar:
                case TypeKind.VarChar:
                case TypeKind.NChar:
                case TypeKind.Char:
                case TypeKind.VarBinary:
                case TypeKind.Binary:
                    s = Kind.ToString().ToLowerInvariant() + "(" + (Length < 0 ? "-1" : Length.ToString()) + ")";
                    break;
                case TypeKind.Guid: s = "uniqueidentifier"; break;
                case TypeKind.Variant: s = "sql_variant"; break;
                default: s = Kind.ToString().ToLowerInvariant(); break;
            }
            if (Identity) s += " identity(" + Seed + "," + Increment + ")";
            return s;
        }

        /// <summary>Reads a declaration as SQLite keeps it, or a T-SQL type name. Null when unknown.</summary>
        public static SqlType Parse(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            string s = decl.Trim().ToLowerInvariant();
            bool identity = false;
            long seed = 1, inc = 1;
            int idx = s.IndexOf(" identity", StringComparison.Ordinal);
            if (idx >= 0)
            {
                identity = true;
                string rest = s.Substring(idx + 9).Trim().Trim('(', ')');
                string[] si = rest.Split(',');
                if (si.Length == 2)
                {
                    long.TryParse(si[0].Trim(), out seed);
                    long.TryParse(si[1].Trim(), out inc);
                }
                s = s.Substring(0, idx).Trim();
            }
            string name = s;
            string args = null;
            int p = s.IndexOf('(');
            if (p >= 0)
            {
                name = s.Substring(0, p).Trim();
                args = s.Substring(p + 1).TrimEnd(')').Trim();
            }
            int a1 = 0, a2 = 0;
            bool max = false;
            if (args != null)
            {
                string[] parts = args.Split(',');
                if (parts[0].Trim() == "max" || parts[0].Trim() == "-1") max = true;
                else int.TryParse(parts[0].Trim(), out a1);
                if (parts.Length > 1) int.TryParse(parts[1].Trim(), out a2);
            }
            SqlType t = FromName(name, args != null, max ? -1 : a1, a2);
            if (t == null) return null;
            t.Identity = identity;
            t.Seed = seed;
            t.Increment = inc;
            return t;
        }

        private static SqlType FromName(string name, bool hasArgs, int a1, int a2)
        {
            switch (name)
            {
                case "int": case "integer": return new SqlType(TypeKind.Int);
                case "bigint": return new SqlType(TypeKind.BigInt);
                case "smallint": return new SqlType(TypeKind.SmallInt);
                case "tinyint": return new SqlType(TypeKind.TinyInt);
                case "bit": case "boolean": return new SqlType(TypeKind.Bit);
                case "decimal": case "numeric": case "dec":
                    return new SqlType(TypeKind.Decimal, 0, hasArgs ? Math.Max(1, a1) : 18, hasArgs ? a2 : 0);
                case "money": return new SqlType(TypeKind.Money, 0, 19, 4);
                case "smallmoney": return new SqlType(TypeKind.Money, 0, 10, 4);
                case "float": case "double": return new SqlType(TypeKind.Float);
                case "real": return new SqlType(TypeKind.Real);
                case "nvarchar": return new SqlType(TypeKind.NVarChar, hasArgs ? a1 : 1);
                case "varchar": return new SqlType(TypeKind.VarChar, hasArgs ? a1 : 1);
                case "nchar": return new SqlType(TypeKind.NChar, hasArgs ? a1 : 1);
                case "char": case "character": return new SqlType(TypeKind.Char, hasArgs ? a1 : 1);
                case "sysname": return new SqlType(TypeKind.NVarChar, 128);
                case "ntext": return new SqlType(TypeKind.NText, -1);
                case "text": return new SqlType(TypeKind.Text, -1);
                case "xml": return new SqlType(TypeKind.Xml, -1);
                case "datetime": case "datetime2": case "datetimeoffset": return new SqlType(TypeKind.DateTime);
                case "smalldatetime": return new SqlType(TypeKind.SmallDateTime);
                case "date": return new SqlType(TypeKind.Date);
                case "time": return new SqlType(TypeKind.Time);
                case "varbinary": return new SqlType(TypeKind.VarBinary, hasArgs ? a1 : 1);
                case "binary": return new SqlType(TypeKind.Binary, hasArgs ? a1 : 1);
                case "timestamp": case "rowversion": return new SqlType(TypeKind.Binary, 8);
                case "image": return new SqlType(TypeKind.Image, -1);
                case "uniqueidentifier": return new SqlType(TypeKind.Guid);
                case "sql_variant": return new SqlType(TypeKind.Variant);
                default: return null;
            }
        }

        public static SqlType FromReference(DataTypeReference dt)
        {
            if (dt == null) return null;
            string name;
            if (dt is SqlDataTypeReference sdt)
            {
                name = sdt.SqlDataTypeOption.ToString().ToLowerInvariant();
                if (sdt.SqlDataTypeOption == SqlDataTypeOption.UniqueIdentifier) name = "uniqueidentifier";
                if (sdt.SqlDataTypeOption == SqlDataTypeOption.SmallDateTime) name = "smalldatetime";
                if (sdt.SqlDataTypeOption == SqlDataTypeOption.DateTime2) name = "datetime2";
                if (sdt.SqlDataTypeOption == SqlDataTypeOption.DateTimeOffset) name = "datetimeoffset";
                if (sdt.SqlDataTypeOption == SqlDataTypeOption.Sql_Variant) name = "sql_variant";
                StringBuilder sb = new StringBuilder(name);
                if (sdt.Parameters.Count > 0)
                {
                    sb.Append('(');
                    for (int i = 0; i < sdt.Parameters.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        sb.Append(sdt.Parameters[i] is MaxLiteral ? "max" : sdt.Parameters[i].Value);
                    }
                    sb.Append(')');
                }
                name = sb.ToString();
            }
            else if (dt is UserDataTypeReference udt)
            {
                name = udt.Name.BaseIdentifier.Value.ToLowerInvariant();
                if (udt.Parameters.Count > 0)
                {
                    StringBuilder sb = new StringBuilder(name);
                    sb.Append('(');
                    for (int i = 0; i < udt.Parameters.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        sb.Append(udt.Parameters[i] is MaxLiteral ? "max" : udt.Parameters[i].Value);
                    }
                    sb.Append(')');
                    name = sb.ToString();
                }
            }
            else if (dt is XmlDataTypeReference)
            {
                name = "xml";
            }
            else
            {
                throw new TsqlException(2715, "Column, parameter, or variable: cannot find data type " + dt.GetType().Name + ".");
            }
            SqlType t = Parse(name);
            if (t == null) throw new TsqlException(2715, "Column, parameter, or variable: cannot find data type " + name + ".");
            return t;
        }

        #region conversions
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss.FFFFFFF",
            "yyyy/M/d H:m:s.fff", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.fff", "yyyy.M.d", "yyyy年M月d日", "HH:mm:ss", "HH:mm:ss.fff", "HH:mm",
        };

        public static bool TryParseDate(string s, out DateTime d)
        {
            s = s.Trim();
            if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
            {
                if (d.Year == 1 && d.Month == 1 && d.Day == 1) d = new System.DateTime(1900, 1, 1) + d.TimeOfDay;
                return true;
            }
            return System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        public static string FormatDate(DateTime d)
        {
            return d.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>A T-SQL float number as text.</summary>
        public static string FormatDouble(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e15) return ((long)d).ToString(CultureInfo.InvariantCulture);
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string ValueToString(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is string s) return s;
            if (v is double d) return FormatDouble(d);
            if (v is decimal m) return m.ToString(CultureInfo.InvariantCulture);
            if (v is long || v is int) return System.Convert.ToString(v, CultureInfo.InvariantCulture);
            if (v is byte[] b) return Encoding.UTF8.GetString(b);
            if (v is bool bo) return bo ? "1" : "0";
            if (v is DateTime dt) return FormatDate(dt);
            if (v is System.Guid g) return g.ToString().ToUpperInvariant();
            return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        private static TsqlException ConversionError(object v, SqlType t)
        {
            return new TsqlException(245, "Conversion failed when converting the value '" + ValueToString(v) + "' to data type " + t.Kind.ToString().ToLowerInvariant() + ".");
        }

        public static bool TryParseNumber(string s, out double d)
        {
            return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>Converts a value to the form SQLite stores for this type (long, double, string, byte[] or null).</summary>
        public object Convert(object v)
        {
            if (v == null || v is DBNull) return null;
            switch (Kind)
            {
                case TypeKind.Int:
                case TypeKind.BigInt:
                case TypeKind.SmallInt:
                case TypeKind.TinyInt:
                    {
                        if (v is long l) return l;
                        if (v is int i) return (long)i;
                        if (v is double d) return (long)Math.Truncate(d);
                        if (v is decimal m) return (long)Math.Truncate(m);
                        if (v is bool b) return b ? 1L : 0L;
                        if (v is string s)
                        {
                            long r;
                            if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out r)) return r;
                            throw new TsqlException(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
                        }
                        throw ConversionError(v, this);
                    }
                case TypeKind.Bit:
                    {
                        if (v is long l) return l != 0 ? 1L : 0L;
                        if (v is int i) return i != 0 ? 1L : 0L;
                        if (v is double d) return d != 0 ? 1L : 0L;
                        if (v is bool b) return b ? 1L : 0L;
                        if (v is string s)
                        {
                            s = s.Trim();
                            if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) return 1L;
                            if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) return 0L;
                            double r;
                            if (TryParseNumber(s, out r)) return r != 0 ? 1L : 0L;
                            throw new TsqlException(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type bit.");
                        }
                        throw ConversionError(v, this);
                    }
                case TypeKind.Decimal:
                case TypeKind.Money:
                    {
                        double d;
                        if (v is long l) d = l;
                        else if (v is int i) d = i;
                        else if (v is double dd) d = dd;
                        else if (v is decimal m) d = (double)m;
                        else if (v is bool b) d = b ? 1 : 0;
                        else if (v is string s)
                        {
                            if (!TryParseNumber(s, out d)) throw new TsqlException(8114, "Error converting data type nvarchar to numeric.");
                        }
                        else throw ConversionError(v, this);
                        d = Math.Round(d, Scale, MidpointRounding.AwayFromZero);
                        if (Scale == 0 && Math.Abs(d) < 9e18) return (long)d;
                        return d;
                    }
                case TypeKind.Float:
                case TypeKind.Real:
                    {
                        if (v is long l) return (double)l;
                        if (v is int i) return (double)i;
                        if (v is double d) return d;
                        if (v is decimal m) return (double)m;
                        if (v is bool b) return b ? 1.0 : 0.0;
                        if (v is string s)
                        {
                            double r;
                            if (TryParseNumber(s, out r)) return r;
                            throw new TsqlException(8114, "Error converting data type nvarchar to float.");
                        }
                        throw ConversionError(v, this);
                    }
                case TypeKind.DateTime:
                case TypeKind.SmallDateTime:
                case TypeKind.Date:
                case TypeKind.Time:
                    {
                        DateTime dt;
                        if (v is DateTime d0) dt = d0;
                        else if (v is string s)
                        {
                            if (!TryParseDate(s, out dt)) throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
                        }
                        else if (v is long || v is double || v is int)
                        {
                            dt = new System.DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v));
                        }
                        else throw ConversionError(v, this);
                        if (Kind == TypeKind.Date) dt = dt.Date;
                        if (Kind == TypeKind.SmallDateTime) dt = new System.DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
                        if (Kind == TypeKind.Time) return dt.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        return FormatDate(dt);
                    }
                case TypeKind.Guid:
                    {
                        if (v is System.Guid g) return g.ToString().ToUpperInvariant();
                        if (v is byte[] b && b.Length == 16) return new System.Guid(b).ToString().ToUpperInvariant();
                        string s = ValueToString(v);
                        System.Guid r;
                        if (System.Guid.TryParse(s, out r)) return r.ToString().ToUpperInvariant();
                        throw new TsqlException(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                    }
                case TypeKind.VarBinary:
                case TypeKind.Binary:
                case TypeKind.Image:
                    {
                        if (v is byte[] b) return Length > 0 && b.Length > Length ? Truncate(b, Length) : b;
                        if (v is string s) return Encoding.UTF8.GetBytes(s);
                        if (v is long l) { byte[] r = BitConverter.GetBytes((int)l); Array.Reverse(r); return r; }
                        throw ConversionError(v, this);
                    }
                case TypeKind.Variant:
                    if (v is decimal vm) return (double)vm;
                    if (v is int vi) return (long)vi;
                    if (v is bool vb) return vb ? 1L : 0L;
                    if (v is DateTime vd) return FormatDate(vd);
                    if (v is System.Guid vg) return vg.ToString().ToUpperInvariant();
                    return v;
                default:
                    {
                        string s = ValueToString(v);
                        if (Length > 0 && s.Length > Length) s = s.Substring(0, Length);
                        if ((Kind == TypeKind.Char || Kind == TypeKind.NChar) && Length > 0 && s.Length < Length) s = s.PadRight(Length);
                        return s;
                    }
            }
        }

        private static byte[] Truncate(byte[] b, int n)
        {
            byte[] r = new byte[n];
            Buffer.BlockCopy(b, 0, r, 0, n);
            return r;
        }

        /// <summary>A SQLite-stored value to the type as a .NET value for the wire, or null.</summary>
        public object ToClr(object v, string column)
        {
            if (v == null || v is DBNull) return null;
            try
            {
                switch (Kind)
                {
                    case TypeKind.Int:
                    case TypeKind.BigInt:
                    case TypeKind.SmallInt:
                    case TypeKind.TinyInt:
                        return (long)Convert(v);
                    case TypeKind.Bit:
                        return (long)Convert(v) != 0;
                    case TypeKind.Decimal:
                    case TypeKind.Money:
                        {
                            decimal m;
                            if (v is long l) m = l;
                            else if (v is double d) m = (decimal)d;
                            else if (v is decimal dm) m = dm;
                            else if (v is string s && decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out m)) { }
                            else m = (decimal)System.Convert.ToDouble(Convert(v), CultureInfo.InvariantCulture);
                            return Math.Round(m, Scale, MidpointRounding.AwayFromZero);
                        }
                    case TypeKind.Float:
                    case TypeKind.Real:
                        return (double)Convert(v);
                    case TypeKind.DateTime:
                    case TypeKind.SmallDateTime:
                    case TypeKind.Date:
                    case TypeKind.Time:
                        {
                            if (v is DateTime d0) return d0;
                            DateTime dt;
                            string s = ValueToString(v);
                            if (TryParseDate(s, out dt)) return dt;
                            throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
                        }
                    case TypeKind.Guid:
                        return System.Guid.Parse((string)Convert(v));
                    case TypeKind.VarBinary:
                    case TypeKind.Binary:
                    case TypeKind.Image:
                        return (byte[])Convert(v);
                    default:
                        return ValueToString(v);
                }
            }
            catch (TsqlException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new TsqlException(245, "Conversion failed when converting the value '" + ValueToString(v) + "' of column '" + column + "' to data type " + ToString() + ".");
            }
        }
        #endregion
    }
}
