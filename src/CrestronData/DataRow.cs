/*
 * Wraps a System.Data.DataRow and forwards values, edit state, errors and relation navigation to
 * it. Values are read and written through indexers keyed by a DataColumn wrapper, a column index
 * or a column name. Read-only overloads of these indexers also take a DataRowVersion, and local
 * enum values are cast to the System.Data ones by number. Most members catch any exception and
 * throw what LogAndProcessDataException returns, while the error, null-check and state-setting
 * members call straight through. Relation methods unwrap a DataRelation to its inner object,
 * passing null through, and wrap every returned System.Data row in a new DataRow.
 */
using System;
using System.Data;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Has no public constructor, so instances are made only inside the assembly, for example by
    /// DataRowCollection's cache or by the navigation methods below.
    /// </summary>
    public class DataRow
    {
        internal object InnerObject
        {
            get
            {
                return _datarow;
            }
            set
            {
                _datarow = (System.Data.DataRow)value;
            }
        }

        internal System.Data.DataRow _datarow;

        internal DataRow(object dr)
        {
            // The argument is cast, so anything other than a System.Data.DataRow throws
            // InvalidCastException; null yields a wrapper with no inner row.
            _datarow = (System.Data.DataRow)dr;
        }

        /// <summary>
        /// True when RowError or any column error is set.
        /// </summary>
        public bool HasErrors {
            get { return _datarow.HasErrors; }
        }

        /// <summary>
        /// The array holds the row's values in column order; assigning an array with more entries
        /// than the table has columns fails, and the failure surfaces as the processed exception.
        /// </summary>
        public object[] ItemArray {
            get { 
                try
                {
                    return _datarow.ItemArray;
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get all the values for this row through an array.");
                }
            }

            set {
                try
                {
                    _datarow.ItemArray = value;
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to set all the values for this row through an array.");
                }
            }
        }

        

        public string RowError
        {
            get { return _datarow.RowError; }
            set { _datarow.RowError = value; }
        }

        

        public DataRowState RowState {
            get {
                // Cast by underlying number into the local DataRowState enum.
                return (DataRowState)_datarow.RowState;
            }
        }
        

        public DataTable Table {
            // A new DataTable wrapper is built on every read.
            get { return new DataTable(_datarow.Table); }
        }

       
        
        
        /// <summary>
        /// Reads the row's current value for the column, or the proposed value while an edit
        /// started by BeginEdit is open. A null column fails inside the try and is reported like
        /// any other failure.
        /// </summary>
        public object this[DataColumn column]
        {
            get
            {
                try
                {
                    return _datarow[column._datacolumn];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the data stored in the specified DataColumn.");
                }
            }
            set
            {
                try
                {
                    _datarow[column._datacolumn] = value;
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to set the data stored in the specified DataColumn.");
                }
            }
        }


        /// <summary>
        /// The index is the column's Ordinal; an index outside 0 to the column count minus one
        /// fails and is reported through the processed exception.
        /// </summary>
        public object this[int columnIndex]
        {
            get
            {
                try
                {
                    return _datarow[columnIndex];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the data stored in the column specified by index.");
                }
            }
            set
            {
                try
                {
                    _datarow[columnIndex] = value;
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to set the data stored in the column specified by index.");
                }
            }
        }



        /// <summary>
        /// The name is looked up among the table's columns; an unknown name fails and is reported
        /// the same way.
        /// </summary>
        public object this[string columnName]
        {
            get
            {
                try
                {
                    return _datarow[columnName];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the data stored in the column specified by name.");
                }
            }
            set
            {
                try
                {
                    _datarow[columnName] = value;
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to set the data stored in the column specified by name.");
                }
            }
        }

        

        /// <summary>
        /// The versioned indexers are read-only. Asking for a version the row lacks, such as
        /// Original on a newly added row, fails and is reported through the processed exception;
        /// HasVersion can check first.
        /// </summary>
        public object this[DataColumn column, DataRowVersion version] {
            get {
                try
                {
                    return _datarow[column._datacolumn, (System.Data.DataRowVersion)version];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the specified version of data stored in the specified DataColumn.");
                }
            }
        }
        

        public object this[int columnIndex, DataRowVersion version] {
            get {
                try
                {
                    return _datarow[columnIndex, (System.Data.DataRowVersion)version];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the data stored in the column, specified by index and version of the data to retrieve.");
                }
            }
        }
        

        public object this[string columnName, DataRowVersion version] {
            get {
                try
                {
                    return _datarow[columnName, (System.Data.DataRowVersion)version];
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to get the specified version of data stored in the named column.");
                }
            }
        }

        

        /// <summary>
        /// Makes the current values the original ones and leaves the row Unchanged, or detaches the
        /// row if it was Deleted.
        /// </summary>
        public void AcceptChanges() {
            try
            {
                _datarow.AcceptChanges();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to commit all the changes made to this row since the last time AcceptChanges() was called.");
            }
        }
        

        /// <summary>
        /// Starts a proposed version of the row. Writes then go to that version until EndEdit
        /// commits them or CancelEdit drops them, and HasVersion(Proposed) is true in between.
        /// </summary>
        public void BeginEdit() {
            try
            {
                _datarow.BeginEdit();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to start an edit operation on a DataRow object");
            }
        }
        

        public void CancelEdit() {
            try
            {

                _datarow.CancelEdit();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to cancel the current edit on the row.");
            }
        }
        

        public void ClearErrors() {
            // Clears the row error and every column error; there is no try here, so any exception
            // reaches the caller unprocessed.
            _datarow.ClearErrors();
        }
        

        public void Delete() {
            try
            {
                // An Added row is removed from its table at once; any other row is marked Deleted
                // until AcceptChanges removes it.
                _datarow.Delete();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to delete the DataRow.");
            }
        }
        

        /// <summary>
        /// Commits the proposed values from BeginEdit; a constraint violation at this point is
        /// reported through the processed exception.
        /// </summary>
        public void EndEdit() {
            try
            {
                _datarow.EndEdit();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to end the edit occurring on the row.");
            }
        }
        

        public DataRow[] GetChildRows(DataRelation relation) {
            try
            {
                // The relation is unwrapped, with null staying null, and each child gets a new
                // DataRow wrapper. These wrappers are distinct from any that DataRowCollection has
                // cached for the same inner rows, so reference equality with those cached wrappers
                // does not hold.
                return _datarow.GetChildRows(relation == null ? null : relation._datarelation).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the child rows of this DataRow using the specified DataRelation.");
            }
        }
        

        public DataRow[] GetChildRows(string relationName) {
            try
            {
                // The name is looked up among the child relations of this row's table; an unknown
                // name fails and is reported through the processed exception.
                return _datarow.GetChildRows(relationName).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the child rows of a DataRow using the specified DataRelation.RelationName of a DataRelation.");
            }
        }
        

        public DataRow[] GetChildRows(DataRelation relation, DataRowVersion version) {
            try
            {
                // The version chooses which key values of this row are matched against the
                // children, for example Original to follow the row's key as it was before the
                // edit.
                return _datarow.GetChildRows(relation == null ? null : relation._datarelation, (System.Data.DataRowVersion)version).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the child rows of a DataRow using the specified DataRelation, and DataRowVersion.");
            }
        }
        

        public DataRow[] GetChildRows(string relationName, DataRowVersion version) {
            try
            {
                return _datarow.GetChildRows(relationName, (System.Data.DataRowVersion)version).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the child rows of a DataRow using the specified RelationName of a DataRelation, and DataRowVersion.");
            }
        }

        public string GetColumnError(DataColumn column) {
            // Returns the error text set by SetColumnError. A null column throws before the inner
            // row is reached, and that exception is unprocessed because there is no try.
            return _datarow.GetColumnError(column._datacolumn);
        }
        

        public string GetColumnError(int columnIndex) {
            return _datarow.GetColumnError(columnIndex);        
        }
        

        public string GetColumnError(string columnName) {
            return _datarow.GetColumnError(columnName);
        }
        


        public DataColumn[] GetColumnsInError() {
            // Each column with an error is wrapped in a new DataColumn through its internal
            // constructor; a row with no column errors gives an empty array.
            return _datarow.GetColumnsInError().Select(x => new DataColumn(x)).ToArray();
        }
        

        public DataRow GetParentRow(DataRelation relation) {
            try
            {
                // The inner GetParentRow yields null when the row has no parent under the
                // relation, and that null is passed on rather than wrapped.
                System.Data.DataRow dataRow = _datarow.GetParentRow(relation == null ? null : relation._datarelation);
                return dataRow == null ? null : new DataRow(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent row of a DataRow using the specified DataRelation.");
            }            
        }
        

        public DataRow GetParentRow(string relationName) {
            try
            {
                System.Data.DataRow dataRow = _datarow.GetParentRow(relationName);
                return dataRow == null ? null : new DataRow(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent row of a DataRow using the specified RelationName of a DataRelation.");
            }
        }
        

        public DataRow GetParentRow(DataRelation relation, DataRowVersion version) {
            try
            {
                System.Data.DataRow dataRow = _datarow.GetParentRow(relation == null ? null : relation._datarelation, (System.Data.DataRowVersion)version);
                return dataRow == null ? null : new DataRow(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent row of a DataRow using the specified DataRelation, and DataRowVersion.");
            }
        }
        

        public DataRow GetParentRow(string relationName, DataRowVersion version) {
            try
            {
                System.Data.DataRow dataRow = _datarow.GetParentRow(relationName, (System.Data.DataRowVersion)version);
                return dataRow == null ? null : new DataRow(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent row of a DataRow using the specified RelationName of a DataRelation, and DataRowVersion.");
            }
        }
        

        public DataRow[] GetParentRows(DataRelation relation) {
            try
            {
                // Returns the parent rows as an array of new wrappers, which is empty when no
                // parent matches.
                return _datarow.GetParentRows(relation == null ? null : relation._datarelation).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent rows of a DataRow using the specified DataRelation.");
            }
        }
        

        public DataRow[] GetParentRows(string relationName) {
            try
            {
                return _datarow.GetParentRows(relationName).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent rows of a DataRow using the specified RelationName of a DataRelation.");
            }
        }
        

        public DataRow[] GetParentRows(DataRelation relation, DataRowVersion version) {
            try
            {
                return _datarow.GetParentRows(relation == null ? null : relation._datarelation, (System.Data.DataRowVersion)version).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent rows of a DataRow using the specified DataRelation, and DataRowVersion.");
            }
        }
        

        public DataRow[] GetParentRows(string relationName, DataRowVersion version) {
            try
            {
                return _datarow.GetParentRows(relationName, (System.Data.DataRowVersion)version).Select(x => new DataRow(x)).ToArray();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the parent rows of a DataRow using the specified RelationName of a DataRelation, and DataRowVersion.");
            }
        }
        

        public bool HasVersion(DataRowVersion version) {
            // The local enum is cast by number; for example, Proposed is present only between
            // BeginEdit and either EndEdit or CancelEdit.
            return _datarow.HasVersion((System.Data.DataRowVersion)version);
        }
        

        public bool IsNull(DataColumn column) {
            // True when the stored value is DBNull. The IsNull overloads have no try, so failures
            // such as an unknown column reach the caller unprocessed.
            return _datarow.IsNull(column._datacolumn);
        }
        

        public bool IsNull(int columnIndex) {
            return _datarow.IsNull(columnIndex);
        }
        

        public bool IsNull(string columnName) {
            return _datarow.IsNull(columnName);
        }
       

        public bool IsNull(DataColumn column, DataRowVersion version) {
            return _datarow.IsNull(column._datacolumn, (System.Data.DataRowVersion)version);
        }
       

        public void RejectChanges() {
            try
            {
                // Restores the original values and leaves the row Unchanged, undoing the edits
                // made since the last AcceptChanges; an Added row is detached.
                _datarow.RejectChanges();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to reject all changes made to the row since AcceptChanges() was last called.");
            }
        }
       

        public void SetAdded() {
            // Only an Unchanged row can be marked Added or Modified; any other state throws
            // InvalidOperationException straight to the caller.
            _datarow.SetAdded();
        }
       

        public void SetColumnError(DataColumn column, string error) {
            // Stores error text for one column, which also makes HasErrors true; GetColumnError
            // and GetColumnsInError read it back.
            _datarow.SetColumnError(column._datacolumn, error);
        }
       

        public void SetColumnError(int columnIndex, string error) {
            _datarow.SetColumnError(columnIndex, error);
        }
       

        public void SetColumnError(string columnName, string error) {
            _datarow.SetColumnError(columnName, error);
        }
       

        public void SetModified() {
            _datarow.SetModified();
        }
       

        public void SetParentRow(DataRow parentRow) {
            // A null parent is passed to the inner row as null. Failures are not processed here,
            // unlike in the two-argument overload.
            _datarow.SetParentRow(parentRow == null ? null : parentRow._datarow);
        }
       

        public void SetParentRow(DataRow parentRow, DataRelation relation) {
            try
            {
                // Both arguments unwrap to their inner objects, with null staying null, so the
                // link follows the given relation rather than one found from the tables.
                _datarow.SetParentRow(parentRow == null ? null : parentRow._datarow, relation == null ? null : relation._datarelation);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to set the parent row of a DataRow with specified new parent DataRow and DataRelation.");
            }
        }
    }
    
}
