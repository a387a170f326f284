// Stand-in for SQL Server Compact's SqlCeCommand. It runs the command on the SQLite connection
// behind its SqlCeConnection, first turning the SQL CE forms that LINQ to SQL writes into SQLite's:
// "SELECT TOP (n) ..." into "... LIMIT n", "CONVERT(Int,@@IDENTITY)" into last_insert_rowid(),
// an IDENTITY key column into an INTEGER PRIMARY KEY AUTOINCREMENT, and a foreign key added by
// ALTER TABLE into nothing (SQLite declares keys only in CREATE TABLE). Engine errors become SqlCeException.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Every Execute call binds only each parameter's name and value and never reads CommandType,
    /// whereas SQL Server Compact also runs CommandType.TableDirect against a table.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Identity = new Regex(@"CONVERT\s*\(\s*\w+\s*,\s*@@IDENTITY\s*\)|@@IDENTITY", RegexOptions.IgnoreCase);
        private static readonly Regex IdentityColumn = new Regex(@"(\[\w+\])\s+(?:BigInt|Int)\s+NOT NULL\s+IDENTITY(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase);
        private static readonly Regex PrimaryKey = new Regex(@",\s*CONSTRAINT\s+\[[^\]]+\]\s+PRIMARY KEY\s*\(\s*(\[\w+\])\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex AddForeignKey = new Regex(@"^\s*ALTER TABLE\s+\S+\s+ADD CONSTRAINT\s+\S+\s+FOREIGN KEY", RegexOptions.IgnoreCase);

        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection { get; set; }

        public new SqlCeTransaction Transaction { get; set; }

        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlCeTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing here, while SQL Server Compact's Prepare compiles the command on the data
        /// source before it runs.
        /// </summary>
        public override void Prepare()
        {
        }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            if (AddForeignKey.IsMatch(CommandText))
            {
                return 0;
            }
            return Run(c => c.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            return Run(c => c.ExecuteScalar());
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return (SqlCeDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Run(c => new SqlCeDataReader(c.ExecuteReader(behavior)));
        }

        private T Run<T>(Func<SqliteCommand, T> execute)
        {
            var command = Connection.Inner.CreateCommand();
            command.CommandText = ToSqlite(CommandText);
            command.CommandTimeout = CommandTimeout;
            var transaction = Transaction ?? Connection.CurrentTransaction;
            command.Transaction = transaction == null ? null : transaction.Inner;
            foreach (SqlCeParameter parameter in _parameters)
            {
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            }
            try
            {
                return execute(command);
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
        }

        private static string ToSqlite(string sql)
        {
            var top = Top.Match(sql);
            if (top.Success)
            {
                sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            sql = Identity.Replace(sql, "last_insert_rowid()");
            var identityColumn = IdentityColumn.Match(sql);
            if (identityColumn.Success)
            {
                sql = IdentityColumn.Replace(sql, "$1 INTEGER PRIMARY KEY AUTOINCREMENT");
                sql = PrimaryKey.Replace(sql, m => m.Groups[1].Value == identityColumn.Groups[1].Value ? string.Empty : m.Value);
            }
            return sql;
        }
    }
}
