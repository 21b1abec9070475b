// Stands in for SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe): only the members
// that the data layer (Scanner/Data) calls, handed on to Mono.Data.Sqlite (SQLite file).
// Stored forms: Guid as its text, bool as 0/1, DateTime as sortable text (DateFormat).
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection
    {
        internal readonly SqliteConnection Inner;

        /// <summary>Takes "DataSource=&lt;dir&gt;\Sync.sdf"; opens an existing file only, as SQL CE does.</summary>
        public SqlCeConnection(string connectionString)
        {
            // Only the text after the first '=' is read as the file path, trimmed and with
            // backslashes turned to slashes, unlike SQL CE, which parses each keyword; any further
            // key in the string here becomes part of the path.
            string path = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim().TrimEnd(';').Replace('\\', '/');
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true }.ToString());
        }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }
    }

    public sealed class SqlCeParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(new KeyValuePair<string, object>(parameterName.TrimStart('@'), value));
        }
    }

    public sealed class SqlCeCommand
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        public SqlCeCommand() { Parameters = new SqlCeParameterCollection(); }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public SqlCeConnection Connection { get; set; }
        public string CommandText { get; set; }
        /// <summary>
        /// CommandType is kept but never read, so a TableDirect command still runs its text as SQL,
        /// unlike SQL CE, which opens the named table.
        /// </summary>
        public CommandType CommandType { get; set; }
        public SqlCeParameterCollection Parameters { get; private set; }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand command = Build();
            return new SqlCeDataReader(command, command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build()) return command.ExecuteNonQuery();
        }

        /// <summary>SQL CE gives an int column or COUNT as Int32, SQLite as Int64.</summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand command = Build())
            {
                object value = command.ExecuteScalar();
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
                return value;
            }
        }

        private SqliteCommand Build()
        {
            string sql = ToSqlite(CommandText);
            SqliteCommand command = new SqliteCommand(sql, Connection.Inner);
            var bound = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Each @name in the text gets the value added under that name, whatever its case.
            foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
            {
                if (!bound.Add(m.Groups[1].Value)) continue;
                foreach (var p in Parameters.Values)
                {
                    if (string.Equals(p.Key, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    {
                        command.Parameters.Add(new SqliteParameter(m.Value, ToSqliteValue(p.Value)));
                        break;
                    }
                }
            }
            return command;
        }

        private static object ToSqliteValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Guid) return value.ToString();
            if (value is bool) return (bool)value ? 1L : 0L;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>Rewrites the T-SQL that 001 uses and SQLite does not take.</summary>
        internal static string ToSqlite(string sql)
        {
            // SELECT TOP (n) ... -> SELECT ... LIMIT n
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(\s*(-?\d+)\s*\)", RegexOptions.IgnoreCase);
            if (top.Success) sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            // convert(int, x) / convert(nvarchar(16), x) -> CAST(x AS INTEGER / TEXT)
            sql = RewriteCalls(sql, "convert", a => "CAST(" + a[1] + " AS " + (a[0].Trim().ToLowerInvariant().EndsWith("int") ? "INTEGER" : "TEXT") + ")");
            // T-SQL's Substring counts a start below 1 against the length; substr counts it from the end.
            sql = RewriteCalls(sql, "Substring", a => "substr(" + a[0] + ", max(" + a[1] + ", 1), " + a[2] + " + min(" + a[1] + ", 1) - 1)");
            return Regex.Replace(sql, @"\bLen\s*\(", "length(", RegexOptions.IgnoreCase);
        }

        /// <summary>Replaces each call name(args) with form(args); args split at top-level commas.</summary>
        private static string RewriteCalls(string sql, string name, Func<string[], string> form)
        {
            var call = new Regex(@"\b" + name + @"\s*\(", RegexOptions.IgnoreCase);
            for (Match m = call.Match(sql); m.Success; m = call.Match(sql))
            {
                var args = new List<string>();
                int depth = 0, start = m.Index + m.Length, i = start;
                for (; depth >= 0; i++)
                {
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')') depth--;
                    if (depth < 0 || (sql[i] == ',' && depth == 0)) { args.Add(sql.Substring(start, i - start)); start = i + 1; }
                }
                sql = sql.Substring(0, m.Index) + form(args.ToArray()) + sql.Substring(i);
            }
            return sql;
        }
    }

    public sealed class SqlCeDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            this.command = command;
            this.inner = inner;
        }

        public bool Read() { return inner.Read(); }

        /// <summary>May be called more than once.</summary>
        public void Close()
        {
            if (inner.IsClosed) return;
            inner.Close();
            command.Dispose();
        }

        public bool IsDBNull(int i) { return inner.IsDBNull(i); }

        /// <summary>Throws for a missing column, as SQL CE does.</summary>
        public int GetOrdinal(string name)
        {
            for (int i = 0; i < inner.FieldCount; i++)
                if (string.Equals(inner.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// These getters convert whatever SQLite returns, so GetInt32 on a text value "5" gives 5,
        /// where SQL CE's reader throws InvalidCastException for a column of another type.
        /// </summary>
        public int GetInt32(int i) { return Convert.ToInt32(inner.GetValue(i), CultureInfo.InvariantCulture); }
        public long GetInt64(int i) { return Convert.ToInt64(inner.GetValue(i), CultureInfo.InvariantCulture); }
        public string GetString(int i) { return Convert.ToString(inner.GetValue(i), CultureInfo.InvariantCulture); }
        public bool GetBoolean(int i) { return Convert.ToBoolean(inner.GetValue(i), CultureInfo.InvariantCulture); }

        public DateTime GetDateTime(int i)
        {
            object value = inner.GetValue(i);
            return value is DateTime ? (DateTime)value : DateTime.Parse((string)value, CultureInfo.InvariantCulture);
        }

        public Guid GetGuid(int i)
        {
            object value = inner.GetValue(i);
            return value is Guid ? (Guid)value : new Guid((string)value);
        }
    }
}
