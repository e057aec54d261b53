// Stand-in for SQL Server: T-SQL built-in functions that SQLite lacks, registered on each
// session's connection as tsql_* functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class Functions
    {
        private static object N(object v)
        {
            return v is DBNull ? null : v;
        }

        private static void Add(Session s, string name, Func<object[], object> f)
        {
            s.Db.Connection.CreateFunction<object>(name, args =>
            {
                try
                {
                    object[] a = args.Select(N).ToArray();
                    return f(a);
                }
                catch (TsqlException ex)
                {
                    s.PendingFunctionError = ex;
                    throw new InvalidOperationException(ex.Message);
                }
            }, false);
        }

        public static void Register(Session s)
        {
            int dummy;
            SQLitePCL.raw.sqlite3_db_config(s.Db.Handle, 1013, 0, out dummy); // SQLITE_DBCONFIG_DQS_DML off
            SQLitePCL.raw.sqlite3_db_config(s.Db.Handle, 1014, 0, out dummy); // SQLITE_DBCONFIG_DQS_DDL off
            s.Db.Exec("PRAGMA legacy_alter_table = OFF");

            Add(s, "tsql_add", a => AddValues(a[0], a[1]));
            Add(s, "tsql_div", a => Divide(a[0], a[1]));
            Add(s, "tsql_convert", a => ConvertValue((string)a[0], a[1], a[2], a.Length > 3 && a[3] is long fd && fd == 1));
            Add(s, "tsql_len", a => a[0] == null ? null : (object)(long)SqlType.ValueToString(a[0]).TrimEnd(' ').Length);
            Add(s, "tsql_like", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string esc = a.Length > 2 ? SqlType.ValueToString(a[2]) : null;
                string rx = "^" + LikeRegex(SqlType.ValueToString(a[1]), esc, true) + "$";
                return Regex.IsMatch(SqlType.ValueToString(a[0]), rx, RegexOptions.IgnoreCase | RegexOptions.Singleline) ? 1L : 0L;
            });
            Add(s, "tsql_left", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string str = SqlType.ValueToString(a[0]);
                int n = System.Convert.ToInt32(a[1]);
                if (n < 0) throw new TsqlException(536, "Invalid length parameter passed to the left function.");
                return n >= str.Length ? str : str.Substring(0, n);
            });
            Add(s, "tsql_right", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                string str = SqlType.ValueToString(a[0]);
                int n = System.Convert.ToInt32(a[1]);
                if (n < 0) throw new TsqlException(536, "Invalid length parameter passed to the right function.");
                return n >= str.Length ? str : str.Substring(str.Length - n);
            });
            Add(s, "tsql_replicate", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                int n = System.Convert.ToInt32(a[1]);
                if (n < 0) return null;
                return string.Concat(Enumerable.Repeat(SqlType.ValueToString(a[0]), n));
            });
            Add(s, "tsql_datepart", a => a[1] == null ? null : (object)DatePart(SqlType.ValueToString(a[0]), ToDate(a[1])));
            Add(s, "tsql_dateadd", a =>
            {
                if (a[1] == null || a[2] == null) return null;
                return SqlType.FormatDate(DateAdd(SqlType.ValueToString(a[0]), System.Convert.ToDouble(a[1], CultureInfo.InvariantCulture), ToDate(a[2])));
            });
            Add(s, "tsql_datediff", a => a[1] == null || a[2] == null ? null : (object)DateDiff(SqlType.ValueToString(a[0]), ToDate(a[1]), ToDate(a[2])));
            Add(s, "tsql_object_id", a =>
            {
                if (a[0] == null) return null;
                CatalogObject o = Catalog.Find(s, s.ContextDb ?? s.Database, SqlType.ValueToString(a[0]));
                if (o == null) return null;
                if (a.Length > 1 && a[1] != null && !string.Equals(SqlType.ValueToString(a[1]).Trim(), o.Type, StringComparison.OrdinalIgnoreCase)) return null;
                return (long)o.Id;
            });
            Add(s, "tsql_object_name", a =>
            {
                if (a[0] == null) return null;
                CatalogObject o = Catalog.FindById(s, s.ContextDb ?? s.Database, System.Convert.ToInt64(a[0]));
                return o == null ? null : o.Name;
            });
            Add(s, "tsql_objectproperty", a =>
            {
                if (a[0] == null || a[1] == null) return null;
                CatalogObject o = Catalog.FindById(s, s.ContextDb ?? s.Database, System.Convert.ToInt64(a[0]));
                if (o == null) return null;
                switch (SqlType.ValueToString(a[1]).ToLowerInvariant())
                {
                    case "isusertable": return o.Type == "U" ? 1L : 0L;
                    case "istable": return o.Type == "U" ? 1L : 0L;
                    case "isprocedure": return o.Type == "P" ? 1L : 0L;
                    case "isview": return o.Type == "V" ? 1L : 0L;
                    case "isscalarfunction": return o.Type == "FN" ? 1L : 0L;
                    case "istablefunction": return o.Type == "IF" || o.Type == "TF" ? 1L : 0L;
                    case "isinlinefunction": return o.Type == "IF" ? 1L : 0L;
                    case "isprimarykey": return o.Type == "PK" ? 1L : 0L;
                    case "isconstraint": return o.Type == "PK" || o.Type == "UQ" || o.Type == "D" || o.Type == "F" || o.Type == "C" ? 1L : 0L;
                    case "isdefaultcnst": return o.Type == "D" ? 1L : 0L;
                    case "isforeignkey": return o.Type == "F" ? 1L : 0L;
                    case "ismsshipped": return 0L;
                    case "ownerid": case "schemaid": return 1L;
                    default: return null;
                }
            });
            Add(s, "tsql_ident_current", a =>
            {
                if (a[0] == null) return null;
                CatalogObject o = Catalog.Find(s, s.ContextDb ?? s.Database, SqlType.ValueToString(a[0]));
                if (o == null || o.Type != "U") return null;
                string alias = o.Stored.StartsWith("#") ? "temp" : s.Alias(s.ContextDb ?? s.Database);
                object[] r = s.Db.Query("SELECT cur, seed FROM " + Translator.Quote(alias) + ".__identity WHERE tbl = @t", "@t", o.Stored).FirstOrDefault();
                if (r == null) return null;
                return r[0] ?? r[1];
            });
        }

        private static object AddValues(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is byte[] || b is byte[]) throw new TsqlException(402, "The data types are incompatible in the add operator.");
            if (a is string ds && (b is long || b is double))
            {
                DateTime d;
                double n;
                if (!SqlType.TryParseNumber(ds, out n) && SqlType.TryParseDate(ds, out d)) return SqlType.FormatDate(d.AddDays(System.Convert.ToDouble(b)));
            }
            object x = Number(a), y = Number(b);
            if (x is long lx && y is long ly) return lx + ly;
            return System.Convert.ToDouble(x, CultureInfo.InvariantCulture) + System.Convert.ToDouble(y, CultureInfo.InvariantCulture);
        }

        private static object Number(object v)
        {
            if (v is long || v is double) return v;
            string s = SqlType.ValueToString(v).Trim();
            long l;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
            double d;
            if (SqlType.TryParseNumber(s, out d)) return d;
            throw new TsqlException(245, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
        }

        private static object Divide(object a, object b)
        {
            if (a == null || b == null) return null;
            object x = Number(a), y = Number(b);
            if ((y is long ly && ly == 0) || (y is double dy && dy == 0)) throw new TsqlException(8134, "Divide by zero error encountered.");
            if (x is long lx && y is long ly2) return lx / ly2;
            return System.Convert.ToDouble(x, CultureInfo.InvariantCulture) / System.Convert.ToDouble(y, CultureInfo.InvariantCulture);
        }

        private static readonly Dictionary<string, SqlType> _types = new Dictionary<string, SqlType>();

        public static object ConvertValue(string decl, object v, object style, bool fromDate)
        {
            SqlType t;
            lock (_types)
            {
                if (!_types.TryGetValue(decl, out t)) _types[decl] = t = SqlType.Parse(decl);
            }
            if (v == null) return null;
            if (t.IsString)
            {
                string s;
                DateTime d;
                if (style != null && v is string ds && (fromDate || SqlType.TryParseDate(ds, out d)) && SqlType.TryParseDate(ds, out d))
                {
                    s = FormatStyle(d, System.Convert.ToInt32(style));
                }
                else s = SqlType.ValueToString(v);
                if (t.Length > 0 && s.Length > t.Length) s = s.Substring(0, t.Length);
                if ((t.Kind == TypeKind.Char || t.Kind == TypeKind.NChar) && t.Length > 0) s = s.PadRight(t.Length);
                return s;
            }
            if (t.IsDate && style != null && v is string sd)
            {
                int st = System.Convert.ToInt32(style);
                DateTime d;
                string fmt = st == 112 ? "yyyyMMdd" : st == 103 ? "dd/MM/yyyy" : st == 101 ? "MM/dd/yyyy" : st == 104 ? "dd.MM.yyyy" : st == 105 ? "dd-MM-yyyy" : null;
                if (fmt != null && DateTime.TryParseExact(sd.Trim(), fmt, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return SqlType.FormatDate(d);
            }
            if (t.IsNumeric && fromDate && v is string dv)
            {
                // a date as a number: days since 1900-01-01 (rounded to whole days for integers)
                double days = (ToDate(dv) - new DateTime(1900, 1, 1)).TotalDays;
                return t.Convert(t.IsInteger ? Math.Round(days, MidpointRounding.AwayFromZero) : days);
            }
            if (t.IsInteger && v is string si)
            {
                long l;
                if (!long.TryParse(si.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    throw new TsqlException(245, "Conversion failed when converting the varchar value '" + si + "' to data type " + t.Kind.ToString().ToLowerInvariant() + ".");
            }
            return t.Convert(v);
        }

        private static string FormatStyle(DateTime d, int style)
        {
            string f;
            switch (style)
            {
                case 0: case 100: f = "MMM dd yyyy h:mmtt"; break;
                case 1: f = "MM/dd/yy"; break;
                case 101: f = "MM/dd/yyyy"; break;
                case 2: f = "yy.MM.dd"; break;
                case 102: f = "yyyy.MM.dd"; break;
                case 3: f = "dd/MM/yy"; break;
                case 103: f = "dd/MM/yyyy"; break;
                case 4: f = "dd.MM.yy"; break;
                case 104: f = "dd.MM.yyyy"; break;
                case 5: f = "dd-MM-yy"; break;
                case 105: f = "dd-MM-yyyy"; break;
                case 6: f = "dd MMM yy"; break;
                case 106: f = "dd MMM yyyy"; break;
                case 8: case 108: f = "HH:mm:ss"; break;
                case 10: f = "MM-dd-yy"; break;
                case 110: f = "MM-dd-yyyy"; break;
                case 11: f = "yy/MM/dd"; break;
                case 111: f = "yyyy/MM/dd"; break;
                case 12: f = "yyMMdd"; break;
                case 112: f = "yyyyMMdd"; break;
                case 14: case 114: f = "HH:mm:ss:fff"; break;
                case 20: case 120: f = "yyyy-MM-dd HH:mm:ss"; break;
                case 21: case 121: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 23: f = "yyyy-MM-dd"; break;
                case 24: f = "HH:mm:ss"; break;
                case 126: case 127: f = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                default: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
            }
            return d.ToString(f, CultureInfo.InvariantCulture);
        }

        /// <summary>A T-SQL LIKE pattern as a regular expression (without anchors).</summary>
        private static string LikeRegex(string p, string esc, bool full)
        {
            StringBuilder sb = new StringBuilder();
            char e = string.IsNullOrEmpty(esc) ? '\0' : esc[0];
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (e != '\0' && c == e && i + 1 < p.Length)
                {
                    sb.Append(Regex.Escape(p[++i].ToString()));
                    continue;
                }
                if (c == '%') sb.Append(".*");
                else if (c == '_') sb.Append('.');
                else if (c == '[')
                {
                    int j = p.IndexOf(']', i + 1);
                    if (j < 0) { sb.Append("\\["); continue; }
                    string set = p.Substring(i + 1, j - i - 1);
                    bool neg = set.StartsWith("^");
                    if (neg) set = set.Substring(1);
                    sb.Append('[').Append(neg ? "^" : "").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                    i = j;
                }
                else sb.Append(Regex.Escape(c.ToString()));
            }
            return sb.ToString();
        }

        private static DateTime ToDate(object v)
        {
            if (v is string s)
            {
                DateTime d;
                if (SqlType.TryParseDate(s, out d)) return d;
                throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
            }
            if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v));
            throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
        }

        private static string Part(string p)
        {
            switch ((p ?? "").ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                default: throw new TsqlException(155, "'" + p + "' is not a recognized datepart option.");
            }
        }

        private static long DatePart(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1;
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                default: return d.Millisecond;
            }
        }

        private static DateTime DateAdd(string part, double n, DateTime d)
        {
            int i = (int)Math.Truncate(n);
            switch (Part(part))
            {
                case "year": return d.AddYears(i);
                case "quarter": return d.AddMonths(3 * i);
                case "month": return d.AddMonths(i);
                case "dayofyear": case "day": case "weekday": return d.AddDays(i);
                case "week": return d.AddDays(7 * i);
                case "hour": return d.AddHours(i);
                case "minute": return d.AddMinutes(i);
                case "second": return d.AddSeconds(i);
                default: return d.AddMilliseconds(i);
            }
        }

        private static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + ((b.Month - 1) / 3 - (a.Month - 1) / 3);
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week":
                    {
                        DateTime sa = a.Date.AddDays(-(int)a.DayOfWeek), sb = b.Date.AddDays(-(int)b.DayOfWeek);
                        return (long)(sb - sa).TotalDays / 7;
                    }
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                default: return (long)(b - a).TotalMilliseconds;
            }
        }

        private static long Trunc(DateTime d, long unit)
        {
            return d.Ticks - d.Ticks % unit;
        }
    }
}
