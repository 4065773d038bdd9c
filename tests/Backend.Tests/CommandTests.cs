/*
 * Exercises SQLiteCommand and SQLiteDataReader over table T, which these tests expect to start
 * with two rows: Id 1 named one with Score 1.5, and Id 2 named two with no Score. They cover the
 * three ways to run a command, multiple result sets and reader schema. They also cover named
 * parameters, the constructor that takes a parameter array, cloning, and the static Execute that
 * opens its own connection from a connection string.
 */
using System;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class CommandTests
    {
        [Fact]
        public void NonQueryScalarAndReaderReturnWhatWasStored()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                // Both rows match the unfiltered UPDATE, so 2 rows are reported changed.
                Assert.Equal(2, new SQLiteCommand("UPDATE T SET Name = Name || '!'", conn).ExecuteNonQuery());
                // SQLite integers come back boxed as Int64, hence 2L rather than 2.
                Assert.Equal(2L, new SQLiteCommand("SELECT count(*) FROM T", conn).ExecuteScalar());

                using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name, Score FROM T ORDER BY Id", conn).ExecuteReader())
                {
                    Assert.True(r.HasRows);
                    Assert.Equal(3, r.FieldCount);
                    Assert.Equal(1, r.GetOrdinal("Name"));
                    Assert.True(r.Read());
                    // GetInt32 narrows the stored integer, while the indexer below returns it
                    // boxed as Int64 (1L).
                    Assert.Equal(1, r.GetInt32(0));
                    Assert.Equal("one!", r.GetString(1));
                    Assert.Equal(1.5, r.GetDouble(2));
                    Assert.Equal("one!", r["Name"]);
                    Assert.Equal(1L, r[0]);
                    Assert.True(r.Read());
                    Assert.Equal(2L, r.GetInt64(0));
                    // Row 2 has no Score, so column 2 reads as DB null.
                    Assert.True(r.IsDBNull(2));
                    Assert.False(r.Read());
                }
            }
        }

        [Fact]
        public void NextResultMovesToTheSecondSelect()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            using (SQLiteDataReader r = new SQLiteCommand("SELECT Name FROM T WHERE Id = 1; SELECT Id FROM T WHERE Id = 2", conn).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal("one", r.GetString(0));
                // The SELECT after the semicolon is its own result set. NextResult moves to it,
                // and a further call reports there is none left.
                Assert.True(r.NextResult());
                Assert.True(r.Read());
                Assert.Equal(2L, r.GetInt64(0));
                Assert.False(r.NextResult());
            }
        }

        [Fact]
        public void SchemaTableListsTheColumns()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T", conn).ExecuteReader())
            {
                // One schema row per selected column, in select order.
                DataTable schema = r.GetSchemaTable();
                Assert.Equal(2, schema.Rows.Count);
                Assert.Equal("Id", schema.Rows[0]["ColumnName"]);
                Assert.Equal("Name", schema.Rows[1]["ColumnName"]);
            }
        }

        [Fact]
        public void BoundParametersAreStoredAndReadBack()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var insert = new SQLiteCommand("INSERT INTO T (Id, Name) VALUES (@id, @name)", conn);
                SQLiteParameter id = insert.CreateParameter();
                id.ParameterName = "@id";
                // DbType passes through the wrapper's enum cast and is read back unchanged through
                // a fresh wrapper from the collection.
                id.DbType = DbType.Int32;
                id.Value = 7;
                SQLiteParameter name = insert.CreateParameter();
                name.ParameterName = "@name";
                name.Value = "seven";
                insert.Parameters.Add(id);
                insert.Parameters.Add(name);

                Assert.Equal(2, insert.Parameters.Count);
                Assert.Equal("seven", insert.Parameters["@name"].Value);
                Assert.Equal(DbType.Int32, insert.Parameters["@id"].DbType);
                Assert.Equal(1, insert.ExecuteNonQuery());
                Assert.Equal("seven", new SQLiteCommand("SELECT Name FROM T WHERE Id = 7", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void ConstructorWithParametersRunsWithThem()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var maker = new SQLiteCommand(conn);
                SQLiteParameter id = maker.CreateParameter();
                id.ParameterName = "@id";
                id.Value = 8;
                SQLiteParameter name = maker.CreateParameter();
                name.ParameterName = "@name";
                name.Value = "eight";

                // The parameters are built by another command on the same connection and handed
                // over in the array. The count check shows both were added.
                var insert = new SQLiteCommand("INSERT INTO T (Id, Name) VALUES (@id, @name)", conn, null, new IDataParameter[] { id, name });
                Assert.Equal(2, insert.Parameters.Count);
                Assert.Equal(1, insert.ExecuteNonQuery());
                Assert.Equal("eight", new SQLiteCommand("SELECT Name FROM T WHERE Id = 8", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void CommandWithoutATransactionAndItsCloneRun()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                // The cast picks the overload that takes a transaction. Passing null runs the
                // command outside any transaction.
                var count = new SQLiteCommand("SELECT count(*) FROM T", conn, (SQLiteTransaction)null);
                Assert.Equal(2L, count.ExecuteScalar());
                // The clone runs on its own and gets the same count as the command it came from.
                var clone = (SQLiteCommand)count.Clone();
                Assert.Equal(2L, clone.ExecuteScalar());
            }
        }

        [Fact]
        public void StaticExecuteRunsEachKindOnAConnectionString()
        {
            using (var folder = new TempFolder())
            {
                // Creates the file and the table, then closes, so each Execute below opens its own
                // connection from the string.
                folder.OpenWithTable().Dispose();
                string cs = folder.ConnectionString();

                // Arguments after the connection string fill the ? placeholders in order: uno,
                // then 1. One row changes.
                Assert.Equal(1, SQLiteCommand.Execute("UPDATE T SET Name = ? WHERE Id = ?", SQLiteExecuteType.NonQuery, cs, "uno", 1));
                Assert.Equal("uno", SQLiteCommand.Execute("SELECT Name FROM T WHERE Id = ?", SQLiteExecuteType.Scalar, cs, 1));
                // CloseConnection ties the connection Execute opened to the reader, so disposing
                // the reader closes it.
                using (var r = (SQLiteDataReader)SQLiteCommand.Execute("SELECT Name FROM T ORDER BY Id", SQLiteExecuteType.Reader, CommandBehavior.CloseConnection, cs))
                {
                    Assert.True(r.Read());
                    Assert.Equal("uno", r.GetString(0));
                }
            }
        }
    }
}
