/*
 * Exercises the in-memory data classes on a Shop set that is built afresh for each test, so tests
 * never share rows. The tests cover value lookup, computed columns, Compute and Select, row states
 * and versions, relations, and constraint exceptions. They also cover CopyTo into an offset array,
 * wrapper equality, views and view managers, Clone, Copy and Merge, table events, and loading
 * tables from SQLite readers. Only the last test opens a database.
 */
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.SQLite;
using Xunit;

namespace Backend.Tests
{
    public class InMemoryTests
    {
        /// <summary>
        /// A set with Parent (Id auto-increment key, Name, Price, Total = Price * 2) holding
        /// (1, 'a', 1.5) and (2, 'b', 2.5), and Child (ParentId, Label) holding (1, 'x'), (1, 'y'),
        /// (2, 'z'), joined by the relation ParentChild.
        /// </summary>
        static DataSet Shop()
        {
            var set = new DataSet("Shop");
            var parent = new DataTable("Parent");
            DataColumn id = parent.Columns.Add("Id", typeof(int));
            // With seed 1, the first row added with a null Id gets 1 and the next gets 2. The
            // Child rows below refer to those values.
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            parent.Columns.Add("Name", typeof(string));
            parent.Columns.Add("Price", typeof(double));
            // Total is an expression column, so it is computed rather than stored. That gives 3.0
            // for row a and 5.0 for row b.
            parent.Columns.Add("Total", typeof(double), "Price * 2");
            // Setting the key adds a unique constraint, which later tests read as Parent's
            // Constraints[0].
            parent.PrimaryKey = new[] { id };
            var child = new DataTable("Child");
            child.Columns.Add("ParentId", typeof(int));
            child.Columns.Add("Label", typeof(string));
            set.Tables.Add(parent);
            set.Tables.Add(child);

            // The null Id lets auto-increment assign the value. The three values fill Id, Name and
            // Price in order, leaving out the computed Total.
            parent.Rows.Add(null, "a", 1.5);
            DataRow b = parent.NewRow();
            b["Name"] = "b";
            b["Price"] = 2.5;
            parent.Rows.Add(b);
            child.Rows.Add(1, "x");
            child.Rows.Add(1, "y");
            child.Rows.Add(2, "z");
            // Adding the relation also gives Child a foreign-key constraint. Later tests rely on
            // it as Child's only constraint.
            set.Relations.Add(new DataRelation("ParentChild", parent.Columns["Id"], child.Columns["ParentId"]));
            // AcceptChanges marks every row Unchanged, so each test starts with no pending edits,
            // and RejectChanges later returns to this state.
            set.AcceptChanges();
            return set;
        }

        /// <summary>
        /// Copies items into the middle of an array that holds marker everywhere else, and checks
        /// that the markers stay and each copied item is the one that expected gives.
        /// </summary>
        static void CopiesIntoTheMiddle<T>(int count, T marker, System.Action<T[], int> copyTo, System.Func<int, T> expected) where T : class
        {
            // The array has count + 2 slots so the first and last slots hold markers, and copying
            // starts at index 1.
            T[] copy = Enumerable.Repeat(marker, count + 2).ToArray();
            copyTo(copy, 1);
            Assert.Same(marker, copy[0]);
            // Assert.Same requires the copied items to be the very objects the indexer returns,
            // not new wrappers.
            for (int i = 0; i < count; i++) Assert.Same(expected(i), copy[i + 1]);
            Assert.Same(marker, copy[count + 1]);
        }

        [Fact]
        public void RowsHoldValuesByNameIndexAndColumn()
        {
            DataTable parent = Shop().Tables["Parent"];
            DataRow b = parent.Rows[1];
            Assert.Equal(2, b["Id"]);
            Assert.Equal("b", b[1]);
            Assert.Equal(2.5, b[parent.Columns["Price"]]);
            // Total is computed as 2.5 * 2 = 5.0.
            Assert.Equal(5.0, b["Total"]);
            // Compute sums the prices as 1.5 + 2.5 = 4.0.
            Assert.Equal(4.0, parent.Compute("Sum(Price)", ""));
            // Only row b has a price above 2, so the descending sort has a single result.
            Assert.Equal(new[] { "b" }, parent.Select("Price > 2", "Name DESC").Select(r => (string)r["Name"]).ToArray());
        }

