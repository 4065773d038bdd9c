/*
 * Checks how SQLiteConnection opens, creates and refuses database files kept in a temporary
 * folder. The tests cover a plain round trip and the Closed, Open, Closed state sequence with its
 * StateChange events. They also cover a backslash-separated path and three sources that Open
 * refuses with ArgumentException. The last test covers paths under a folder whose name starts with
 * a dot, which Open and CreateFile refuse with SecurityException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void NewFileStoresAndReadsBackRows()
        {
            using (var folder = new TempFolder())
            using (var conn = new SQLiteConnection("Data Source=" + folder.File("a.db") + ";Version=3"))
            {
                conn.Open();
                new SQLiteCommand("CREATE TABLE T (Id INTEGER PRIMARY KEY, Name TEXT)", conn).ExecuteNonQuery();
                Assert.Equal(1, new SQLiteCommand("INSERT INTO T (Name) VALUES ('one')", conn).ExecuteNonQuery());
                using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T", conn).ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(1L, r.GetInt64(0));
                    Assert.Equal("one", r["Name"]);
                    Assert.False(r.Read());
                }
            }
        }

        [Fact]
        public void OpenAndCloseChangeStateAndRaiseStateChange()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("a.db");
                SQLiteConnection.CreateFile(file);
                // CreateFile leaves a zero-byte file until a connection opens it.
                Assert.Equal(0, new FileInfo(file).Length);

                var changes = new List<ConnectionState>();
                using (var conn = new SQLiteConnection("Data Source=" + file + ";Version=3"))
                {
                    // The handler is added before Open so it sees both changes. The final
                    // assertion shows that Dispose after Close raised no third event.
                    conn.StateChange += (sender, e) => changes.Add(e.CurrentState);
                    Assert.Equal(ConnectionState.Closed, conn.State);
                    conn.Open();
                    Assert.Equal(ConnectionState.Open, conn.State);
                    conn.Close();
                    Assert.Equal(ConnectionState.Closed, conn.State);
                }
                Assert.Equal(new[] { ConnectionState.Open, ConnectionState.Closed }, changes);
            }
        }

        [Fact]
        public void WindowsStylePathIsAdjustedAndOpens()
        {
            using (var folder = new TempFolder())
            {
                Directory.CreateDirectory(folder.File("sub"));
                // Backslashes join the folder and file name. The File.Exists check below shows the
                // path was read as sub/a.db under the folder.
                using (var conn = new SQLiteConnection("Data Source=" + folder.Path + "\\sub\\a.db;Version=3"))
                {
                    conn.Open();
                    new SQLiteCommand("CREATE TABLE T (Id INTEGER)", conn).ExecuteNonQuery();
                }
                Assert.True(File.Exists(Path.Combine(folder.Path, "sub", "a.db")));
            }
        }

        /// <summary>
        /// An empty data source, a FullUri key and the in-memory source each fail in Open, and the
        /// connection stays Closed after the throw.
        /// </summary>
        [Theory]
        [InlineData("Data Source=;Version=3")]
        [InlineData("FullUri=file:a.db;Version=3")]
        [InlineData("Data Source=:memory:;Version=3")]
        public void UnsupportedSourcesAreRefusedOnOpen(string connectionString)
        {
            using (var conn = new SQLiteConnection(connectionString))
            {
                Assert.Throws<ArgumentException>(() => conn.Open());
                Assert.Equal(ConnectionState.Closed, conn.State);
            }
        }

        [Fact]
        public void PathUnderHiddenFolderIsRefused()
        {
            using (var folder = new TempFolder())
            {
                // The file's parent folder is named .private, and a leading dot makes a folder
                // count as hidden.
                string file = Path.Combine(folder.Path, ".private", "a.db");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (var conn = new SQLiteConnection("Data Source=" + file + ";Version=3"))
                    Assert.Throws<System.Security.SecurityException>(() => conn.Open());
                using (var conn = new SQLiteConnection("Uri=file://" + file + ";Version=3"))
                    Assert.Throws<System.Security.SecurityException>(() => conn.Open());
                Assert.Throws<System.Security.SecurityException>(() => SQLiteConnection.CreateFile(file));
                // None of the three attempts left a file behind, so each refusal came before the
                // file was created.
                Assert.False(File.Exists(file));
            }
        }
    }
}
