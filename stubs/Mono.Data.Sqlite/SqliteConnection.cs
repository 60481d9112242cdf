// Stand-in for Mono.Data.Sqlite (not served for .NET 10): hands on to Microsoft.Data.Sqlite.
using System.Data;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// A Microsoft.Data.Sqlite connection whose commands and transactions are this package's. As in
    /// Mono.Data.Sqlite, connections are not pooled, so closing one releases its file, and foreign keys
    /// are not enforced (the SQLite build under Microsoft.Data.Sqlite turns them on by default).
    /// </summary>
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString)
            : base(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(connectionString) { Pooling = false, ForeignKeys = false }.ToString())
        {
        }

        /// <summary>The transaction now open on the connection, or null.</summary>
        internal Microsoft.Data.Sqlite.SqliteTransaction Current
        {
            get { return Transaction; }
        }

        public new SqliteCommand CreateCommand()
        {
            return new SqliteCommand { Connection = this };
        }

        public new SqliteTransaction BeginTransaction()
        {
            return new SqliteTransaction(this, base.BeginTransaction());
        }
    }

    /// <summary>A transaction on a <see cref="SqliteConnection"/>.</summary>
    public class SqliteTransaction : System.Data.Common.DbTransaction
    {
        private readonly SqliteConnection connection;
        private readonly Microsoft.Data.Sqlite.SqliteTransaction inner;

        internal SqliteTransaction(SqliteConnection connection, Microsoft.Data.Sqlite.SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public override IsolationLevel IsolationLevel
        {
            get { return inner.IsolationLevel; }
        }

        protected override System.Data.Common.DbConnection DbConnection
        {
            get { return connection; }
        }

        public override void Commit()
        {
            inner.Commit();
        }

        public override void Rollback()
        {
            inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
