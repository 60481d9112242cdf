// Stand-in for Mono.Data.Sqlite (not served for .NET 10): hands on to Microsoft.Data.Sqlite.
using System.Data;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// A command that, as in Mono.Data.Sqlite, runs inside whatever transaction its connection has
    /// open, whether or not one was assigned to it, and whose readers it wraps.
    /// </summary>
    public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
    {
        private DbTransaction transaction;

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        public override Microsoft.Data.Sqlite.SqliteDataReader ExecuteReader(CommandBehavior behavior)
        {
            var connection = Connection as SqliteConnection;
            base.Transaction = connection != null ? connection.Current : null;
            return base.ExecuteReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqliteDataReader(ExecuteReader(behavior));
        }
    }
}
