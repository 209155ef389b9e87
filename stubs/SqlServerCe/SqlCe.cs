// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which no package registry serves.
// SqlCeConnection, SqlCeCommand, SqlCeParameter and SqlCeDataReader hand every call on to
// System.Data.SQLite, so the programs (001 DataAnalysisSupport, 033 TendencyAnalysis) read an SQLite
// file in place of an .sdf file. Only the members those programs call are here.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    /// <summary>A connection to an SQLite file, opened from an SQL CE connection string.</summary>
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SQLiteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            Inner = new SQLiteConnection(ToSQLite(connectionString));
        }

        /// <summary>
        /// Keeps the data source of an SQL CE connection string ("Data Source=x.sdf;Password=...;Max Database
        /// Size=...") and drops the keys SQLite has no use for (an SQLite test file has no password).
        /// </summary>
        static string ToSQLite(string connectionString)
        {
            var ce = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
            object source = null;
            foreach (var key in new[] { "Data Source", "DataSource" })
                if (ce.TryGetValue(key, out source)) break;
            var lite = new SQLiteConnectionStringBuilder { DataSource = Convert.ToString(source) };
            lite["FailIfMissing"] = true;
            return lite.ConnectionString;
        }

        public ConnectionState State => Inner.State;

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    /// <summary>A named parameter; SQL CE writes them as @name like SQLite does.</summary>
    public sealed class SqlCeParameter
    {
        public SqlCeParameter() { }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class SqlCeParameterCollection
    {
        readonly SQLiteCommand command;

        internal SqlCeParameterCollection(SQLiteCommand command) { this.command = command; }

        public int Count => command.Parameters.Count;

        public void Add(SqlCeParameter parameter) =>
            command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);

        public void AddRange(SqlCeParameter[] parameters)
        {
            foreach (var p in parameters) Add(p);
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlCeParameter(parameterName, value);
            Add(p);
            return p;
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        readonly SQLiteCommand inner;

        public SqlCeCommand() : this(null, null) { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            inner = new SQLiteCommand(commandText, connection?.Inner);
            Parameters = new SqlCeParameterCollection(inner);
        }

        public string CommandText
        {
            get => inner.CommandText;
            set => inner.CommandText = value;
        }

        public SqlCeParameterCollection Parameters { get; }

        public SqlCeDataReader ExecuteReader() => new SqlCeDataReader(inner.ExecuteReader());

        public int ExecuteNonQuery() => inner.ExecuteNonQuery();

        public object ExecuteScalar() => inner.ExecuteScalar();

        public void Dispose() => inner.Dispose();
    }

    /// <summary>Forward-only reader over the rows of an SQLite query.</summary>
    public sealed class SqlCeDataReader : IDisposable
    {
        readonly SQLiteDataReader inner;

        internal SqlCeDataReader(SQLiteDataReader inner) { this.inner = inner; }

        public int FieldCount => inner.FieldCount;

        public bool HasRows => inner.HasRows;

        public bool IsClosed => inner.IsClosed;

        public object this[int ordinal] => inner[ordinal];

        public object this[string name] => inner[name];

        public bool Read() => inner.Read();

        public int GetValues(object[] values) => inner.GetValues(values);

        public bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);

        public string GetName(int ordinal) => inner.GetName(ordinal);

        public int GetOrdinal(string name) => inner.GetOrdinal(name);

        public void Close() => inner.Close();

        public void Dispose() => inner.Dispose();
    }
}
