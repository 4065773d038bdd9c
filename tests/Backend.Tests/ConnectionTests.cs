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
                Assert.Equal(ConnectionState.Open, conn.State);
                new SQLiteCommand("CREATE TABLE T (Id INTEGER PRIMARY KEY, Name TEXT)", conn).ExecuteNonQuery();
                Assert.Equal(1, new SQLiteCommand("INSERT INTO T (Name) VALUES ('one')", conn).ExecuteNonQuery());
                using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T", conn).ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(1L, r.GetInt64(0));
                    Assert.Equal("one", r["Name"]);
                    Assert.False(r.Read());
                }
                conn.Close();
                Assert.Equal(ConnectionState.Closed, conn.State);
            }
        }
    }
}
