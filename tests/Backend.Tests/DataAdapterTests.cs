/*
 * Drives SQLiteDataAdapter through Fill and Update over table T, which the tests expect to start
 * with rows 1=one (Score 1.5) and 2=two (no Score). Writable builds an adapter whose insert,
 * update and delete commands take their values from DataRow columns through parameters made by
 * Bound. ChangeAddAndDelete puts one of each pending change into a filled table, and Stored reads
 * T back as text such as 1=uno,3=three so a whole outcome is checked in one assertion. Other tests
 * cover paging, schema-only fills, table mappings, fill parameters, row events, concurrency errors
 * and fill errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class DataAdapterTests
    {
        /// <summary>
        /// Creates the parameter through the command, binds it to a DataRow column and version, and
        /// adds it to the command's parameters. The returned wrapper can still set a Value, which
        /// reaches the stored parameter.
        /// </summary>
        static SQLiteParameter Bound(SQLiteCommand command, string name, string sourceColumn, DataRowVersion version = DataRowVersion.Current)
        {
            SQLiteParameter p = command.CreateParameter();
            p.ParameterName = name;
            p.SourceColumn = sourceColumn;
            p.SourceVersion = version;
            command.Parameters.Add(p);
            return p;
        }

        /// <summary>
        /// An adapter over T with an insert, an update and a delete command bound to its columns.
        /// </summary>
        static SQLiteDataAdapter Writable(SQLiteConnection conn)
        {
            var adapter = new SQLiteDataAdapter("SELECT Id, Name, Score FROM T ORDER BY Id", conn);
            var insert = new SQLiteCommand("INSERT INTO T (Id, Name) VALUES (@id, @name)", conn);
            Bound(insert, "@id", "Id");
            Bound(insert, "@name", "Name");
            var update = new SQLiteCommand("UPDATE T SET Name = @name WHERE Id = @id", conn);
            Bound(update, "@name", "Name");
            // The key comes from the Original version, so the WHERE clause matches the row as it
            // was read, even if Id was edited.
            Bound(update, "@id", "Id", DataRowVersion.Original);
            var delete = new SQLiteCommand("DELETE FROM T WHERE Id = @id", conn);
            // A deleted DataRow has no Current version, so the delete command must read Original.
            Bound(delete, "@id", "Id", DataRowVersion.Original);
            adapter.InsertCommand = insert;
            adapter.UpdateCommand = update;
            adapter.DeleteCommand = delete;
            return adapter;
        }

        /// <summary>
        /// After Rows.Add the table holds rows 1, 2 and the new 3, so Rows[1] is row 2; Delete only
        /// marks it until changes are accepted. The table ends with one modified, one deleted and
        /// one added row, in that order.
        /// </summary>
        static void ChangeAddAndDelete(DataTable table)
        {
            table.Rows[0]["Name"] = "uno";
            table.Rows.Add(3, "three", null);
            table.Rows[1].Delete();
        }

        static string Stored(SQLiteConnection conn)
        {
            var names = new List<string>();
            using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T ORDER BY Id", conn).ExecuteReader())
                while (r.Read()) names.Add(r.GetInt64(0) + "=" + r.GetString(1));
            return string.Join(",", names);
        }

        [Fact]
        public void FillGivesTheStoredRows()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var set = new DataSet();
                Assert.Equal(2, new SQLiteDataAdapter("SELECT * FROM T ORDER BY Id", conn).Fill(set));
                Assert.Equal("two", set.Tables[0].Rows[1]["Name"]);

                var table = new DataTable();
                // This overload takes a connection string instead of an open connection.
                Assert.Equal(2, new SQLiteDataAdapter("SELECT * FROM T ORDER BY Id", folder.ConnectionString()).Fill(table));
                Assert.Equal(1.5, table.Rows[0]["Score"]);

                var named = new DataSet();
                // Fills a table named T in the set rather than the default name.
                new SQLiteDataAdapter("SELECT * FROM T", conn).Fill(named, "T");
                Assert.Equal(2, named.Tables["T"].Rows.Count);
            }
        }

        [Fact]
        public void FillPagesAndFillSchemaGivesColumnsOnly()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var page = new DataTable();
                // Start record 1 with at most 1 record skips the first row, leaving row 2.
                Assert.Equal(1, new SQLiteDataAdapter("SELECT * FROM T ORDER BY Id", conn).Fill(1, 1, page));
                Assert.Equal(2L, page.Rows[0]["Id"]);

                var schema = new DataTable();
                new SQLiteDataAdapter("SELECT * FROM T", conn).FillSchema(schema, SchemaType.Source);
                // FillSchema adds the columns to the table but no rows.
                Assert.Equal(0, schema.Rows.Count);
                Assert.Equal(new[] { "Id", "Name", "Score" }, schema.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            }
        }

        [Fact]
        public void TableMappingNamesTheFilledTable()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var adapter = new SQLiteDataAdapter("SELECT * FROM T", conn);
                // Table is the source name a fill uses for its first result, so mapping it renames
                // the filled table to People.
                DataTableMapping mapping = adapter.TableMappings.Add("Table", "People");
                Assert.Equal("People", mapping.DataSetTable);
                Assert.True(adapter.TableMappings.Contains(mapping));
                adapter.TableMappings.Remove(mapping);
                // Removing the mapping and re-adding it through the object overload leaves exactly
                // one mapping, the one that names the table below.
                adapter.TableMappings.Add((object)mapping);
                Assert.Single(adapter.TableMappings);
                var set = new DataSet();
                adapter.Fill(set);
                Assert.Equal("People", set.Tables[0].TableName);
            }
        }

        [Fact]
        public void UpdateOfATableWritesAllThreeChangesAndRaisesRowEvents()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                SQLiteDataAdapter adapter = Writable(conn);
                var updating = new List<StatementType>();
                var updated = new List<string>();
                adapter.RowUpdating += (sender, e) => updating.Add(e.StatementType);
                // Deleted rows only keep their Original values, so for deletes the Id is read from
                // that version.
                adapter.RowUpdated += (sender, e) => updated.Add(e.StatementType + ":" + e.Row["Id", e.StatementType == StatementType.Delete ? DataRowVersion.Original : DataRowVersion.Current]);

                var table = new DataTable();
                adapter.Fill(table);
                ChangeAddAndDelete(table);
                // Rows are sent in table order, so the events come Update, Delete, Insert, as
                // checked below.
                Assert.Equal(3, adapter.Update(table));

                Assert.Equal("1=uno,3=three", Stored(conn));
                Assert.Equal(new[] { StatementType.Update, StatementType.Delete, StatementType.Insert }, updating);
                Assert.Equal(new[] { "Update:1", "Delete:2", "Insert:3" }, updated);
                // A successful Update accepts each row's changes, leaving the edited row
                // Unchanged.
                Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);
            }
        }

        [Fact]
        public void UpdateOfADataSetTableAndOfRowsWriteTheirChanges()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                SQLiteDataAdapter adapter = Writable(conn);
                var set = new DataSet();
                adapter.Fill(set, "T");
                ChangeAddAndDelete(set.Tables["T"]);
                Assert.Equal(3, adapter.Update(set, "T"));
                Assert.Equal("1=uno,3=three", Stored(conn));

                var table = new DataTable();
                // The refilled table holds rows 1=uno and 3=three, so Rows[1] below is row 3.
                adapter.Fill(table);
                DataRow marker = table.NewRow();
                var copied = new[] { marker, marker, marker };
                // CopyToRows with index 1 writes the updated row into slot 1, and the one-argument
                // form writes it into slot 0. Slot 2 keeps the marker, whose Name was never set
                // and so reads as DBNull.
                adapter.RowUpdated += (sender, e) => { e.CopyToRows(copied, 1); e.CopyToRows(copied); };
                table.Rows[1]["Name"] = "tres";
                Assert.Equal(1, adapter.Update(new[] { table.Rows[1] }));
                Assert.Equal("1=uno,3=tres", Stored(conn));
                Assert.Equal(new object[] { "tres", "tres", DBNull.Value }, copied.Select(r => r["Name"]).ToArray());
                Assert.Same(marker, copied[2]);
            }
        }

        [Fact]
        public void ConcurrencyViolationHandsBackTheRow()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                SQLiteDataAdapter adapter = Writable(conn);
                var table = new DataTable();
                adapter.Fill(table);
                // Row 2 is deleted directly in the database, so the update keyed on its Original
                // Id changes nothing.
                new SQLiteCommand("DELETE FROM T WHERE Id = 2", conn).ExecuteNonQuery();
                table.Rows[1]["Name"] = "gone";
                // An update that affects no row is reported as a concurrency violation covering
                // that one row.
                var ex = Assert.Throws<DBConcurrencyException>(() => adapter.Update(table));
                Assert.Equal(1, ex.RowCount);

                DataRow marker = table.NewRow();
                var rows = new[] { marker, marker, marker };
                // Only slot 1 receives the failed row; slots 0 and 2 keep the marker.
                ex.CopyToRows(rows, 1);
                Assert.Same(marker, rows[0]);
                Assert.Equal("gone", rows[1]["Name"]);
                Assert.Same(marker, rows[2]);
            }
        }

        [Fact]
        public void FillParametersAreLibraryParameters()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var select = new SQLiteCommand("SELECT * FROM T WHERE Id = @id", conn);
                Bound(select, "@id", "Id").Value = 2;
                var adapter = new SQLiteDataAdapter(select);
                // The fill parameters come back as this library's SQLiteParameter wrappers over
                // the select command's own parameters.
                IDataParameter[] parameters = adapter.GetFillParameters();
                Assert.IsType<SQLiteParameter>(Assert.Single(parameters));
                Assert.Equal("@id", parameters[0].ParameterName);

                var table = new DataTable();
                // With Id 2 bound to @id, the select matches one row.
                Assert.Equal(1, adapter.Fill(table));
            }
        }

        [Fact]
        public void FillErrorReportsAValueThatDoesNotFit()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var table = new DataTable();
                // Name is declared as int, so neither stored name converts.
                table.Columns.Add("Name", typeof(int));
                var adapter = new SQLiteDataAdapter("SELECT Name FROM T", conn);
                var errors = new List<object>();
                // Setting Continue to true lets Fill go on past each failing row instead of
                // throwing. The handler records the value that did not fit.
                adapter.FillError += (sender, e) => { errors.Add(e.Values[0]); e.Continue = true; };
                adapter.Fill(table);
                Assert.Equal(new object[] { "one", "two" }, errors);
            }
        }
    }
}
