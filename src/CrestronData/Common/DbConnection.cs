namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for provider connections. The public and explicit interface members route to the
    /// protected abstract members, as in DbCommand, so a subclass implements each operation once.
    /// </summary>
    public abstract class DbConnection : System.ComponentModel.Component, IDbConnection
    {
        object IDbConnection.InnerObject { get { return InnerObject; } }

        internal abstract object InnerObject { get; set; }

        public abstract string ConnectionString { get; set; }

        public abstract int ConnectionTimeout { get; }

        public abstract string Database { get; }

        public abstract string DataSource { get; }

        public abstract string ServerVersion { get; }

        public abstract ConnectionState State { get; }

        public abstract event StateChangeEventHandler StateChange;

        /// <summary>
        /// Both overloads use the same transaction factory; the one without a level passes
        /// IsolationLevel.Unspecified.
        /// </summary>
        public DbTransaction BeginTransaction() { return BeginDbTransaction(IsolationLevel.Unspecified); }

        IDbTransaction IDbConnection.BeginTransaction() { return BeginDbTransaction(IsolationLevel.Unspecified); }

        public DbTransaction BeginTransaction(IsolationLevel isolationLevel) { return BeginDbTransaction(isolationLevel); }

        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel isolationLevel) { return BeginDbTransaction(isolationLevel); }

        protected internal abstract DbTransaction BeginDbTransaction(IsolationLevel isolationLevel);

        public abstract void ChangeDatabase(string databaseName);

        public abstract void Close();

        public DbCommand CreateCommand() { return CreateDbCommand(); }

        IDbCommand IDbConnection.CreateCommand() { return CreateDbCommand(); }

        protected internal abstract DbCommand CreateDbCommand();

        public abstract DataTable GetSchema();

        public abstract DataTable GetSchema(string collectionName);

        public abstract DataTable GetSchema(string collectionName, string[] restrictionValues);

        public abstract void Open();

        protected internal abstract void OnStateChange(StateChangeEventArgs stateChange);

        protected DbConnection() { }
    }
}
