// Stand-in for SQL Server Compact's SqlCeException: the error a SQL CE connection or command throws.
// Here it carries the SQLite engine's error (or a connection-string fault) as its inner exception.
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
