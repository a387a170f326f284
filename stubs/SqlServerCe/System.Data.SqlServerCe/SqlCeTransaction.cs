// Stand-in for SQL Server Compact's SqlCeTransaction: a local transaction of one SqlCeConnection,
// carried out by the SQLite transaction it wraps.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        /// <summary>
        /// Always Serializable, since SqlCeConnection begins every SQLite transaction at that level
        /// whatever was requested; SQL Server Compact keeps the requested level.
        /// </summary>
        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override void Commit()
        {
            try
            {
                Inner.Commit();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
            finally
            {
                Finish();
            }
        }

        public override void Rollback()
        {
            Inner.Rollback();
            Finish();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
                Finish();
            }
            base.Dispose(disposing);
        }

        private void Finish()
        {
            if (_connection.CurrentTransaction == this)
            {
                _connection.CurrentTransaction = null;
            }
        }
    }
}
