// Stand-in for SQL Server Compact's SqlCeEngine: CreateDatabase makes the empty database file named by
// the connection string (LINQ to SQL's DataContext.CreateDatabase calls it before creating the tables).
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        public void CreateDatabase()
        {
            if (IO.File.Exists(SqlCeConnection.DataSourceOf(LocalConnectionString)))
            {
                throw new SqlCeException("The database file already exists.", null);
            }
            try
            {
                using (var connection = new SqliteConnection(SqlCeConnection.ToSqlite(LocalConnectionString, true)))
                {
                    connection.Open();
                }
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
        }

        public void Dispose()
        {
        }
    }
}
