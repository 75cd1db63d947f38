// Stand-in for the SQL Server Compact 3.5 ADO.NET provider, which LINQ to SQL opens for a data
// source ending in .sdf. It runs LINQ to SQL's commands on a SQLite file through Mono.Data.Sqlite,
// rewriting the SQL Server forms that SQLite lacks.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();
        /// <summary>
        /// Only connections are made here; the other factory methods keep DbProviderFactory's
        /// defaults, which return null, unlike SQL Server Compact's factory, which also creates
        /// commands and parameters.
        /// </summary>
        public override DbConnection CreateConnection() => new SqlCeConnection();
    }

    public sealed class SqlCeConnection : DbConnection
    {
        internal SqliteConnection Inner = new SqliteConnection();
        string connectionString;

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; Inner.ConnectionString = value + ";BinaryGUID=False"; }
        }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbCommand CreateDbCommand() => new SqlCeCommand { Connection = this };
        protected override DbTransaction BeginDbTransaction(IsolationLevel level)
        {
            return new SqlCeTransaction(this, Inner.BeginTransaction(level));
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
    }

    public sealed class SqlCeCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();
        SqlCeConnection connection;
        SqlCeTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; inner.Connection = connection == null ? null : connection.Inner; }
        }
        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlCeTransaction)value; inner.Transaction = transaction == null ? null : transaction.Inner; }
        }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, unlike SQL Server Compact, which prepares the command
        /// on the data source.
        /// </summary>
        public override void Prepare() { }

        SqliteCommand Ready()
        {
            // Every execution rewrites CommandText into SQLite's dialect before running it,
            // whereas SQL Server Compact runs the text as given; CommandText itself keeps the
            // unrewritten SQL.
            inner.CommandText = Rewrite(CommandText);
            return inner;
        }
        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public override object ExecuteScalar() => Ready().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(Ready().ExecuteReader(behavior));
        }

        /// <summary>
        /// Drops the [dbo]. schema, turns @@IDENTITY into last_insert_rowid() and each
        /// CONVERT(type,expr) into CAST(expr AS type).
        /// </summary>
        static string Rewrite(string sql)
        {
            sql = sql.Replace("[dbo].", "").Replace("@@IDENTITY", "last_insert_rowid()");
            int start;
            while ((start = sql.IndexOf("CONVERT(", StringComparison.Ordinal)) >= 0)
            {
                int depth = 0, comma = -1, end = start + 7;
                for (; ; end++)
                {
                    char c = sql[end];
                    if (c == '(') depth++;
                    else if (c == ')' && --depth == 0) break;
                    else if (c == ',' && depth == 1 && comma < 0) comma = end;
                }
                string type = sql.Substring(start + 8, comma - start - 8);
                string expr = sql.Substring(comma + 1, end - comma - 1);
                sql = sql.Substring(0, start) + "CAST(" + expr + " AS " + type + ")" + sql.Substring(end + 1);
            }
            return sql;
        }
    }

    public sealed class SqlCeDataReader : DbDataReader
    {
        readonly SqliteDataReader r;

        internal SqlCeDataReader(SqliteDataReader reader) => r = reader;
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override object this[int i] => r[i];
        public override object this[string name] => r[name];
        public override void Close() => r.Close();
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override IEnumerator GetEnumerator() => r.GetEnumerator();
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override object GetValue(int i) => r.GetValue(i);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long offset, byte[] buffer, int at, int length) => r.GetBytes(i, offset, buffer, at, length);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long offset, char[] buffer, int at, int length) => r.GetChars(i, offset, buffer, at, length);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetString(int i) => r.GetString(i);
    }
}
