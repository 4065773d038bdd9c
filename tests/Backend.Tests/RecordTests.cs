/*
 * Reads query results in two ways. One is a DataTableReader over a table filled by
 * SQLiteDataAdapter; the other is a DbEnumerator over a live SQLiteDataReader that yields one
 * DbDataRecord per row. A further test checks that the enumerator refuses a null reader.
 */
using System.Collections.Generic;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class RecordTests
    {
        [Fact]
        public void TableReaderReadsEveryRowAndValue()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var table = new DataTable();
                // Fill copies both rows of T, and ORDER BY fixes their order.
                new SQLiteDataAdapter("SELECT Id, Name, Score FROM T ORDER BY Id", conn).Fill(table);
                using (DataTableReader r = table.CreateDataReader())
                {
                    Assert.True(r.HasRows);
                    Assert.Equal(3, r.FieldCount);
                    Assert.True(r.Read());
                    // The INTEGER Id comes back as a long.
                    Assert.Equal(1L, r.GetInt64(0));
                    Assert.Equal("one", r.GetString(r.GetOrdinal("Name")));
                    Assert.Equal(1.5, r.GetDouble(2));
                    Assert.True(r.Read());
                    Assert.Equal("two", r["Name"]);
                    // Row 2's Score is NULL in T, so the reader reports it as DBNull.
                    Assert.True(r.IsDBNull(2));
                    Assert.False(r.Read());
                    // A reader over a single table has no further result set.
                    Assert.False(r.NextResult());
                }
            }
        }

        [Fact]
        public void EnumeratorOverAReaderYieldsRecords()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T ORDER BY Id", conn).ExecuteReader())
            {
                var seen = new List<string>();
                // The enumerator wraps the open reader, and each MoveNext advances it to the next
                // row.
                var records = new DbEnumerator(r);
                while (records.MoveNext())
                {
                    var record = Assert.IsType<DbDataRecord>(records.Current);
                    Assert.Equal(2, record.FieldCount);
                    Assert.Equal("Name", record.GetName(1));
                    // GetValue(0) yields the long 1, which concatenates to "1".
                    seen.Add(record.GetValue(0) + "=" + record[record.GetOrdinal("Name")]);
                }
                Assert.Equal(new[] { "1=one", "2=two" }, seen);
            }
        }

        [Fact]
        public void EnumeratorRefusesAMissingReader()
        {
            // A null reader is refused at construction with ArgumentNullException.
            Assert.Throws<System.ArgumentNullException>(() => new DbEnumerator(null));
        }
    }
}
