/*
 * Checks that the SQLite classes work when a caller holds only the IDbConnection and IDbCommand
 * interfaces or only the DbConnection and DbCommand bases. The tests bind named parameters, run
 * inside a transaction, roll it back, and read through a reader to confirm the rollback. Two small
 * stub classes show that a command throws InvalidCastException when handed a connection or
 * transaction of another kind.
 */
using System;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class InterfaceTests
    {
        [Fact]
        public void CallerHoldingOnlyTheInterfacesRunsCommands()
        {
            using (var folder = new TempFolder())
            {
                // This creates table T with its two rows and closes the connection, so the test
                // can reopen the file through the interface alone.
                folder.OpenWithTable().Dispose();
                using (IDbConnection c = new SQLiteConnection(folder.ConnectionString()))
                {
                    c.Open();
                    Assert.Equal(ConnectionState.Open, c.State);
                    IDbCommand cmd = c.CreateCommand();
                    // The @id and @name placeholders are matched by each parameter's
                    // ParameterName.
                    cmd.CommandText = "INSERT INTO T (Id, Name) VALUES (@id, @name)";
                    IDbDataParameter id = cmd.CreateParameter();
                    id.ParameterName = "@id";
                    id.Value = 3;
                    cmd.Parameters.Add(id);
                    IDbDataParameter name = cmd.CreateParameter();
                    name.ParameterName = "@name";
                    name.Value = "three";
                    cmd.Parameters.Add(name);
                    Assert.Equal(1, cmd.ExecuteNonQuery());

                    // The same command runs again with id 4 inside the transaction. The rollback
                    // then removes row 4 while keeping row 3, which was inserted outside it.
                    IDbTransaction t = c.BeginTransaction();
                    cmd.Transaction = t;
                    id.Value = 4;
                    cmd.ExecuteNonQuery();
                    t.Rollback();

                    // The transaction is cleared before the command is reused, since the rollback
                    // has ended that transaction.
                    cmd.Transaction = null;
                    cmd.CommandText = "SELECT Id, Name FROM T WHERE Id >= 3 ORDER BY Id";
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        // The INTEGER column comes back as a long (3L), even though the value was
                        // bound as an int.
                        Assert.Equal(3L, r[0]);
                        Assert.Equal("three", r["Name"]);
                        // Only row 3 is found, which shows the rollback undid row 4.
                        Assert.False(r.Read());
                    }
                }
            }
        }

        [Fact]
        public void CallerHoldingOnlyTheCommonBasesRunsCommands()
        {
            using (var folder = new TempFolder())
            {
                folder.OpenWithTable().Dispose();
                using (DbConnection c = new SQLiteConnection(folder.ConnectionString()))
                {
                    c.Open();
                    DbCommand cmd = c.CreateCommand();
                    DbTransaction t = c.BeginTransaction();
                    cmd.Transaction = t;
                    cmd.CommandText = "DELETE FROM T WHERE Id = @id";
                    DbParameter id = cmd.CreateParameter();
                    id.ParameterName = "@id";
                    id.Value = 1;
                    cmd.Parameters.Add(id);
                    Assert.Equal(1, cmd.ExecuteNonQuery());
                    // While the transaction is active, its Connection reports the open connection.
                    Assert.Equal(ConnectionState.Open, t.Connection.State);
                    t.Rollback();

                    cmd.CommandText = "SELECT count(*) FROM T";
                    // The parameters are cleared because the new text has no placeholders.
                    cmd.Parameters.Clear();
                    using (DbDataReader r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        // The count is 2 again because the rollback restored the deleted row 1.
                        Assert.Equal(2, r.GetInt32(0));
                    }
                }
            }
        }

        [Fact]
        public void CommandRefusesAConnectionOfAnotherKind()
        {
            using (var folder = new TempFolder())
            using (var conn = new SQLiteConnection(folder.ConnectionString()))
            {
                // The connection is never opened; the test only needs a command from it.
                IDbCommand cmd = conn.CreateCommand();
                IDbConnection foreign = new ForeignConnection();
                // Assigning through the interface throws InvalidCastException for a connection
                // that is not the library's type.
                Assert.Throws<InvalidCastException>(() => cmd.Connection = foreign);
            }
        }

        [Fact]
        public void CommandRefusesATransactionOfAnotherKind()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                DbCommand cmd = conn.CreateCommand();
                // The assignment goes through IDbCommand because ForeignTransaction implements
                // only IDbTransaction.
                IDbCommand asInterface = cmd;
                Assert.Throws<InvalidCastException>(() => asInterface.Transaction = new ForeignTransaction());
            }
        }

        /// <summary>A connection of another kind than the library's.</summary>
        sealed class ForeignConnection : IDbConnection
        {
            /// <summary>
            /// Every member is a fixed-value stub; the test only needs an object of a different
            /// type.
            /// </summary>
            public object InnerObject { get { return null; } }
            public string ConnectionString { get; set; }
            public int ConnectionTimeout { get { return 0; } }
            public string Database { get { return ""; } }
            public ConnectionState State { get { return ConnectionState.Closed; } }
            public IDbTransaction BeginTransaction() { return null; }
            public IDbTransaction BeginTransaction(IsolationLevel il) { return null; }
            public void ChangeDatabase(string databaseName) { }
            public void Close() { }
            public IDbCommand CreateCommand() { return null; }
            public void Open() { }
            public void Dispose() { }
        }

        /// <summary>A transaction of another kind than the library's.</summary>
        sealed class ForeignTransaction : IDbTransaction
        {
            /// <summary>
            /// Every member is a fixed-value stub; only the object's type matters to the test.
            /// </summary>
            public object InnerObject { get { return null; } }
            public IDbConnection Connection { get { return null; } }
            public IsolationLevel IsolationLevel { get { return IsolationLevel.Unspecified; } }
            public void Commit() { }
            public void Rollback() { }
            public void Dispose() { }
        }
    }
}
