/*
 * Checks the connection's events. Update reports one entry per changed row, Trace gives the
 * statement text, and Authorize lets a handler see each action and deny it. The static Changed
 * event reports connection open and close. EventTests can run in parallel because its handlers
 * hang on their own connections. StaticEventTests is Serial because Changed is shared across the
 * whole process and would otherwise see other tests' connections.
 */
using System.Collections.Generic;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class EventTests
    {
        [Fact]
        public void UpdateFiresOncePerChangedRow()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var seen = new List<string>();
                // Each entry has the form "Action Table RowId", for example "Insert T 5".
                SQLiteUpdateEventHandler handler = (sender, e) => seen.Add(e.Event + " " + e.Table + " " + e.RowId);
                conn.Update += handler;
                new SQLiteCommand("INSERT INTO T (Id) VALUES (5)", conn).ExecuteNonQuery();
                // The UPDATE has no WHERE clause, so it touches rows 1, 2 and 5, and each row
                // raises its own event in rowid order.
                new SQLiteCommand("UPDATE T SET Name = 'x'", conn).ExecuteNonQuery();
                new SQLiteCommand("DELETE FROM T WHERE Id = 1", conn).ExecuteNonQuery();
                // The expected list holds one insert, three updates and one delete, for 5 entries
                // in all.
                Assert.Equal(new[] { "Insert T 5", "Update T 1", "Update T 2", "Update T 5", "Delete T 1" }, seen);

                conn.Update -= handler;
                new SQLiteCommand("DELETE FROM T", conn).ExecuteNonQuery();
                // The count stays at 5 because, once the handler is removed, deleting the
                // remaining two rows adds nothing.
                Assert.Equal(5, seen.Count);
            }
        }

        [Fact]
        public void TraceGivesTheStatementText()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var statements = new List<string>();
                conn.Trace += (sender, e) => statements.Add(e.Statement);
                new SQLiteCommand("SELECT count(*) FROM T", conn).ExecuteScalar();
                // The check uses Contains rather than an exact list, so the test does not depend
                // on whether other statements are traced too.
                Assert.Contains("SELECT count(*) FROM T", statements);
            }
        }

        [Fact]
        public void AuthorizeSeesTheActionAndCanDenyIt()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var tables = new List<string>();
                conn.Authorize += (sender, e) =>
                {
                    // For both read and delete actions, Argument1 carries the table name.
                    tables.Add(e.Argument1);
                    // Only deletes are denied, so the SELECT and the count below still run.
                    if (e.ActionCode == System.Data.SQLite.SQLiteAuthorizerActionCode.Delete)
                        e.ReturnCode = SQLiteAuthorizerReturnCode.Deny;
                };
                new SQLiteCommand("SELECT Name FROM T", conn).ExecuteScalar();
                Assert.Contains("T", tables);
                // The denied DELETE fails with the library's SQLiteException.
                Assert.Throws<Crestron.SimplSharp.SQLite.SQLiteException>(() => new SQLiteCommand("DELETE FROM T", conn).ExecuteNonQuery());
                // A count of 2, returned as a long, shows the denied DELETE removed no row.
                Assert.Equal(2L, new SQLiteCommand("SELECT count(*) FROM T", conn).ExecuteScalar());
            }
        }
    }

    [Collection("Serial")]
    public class StaticEventTests
    {
        [Fact]
        public void ChangedReportsConnectionEventsUntilTheLastHandlerGoes()
        {
            using (var folder = new TempFolder())
            {
                var types = new List<SQLiteConnectionEventType>();
                // The list is locked on each use so that additions from whatever thread raises
                // Changed cannot race the assertions.
                SQLiteConnectionEventHandler handler = (sender, e) => { lock (types) types.Add(e.EventType); };
                SQLiteConnection.Changed += handler;
                try
                {
                    using (var conn = new SQLiteConnection(folder.ConnectionString()))
                        conn.Open();
                }
                finally
                {
                    // The handler is removed in finally so that it cannot outlive a failed test
                    // and see other tests' connections.
                    SQLiteConnection.Changed -= handler;
                }
                lock (types)
                {
                    Assert.Contains(SQLiteConnectionEventType.Opened, types);
                    Assert.Contains(SQLiteConnectionEventType.Closed, types);
                    types.Clear();
                }
                // This second open and close happens after the last handler is gone, so no event
                // should be recorded.
                using (var conn = new SQLiteConnection(folder.ConnectionString()))
                    conn.Open();
                lock (types) Assert.Empty(types);
            }
        }
    }
}
