using System;
using System.IO;
using Crestron.SimplSharp.SQLite;

namespace Backend.Tests
{
    /// <summary>
    /// A new folder under the system's temporary folder for one test's database files, removed
    /// afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        /// <summary>
        /// The connection string of a database file in this folder.
        /// </summary>
        public string ConnectionString(string name = "a.db")
        {
            return "Data Source=" + File(name) + ";Version=3";
        }

        /// <summary>
        /// An open connection to a database file in this folder, with a table T (Id, Name, Score)
        /// holding the rows (1, 'one', 1.5) and (2, 'two', NULL).
        /// </summary>
        public SQLiteConnection OpenWithTable(string name = "a.db")
        {
            var conn = new SQLiteConnection(ConnectionString(name));
            conn.Open();
            new SQLiteCommand("CREATE TABLE T (Id INTEGER PRIMARY KEY, Name TEXT, Score REAL);" +
                "INSERT INTO T VALUES (1, 'one', 1.5); INSERT INTO T VALUES (2, 'two', NULL)", conn).ExecuteNonQuery();
            return conn;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
