// Stand-in for SQL Server Compact's SqlCeConnection. It accepts a SQL CE connection string
// ("Data Source='x.sdf';File Mode='Read Only';...") and opens the file with SQLite: "Read Only" opens it
// read-only, every other mode read-write; a missing file fails as with SQL CE. LINQ to SQL recognises
// the type by its full name and then speaks SQL CE's dialect, which SqlCeCommand hands on to SQLite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;
        private SqliteConnection _inner;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                _inner = new SqliteConnection(ToSqlite(value, false));
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return DataSourceOf(_connectionString); }
        }

        public override string ServerVersion
        {
            get { return _inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _inner == null ? ConnectionState.Closed : _inner.State; }
        }

        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        internal SqlCeTransaction CurrentTransaction { get; set; }

        public override void Open()
        {
            try
            {
                _inner.Open();
                using (var pragma = _inner.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA foreign_keys = ON";
                    pragma.ExecuteNonQuery();
                }
            }
            catch (SqliteException e)
            {
                throw new SqlCeException("The database file cannot be opened: " + DataSource, e);
            }
        }

        public override void Close()
        {
            CurrentTransaction = null;
            _inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            try
            {
                CurrentTransaction = new SqlCeTransaction(this, _inner.BeginTransaction(IsolationLevel.Serializable));
                return CurrentTransaction;
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _inner != null)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The SQL CE file name of a connection string ("Data Source" or "DataSource").</summary>
        internal static string DataSourceOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            object value;
            if (builder.TryGetValue("Data Source", out value) || builder.TryGetValue("DataSource", out value))
            {
                return (string)value;
            }
            return string.Empty;
        }

        /// <summary>Turns a SQL CE connection string into a SQLite one; create allows a new file.</summary>
        internal static string ToSqlite(string connectionString, bool create)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            object fileMode;
            bool readOnly = builder.TryGetValue("File Mode", out fileMode)
                            && string.Equals(((string)fileMode).Trim(), "Read Only", StringComparison.OrdinalIgnoreCase);
            var sqlite = new SqliteConnectionStringBuilder
            {
                DataSource = DataSourceOf(connectionString),
                Mode = readOnly ? SqliteOpenMode.ReadOnly : create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite,
                Pooling = false
            };
            return sqlite.ConnectionString;
        }
    }
}
