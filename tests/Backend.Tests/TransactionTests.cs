/*
 * Tests SQLite transactions on a connection: commit, rollback, and a Commit handler that aborts
 * the commit. Each test opens a connection with table T in a temporary folder and inserts rows
 * inside a transaction. It then counts the rows through a second connection and counts how often
 * the Commit or RollBack event was raised. The expected counts assume T starts with two rows, so
 * two committed inserts give 4 and an undone insert leaves 2.
 */
using System;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class TransactionTests
    {
        /// <summary>
        /// Uses its own connection so the count shows only committed rows, not rows still pending
        /// in the test's open transaction.
        /// </summary>
        static long Count(TempFolder folder)
        {
            using (var other = new SQLiteConnection(folder.ConnectionString()))
            {
                other.Open();
                return (long)new SQLiteCommand("SELECT count(*) FROM T", other).ExecuteScalar();
            }
        }

        [Fact]
        public void CommitKeepsRowsAndRaisesCommit()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                int commits = 0;
                conn.Commit += (sender, e) => commits++;
                using (SQLiteTransaction t = conn.BeginTransaction())
                {
                    new SQLiteCommand("INSERT INTO T (Id) VALUES (3)", conn, t).ExecuteNonQuery();
                    // This insert joins the transaction through the Transaction property instead
                    // of the constructor, so both ways of enlisting a command are tested.
                    var second = new SQLiteCommand("INSERT INTO T (Id) VALUES (4)", conn);
                    second.Transaction = t;
                    second.ExecuteNonQuery();
                    // The connection stops auto-committing while a transaction is open.
                    Assert.False(conn.AutoCommit);
                    t.Commit();
                }
                Assert.Equal(1, commits);
                Assert.Equal(4L, Count(folder));
            }
        }

        [Fact]
        public void RollbackDropsRowsAndRaisesRollBack()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                int rollbacks = 0;
                conn.RollBack += (sender, e) => rollbacks++;
                using (SQLiteTransaction t = conn.BeginTransaction(IsolationLevel.Serializable))
                {
                    Assert.Equal(IsolationLevel.Serializable, t.IsolationLevel);
                    // The transaction refers back to the same open connection that started it.
                    Assert.Equal(conn.ConnectionString, t.Connection.ConnectionString);
                    Assert.Equal(ConnectionState.Open, t.Connection.State);
                    new SQLiteCommand("INSERT INTO T (Id) VALUES (3)", conn, t).ExecuteNonQuery();
                    t.Rollback();
                }
                Assert.Equal(1, rollbacks);
                Assert.Equal(2L, Count(folder));
            }
        }

        [Fact]
        public void CommitHandlerCanAbortTheTransaction()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                // Setting AbortTransaction in the Commit handler makes t.Commit throw, and the
                // inserted row must not be kept.
                conn.Commit += (sender, e) => e.AbortTransaction = true;
                SQLiteTransaction t = conn.BeginTransaction();
                new SQLiteCommand("INSERT INTO T (Id) VALUES (3)", conn, t).ExecuteNonQuery();
                Assert.Throws<Crestron.SimplSharp.SQLite.SQLiteException>(() => t.Commit());
                Assert.Equal(2L, Count(folder));
            }
        }
    }
}
