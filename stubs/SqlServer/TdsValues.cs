// Stand-in for SQL Server: TDS type information and values (result columns, RPC parameters).
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public static class TdsValues
    {
        private static Encoding _ansi;

        private static Encoding Ansi
        {
            get
            {
                if (_ansi == null)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    _ansi = Encoding.GetEncoding(Server.CodePage);
                }
                return _ansi;
            }
        }

        #region writing
        public static void WriteTypeInfo(Stream s, SqlType t)
        {
            switch (t.Kind)
            {
                case TypeKind.Int: s.WriteByte(0x26); s.WriteByte(4); break;
                case TypeKind.BigInt: s.WriteByte(0x26); s.WriteByte(8); break;
                case TypeKind.SmallInt: s.WriteByte(0x26); s.WriteByte(2); break;
                case TypeKind.TinyInt: s.WriteByte(0x26); s.WriteByte(1); break;
                case TypeKind.Bit: s.WriteByte(0x68); s.WriteByte(1); break;
                case TypeKind.Float: s.WriteByte(0x6D); s.WriteByte(8); break;
                case TypeKind.Real: s.WriteByte(0x6D); s.WriteByte(4); break;
                case TypeKind.Decimal:
                case TypeKind.Money:
                    {
                        int p = Math.Min(38, Math.Max(1, t.Precision));
                        s.WriteByte(0x6A);
                        s.WriteByte(DecimalLength(p));
                        s.WriteByte((byte)p);
                        s.WriteByte((byte)t.Scale);
                        break;
                    }
                case TypeKind.DateTime:
                case TypeKind.SmallDateTime:
                case TypeKind.Date:
                case TypeKind.Time:
                    s.WriteByte(0x6F); s.WriteByte(8); break;
                case TypeKind.Guid: s.WriteByte(0x24); s.WriteByte(16); break;
                case TypeKind.VarBinary:
                case TypeKind.Binary:
                case TypeKind.Image:
                    s.WriteByte(0xA5);
                    TdsConnection.WriteUShort(s, IsMax(t) ? 0xFFFF : Math.Max(1, t.Length));
                    break;
                default:
                    s.WriteByte(0xE7);
                    TdsConnection.WriteUShort(s, IsMax(t) ? 0xFFFF : Math.Max(1, t.Length) * 2);
                    s.Write(Server.Collation, 0, 5);
                    break;
            }
        }

        private static bool IsMax(SqlType t)
        {
            return t.Length < 0 || t.Length > 4000 || t.Kind == TypeKind.NText || t.Kind == TypeKind.Text || t.Kind == TypeKind.Image || t.Kind == TypeKind.Xml || t.Kind == TypeKind.Variant;
        }

        private static byte DecimalLength(int p)
        {
            return (byte)(p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17);
        }

        public static void WriteValue(Stream s, SqlType t, object stored, string column)
        {
            object v = t.ToClr(stored, column);
            switch (t.Kind)
            {
                case TypeKind.Int:
                case TypeKind.BigInt:
                case TypeKind.SmallInt:
                case TypeKind.TinyInt:
                    {
                        if (v == null) { s.WriteByte(0); return; }
                        long l = (long)v;
                        int n = t.Kind == TypeKind.Int ? 4 : t.Kind == TypeKind.BigInt ? 8 : t.Kind == TypeKind.SmallInt ? 2 : 1;
                        if (n == 4 && (l > int.MaxValue || l < int.MinValue)) throw new TsqlException(8115, "Arithmetic overflow error converting expression to data type int.");
                        s.WriteByte((byte)n);
                        s.Write(BitConverter.GetBytes(l), 0, n);
                        return;
                    }
                case TypeKind.Bit:
                    if (v == null) { s.WriteByte(0); return; }
                    s.WriteByte(1); s.WriteByte((bool)v ? (byte)1 : (byte)0);
                    return;
                case TypeKind.Float:
                    if (v == null) { s.WriteByte(0); return; }
                    s.WriteByte(8); s.Write(BitConverter.GetBytes((double)v), 0, 8);
                    return;
                case TypeKind.Real:
                    if (v == null) { s.WriteByte(0); return; }
                    s.WriteByte(4); s.Write(BitConverter.GetBytes((float)(double)v), 0, 4);
                    return;
                case TypeKind.Decimal:
                case TypeKind.Money:
                    {
                        if (v == null) { s.WriteByte(0); return; }
                        int p = Math.Min(38, Math.Max(1, t.Precision));
                        byte len = DecimalLength(p);
                        decimal m = (decimal)v;
                        System.Numerics.BigInteger bi = new System.Numerics.BigInteger(Math.Abs(m) * Pow10(t.Scale));
                        byte[] mag = bi.ToByteArray();
                        if (mag.Length > len - 1)
                        {
                            int used = mag.Length;
                            while (used > 0 && mag[used - 1] == 0) used--;
                            if (used > len - 1) throw new TsqlException(8115, "Arithmetic overflow error converting numeric to data type numeric.");
                        }
                        s.WriteByte(len);
                        s.WriteByte(m < 0 ? (byte)0 : (byte)1);
                        byte[] outb = new byte[len - 1];
                        Buffer.BlockCopy(mag, 0, outb, 0, Math.Min(mag.Length, outb.Length));
                        s.Write(outb, 0, outb.Length);
                        return;
                    }
                case TypeKind.DateTime:
                case TypeKind.SmallDateTime:
                case TypeKind.Date:
                case TypeKind.Time:
                    {
                        if (v == null) { s.WriteByte(0); return; }
                        DateTime d = (DateTime)v;
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (int)(d.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        s.WriteByte(8);
                        s.Write(BitConverter.GetBytes(days), 0, 4);
                        s.Write(BitConverter.GetBytes(ticks), 0, 4);
                        return;
                    }
                case TypeKind.Guid:
                    if (v == null) { s.WriteByte(0); return; }
                    s.WriteByte(16); s.Write(((Guid)v).ToByteArray(), 0, 16);
                    return;
                case TypeKind.VarBinary:
                case TypeKind.Binary:
                case TypeKind.Image:
                    WriteBytes(s, v == null ? null : (byte[])v, IsMax(t));
                    return;
                default:
                    WriteBytes(s, v == null ? null : Encoding.Unicode.GetBytes((string)v), IsMax(t));
                    return;
            }
        }

        private static decimal Pow10(int n)
        {
            decimal r = 1;
            for (int i = 0; i < n; i++) r *= 10;
            return r;
        }

        private static void WriteBytes(Stream s, byte[] b, bool plp)
        {
            if (plp)
            {
                if (b == null) { s.Write(BitConverter.GetBytes(ulong.MaxValue), 0, 8); return; }
                s.Write(BitConverter.GetBytes((ulong)b.Length), 0, 8);
                if (b.Length > 0)
                {
                    s.Write(BitConverter.GetBytes((uint)b.Length), 0, 4);
                    s.Write(b, 0, b.Length);
                }
                s.Write(BitConverter.GetBytes(0u), 0, 4);
                return;
            }
            if (b == null) { TdsConnection.WriteUShort(s, 0xFFFF); return; }
            if (b.Length > 8000) throw new TsqlException(8152, "String or binary data would be truncated.");
            TdsConnection.WriteUShort(s, b.Length);
            s.Write(b, 0, b.Length);
        }
        #endregion

        #region reading RPC parameters
        public static object ReadParam(byte[] m, ref int pos, out SqlType type)
        {
            byte tt = m[pos++];
            switch (tt)
            {
                case 0x1F: type = SqlType.Int; return null; // NULLTYPE
                case 0x30: type = new SqlType(TypeKind.TinyInt); return (long)m[pos++];
                case 0x32: type = SqlType.Bit; return (long)(m[pos++] != 0 ? 1 : 0);
                case 0x34: type = new SqlType(TypeKind.SmallInt); pos += 2; return (long)BitConverter.ToInt16(m, pos - 2);
                case 0x38: type = SqlType.Int; pos += 4; return (long)BitConverter.ToInt32(m, pos - 4);
                case 0x7F: type = SqlType.BigInt; pos += 8; return BitConverter.ToInt64(m, pos - 8);
                case 0x3B: type = new SqlType(TypeKind.Real); pos += 4; return (double)BitConverter.ToSingle(m, pos - 4);
                case 0x3E: type = SqlType.Float; pos += 8; return BitConverter.ToDouble(m, pos - 8);
                case 0x3D: type = SqlType.DateTime; pos += 8; return SqlType.FormatDate(ReadDateTime(m, pos - 8, 8));
                case 0x3A: type = new SqlType(TypeKind.SmallDateTime); pos += 4; return SqlType.FormatDate(ReadDateTime(m, pos - 4, 4));
                case 0x3C: type = new SqlType(TypeKind.Money, 0, 19, 4); pos += 8; return ReadMoney(m, pos - 8, 8);
                case 0x7A: type = new SqlType(TypeKind.Money, 0, 10, 4); pos += 4; return ReadMoney(m, pos - 4, 4);
                case 0x26: // INTN
                    {
                        int max = m[pos++];
                        type = max == 8 ? SqlType.BigInt : max == 2 ? new SqlType(TypeKind.SmallInt) : max == 1 ? new SqlType(TypeKind.TinyInt) : SqlType.Int;
                        int len = m[pos++];
                        if (len == 0) return null;
                        long v = len == 1 ? m[pos] : len == 2 ? BitConverter.ToInt16(m, pos) : len == 4 ? BitConverter.ToInt32(m, pos) : BitConverter.ToInt64(m, pos);
                        pos += len;
                        return v;
                    }
                case 0x68: // BITN
                    {
                        pos++;
                        type = SqlType.Bit;
                        int len = m[pos++];
                        if (len == 0) return null;
                        pos += len;
                        return m[pos - len] != 0 ? 1L : 0L;
                    }
                case 0x6D: // FLTN
                    {
                        int max = m[pos++];
                        type = max == 4 ? new SqlType(TypeKind.Real) : SqlType.Float;
                        int len = m[pos++];
                        if (len == 0) return null;
                        pos += len;
                        return len == 4 ? (double)BitConverter.ToSingle(m, pos - 4) : BitConverter.ToDouble(m, pos - 8);
                    }
                case 0x6E: // MONEYN
                    {
                        pos++;
                        type = new SqlType(TypeKind.Money, 0, 19, 4);
                        int len = m[pos++];
                        if (len == 0) return null;
                        pos += len;
                        return ReadMoney(m, pos - len, len);
                    }
                case 0x6F: // DATETIMN
                    {
                        pos++;
                        type = SqlType.DateTime;
                        int len = m[pos++];
                        if (len == 0) return null;
                        pos += len;
                        return SqlType.FormatDate(ReadDateTime(m, pos - len, len));
                    }
                case 0x6A:
                case 0x6C: // DECIMALN / NUMERICN
                    {
                        pos++;
                        int prec = m[pos++];
                        int scale = m[pos++];
                        type = SqlType.Decimal(prec, scale);
                        int len = m[pos++];
                        if (len == 0) return null;
                        bool positive = m[pos] == 1;
                        byte[] mag = new byte[len];
                        Buffer.BlockCopy(m, pos + 1, mag, 0, len - 1);
                        pos += len;
                        System.Numerics.BigInteger bi = new System.Numerics.BigInteger(mag);
                        decimal v = (decimal)bi / Pow10(scale);
                        if (!positive) v = -v;
                        return scale == 0 && Math.Abs(v) < 9e18m ? (object)(long)v : (double)v;
                    }
                case 0x24: // GUID
                    {
                        pos++;
                        type = SqlType.Guid;
                        int len = m[pos++];
                        if (len == 0) return null;
                        byte[] g = new byte[16];
                        Buffer.BlockCopy(m, pos, g, 0, 16);
                        pos += 16;
                        return new Guid(g).ToString().ToUpperInvariant();
                    }
                case 0x28: // DATEN
                    {
                        type = new SqlType(TypeKind.Date);
                        int len = m[pos++];
                        if (len == 0) return null;
                        int days = m[pos] | (m[pos + 1] << 8) | (m[pos + 2] << 16);
                        pos += 3;
                        return SqlType.FormatDate(new DateTime(1, 1, 1).AddDays(days));
                    }
                case 0x29: // TIMEN
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                    {
                        int scale = m[pos++];
                        type = tt == 0x29 ? new SqlType(TypeKind.Time) : SqlType.DateTime;
                        int len = m[pos++];
                        if (len == 0) return null;
                        int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        ulong units = 0;
                        for (int i = 0; i < tlen; i++) units |= (ulong)m[pos + i] << (8 * i);
                        for (int i = scale; i < 7; i++) units *= 10;
                        DateTime d = new DateTime(1, 1, 1);
                        if (tt != 0x29)
                        {
                            int days = m[pos + tlen] | (m[pos + tlen + 1] << 8) | (m[pos + tlen + 2] << 16);
                            d = d.AddDays(days);
                        }
                        d = d.AddTicks((long)units);
                        pos += len;
                        if (tt == 0x29) return d.ToString("HH:mm:ss.fff");
                        return SqlType.FormatDate(d);
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                    {
                        int max = BitConverter.ToUInt16(m, pos);
                        pos += 2 + 5;
                        bool unicode = tt == 0xE7 || tt == 0xEF;
                        type = new SqlType(unicode ? TypeKind.NVarChar : TypeKind.VarChar, max == 0xFFFF ? -1 : unicode ? max / 2 : max);
                        byte[] b = max == 0xFFFF ? ReadPlp(m, ref pos) : ReadUShortBytes(m, ref pos);
                        if (b == null) return null;
                        return unicode ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                    {
                        int max = BitConverter.ToUInt16(m, pos);
                        pos += 2;
                        type = new SqlType(TypeKind.VarBinary, max == 0xFFFF ? -1 : max);
                        return max == 0xFFFF ? ReadPlp(m, ref pos) : ReadUShortBytes(m, ref pos);
                    }
                case 0x63: // NTEXT
                case 0x23: // TEXT
                case 0x22: // IMAGE
                    {
                        pos += 4;
                        if (tt != 0x22) pos += 5;
                        type = tt == 0x63 ? new SqlType(TypeKind.NText, -1) : tt == 0x23 ? new SqlType(TypeKind.Text, -1) : new SqlType(TypeKind.Image, -1);
                        int len = BitConverter.ToInt32(m, pos);
                        pos += 4;
                        if (len == -1) return null;
                        byte[] b = new byte[len];
                        Buffer.BlockCopy(m, pos, b, 0, len);
                        pos += len;
                        if (tt == 0x22) return b;
                        return tt == 0x63 ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    }
                case 0xF1: // XML
                    {
                        byte schema = m[pos++];
                        if (schema != 0) throw new TsqlException(0, "The stand-in does not support typed xml parameters.");
                        type = new SqlType(TypeKind.Xml, -1);
                        byte[] b = ReadPlp(m, ref pos);
                        return b == null ? null : Encoding.Unicode.GetString(b);
                    }
                default:
                    throw new TsqlException(0, "The stand-in does not support TDS parameter type 0x" + tt.ToString("X2") + ".");
            }
        }

        private static byte[] ReadUShortBytes(byte[] m, ref int pos)
        {
            int len = BitConverter.ToUInt16(m, pos);
            pos += 2;
            if (len == 0xFFFF) return null;
            byte[] b = new byte[len];
            Buffer.BlockCopy(m, pos, b, 0, len);
            pos += len;
            return b;
        }

        private static byte[] ReadPlp(byte[] m, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(m, pos);
            pos += 8;
            if (total == ulong.MaxValue) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(m, pos);
                pos += 4;
                if (chunk == 0) break;
                ms.Write(m, pos, chunk);
                pos += chunk;
            }
            return ms.ToArray();
        }

        private static DateTime ReadDateTime(byte[] m, int pos, int len)
        {
            DateTime b = new DateTime(1900, 1, 1);
            if (len == 4)
            {
                return b.AddDays(BitConverter.ToUInt16(m, pos)).AddMinutes(BitConverter.ToUInt16(m, pos + 2));
            }
            int days = BitConverter.ToInt32(m, pos);
            uint ticks = BitConverter.ToUInt32(m, pos + 4);
            return b.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        private static double ReadMoney(byte[] m, int pos, int len)
        {
            long v;
            if (len == 4) v = BitConverter.ToInt32(m, pos);
            else v = ((long)BitConverter.ToInt32(m, pos) << 32) | BitConverter.ToUInt32(m, pos + 4);
            return (double)(v / 10000m);
        }
        #endregion
    }
}
