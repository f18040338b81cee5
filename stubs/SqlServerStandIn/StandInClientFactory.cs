// A stand-in for SQL Server's client (System.Data.SqlClient) over PostgreSQL through Npgsql:
// the factory, connection and transaction that LINQ to SQL is handed in place of SqlConnection.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInClientFactory : DbProviderFactory
    {
        public static readonly StandInClientFactory Instance = new StandInClientFactory();

        /// <summary>
        /// Only connections are made here: the other Create methods keep DbProviderFactory's
        /// defaults, which return null, where SqlClientFactory returns a SqlCommand, SqlParameter
        /// and the rest.
        /// </summary>
        public override DbConnection CreateConnection() { return new StandInConnection(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        public override void EnlistTransaction(System.Transactions.Transaction transaction) { Inner.EnlistTransaction(transaction); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly NpgsqlTransaction Inner;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner) { this.connection = connection; Inner = inner; }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
