namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for provider transactions. The public and explicit interface members route to the
    /// protected abstract members, as in DbCommand.
    /// </summary>
    public abstract class DbTransaction : System.MarshalByRefObject, IDbTransaction
    {
        object IDbTransaction.InnerObject { get { return InnerObject; } }

        internal abstract object InnerObject { get; set; }

        public DbConnection Connection { get { return this.DbConnection; } }

        IDbConnection IDbTransaction.Connection { get { return this.DbConnection; } }

        protected internal abstract DbConnection DbConnection { get; }

        public abstract IsolationLevel IsolationLevel { get; }

        public abstract void Commit();

        public abstract void Rollback();

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }

        protected DbTransaction() { }
    }
}
