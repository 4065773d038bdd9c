/*
 * Checks engine-level facts that a SQLite connection exposes. These are the version strings, the
 * last rowid and change count after an insert, memory use, type mappings, and the memory-status
 * switch together with engine shutdown. Each test opens a new database file from TempFolder.
 */
using System.Collections.Generic;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// This class is in the Serial collection because SetMemoryStatus and Shutdown act on engine
    /// state shared by the whole process.
    /// </summary>
    [Collection("Serial")]
    public class EngineTests
    {
        [Fact]
        public void VersionStringsAreGiven()
        {
            Assert.StartsWith("3.", SQLiteConnection.SQLiteVersion);
            Assert.False(string.IsNullOrEmpty(SQLiteConnection.ProviderVersion));
            Assert.False(string.IsNullOrEmpty(SQLiteConnection.SQLiteSourceId));
        }

        [Fact]
        public void InsertShowsInLastInsertRowIdAndChanges()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                Assert.True(conn.AutoCommit);
                new SQLiteCommand("INSERT INTO T (Id, Name) VALUES (42, 'x')", conn).ExecuteNonQuery();
                // Id is INTEGER PRIMARY KEY, so the explicit 42 becomes the rowid, even though the
                // table already holds rows 1 and 2.
                Assert.Equal(42L, conn.LastInsertRowId);
                // Changes counts only the rows touched by the latest statement, which here is the
                // single inserted row.
                Assert.Equal(1, conn.Changes);
                Assert.True(conn.MemoryUsed > 0);
                conn.ReleaseMemory();
            }
        }

        [Fact]
        public void TypeMappingsAreAddedReadAndCleared()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                conn.AddTypeMapping("MYTYPE", DbType.Int32, false);
                Dictionary<string, object> mappings = conn.GetTypeMappings();
                Assert.True(mappings.ContainsKey("MYTYPE"));
                conn.ClearTypeMappings();
                Assert.Empty(conn.GetTypeMappings());
            }
        }

        [Fact]
        public void MemoryStatusAndShutdownAnswer()
        {
            // The engine may shut down only when no other thread, the finalizer's included, is in it.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            // The test asserts only that a status object comes back, not its value.
            Assert.NotNull(SQLiteConnection.SetMemoryStatus(true).ToString());
            using (var folder = new TempFolder())
            using (var conn = new SQLiteConnection(folder.ConnectionString()))
            {
                conn.Open();
                // Shutdown is expected to answer Ok even while this connection is still open.
                Assert.Equal(System.Data.SQLite.SQLiteErrorCode.Ok, conn.Shutdown());
            }
        }
    }
}
