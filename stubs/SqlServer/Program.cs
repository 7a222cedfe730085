// SqlServer stand-in: a stand-in for Microsoft SQL Server, for development and tests only.
// It speaks just enough of the TDS protocol (MS-TDS) for this project's System.Data.SqlClient
// use (prelogin without encryption, login, SQL batches, sp_executesql RPCs, transactions) and
// runs every statement on PostgreSQL through Npgsql, after a small T-SQL to PostgreSQL rewrite.
//
// Usage: dotnet SqlServer.dll <path to Web.config> <path to schema .sql>
// Listens on 127.0.0.1 at the port of the "ConnectionString" connection string of the
// Web.config; its Initial Catalog, lower-cased, is the PostgreSQL database (created on first
// start together with the tables of the schema file). PostgreSQL connection: env var N25175_PG,
// else Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres. Failed statements are
// logged to stderr; SQLSERVER_STANDIN_TRACE=1 also logs every statement and parameter type.
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Npgsql;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer <Web.config> <schema.sql>");
                return 2;
            }
            string connectionString = ReadConnectionString(args[0]);
            var sqlServer = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string dataSource = Get(sqlServer, "Data Source", "Server", "Address") ?? "";
            int comma = dataSource.IndexOf(',');
            int port = comma < 0 ? 1433 : int.Parse(dataSource.Substring(comma + 1).Trim());
            string catalog = Get(sqlServer, "Initial Catalog", "Database")
                ?? throw new InvalidOperationException("the connection string has no Initial Catalog");

            var pg = new NpgsqlConnectionStringBuilder(
                Environment.GetEnvironmentVariable("N25175_PG")
                ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");
            pg.Database = catalog.ToLowerInvariant();
            if (string.IsNullOrEmpty(pg.Options))
                pg.Options = "-c DateStyle=ISO,YMD"; // CAST(date AS varchar) gives yyyy-MM-dd
            // Only the loopback address is bound, so unlike a SQL Server instance, clients on
            // other machines cannot connect.
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                PrepareDatabase(pg, args[1]);
                listener.Start();
            }
            catch (Exception e) when (e is NpgsqlException || e is SocketException || e is IOException)
            {
                Console.Error.WriteLine($"SqlServer stand-in cannot start: {e.Message}");
                return 1;
            }
            var stopping = false;
            Action<PosixSignalContext> stop = ctx => { ctx.Cancel = true; stopping = true; listener.Stop(); };
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop);
            using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, stop);
            Console.WriteLine($"SqlServer stand-in listening on 127.0.0.1:{port}");

            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) when (stopping) { break; }
                catch (SocketException e) { Console.Error.WriteLine("accept: " + e.Message); continue; }
                var session = new TdsSession(client, pg.ConnectionString, catalog);
                new Thread(session.Run) { IsBackground = true, Name = "tds" }.Start();
            }
            Console.WriteLine("SqlServer stand-in stopped");
            return 0;
        }

        static string Get(DbConnectionStringBuilder b, params string[] keys)
        {
            foreach (string key in keys)
                if (b.TryGetValue(key, out object value) && value != null)
                    return value.ToString();
            return null;
        }

        static string ReadConnectionString(string webConfig)
        {
            var add = XDocument.Load(webConfig).Descendants("connectionStrings").Elements("add")
                .FirstOrDefault(e => (string)e.Attribute("name") == "ConnectionString");
            return (string)add?.Attribute("connectionString")
                ?? throw new InvalidOperationException("no connection string named ConnectionString in " + webConfig);
        }

        /// <summary>Creates the database when missing, and the tables when it has none.</summary>
        static void PrepareDatabase(NpgsqlConnectionStringBuilder pg, string schemaFile)
        {
            var admin = new NpgsqlConnectionStringBuilder(pg.ConnectionString) { Database = "postgres", Pooling = false };
            using (var conn = new NpgsqlConnection(admin.ConnectionString))
            {
                conn.Open();
                using var exists = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", conn);
                exists.Parameters.AddWithValue("name", pg.Database);
                if (exists.ExecuteScalar() == null)
                {
                    using var create = new NpgsqlCommand(
                        $"CREATE DATABASE \"{pg.Database.Replace("\"", "\"\"")}\" ENCODING 'UTF8' TEMPLATE template0", conn);
                    create.ExecuteNonQuery();
                    Console.WriteLine($"created database {pg.Database}");
                }
            }
            using (var conn = new NpgsqlConnection(pg.ConnectionString))
            {
                conn.Open();
                using var count = new NpgsqlCommand(
                    "SELECT count(*) FROM information_schema.tables WHERE table_schema = 'public'", conn);
                if ((long)count.ExecuteScalar() > 0)
                    return;
                using var tx = conn.BeginTransaction();
                string[] batches = Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$",
                    RegexOptions.Multiline | RegexOptions.IgnoreCase);
                foreach (string batch in batches.Where(b => b.Trim().Length > 0))
                {
                    using var cmd = new NpgsqlCommand(SchemaToPostgres(batch), conn, tx);
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
                Console.WriteLine($"created the tables of {schemaFile}");
            }
        }

        /// <summary>The T-SQL type names of the schema file, in PostgreSQL terms.</summary>
        public static string SchemaToPostgres(string ddl)
        {
            var ci = RegexOptions.IgnoreCase;
            ddl = Regex.Replace(ddl, @"\buniqueidentifier\b", "uuid", ci);
            ddl = Regex.Replace(ddl, @"\bn?varchar\s*\(\s*max\s*\)", "text", ci);
            ddl = Regex.Replace(ddl, @"\bnvarchar\b", "varchar", ci);
            // PostgreSQL timestamp keeps microseconds, while SQL Server datetime rounds to steps
            // of about 3 ms, so stored times can differ in their last digits.
            ddl = Regex.Replace(ddl, @"\bdatetime\b", "timestamp", ci);
            ddl = Regex.Replace(ddl, @"\bbit\b([^,\n]*?)\bDEFAULT\s+\(?\s*0\s*\)?", "boolean$1DEFAULT false", ci);
            ddl = Regex.Replace(ddl, @"\bbit\b([^,\n]*?)\bDEFAULT\s+\(?\s*1\s*\)?", "boolean$1DEFAULT true", ci);
            ddl = Regex.Replace(ddl, @"\bbit\b", "boolean", ci);
            ddl = Regex.Replace(ddl, @"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)", "GENERATED BY DEFAULT AS IDENTITY", ci);
            return ddl;
        }
    }

    /// <summary>The few T-SQL spellings this project uses that PostgreSQL writes differently.</summary>
    public static class Sql
    {
        enum Kind { Space, Word, String, Other }

        /// <summary>
        /// AS 'alias' becomes AS "alias", a + next to a string literal becomes ||, nvarchar
        /// becomes varchar. Everything else, @name parameters included, is passed through.
        /// </summary>
        public static string Translate(string sql)
        {
            var tokens = Lex(sql);
            var sb = new StringBuilder(sql.Length + 16);
            for (int i = 0; i < tokens.Count; i++)
            {
                var (kind, text) = tokens[i];
                int prev = Significant(tokens, i, -1), next = Significant(tokens, i, +1);
                if (kind == Kind.String && prev >= 0 && text.Length >= 2 && text.EndsWith("'")
                    && tokens[prev].Kind == Kind.Word && tokens[prev].Text.Equals("AS", StringComparison.OrdinalIgnoreCase))
                {
                    string alias = text.Substring(text.IndexOf('\'') + 1, text.Length - text.IndexOf('\'') - 2);
                    sb.Append('"').Append(alias.Replace("''", "'").Replace("\"", "\"\"")).Append('"');
                }
                else if (kind == Kind.Other && text == "+"
                    && ((prev >= 0 && tokens[prev].Kind == Kind.String) || (next >= 0 && tokens[next].Kind == Kind.String)))
                    sb.Append("||");
                else if (kind == Kind.Word && text.Equals("nvarchar", StringComparison.OrdinalIgnoreCase))
                    sb.Append("varchar");
                else
                    sb.Append(text);
            }
            return sb.ToString();
        }

        static int Significant(System.Collections.Generic.List<(Kind Kind, string Text)> tokens, int i, int step)
        {
            for (i += step; i >= 0 && i < tokens.Count; i += step)
                if (tokens[i].Kind != Kind.Space)
                    return i;
            return -1;
        }

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';

        /// <summary>
        /// Square brackets are lexed as single Other tokens and passed through, while SQL Server
        /// reads [name] as a quoted identifier.
        /// </summary>
        static System.Collections.Generic.List<(Kind Kind, string Text)> Lex(string s)
        {
            var list = new System.Collections.Generic.List<(Kind, string)>();
            int i = 0;
            while (i < s.Length)
            {
                int start = i;
                char c = s[i];
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    kind = Kind.Space;
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    kind = Kind.Space;
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    kind = Kind.Space;
                }
                else if (c == '\'' || c == '"' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    // a quoted string (also N'...') or identifier; a doubled quote stands for one
                    if (c != '\'' && c != '"') { i++; c = '\''; }
                    i++;
                    while (i < s.Length && !(s[i] == c && (i + 1 >= s.Length || s[i + 1] != c)))
                        i += s[i] == c ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    kind = c == '\'' ? Kind.String : Kind.Word;
                }
                else if (IsWordChar(c))
                {
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    kind = Kind.Word;
                }
                else
                {
                    i++;
                    kind = Kind.Other;
                }
                list.Add((kind, s.Substring(start, i - start)));
            }
            return list;
        }

        /// <summary>
        /// PostgreSQL folds unquoted names to lower case: give a result column the spelling of
        /// its first occurrence, as a whole identifier, in the statement. Unnamed columns
        /// (?column?) get no name, as in SQL Server.
        /// </summary>
        public static string RestoreName(string name, string statement)
        {
            if (name == "?column?")
                return "";
            for (int i = statement.IndexOf(name, StringComparison.OrdinalIgnoreCase); i >= 0;
                 i = statement.IndexOf(name, i + 1, StringComparison.OrdinalIgnoreCase))
            {
                int end = i + name.Length;
                if ((i == 0 || !IsWordChar(statement[i - 1])) && (end == statement.Length || !IsWordChar(statement[end])))
                    return statement.Substring(i, name.Length);
            }
            return name;
        }
    }
}