        [Fact]
        public void RowStateFollowsChangesAndVersions()
        {
            DataTable parent = Shop().Tables["Parent"];
            DataRow row = parent.NewRow();
            row["Name"] = "c";
            parent.Rows.Add(row);
            Assert.Equal(DataRowState.Added, row.RowState);
            parent.AcceptChanges();
            Assert.Equal(DataRowState.Unchanged, row.RowState);

            row["Name"] = "cc";
            Assert.Equal(DataRowState.Modified, row.RowState);
            // The Original version keeps the value from the last AcceptChanges, while Current
            // holds the edit.
            Assert.Equal("c", row["Name", DataRowVersion.Original]);
            Assert.Equal("cc", row["Name", DataRowVersion.Current]);
            // RejectChanges drops the edit, so the row returns to "c" and Unchanged.
            parent.RejectChanges();
            Assert.Equal(DataRowState.Unchanged, row.RowState);
            Assert.Equal("c", row["Name"]);

            row.Delete();
            Assert.Equal(DataRowState.Deleted, row.RowState);
            // The table holds rows a, b and c. Deleting c leaves 2 rows in CurrentRows, which
            // excludes deleted rows.
            Assert.Equal(2, parent.Select("", "", DataViewRowState.CurrentRows).Length);
        }

        [Fact]
        public void RelationGivesChildAndParentRows()
        {
            DataSet set = Shop();
            DataRow a = set.Tables["Parent"].Rows[0];
            // Row a has Id 1, so its children are x and y, in the order they were added.
            Assert.Equal(new[] { "x", "y" }, a.GetChildRows("ParentChild").Select(r => (string)r["Label"]).ToArray());
            DataRow z = set.Tables["Child"].Rows[2];
            // Row z has ParentId 2, so its parent is row b.
            Assert.Equal("b", z.GetParentRow(set.Relations["ParentChild"])["Name"]);
        }

        [Fact]
        public void ConstraintViolationsArriveAsTheLibrarysExceptions()
        {
            DataSet set = Shop();
            DataTable parent = set.Tables["Parent"];
            DataTable child = set.Tables["Child"];
            // Id 1 already belongs to row a, so the primary key refuses this row.
            Assert.Throws<ConstraintException>(() => parent.Rows.Add(1, "dup", 0.0));

            parent.Constraints.Add(new UniqueConstraint("UniqueName", parent.Columns["Name"]));
            // The null Id receives a fresh value, so only the repeated Name "a" breaks the new
            // unique constraint.
            Assert.Throws<ConstraintException>(() => parent.Rows.Add(null, "a", 0.0));

            // ParentId 9 has no parent row, so the relation's foreign key refuses the child.
            Assert.Throws<InvalidConstraintException>(() => child.Rows.Add(9, "orphan"));
        }

        [Fact]
        public void CollectionsCopyTheirOwnWrappersAndLeaveTheRestOfTheArray()
        {
            DataSet set = Shop();
            DataSet other = Shop();
            DataTable parent = set.Tables["Parent"];
            DataTable child = set.Tables["Child"];
            // The markers come from a second Shop set, so they can never be mistaken for this
            // set's own objects. Parent has 4 columns.
            CopiesIntoTheMiddle(4, other.Tables[0].Columns[0], parent.Columns.CopyTo, i => parent.Columns[i]);
            CopiesIntoTheMiddle(2, other.Tables[0].Rows[0], parent.Rows.CopyTo, i => parent.Rows[i]);
            CopiesIntoTheMiddle(2, other.Tables[0], set.Tables.CopyTo, i => set.Tables[i]);
            DataRelationCollection relations = set.Relations;
            CopiesIntoTheMiddle(1, other.Relations[0], relations.CopyTo, i => relations[i]);
            // Child's only constraint is the foreign key from the relation, so the count is 1.
            CopiesIntoTheMiddle(1, other.Tables[1].Constraints[0], child.Constraints.CopyTo, i => child.Constraints[i]);
            Assert.IsType<ForeignKeyConstraint>(child.Constraints[0]);

            // All four slots start out holding the other set's setting for Parent.
            var settings = Enumerable.Repeat(new DataViewManager(other).DataViewSettings[0], 4).ToArray();
            new DataViewManager(set).DataViewSettings.CopyTo(settings, 1);
            // Slots 1 and 2 receive this set's Parent and Child settings, while both ends keep the
            // marker.
            Assert.Equal(new[] { "Parent", "Parent", "Child", "Parent" }, settings.Select(s => s.Table.TableName).ToArray());
            // The two ends are still the same marker object, which shows CopyTo wrote nothing
            // outside its range.
            Assert.Same(settings[0], settings[3]);
        }

        [Fact]
        public void ConstraintAndRowViewWrappersEqualThemselves()
        {
            DataSet set = Shop();
            Constraint key = set.Tables["Parent"].Constraints[0];
            Constraint foreignKey = set.Tables["Child"].Constraints[0];
            Assert.True(key.Equals(key));
            Assert.True(foreignKey.Equals(foreignKey));
            // The primary key and the foreign key are different constraints, so they must not
            // compare equal.
            Assert.False(key.Equals(foreignKey));
            var view = new DataView(set.Tables["Child"]);
            // A row view fetched twice at the same index compares equal, while a view of another
            // row does not.
            Assert.True(view[1].Equals(view[1]));
            Assert.False(view[1].Equals(view[0]));
        }

