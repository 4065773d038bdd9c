/*
 * Checks the connection's online backup and its schema queries against a temporary folder whose
 * table T the tests expect to hold two rows, with columns Id, Name and Score. The backup test
 * copies T into a second file, once with a progress callback and once without, then reopens the
 * copy to show the rows reached the file. The schema test reads the collection list, the table
 * list and the columns of T.
 */
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class BackupAndSchemaTests
    {
        [Fact]
        public void BackupCopiesTheRowsAndReportsProgress()
        {
            using (var folder = new TempFolder())
            {
                var totals = new List<int>();
                using (SQLiteConnection source = folder.OpenWithTable())
                using (var copy = new SQLiteConnection(folder.ConnectionString("copy.db")))
                {
                    copy.Open();
                    // With one page per step the callback runs as pages are copied. Returning true
                    // lets the backup go on.
                    source.BackupDatabase(copy, "main", "main", 1, (src, srcName, dst, dstName, pages, remaining, total, retry) =>
                    {
                        Assert.Equal(ConnectionState.Open, src.State);
                        // Compared by connection string, which holds whether or not the callback
                        // receives the same object as copy.
                        Assert.Equal(copy.ConnectionString, dst.ConnectionString);
                        totals.Add(total);
                        return true;
                    }, 0);
                    using (var quiet = new SQLiteConnection(folder.ConnectionString("quiet.db")))
                    {
                        quiet.Open();
                        // A null callback runs the backup with no progress reports.
                        source.BackupDatabase(quiet, "main", "main", 1, null, 0);
                        Assert.Equal(2L, new SQLiteCommand("SELECT count(*) FROM T", quiet).ExecuteScalar());
                    }
                }
                Assert.NotEmpty(totals);
                // Every report carries a total page count above zero.
                Assert.True(totals.All(t => t > 0));
                // Opened only after both connections are disposed, so the row is read back from
                // the copy's file.
                using (var reopened = new SQLiteConnection(folder.ConnectionString("copy.db")))
                {
                    reopened.Open();
                    Assert.Equal("two", new SQLiteCommand("SELECT Name FROM T WHERE Id = 2", reopened).ExecuteScalar());
                }
            }
        }

        [Fact]
        public void SchemaCollectionsAreLibraryTables()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                DataTable collections = conn.GetSchema();
                Assert.Contains(collections.Rows.Cast<DataRow>(), r => (string)r["CollectionName"] == "Tables");

                DataTable tables = conn.GetSchema("Tables");
                Assert.Contains(tables.Rows.Cast<DataRow>(), r => (string)r["TABLE_NAME"] == "T");

                // Only the third restriction is set, naming the table; the nulls leave the first
                // two open. The expected column order is Id, Name, Score.
                DataTable columns = conn.GetSchema("Columns", new[] { null, null, "T" });
                Assert.Equal(new[] { "Id", "Name", "Score" }, columns.Rows.Cast<DataRow>().Select(r => (string)r["COLUMN_NAME"]).ToArray());
            }
        }
    }
}
