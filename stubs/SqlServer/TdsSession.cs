// One TDS client connection of the SqlServer stand-in (see Program.cs), following MS-TDS 7.4.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    /// <summary>Serves one TDS client on its own thread with its own NpgsqlConnection.</summary>
    sealed class TdsSession
    {
        // message (packet) types
        const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        // tokens
        const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF,
            ReturnStatus = 0x79, LoginAck = 0xAD;
        // DONE status bits
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        const ushort SelectCommand = 0xC1;
        const ushort SpExecuteSql = 10;
        const string StatementSavepoint = "tds_statement";
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General CI_AS
        static readonly DateTime Day1900 = new DateTime(1900, 1, 1);
        static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_TRACE") == "1";
        static int lastSpid = 50;
        static long lastTransaction;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly string pgConnectionString, database;
        readonly int spid = Interlocked.Increment(ref lastSpid);
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        long txDescriptor;
        int packetSize = 4096;

        public TdsSession(TcpClient client, string pgConnectionString, string database)
        {
            this.client = client;
            stream = client.GetStream();
            this.pgConnectionString = pgConnectionString;
            this.database = database;
        }

        public void Run()
        {
            try
            {
                using (client)
                using (pg = new NpgsqlConnection(pgConnectionString))
                {
                    while (ReadMessage(out byte type, out byte status, out byte[] message))
                    {
                        var reply = new TokenWriter();
                        int newPacketSize = packetSize;
                        bool close = false;
                        try
                        {
                            // RESETCONNECTION (pooled connection reused) ends an open transaction,
                            // unless RESETCONNECTIONSKIPTRAN is also set
                            if ((status & 0x18) == 0x08 && tx != null)
                                EndTransaction(commit: false);
                            switch (type)
                            {
                                case PreLogin: WritePreLogin(reply); break;
                                case Login7:
                                    try { newPacketSize = Login(reply, message); }
                                    catch (Exception e)
                                    {
                                        reply = new TokenWriter();
                                        reply.Error(18456, "Login failed: PostgreSQL: " + e.Message);
                                        reply.Done(Done, DoneError, 0, 0);
                                        close = true;
                                    }
                                    break;
                                case SqlBatch: Batch(reply, message); break;
                                case Rpc: Procedure(reply, message); break;
                                case TransactionManager: Transaction(reply, message); break;
                                // An attention is acknowledged without cancelling anything,
                                // because each request runs to its end before the next message is
                                // read, whereas SQL Server cancels the request still running.
                                case Attention: reply.Done(Done, DoneAttention, 0, 0); break;
                                default: throw new NotSupportedException($"TDS message type {type} is not supported");
                            }
                        }
                        catch (Exception e) when (e is not IOException && e is not SocketException)
                        {
                            Console.Error.WriteLine($"[{spid}] {e.GetType().Name}: {e.Message}");
                            reply = new TokenWriter();
                            reply.Error(50000, e.Message);
                            reply.Done(Done, DoneError, 0, 0);
                        }
                        Send(reply.ToArray());
                        packetSize = newPacketSize;
                        if (close)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                if (e is not IOException && e is not SocketException && e is not ObjectDisposedException)
                    Console.Error.WriteLine($"[{spid}] connection dropped: {e}");
                // else the client went away; closing the NpgsqlConnection rolls back an open transaction
            }
        }

        // ---- packets ----

        bool ReadMessage(out byte type, out byte status, out byte[] message)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            message = null;
            for (bool first = true; ; first = false)
            {
                if (stream.ReadAtLeast(header, 8, throwOnEndOfStream: false) < 8)
                    return false;
                if (first)
                {
                    type = header[0];
                    status = header[1];
                }
                var data = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(data);
                body.Write(data);
                if ((header[1] & 0x01) != 0) // end of message
                    break;
            }
            message = body.ToArray();
            return true;
        }

        void Send(byte[] data)
        {
            var packet = new byte[packetSize];
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - offset);
                bool last = offset + n == data.Length;
                packet[0] = Reply;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = id++;
                packet[7] = 0;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, n + 8);
                offset += n;
            } while (offset < data.Length);
        }

        // ---- prelogin and login ----

        void WritePreLogin(TokenWriter w)
        {
            var options = new (byte Token, byte[] Data)[]
            {
                (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),                  // VERSION 15.0.2000
                (1, new byte[] { 2 }),                                         // ENCRYPTION: not supported
                (2, new byte[] { 0 }),                                         // INSTOPT
                (3, BitConverter.GetBytes(Environment.CurrentManagedThreadId)), // THREADID
                (4, new byte[] { 0 }),                                         // MARS off
            };
            int offset = options.Length * 5 + 1;
            foreach (var (token, data) in options)
            {
                w.Byte(token);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(data.Length >> 8)); w.Byte((byte)data.Length);
                offset += data.Length;
            }
            w.Byte(0xFF);
            foreach (var (_, data) in options)
                w.Bytes(data);
        }

        int Login(TokenWriter w, byte[] login)
        {
            int requested = BitConverter.ToInt32(login, 8);
            int size = requested < 512 || requested > 32767 ? 4096 : requested;
            // The user name and password in the LOGIN7 record are never read, so only the
            // PostgreSQL connection string decides whether login succeeds, unlike SQL Server,
            // which checks those credentials.
            pg.Open();
            // The database named in LOGIN7 is ignored: the reply always reports the configured
            // database, with master as the old value, where SQL Server switches to the database
            // the client asked for.
            w.EnvChange(1, TokenWriter.BVarChar(database), TokenWriter.BVarChar("master"));
            w.EnvChange(4, TokenWriter.BVarChar(size.ToString()), TokenWriter.BVarChar("4096"));
            w.EnvChange(7, TokenWriter.BVarByte(Collation), TokenWriter.BVarByte(null));
            var ack = new TokenWriter();
            ack.Byte(1);                                    // interface: T-SQL
            // This is the same TDS version whatever version the client's LOGIN7 asked for, while
            // SQL Server acknowledges a version that depends on the client's request.
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            ack.Bytes(TokenWriter.BVarChar("Microsoft SQL Server"));
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            w.Byte(LoginAck);
            w.UShort(ack.Length);
            w.Bytes(ack.ToArray());
            w.Done(Done, 0, 0, 0);
            return size;
        }

        // ---- requests ----

        static int SkipAllHeaders(byte[] message) => BitConverter.ToInt32(message, 0);

        void Batch(TokenWriter w, byte[] message)
        {
            int start = SkipAllHeaders(message);
            Execute(w, Encoding.Unicode.GetString(message, start, message.Length - start), null, rpc: false);
        }

        /// <summary>An RPC request: only sp_executesql (statement, declarations, values).</summary>
        void Procedure(TokenWriter w, byte[] message)
        {
            var r = new Reader(message, SkipAllHeaders(message));
            int nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? "#" + r.UShort() : r.Unicode(nameLength);
            if (procedure != "#" + SpExecuteSql && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException($"only sp_executesql is supported, not procedure {procedure}");
            r.UShort(); // option flags
            string statement = null;
            var parameters = new List<NpgsqlParameter>();
            for (int index = 0; r.More; index++)
            {
                string name = r.Unicode(r.Byte());
                r.Byte(); // status flags
                var type = TypeInfo.Read(r);
                if (Trace) Console.Error.WriteLine($"[{spid}]   {name} type 0x{type.Type:X2} length {type.Length} scale {type.Scale}");
                byte[] value = type.ReadValue(r);
                if (index == 0)
                    statement = value == null ? "" : Encoding.Unicode.GetString(value);
                else if (index > 1) // index 1 holds the declarations; the TYPE_INFO says enough
                    parameters.Add(type.ToParameter(name, value));
            }
            Execute(w, statement ?? "", parameters, rpc: true);
        }

        void Transaction(TokenWriter w, byte[] message)
        {
            var r = new Reader(message, SkipAllHeaders(message));
            int request = r.UShort();
            switch (request)
            {
                case 5: // begin
                    // Isolation levels 1 and 2 both give ReadCommitted, and snapshot gives
                    // RepeatableRead, whereas SQL Server runs READ UNCOMMITTED and SNAPSHOT as
                    // levels of their own.
                    var isolation = r.Byte() switch
                    {
                        3 => IsolationLevel.RepeatableRead,
                        4 => IsolationLevel.Serializable,
                        5 => IsolationLevel.RepeatableRead, // snapshot
                        _ => IsolationLevel.ReadCommitted,
                    };
                    if (tx != null)
                        throw new InvalidOperationException("a transaction is already open on this connection");
                    tx = pg.BeginTransaction(isolation);
                    txDescriptor = Interlocked.Increment(ref lastTransaction);
                    w.EnvChange(8, TokenWriter.BVarByte(BitConverter.GetBytes(txDescriptor)), TokenWriter.BVarByte(null));
                    break;
                case 7: // commit
                case 8: // rollback, to a savepoint when named
                    string name = r.Unicode(r.Byte());
                    if (tx == null)
                        throw new InvalidOperationException("there is no open transaction");
                    if (request == 8 && name.Length > 0)
                    {
                        tx.Rollback(name);
                        break;
                    }
                    EndTransaction(commit: request == 7);
                    w.EnvChange((byte)(request == 7 ? 9 : 10), TokenWriter.BVarByte(null),
                        TokenWriter.BVarByte(BitConverter.GetBytes(txDescriptor)));
                    break;
                case 9: // save
                    if (tx == null)
                        throw new InvalidOperationException("there is no open transaction");
                    tx.Save(r.Unicode(r.Byte()));
                    break;
                default:
                    throw new NotSupportedException($"transaction manager request {request} is not supported");
            }
            w.Done(Done, 0, 0, 0);
        }

        void EndTransaction(bool commit)
        {
            try
            {
                if (commit) tx.Commit(); else tx.Rollback();
            }
            finally
            {
                tx.Dispose();
                tx = null;
            }
        }

        /// <summary>Runs one statement and writes its result; after an RPC also the procedure's end.</summary>
        void Execute(TokenWriter w, string statement, List<NpgsqlParameter> parameters, bool rpc)
        {
            byte done = rpc ? DoneInProc : Done;
            ushort more = rpc ? DoneMore : (ushort)0;
            bool failed = false;
            string trimmed = statement.Trim();
            // A batch whose trimmed text begins with SET is answered with a bare DONE and not run
            // at all, whereas SQL Server applies SET options to the session.
            if (trimmed.Length == 0 || trimmed.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
                w.Done(done, more, 0, 0); // e.g. SET options: nothing to do here
            else
            {
                string sql = Sql.Translate(statement);
                if (Trace) Console.Error.WriteLine($"[{spid}] {sql}");
                var result = new TokenWriter(); // written out only when the statement succeeds
                try
                {
                    using var cmd = new NpgsqlCommand(sql, pg, tx);
                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters.ToArray());
                    // a failing statement must not spoil the transaction, as in SQL Server
                    tx?.Save(StatementSavepoint);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.FieldCount == 0)
                            result.Done(done, (ushort)(more | DoneCount), 0, Math.Max(reader.RecordsAffected, 0));
                        else
                            WriteRows(result, reader, statement, done, more);
                    }
                    tx?.Release(StatementSavepoint);
                    w.Bytes(result.ToArray());
                }
                catch (Exception e) when (e is not IOException && e is not SocketException)
                {
                    failed = true;
                    try { tx?.Rollback(StatementSavepoint); } catch (Exception) { }
                    string text = e is PostgresException pe ? pe.MessageText : e.Message;
                    Console.Error.WriteLine($"[{spid}] {text}\n    in: {sql}");
                    w.Error(ErrorNumber(e), text);
                    w.Done(done, (ushort)(more | DoneError), 0, 0);
                }
            }
            if (rpc)
            {
                w.Byte(ReturnStatus);
                w.Int(failed ? -6 : 0);
                w.Done(DoneProc, failed ? DoneError : (ushort)0, 0, 0);
            }
        }

        /// <summary>SQL Server's numbers for the errors code may look at.</summary>
        static int ErrorNumber(Exception e) => (e as PostgresException)?.SqlState switch
        {
            "23505" => 2627, // unique key violation
            "23503" => 547,  // foreign key violation
            "23502" => 515,  // NULL into NOT NULL column
            "22001" => 8152, // string too long
            "42P01" => 208,  // invalid object name
            "42703" => 207,  // invalid column name
            "42601" => 102,  // syntax error
            _ => 50000,
        };

        // ---- results ----

        enum Column { Guid, Int, Bit, DateTime, Date, Float, Text }

        static Column ColumnOf(string pgType) => pgType switch
        {
            "uuid" => Column.Guid,
            "smallint" or "integer" or "bigint" => Column.Int,
            "boolean" => Column.Bit,
            "date" => Column.Date,
            "real" or "double precision" => Column.Float,
            _ when pgType.StartsWith("timestamp") => Column.DateTime,
            _ when pgType.StartsWith("numeric") || pgType == "money" => Column.Float,
            _ => Column.Text,
        };

        static void WriteRows(TokenWriter w, NpgsqlDataReader reader, string statement, byte done, ushort more)
        {
            int count = reader.FieldCount;
            var columns = new Column[count];
            w.Byte(ColMetadata);
            w.UShort(count);
            for (int i = 0; i < count; i++)
            {
                columns[i] = ColumnOf(reader.GetDataTypeName(i));
                w.UInt(0);    // user type
                w.UShort(1);  // flags: nullable
                switch (columns[i])
                {
                    case Column.Guid: w.Byte(0x24); w.Byte(16); break;
                    case Column.Int: w.Byte(0x26); w.Byte(4); break;   // INTN 4, also for bigint (COUNT(*))
                    case Column.Bit: w.Byte(0x68); w.Byte(1); break;
                    case Column.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    case Column.Date: w.Byte(0x28); break;
                    // numeric and money columns go out as 8-byte FLOAT, so their values arrive as
                    // doubles, unlike SQL Server, which sends DECIMAL and MONEY types with exact
                    // values.
                    case Column.Float: w.Byte(0x6D); w.Byte(8); break;
                    default: w.Byte(0xE7); w.UShort(8000); w.Bytes(Collation); break;
                }
                w.Bytes(TokenWriter.BVarChar(Sql.RestoreName(reader.GetName(i), statement)));
            }
            long rows = 0;
            while (reader.Read())
            {
                rows++;
                w.Byte(Row);
                for (int i = 0; i < count; i++)
                    WriteValue(w, columns[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
            }
            w.Done(done, (ushort)(more | DoneCount), SelectCommand, rows);
        }

        static void WriteValue(TokenWriter w, Column column, object value)
        {
            if (value is DateOnly dateOnly)
                value = dateOnly.ToDateTime(TimeOnly.MinValue);
            if (value == null)
            {
                if (column == Column.Text) w.UShort(0xFFFF); else w.Byte(0);
                return;
            }
            switch (column)
            {
                case Column.Guid: w.Byte(16); w.Bytes(((Guid)value).ToByteArray()); break;
                case Column.Int: w.Byte(4); w.Int(Convert.ToInt32(value)); break;
                case Column.Bit: w.Byte(1); w.Byte((byte)((bool)value ? 1 : 0)); break;
                case Column.Float: w.Byte(8); w.Double(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case Column.DateTime:
                    {
                        var t = (DateTime)value;
                        int days = (t.Date - Day1900).Days;
                        long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        w.Byte(8); w.Int(days); w.UInt((uint)ticks);
                        break;
                    }
                case Column.Date:
                    {
                        int days = (int)(((DateTime)value).Date.Ticks / TimeSpan.TicksPerDay);
                        w.Byte(3); w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                        break;
                    }
                default:
                    {
                        string s = value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
                        byte[] bytes = Encoding.Unicode.GetBytes(s);
                        if (bytes.Length > 0xFFFE)
                            throw new InvalidOperationException("a text value longer than 32767 characters cannot be sent");
                        w.UShort(bytes.Length); w.Bytes(bytes);
                        break;
                    }
            }
        }
    }

    /// <summary>The TYPE_INFO of an RPC parameter, its value, and the matching Npgsql parameter.</summary>
    sealed class TypeInfo
    {
        public byte Type;
        public int Length; // fixed length, or the maximum length of a variable-length type
        public byte Scale;
        bool fixedLength, ushortLength;

        public static TypeInfo Read(Reader r)
        {
            var t = new TypeInfo { Type = r.Byte() };
            switch (t.Type)
            {
                case 0x1F: t.fixedLength = true; break;                             // NULL
                case 0x30: case 0x32: t.fixedLength = true; t.Length = 1; break;    // TINYINT, BIT
                case 0x34: t.fixedLength = true; t.Length = 2; break;               // SMALLINT
                case 0x38: case 0x3A: case 0x3B: case 0x7A:                         // INT, SMALLDATETIME, REAL, SMALLMONEY
                    t.fixedLength = true; t.Length = 4; break;
                case 0x7F: case 0x3C: case 0x3D: case 0x3E:                         // BIGINT, MONEY, DATETIME, FLOAT
                    t.fixedLength = true; t.Length = 8; break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:   // GUID, INTN, BITN, FLTN, MONEYN, DATETIMN
                    t.Length = r.Byte(); break;
                case 0x6A: case 0x6C:                                               // DECIMALN, NUMERICN
                    t.Length = r.Byte(); r.Byte(); t.Scale = r.Byte(); break;
                case 0x28: break;                                                   // DATEN
                case 0x29: case 0x2A: case 0x2B: t.Scale = r.Byte(); break;         // TIMEN, DATETIME2N, DATETIMEOFFSETN
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:                         // NVARCHAR, NCHAR, VARCHAR, CHAR
                    t.ushortLength = true; t.Length = r.UShort(); r.Bytes(5); break;
                case 0xA5: case 0xAD:                                               // VARBINARY, BINARY
                    t.ushortLength = true; t.Length = r.UShort(); break;
                default: throw new NotSupportedException($"TDS parameter type 0x{t.Type:X2} is not supported");
            }
            return t;
        }

        /// <summary>The value's bytes, null for NULL.</summary>
        public byte[] ReadValue(Reader r)
        {
            if (fixedLength)
                return Type == 0x1F ? null : r.Bytes(Length);
            if (ushortLength && Length == 0xFFFF)
            {
                // PLP: total length (all ones for NULL), then chunks, ending with an empty one
                if (r.ULong() == ulong.MaxValue)
                    return null;
                var all = new MemoryStream();
                for (int n = (int)r.UInt(); n > 0; n = (int)r.UInt())
                    all.Write(r.Bytes(n));
                return all.ToArray();
            }
            int length = ushortLength ? r.UShort() : r.Byte();
            return (ushortLength ? length == 0xFFFF : length == 0) ? null : r.Bytes(length);
        }

        public NpgsqlParameter ToParameter(string name, byte[] v)
        {
            (NpgsqlDbType type, object value) = Type switch
            {
                0x30 or 0x34 or 0x38 or 0x7F or 0x26 =>
                    (Length == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer, v == null ? null : v.Length switch
                    {
                        1 => (object)(int)v[0],
                        2 => (int)BitConverter.ToInt16(v),
                        4 => BitConverter.ToInt32(v),
                        _ => BitConverter.ToInt64(v),
                    }),
                0x32 or 0x68 => (NpgsqlDbType.Boolean, v == null ? null : v[0] != 0),
                0x24 => (NpgsqlDbType.Uuid, v == null ? null : new Guid(v)),
                0x3B or 0x3E or 0x6D => (NpgsqlDbType.Double, v == null ? null :
                    v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v)),
                0x3C or 0x7A or 0x6E => (NpgsqlDbType.Numeric, v == null ? null : v.Length == 4
                    ? BitConverter.ToInt32(v) / 10000m
                    : ((long)BitConverter.ToInt32(v) << 32 | BitConverter.ToUInt32(v, 4)) / 10000m),
                0x6A or 0x6C => (NpgsqlDbType.Numeric, v == null ? null :
                    (decimal)new BigInteger(v.AsSpan(1), isUnsigned: true) / Pow10(Scale) * (v[0] == 1 ? 1 : -1)),
                0x3A or 0x3D or 0x6F => (NpgsqlDbType.Timestamp, v == null ? null : v.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (double)TimeSpan.TicksPerSecond / 300))),
                0x28 => (NpgsqlDbType.Date, v == null ? null : Date(v, 0)),
                0x29 => (NpgsqlDbType.Time, v == null ? null : Time(v)),
                0x2A => (NpgsqlDbType.Timestamp, v == null ? null : Date(v, v.Length - 3) + Time(v)),
                0x2B => (NpgsqlDbType.TimestampTz, v == null ? null :
                    DateTime.SpecifyKind(Date(v, v.Length - 5) + Time(v), DateTimeKind.Utc)),
                0xA7 or 0xAF => (NpgsqlDbType.Text, v == null ? null : Encoding.Latin1.GetString(v)),
                0xA5 or 0xAD => (NpgsqlDbType.Bytea, v),
                _ => (NpgsqlDbType.Text, v == null ? null : Encoding.Unicode.GetString(v)),
            };
            // a NULL string may go into a column of any type, as SQL Server converts it
            if (value == null && type == NpgsqlDbType.Text)
                type = NpgsqlDbType.Unknown;
            return new NpgsqlParameter(name, type) { Value = value ?? DBNull.Value };
        }

        static decimal Pow10(int n) => n == 0 ? 1m : 10m * Pow10(n - 1);

        static DateTime Date(byte[] v, int at) => new DateTime((v[at] | v[at + 1] << 8 | v[at + 2] << 16) * TimeSpan.TicksPerDay);

        /// <summary>TIME(Scale): an integer count of 10^-Scale seconds, in the first bytes of v.</summary>
        TimeSpan Time(byte[] v)
        {
            int n = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
            long units = 0;
            for (int i = n - 1; i >= 0; i--)
                units = units << 8 | v[i];
            for (int s = Scale; s < 7; s++)
                units *= 10;
            return TimeSpan.FromTicks(units);
        }
    }

    /// <summary>Little-endian reading of a request.</summary>
    sealed class Reader
    {
        readonly byte[] data;
        int pos;

        public Reader(byte[] data, int pos) { this.data = data; this.pos = pos; }
        public bool More => pos < data.Length;
        public byte Byte() => data[pos++];
        public int UShort() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
        public uint UInt() { pos += 4; return BitConverter.ToUInt32(data, pos - 4); }
        public ulong ULong() { pos += 8; return BitConverter.ToUInt64(data, pos - 8); }
        public byte[] Bytes(int n) { pos += n; return data.AsSpan(pos - n, n).ToArray(); }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    }

    /// <summary>Little-endian writing of a reply's tokens.</summary>
    sealed class TokenWriter
    {
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter w;

        public TokenWriter() { w = new BinaryWriter(buffer); }
        public int Length => (int)buffer.Length;
        public byte[] ToArray() { w.Flush(); return buffer.ToArray(); }
        public void Byte(byte b) => w.Write(b);
        public void Bytes(byte[] b) => w.Write(b);
        public void UShort(int v) => w.Write((ushort)v);
        public void Int(int v) => w.Write(v);
        public void UInt(uint v) => w.Write(v);
        public void Double(double v) => w.Write(v);

        public static byte[] BVarChar(string s)
        {
            var bytes = new byte[1 + s.Length * 2];
            bytes[0] = (byte)s.Length;
            Encoding.Unicode.GetBytes(s, 0, s.Length, bytes, 1);
            return bytes;
        }

        public static byte[] BVarByte(byte[] b)
        {
            var bytes = new byte[1 + (b?.Length ?? 0)];
            bytes[0] = (byte)(b?.Length ?? 0);
            b?.CopyTo(bytes, 1);
            return bytes;
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(1 + newValue.Length + oldValue.Length);
            Byte(type);
            Bytes(newValue);
            Bytes(oldValue);
        }

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            w.Write(rows);
        }

        public void Error(int number, string message)
        {
            if (message.Length > 4000)
                message = message.Substring(0, 4000);
            var server = BVarChar("SqlServerStandIn");
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4);
            Int(number);
            // State, severity class, server name and line number are fixed values here, while SQL
            // Server reports the values that belong to each error.
            Byte(1);  // state
            Byte(16); // class: an error the user can correct
            UShort(message.Length);
            Bytes(Encoding.Unicode.GetBytes(message));
            Bytes(server);
            Byte(0);  // procedure name
            Int(1);   // line number
        }
    }
}
