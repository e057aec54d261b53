// Stand-in for SQL Server: one client connection speaking TDS 7.4 (pre-login without encryption,
// LOGIN7 with a SQL login, SQL batches, RPC calls, transaction manager requests, attention).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsConnection : IClient
    {
        // packet types
        private const byte PktSqlBatch = 1, PktRpc = 3, PktReply = 4, PktAttention = 6, PktTransMgr = 14, PktLogin7 = 16, PktPrelogin = 18;

        private readonly Server _server;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private int _packetSize = 4096;
        private byte _lastStatus;
        private readonly MemoryStream _out = new MemoryStream();
        private Session _session;

        public TdsConnection(Server server, TcpClient client)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] msg = ReadMessage(out type);
                    if (msg == null) break;
                    switch (type)
                    {
                        case PktPrelogin: Prelogin(msg); break;
                        case PktLogin7: Login(msg); break;
                        case PktSqlBatch: Request(msg, type); break;
                        case PktRpc: Request(msg, type); break;
                        case PktTransMgr: Request(msg, type); break;
                        case PktAttention:
                            WriteDone(0xFD, 0x0020, 0, 0);
                            Flush();
                            break;
                        default:
                            throw new InvalidDataException("unknown TDS packet type " + type);
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception ex)
            {
                Console.Error.WriteLine("connection ended: " + ex);
            }
            finally
            {
                if (_session != null) lock (_session.Gate) _session.Dispose();
                _client.Close();
            }
        }

        #region packets
        private byte[] ReadMessage(out byte type)
        {
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                if (first) { type = header[0]; _lastStatus = header[1]; first = false; }
                else _lastStatus |= (byte)(header[1] & 0x18);
                int len = (header[2] << 8) | header[3];
                byte[] body = new byte[len - 8];
                if (!ReadFully(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return ms.ToArray();
        }

        private bool ReadFully(byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buf, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private void Flush()
        {
            byte[] data = _out.ToArray();
            if (Session.TraceOn) Console.Error.WriteLine("  reply: " + BitConverter.ToString(data, 0, Math.Min(data.Length, 4000)));
            _out.SetLength(0);
            int max = _packetSize - 8;
            int pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                byte[] pkt = new byte[n + 8];
                pkt[0] = PktReply;
                pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8);
                pkt[3] = (byte)(n + 8);
                pkt[4] = 0; pkt[5] = 0x33;
                pkt[6] = id++;
                pkt[7] = 0;
                Buffer.BlockCopy(data, pos, pkt, 8, n);
                _stream.Write(pkt, 0, pkt.Length);
                pos += n;
            } while (pos < data.Length);
            _stream.Flush();
        }
        #endregion

        #region pre-login and login
        private void Prelogin(byte[] msg)
        {
            // answer: VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS off
            byte[][] payloads =
            {
                new byte[] { 11, 0, 0x0C, 0x38, 0, 0 },
                new byte[] { 2 },
                new byte[] { 0 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0 },
            };
            int offset = payloads.Length * 5 + 1;
            MemoryStream head = new MemoryStream();
            MemoryStream body = new MemoryStream();
            for (int i = 0; i < payloads.Length; i++)
            {
                head.WriteByte((byte)i);
                head.WriteByte((byte)(offset >> 8)); head.WriteByte((byte)offset);
                head.WriteByte((byte)(payloads[i].Length >> 8)); head.WriteByte((byte)payloads[i].Length);
                body.Write(payloads[i], 0, payloads[i].Length);
                offset += payloads[i].Length;
            }
            head.WriteByte(0xFF);
            _out.Write(head.ToArray(), 0, (int)head.Length);
            _out.Write(body.ToArray(), 0, (int)body.Length);
            Flush();
        }

        private static string LoginString(byte[] msg, int pos)
        {
            int ib = BitConverter.ToUInt16(msg, pos);
            int cch = BitConverter.ToUInt16(msg, pos + 2);
            return cch == 0 ? "" : Encoding.Unicode.GetString(msg, ib, cch * 2);
        }

        private void Login(byte[] msg)
        {
            int packetSize = BitConverter.ToInt32(msg, 8);
            string user = LoginString(msg, 40);
            string app = LoginString(msg, 48);
            string database = LoginString(msg, 68);
            if (string.IsNullOrEmpty(database)) database = "master";
            try
            {
                _session = new Session(_server, this, user, database);
            }
            catch (TsqlException ex)
            {
                WriteError(ex.Number, ex.Class, ex.State, ex.Message, "", 1, 0xAA);
                WriteDone(0xFD, 0x0002, 0, 0);
                Flush();
                return;
            }
            if (packetSize >= 512 && packetSize <= 32767) _packetSize = packetSize;
            _session.LoginDatabase = _session.Database;
            WriteEnvChange(1, _session.Database, "master");
            WriteInfo(5701, "Changed database context to '" + _session.Database + "'.");
            WriteEnvChangeBytes(7, Server.Collation, new byte[0]);
            WriteEnvChange(2, "us_english", "");
            WriteInfo(5703, "Changed language setting to us_english.");
            WriteEnvChange(4, _packetSize.ToString(), "4096");
            // LOGINACK: interface T-SQL, TDS 7.4, program name and version 11.0.3128
            MemoryStream ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0, 0, 4 }, 0, 4);
            WriteBVarChar(ack, "Microsoft SQL Server");
            ack.Write(new byte[] { 11, 0, 0x0C, 0x38 }, 0, 4);
            _out.WriteByte(0xAD);
            WriteUShort(_out, (int)ack.Length);
            _out.Write(ack.ToArray(), 0, (int)ack.Length);
            WriteDone(0xFD, 0, 0, 0);
            Flush();
        }
        #endregion

        #region requests
        private void Request(byte[] msg, byte type)
        {
            if (_session == null) throw new InvalidDataException("request before login");
            lock (_session.Gate) Serve(msg, type);
        }

        private void Serve(byte[] msg, byte type)
        {
            if ((_lastStatus & 0x18) != 0) _session.Reset();
            int pos = 0;
            // ALL_HEADERS
            int total = BitConverter.ToInt32(msg, 0);
            pos = total;
            _inRpc = type == PktRpc;
            _anyError = false;
            try
            {
                if (type == PktSqlBatch)
                {
                    string sql = Encoding.Unicode.GetString(msg, pos, msg.Length - pos);
                    _session.ExecuteBatch(sql);
                }
                else if (type == PktRpc)
                {
                    while (pos < msg.Length)
                    {
                        RpcCall call = ReadRpc(msg, ref pos);
                        _session.ExecuteRpc(call);
                        WriteDone(0xFE, 0, 0, 0);
                        if (pos < msg.Length && (msg[pos] == 0x80 || msg[pos] == 0xFF)) pos++;
                    }
                }
                else
                {
                    TransactionRequest(msg, pos);
                }
                if (!_inRpc) WriteDone(0xFD, _anyError ? 0x0002 : 0, 0, 0);
            }
            catch (TsqlException ex)
            {
                WriteError(ex.Number, ex.Class, ex.State, ex.Message, ex.Procedure ?? "", ex.Line, 0xAA);
                WriteDone(_inRpc ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
            }
            finally
            {
                _session.FinishRequest();
            }
            Flush();
        }

        private bool _inRpc;
        private bool _anyError;

        private void TransactionRequest(byte[] msg, int pos)
        {
            int req = BitConverter.ToUInt16(msg, pos);
            pos += 2;
            switch (req)
            {
                case 5: // begin
                    _session.BeginTransaction(null);
                    break;
                case 7: // commit
                case 8: // rollback
                    {
                        int len = msg[pos++];
                        string name = Encoding.Unicode.GetString(msg, pos, len * 2);
                        pos += len * 2;
                        bool begin = pos < msg.Length && (msg[pos] & 1) != 0;
                        if (req == 7) _session.CommitTransaction(true);
                        else if (name.Length > 0) _session.RollbackTransaction(name);
                        else _session.RollbackTransaction(null);
                        if (begin) _session.BeginTransaction(null);
                    }
                    break;
                default:
                    throw new TsqlException(0, "The stand-in does not support transaction manager request " + req + ".");
            }
        }

        private RpcCall ReadRpc(byte[] msg, ref int pos)
        {
            RpcCall call = new RpcCall();
            int nameLen = BitConverter.ToUInt16(msg, pos);
            pos += 2;
            if (nameLen == 0xFFFF)
            {
                int id = BitConverter.ToUInt16(msg, pos);
                pos += 2;
                switch (id)
                {
                    case 10: call.Name = "sp_executesql"; break;
                    default: throw new TsqlException(0, "The stand-in does not support RPC procedure id " + id + ".");
                }
            }
            else
            {
                call.Name = Encoding.Unicode.GetString(msg, pos, nameLen * 2);
                pos += nameLen * 2;
            }
            pos += 2; // option flags
            while (pos < msg.Length && msg[pos] != 0x80 && msg[pos] != 0xFF)
            {
                RpcParam p = new RpcParam();
                int len = msg[pos++];
                p.Name = Encoding.Unicode.GetString(msg, pos, len * 2);
                pos += len * 2;
                byte status = msg[pos++];
                p.IsOutput = (status & 1) != 0;
                p.IsDefault = (status & 2) != 0;
                p.Value = TdsValues.ReadParam(msg, ref pos, out p.Type);
                call.Params.Add(p);
            }
            return call;
        }
        #endregion

        #region IClient
        public void SendResult(ResultSet rs, bool inProc)
        {
            int n = rs.Columns.Count;
            _out.WriteByte(0x81);
            WriteUShort(_out, n);
            foreach (ResultColumn c in rs.Columns)
            {
                WriteUInt(_out, 0);
                // nullable (Mono's SqlClient misreads rows when a column is flagged NOT NULL),
                // updatability "unknown", which the client takes as writable
                int flags = 0x0001 | 0x0008;
                if (c.Type.Identity) flags |= 0x0010;
                if (c.Hidden) flags |= 0x2000;
                if (c.IsKey) flags |= 0x4000;
                WriteUShort(_out, flags);
                TdsValues.WriteTypeInfo(_out, c.Type);
                WriteBVarChar(_out, c.Name ?? "");
            }
            if (rs.BrowseTables != null)
            {
                // TABNAME and COLINFO: base table and key of every column, asked by CommandBehavior.KeyInfo
                MemoryStream tab = new MemoryStream();
                foreach (string t in rs.BrowseTables)
                {
                    tab.WriteByte(1);
                    WriteUShort(tab, t.Length);
                    byte[] b = Encoding.Unicode.GetBytes(t);
                    tab.Write(b, 0, b.Length);
                }
                _out.WriteByte(0xA4);
                WriteUShort(_out, (int)tab.Length);
                _out.Write(tab.ToArray(), 0, (int)tab.Length);
                MemoryStream ci = new MemoryStream();
                for (int i = 0; i < n; i++)
                {
                    ResultColumn c = rs.Columns[i];
                    ci.WriteByte((byte)(i + 1));
                    ci.WriteByte((byte)c.BrowseTable);
                    byte st = 0;
                    if (c.BrowseTable == 0) st |= 0x04;
                    if (c.IsKey) st |= 0x08;
                    if (c.Hidden) st |= 0x10;
                    bool diff = c.BaseColumn != null && !string.Equals(c.BaseColumn, c.Name, StringComparison.Ordinal);
                    if (diff) st |= 0x20;
                    ci.WriteByte(st);
                    if (diff) WriteBVarChar(ci, c.BaseColumn);
                }
                _out.WriteByte(0xA5);
                WriteUShort(_out, (int)ci.Length);
                _out.Write(ci.ToArray(), 0, (int)ci.Length);
            }
            foreach (object[] row in rs.Rows)
            {
                _out.WriteByte(0xD1);
                for (int i = 0; i < n; i++) TdsValues.WriteValue(_out, rs.Columns[i].Type, row[i], rs.Columns[i].Name);
            }
        }

        public void SendDone(int curCmd, long rowCount, bool inProc)
        {
            int status = 0x0001;
            if (rowCount >= 0) status |= 0x0010;
            WriteDone(inProc ? (byte)0xFF : (byte)0xFD, status, curCmd, rowCount < 0 ? 0 : rowCount);
        }

        public void SendInfo(int number, string message)
        {
            WriteInfo(number, message);
        }

        public void SendError(TsqlException ex)
        {
            _anyError = true;
            WriteError(ex.Number, ex.Class, ex.State, ex.Message, ex.Procedure ?? "", ex.Line, 0xAA);
        }

        public void SendReturnStatus(int value)
        {
            _out.WriteByte(0x79);
            WriteUInt(_out, (uint)value);
        }

        public void SendReturnValue(int ordinal, string name, SqlType type, object value)
        {
            _out.WriteByte(0xAC);
            WriteUShort(_out, ordinal);
            WriteBVarChar(_out, name);
            _out.WriteByte(1);
            WriteUInt(_out, 0);
            WriteUShort(_out, 1);
            TdsValues.WriteTypeInfo(_out, type);
            TdsValues.WriteValue(_out, type, value, name);
        }

        public void SendDatabaseChange(string newDb, string oldDb)
        {
            WriteEnvChange(1, newDb, oldDb);
            WriteInfo(5701, "Changed database context to '" + newDb + "'.");
        }

        public void SendTransactionChange(int kind, long descriptor)
        {
            // 8 begin, 9 commit, 10 rollback
            byte[] d = BitConverter.GetBytes(descriptor);
            if (kind == 8) WriteEnvChangeBytes(8, d, new byte[0]);
            else WriteEnvChangeBytes((byte)kind, new byte[0], d);
        }
        #endregion

        #region tokens
        private void WriteDone(byte token, int status, int curCmd, long count)
        {
            _out.WriteByte(token);
            WriteUShort(_out, status);
            WriteUShort(_out, curCmd);
            _out.Write(BitConverter.GetBytes(count), 0, 8);
        }

        private void WriteInfo(int number, string message)
        {
            WriteError(number, 0, 1, message, "", 1, 0xAB);
        }

        private void WriteError(int number, int cls, int state, string message, string proc, int line, byte token)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(BitConverter.GetBytes(number), 0, 4);
            ms.WriteByte((byte)state);
            ms.WriteByte((byte)cls);
            if (message.Length > 4000) message = message.Substring(0, 4000);
            WriteUShort(ms, message.Length);
            byte[] b = Encoding.Unicode.GetBytes(message);
            ms.Write(b, 0, b.Length);
            WriteBVarChar(ms, Server.ServerName);
            WriteBVarChar(ms, proc);
            ms.Write(BitConverter.GetBytes(line), 0, 4);
            _out.WriteByte(token);
            WriteUShort(_out, (int)ms.Length);
            _out.Write(ms.ToArray(), 0, (int)ms.Length);
        }

        private void WriteEnvChange(byte type, string newValue, string oldValue)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(type);
            WriteBVarChar(ms, newValue);
            WriteBVarChar(ms, oldValue);
            _out.WriteByte(0xE3);
            WriteUShort(_out, (int)ms.Length);
            _out.Write(ms.ToArray(), 0, (int)ms.Length);
        }

        private void WriteEnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(type);
            ms.WriteByte((byte)newValue.Length);
            ms.Write(newValue, 0, newValue.Length);
            ms.WriteByte((byte)oldValue.Length);
            ms.Write(oldValue, 0, oldValue.Length);
            _out.WriteByte(0xE3);
            WriteUShort(_out, (int)ms.Length);
            _out.Write(ms.ToArray(), 0, (int)ms.Length);
        }

        internal static void WriteUShort(Stream s, int v)
        {
            s.WriteByte((byte)v);
            s.WriteByte((byte)(v >> 8));
        }

        internal static void WriteUInt(Stream s, uint v)
        {
            s.Write(BitConverter.GetBytes(v), 0, 4);
        }

        internal static void WriteBVarChar(Stream s, string v)
        {
            if (v.Length > 255) v = v.Substring(0, 255);
            s.WriteByte((byte)v.Length);
            byte[] b = Encoding.Unicode.GetBytes(v);
            s.Write(b, 0, b.Length);
        }
        #endregion
    }

    /// <summary>What the engine sends back to the client.</summary>
    public interface IClient
    {
        void SendResult(ResultSet rs, bool inProc);
        void SendDone(int curCmd, long rowCount, bool inProc);
        void SendInfo(int number, string message);
        void SendError(TsqlException ex);
        void SendReturnStatus(int value);
        void SendReturnValue(int ordinal, string name, SqlType type, object value);
        void SendDatabaseChange(string newDb, string oldDb);
        void SendTransactionChange(int kind, long descriptor);
    }

    public sealed class RpcCall
    {
        public string Name;
        public List<RpcParam> Params = new List<RpcParam>();
    }

    public sealed class RpcParam
    {
        public string Name;
        public bool IsOutput;
        public bool IsDefault;
        public SqlType Type;
        public object Value;
    }

    public sealed class ResultColumn
    {
        public string Name;
        public SqlType Type;
        public bool IsKey;
        public bool Hidden;
        public int BrowseTable;
        public string BaseColumn;
    }

    public sealed class ResultSet
    {
        public List<ResultColumn> Columns = new List<ResultColumn>();
        public List<object[]> Rows = new List<object[]>();
        public List<string> BrowseTables;
    }

    /// <summary>An error the client sees as a SqlException.</summary>
    public sealed class TsqlException : Exception
    {
        public int Number;
        public int Class = 16;
        public int State = 1;
        public string Procedure;
        public int Line = 1;

        public TsqlException(int number, string message) : base(message)
        {
            Number = number;
        }

        public TsqlException(int number, int cls, int state, string message) : base(message)
        {
            Number = number;
            Class = cls;
            State = state;
        }
    }
}