        [Fact]
        public void ViewFiltersSortsAndFinds()
        {
            DataTable child = Shop().Tables["Child"];
            var view = new DataView(child);
            view.RowFilter = "ParentId = 1";
            // The filter keeps x and y, and the descending sort puts y first.
            view.Sort = "Label DESC";
            Assert.Equal(2, view.Count);
            Assert.Equal("y", view[0]["Label"]);
            // Find searches the sort key, Label, and returns x's position (1) in the sorted view.
            Assert.Equal(1, view.Find("x"));
            var labels = new List<string>();
            foreach (DataRowView item in view) labels.Add((string)item["Label"]);
            Assert.Equal(new[] { "y", "x" }, labels);

            // Row x was Unchanged, so Delete marks it Deleted and keeps it in the table until
            // changes are accepted.
            child.Rows[0].Delete();
            view.RowFilter = "";
            view.RowStateFilter = DataViewRowState.Deleted;
            // With the filter cleared, the Deleted state filter shows only the one deleted row.
            Assert.Equal(1, view.Count);
            Assert.Equal(DataViewRowState.Deleted, view.RowStateFilter);
        }

        [Fact]
        public void ViewManagerSettingsShapeItsViews()
        {
            DataSet set = Shop();
            var manager = new DataViewManager(set);
            // The setting is looked up by table. Its filter and sort are what CreateDataView
            // applies to that table.
            DataViewSetting setting = manager.DataViewSettings[set.Tables["Child"]];
            setting.RowFilter = "ParentId = 2";
            setting.Sort = "Label";
            // There is one setting per table, so the Shop set has 2.
            Assert.Equal(2, manager.DataViewSettings.Count);
            DataView view = manager.CreateDataView(set.Tables["Child"]);
            // Only z has ParentId 2, so the view holds one row.
            Assert.Equal(1, view.Count);
            Assert.Equal("z", view[0]["Label"]);
            foreach (DataViewSetting each in manager.DataViewSettings)
                Assert.NotNull(each.Table);
        }

        [Fact]
        public void MergeCopyAndCloneCarryRowsAndSchema()
        {
            DataSet set = Shop();
            DataSet clone = set.Clone();
            Assert.Equal(0, clone.Tables["Parent"].Rows.Count);
            // Clone copies the schema, including the computed Total column, but no rows.
            Assert.Equal(4, clone.Tables["Parent"].Columns.Count);
            DataSet copy = set.Copy();
            Assert.Equal(2, copy.Tables["Parent"].Rows.Count);

            var more = new DataSet("Shop");
            DataTable other = set.Tables["Parent"].Clone();
            // Row 3 is new, while row 1 shares its key with the existing row a.
            other.Rows.Add(3, "c", 3.5);
            other.Rows.Add(1, "A", 1.5);
            more.Tables.Add(other);
            // Merge matches rows by primary key. Row 1 takes the name "A" and row 3 is added,
            // giving 3 rows.
            set.Merge(more);
            DataTable merged = set.Tables["Parent"];
            Assert.Equal(3, merged.Rows.Count);
            Assert.Equal("A", merged.Select("Id = 1")[0]["Name"]);
        }

        [Fact]
        public void TableEventsFireWithTheLibrarysArgs()
        {
            DataTable child = Shop().Tables["Child"];
            var seen = new List<string>();
            // NewRow raises TableNewRow while the row is still Detached.
            child.TableNewRow += (sender, e) => seen.Add("new " + e.Row.RowState);
            // ColumnChanging sees the proposed value before it is stored.
            child.ColumnChanging += (sender, e) => seen.Add("changing " + e.Column.ColumnName + " " + e.ProposedValue);
            child.RowChanged += (sender, e) => seen.Add("changed " + e.Action);
            child.TableCleared += (sender, e) => seen.Add("cleared " + e.Table.TableName);

            child.NewRow();
            child.Rows[0]["Label"] = "q";
            child.Clear();
            // The row from NewRow is never added, so it raises no RowChanged. Only the one edit
            // and the clear follow it.
            Assert.Equal(new[] { "new Detached", "changing Label q", "changed Change", "cleared Child" }, seen);
        }

        [Fact]
        public void TablesAndSetsLoadFromAReader()
        {
            using (var folder = new TempFolder())
            using (SQLiteConnection conn = folder.OpenWithTable())
            {
                var table = new DataTable();
                // ORDER BY fixes the row order, so Rows[1] is the row named "two".
                using (SQLiteDataReader r = new SQLiteCommand("SELECT Id, Name FROM T ORDER BY Id", conn).ExecuteReader())
                    table.Load(r);
                Assert.Equal("two", table.Rows[1]["Name"]);

                var set = new DataSet();
                using (SQLiteDataReader r = new SQLiteCommand("SELECT Id FROM T; SELECT Name FROM T", conn).ExecuteReader())
                    set.Load(r, LoadOption.OverwriteChanges, "Ids", "Names");
                Assert.Equal(2, set.Tables["Ids"].Rows.Count);
                Assert.Equal("one", set.Tables["Names"].Rows[0]["Name"]);
            }
        }
    }
}
