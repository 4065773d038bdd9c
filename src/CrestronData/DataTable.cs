/*
 * Presents a System.Data.DataTable through Crestron.SimplSharp.CrestronData types. Every
 * constructor funnels into the internal one, which stores the inner table and builds one wrapper
 * per inner collection. Most members forward to the inner table and wrap what comes back. The
 * getters for columns, rows, relations, constraints and extended properties return those stored
 * wrappers, while DataSet, DefaultView, PrimaryKey, Select and the row factories build new wrapper
 * objects on every call. Each event keeps its own delegate list and attaches one private relay
 * handler to the inner table, which rewraps the sender and arguments before calling subscribers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Implements IListSource so data-binding code can get a list from it, and the
    /// ISupportInitialize members forward to the inner table.
    /// </summary>
    public class DataTable : MarshalByValueComponent, System.ComponentModel.ISupportInitializeNotification, System.ComponentModel.ISupportInitialize, System.ComponentModel.IListSource
    {
        /// <summary>
        /// The wrapped table. Every member reads or writes through it, and the event accessors also
        /// lock on it.
        /// </summary>
        internal System.Data.DataTable _datatable;

        /// <summary>
        /// These wrappers are created once in the internal constructor from the inner table's
        /// collections and are not reassigned anywhere in this class, so reading Columns, Rows and
        /// the like twice returns the same object.
        /// </summary>
        internal DataColumnCollection _columncollection;
        internal DataRelationCollection _childrelationcollection;
        internal DataRelationCollection _parentrelationcollection;
        internal ConstraintCollection _constraintcollection;
        internal PropertyCollection _propertycollection;
        internal DataRowCollection _rowcollection;

        /// <summary>
        /// Gives untyped access to the inner table. The setter casts, so a non-null value of any
        /// other type throws InvalidCastException.
        /// </summary>
        internal object InnerObject
        {
            get { return _datatable; }
            set { _datatable = (System.Data.DataTable)value; }
        }

        /// <summary>
        /// Binds a wrapper to an existing inner table. The event relays use it to rewrap the
        /// sender, and Clone, Copy and GetChanges use it to wrap the tables they get back. A null
        /// dt throws NullReferenceException at the first collection read.
        /// </summary>
        internal DataTable(System.Data.DataTable dt)
        {
            _datatable = dt;

            _columncollection = new CrestronData.DataColumnCollection(_datatable.Columns);
            _childrelationcollection = new CrestronData.DataRelationCollection(_datatable.ChildRelations);
            _parentrelationcollection = new CrestronData.DataRelationCollection(_datatable.ParentRelations);
            _constraintcollection = new CrestronData.ConstraintCollection(_datatable.Constraints);
            _propertycollection = new CrestronData.PropertyCollection(_datatable.ExtendedProperties);
            _rowcollection = new CrestronData.DataRowCollection(_datatable.Rows);
        }

        /// <summary>
        /// Each public constructor creates a fresh inner table with the same arguments and hands it
        /// to the internal constructor.
        /// </summary>
        public DataTable()
            : this(new System.Data.DataTable())
        {
        }

        public DataTable(string tableName)
            : this(new System.Data.DataTable(tableName))
        {
        }

        public DataTable(string tableName, string tableNamespace)
            : this(new System.Data.DataTable(tableName, tableNamespace))
        {
        }

        /// <summary>
        /// When the table belongs to a set, each read builds a new CrestronData.DataSet, so two
        /// reads are not reference-equal. When it does not belong to one, null is passed through.
        /// </summary>
        public DataSet DataSet
        {
            get { return _datatable.DataSet != null ? new CrestronData.DataSet(_datatable.DataSet) : null; }
        }

        public bool CaseSensitive
        {
            get { return _datatable.CaseSensitive; }
            set { _datatable.CaseSensitive = value; }
        }

        public DataRelationCollection ChildRelations
        {
            get { return _childrelationcollection; }
        }

        public DataColumnCollection Columns
        {
            get { return _columncollection; }
        }

        public ConstraintCollection Constraints
        {
            get { return _constraintcollection; }
        }

        /// <summary>
        /// Wrapped anew on each read, although the inner DefaultView it wraps is the table's own
        /// view.
        /// </summary>
        public DataView DefaultView
        {
            get { return new CrestronData.DataView(_datatable.DefaultView); }
        }

        public string DisplayExpression
        {
            get { return _datatable.DisplayExpression; }
            set { _datatable.DisplayExpression = value; }
        }

        public PropertyCollection ExtendedProperties
        {
            get { return _propertycollection; }
        }

        public bool HasErrors
        {
            get { return _datatable.HasErrors; }
        }

        /// <summary>
        /// Reflects the inner table, which reports false between BeginInit and EndInit.
        /// </summary>
        public bool IsInitialized
        {
            get { return _datatable.IsInitialized; }
        }

        public System.Globalization.CultureInfo Locale
        {
            get { return _datatable.Locale; }
            set { _datatable.Locale = value; }
        }

        public int MinimumCapacity
        {
            get { return _datatable.MinimumCapacity; }
            set { _datatable.MinimumCapacity = value; }
        }

        public string Namespace
        {
            get { return _datatable.Namespace; }
            set { _datatable.Namespace = value; }
        }

        public DataRelationCollection ParentRelations
        {
            get { return _parentrelationcollection; }
        }

        public string Prefix
        {
            get { return _datatable.Prefix; }
            set { _datatable.Prefix = value; }
        }

        public DataColumn[] PrimaryKey
        {
            get
            {
                try
                {
                    // Each read maps the inner key columns to newly built DataColumn wrappers, so
                    // the array and its elements are new objects every time. Editing the returned
                    // array does not change the key.
                    return _datatable.PrimaryKey.Select(x => new CrestronData.DataColumn(x)).ToArray();
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Unable to get an array of columns that function as primary keys for the data table");
                }
            }
            set
            {
                try
                {
                    // Unwraps each element to its inner column. A null array makes LINQ throw
                    // ArgumentNullException, and a null element throws NullReferenceException. The
                    // catch below routes these, like any failure from the inner setter, through
                    // LogAndProcessDataException, and the caller sees the exception that method
                    // returns.
                    _datatable.PrimaryKey = value.Select(x => x._datacolumn).ToArray();
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Unable to set an array of columns that function as primary keys for the data table");
                }
            }
        }

        public DataRowCollection Rows
        {
            get { return _rowcollection; }
        }

        /// <summary>
        /// Forwards to the inner table rather than using the base component's own site storage, so
        /// Site always reflects the inner table.
        /// </summary>
        public override ISite Site
        {
            get
            {
                return _datatable.Site;
            }

            set
            {
                _datatable.Site = value;
            }
        }

        public string TableName
        {
            get
            {
                // Among the properties, only TableName and PrimaryKey route inner failures through
                // LogAndProcessDataException. The others let System.Data exceptions pass
                // unchanged.
                try
                {
                    return _datatable.TableName;
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Unable to get the name of the DataTable");
                }
            }
            set
            {
                try
                {
                    _datatable.TableName = value;
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Unable to set the name of the DataTable");
                }
            }
        }

        /// <summary>
        /// False tells binding code that GetList returns the rows themselves, not a list of lists.
        /// </summary>
        bool System.ComponentModel.IListSource.ContainsListCollection
        {
            get { return false; }
        }

        /// <summary>
        /// Holds the subscribers registered through ColumnChanged. It is null when there are none,
        /// and that is when the relay below is detached from the inner table.
        /// </summary>
        private DataColumnChangeEventHandler _columnchanged;
        private void Data_ColumnChanged_EventHandler(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (_columnchanged != null)
            {
                // A new DataTable wrapper is built around sender for each event, so the sender
                // that subscribers receive is never the object they subscribed on, and reference
                // comparison with it fails.
                _columnchanged(new DataTable((System.Data.DataTable)sender), new DataColumnChangeEventArgs(e));
            }
        }

        public event DataColumnChangeEventHandler ColumnChanged
        {
            add
            {
                // Locking on the inner table keeps concurrent add and remove calls from
                // interleaving the delegate update with the relay attach or detach.
                lock (_datatable)
                {
                    _columnchanged += value;
                    // Removing the relay before adding it keeps it attached at most once, because
                    // removing a handler that is not attached does nothing. With three
                    // subscribers, the inner event still calls the relay once, and the relay fans
                    // out to all three.
                    _datatable.ColumnChanged -= Data_ColumnChanged_EventHandler;
                    _datatable.ColumnChanged += Data_ColumnChanged_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _columnchanged -= value;
                    // The relay is detached only when the last subscriber leaves, so while nobody
                    // listens the inner table holds no reference back to this wrapper through this
                    // event.
                    if (_columnchanged == null)
                    {
                        _datatable.ColumnChanged -= Data_ColumnChanged_EventHandler;
                    }
                }
            }
        }

        private DataColumnChangeEventHandler _columnchanging;
        /// <summary>
        /// Uses the same relay pattern as ColumnChanged, applied to ColumnChanging.
        /// </summary>
        private void Data_ColumnChanging_EventHandler(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (_columnchanging != null)
            {
                _columnchanging(new DataTable((System.Data.DataTable)sender), new DataColumnChangeEventArgs(e));
            }
        }

        public event DataColumnChangeEventHandler ColumnChanging
        {
            add
            {
                lock (_datatable)
                {
                    _columnchanging += value;
                    _datatable.ColumnChanging -= Data_ColumnChanging_EventHandler;
                    _datatable.ColumnChanging += Data_ColumnChanging_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _columnchanging -= value;
                    if (_columnchanging == null)
                    {
                        _datatable.ColumnChanging -= Data_ColumnChanging_EventHandler;
                    }
                }
            }
        }

        private EventHandler _initialized;
        private void Data_Initialized_EventHandler(object sender, EventArgs e)
        {
            if (_initialized != null)
            {
                // Unlike the other relays, this one checks sender for null and passes null on. The
                // EventArgs instance is forwarded unwrapped.
                _initialized(sender!=null ? new DataTable((System.Data.DataTable)sender) : null, e);
            }
        }

        public event EventHandler Initialized
        {
            add
            {
                lock (_datatable)
                {
                    _initialized += value;
                    _datatable.Initialized -= Data_Initialized_EventHandler;
                    _datatable.Initialized += Data_Initialized_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _initialized -= value;
                    if (_initialized == null)
                    {
                        _datatable.Initialized -= Data_Initialized_EventHandler;
                    }
                }
            }
        }

        /// <summary>
        /// The RowChanged, RowChanging, RowDeleted and RowDeleting relays all follow the
        /// ColumnChanged pattern, and each wraps the inner DataRowChangeEventArgs in a new
        /// CrestronData instance.
        /// </summary>
        private DataRowChangeEventHandler _rowchanged;
        private void Data_RowChanged_EventHandler(object sender, System.Data.DataRowChangeEventArgs e)
        {
            if (_rowchanged != null)
            {
                _rowchanged(new DataTable((System.Data.DataTable)sender), new DataRowChangeEventArgs(e));
            }
        }

        public event DataRowChangeEventHandler RowChanged
        {
            add
            {
                lock (_datatable)
                {
                    _rowchanged += value;
                    _datatable.RowChanged -= Data_RowChanged_EventHandler;
                    _datatable.RowChanged += Data_RowChanged_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _rowchanged -= value;
                    if (_rowchanged == null)
                    {
                        _datatable.RowChanged -= Data_RowChanged_EventHandler;
                    }
                }
            }
        }

        private DataRowChangeEventHandler _rowchanging;
        private void Data_RowChanging_EventHandler(object sender, System.Data.DataRowChangeEventArgs e)
        {
            if (_rowchanging != null)
            {
                _rowchanging(new DataTable((System.Data.DataTable)sender), new DataRowChangeEventArgs(e));
            }
        }

        public event DataRowChangeEventHandler RowChanging
        {
            add
            {
                lock (_datatable)
                {
                    _rowchanging += value;
                    _datatable.RowChanging -= Data_RowChanging_EventHandler;
                    _datatable.RowChanging += Data_RowChanging_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _rowchanging -= value;
                    if (_rowchanging == null)
                    {
                        _datatable.RowChanging -= Data_RowChanging_EventHandler;
                    }
                }
            }
        }

        private DataRowChangeEventHandler _rowdeleted;
        private void Data_RowDeleted_EventHandler(object sender, System.Data.DataRowChangeEventArgs e)
        {
            if (_rowdeleted != null)
            {
                _rowdeleted(new DataTable((System.Data.DataTable)sender), new DataRowChangeEventArgs(e));
            }
        }

        public event DataRowChangeEventHandler RowDeleted
        {
            add
            {
                lock (_datatable)
                {
                    _rowdeleted += value;
                    _datatable.RowDeleted -= Data_RowDeleted_EventHandler;
                    _datatable.RowDeleted += Data_RowDeleted_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _rowdeleted -= value;
                    if (_rowdeleted == null)
                    {
                        _datatable.RowDeleted -= Data_RowDeleted_EventHandler;
                    }
                }
            }
        }

        private DataRowChangeEventHandler _rowdeleting;
        private void Data_RowDeleting_EventHandler(object sender, System.Data.DataRowChangeEventArgs e)
        {
            if (_rowdeleting != null)
            {
                _rowdeleting(new DataTable((System.Data.DataTable)sender), new DataRowChangeEventArgs(e));
            }
        }

        public event DataRowChangeEventHandler RowDeleting
        {
            add
            {
                lock (_datatable)
                {
                    _rowdeleting += value;
                    _datatable.RowDeleting -= Data_RowDeleting_EventHandler;
                    _datatable.RowDeleting += Data_RowDeleting_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _rowdeleting -= value;
                    if (_rowdeleting == null)
                    {
                        _datatable.RowDeleting -= Data_RowDeleting_EventHandler;
                    }
                }
            }
        }

        /// <summary>
        /// The TableCleared and TableClearing relays rewrap DataTableClearEventArgs the same way.
        /// </summary>
        private DataTableClearEventHandler _tablecleared;
        private void Data_TableCleared_EventHandler(object sender, System.Data.DataTableClearEventArgs e)
        {
            if (_tablecleared != null)
            {
                _tablecleared(new DataTable((System.Data.DataTable)sender), new DataTableClearEventArgs(e));
            }
        }

        public event DataTableClearEventHandler TableCleared
        {
            add
            {
                lock (_datatable)
                {
                    _tablecleared += value;
                    _datatable.TableCleared -= Data_TableCleared_EventHandler;
                    _datatable.TableCleared += Data_TableCleared_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _tablecleared -= value;
                    if (_tablecleared == null)
                    {
                        _datatable.TableCleared -= Data_TableCleared_EventHandler;
                    }
                }
            }
        }

        private DataTableClearEventHandler _tableclearing;
        private void Data_TableClearing_EventHandler(object sender, System.Data.DataTableClearEventArgs e)
        {
            if (_tableclearing != null)
            {
                _tableclearing(new DataTable((System.Data.DataTable)sender), new DataTableClearEventArgs(e));
            }
        }

        public event DataTableClearEventHandler TableClearing
        {
            add
            {
                lock (_datatable)
                {
                    _tableclearing += value;
                    _datatable.TableClearing -= Data_TableClearing_EventHandler;
                    _datatable.TableClearing += Data_TableClearing_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _tableclearing -= value;
                    if (_tableclearing == null)
                    {
                        _datatable.TableClearing -= Data_TableClearing_EventHandler;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern, wrapping DataTableNewRowEventArgs for each new row the inner
        /// table creates.
        /// </summary>
        private DataTableNewRowEventHandler _tablenewrow;
        private void Data_TableNewRow_EventHandler(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            if (_tablenewrow != null)
            {
                _tablenewrow(new DataTable((System.Data.DataTable)sender), new DataTableNewRowEventArgs(e));
            }
        }

        public event DataTableNewRowEventHandler TableNewRow
        {
            add
            {
                lock (_datatable)
                {
                    _tablenewrow += value;
                    _datatable.TableNewRow -= Data_TableNewRow_EventHandler;
                    _datatable.TableNewRow += Data_TableNewRow_EventHandler;
                }
            }
            remove
            {
                lock (_datatable)
                {
                    _tablenewrow -= value;
                    if (_tablenewrow == null)
                    {
                        _datatable.TableNewRow -= Data_TableNewRow_EventHandler;
                    }
                }
            }
        }

        public DataTable GetChanges()
        {
            // The inner table returns null when no rows have changed. That null is passed straight
            // back rather than wrapped, so callers must check for it.
            System.Data.DataTable dt = _datatable.GetChanges();
            return dt != null ? new CrestronData.DataTable(dt) : null;
        }

        public DataTable GetChanges(DataRowState rowStates)
        {
            // The cast carries rowStates across by its numeric value, so a combination such as
            // Added | Modified reaches the inner table as the same bits.
            System.Data.DataTable dt = _datatable.GetChanges((System.Data.DataRowState)rowStates);
            return dt != null ? new CrestronData.DataTable(dt) : null;
        }

        public void AcceptChanges()
        {
            _datatable.AcceptChanges();
        }

        /// <summary>
        /// BeginInit and EndInit forward to the inner table, which raises Initialized after
        /// EndInit. Subscribers receive it through the relay above.
        /// </summary>
        public virtual void BeginInit()
        {
            _datatable.BeginInit();
        }

        /// <summary>
        /// Pair this with EndLoadData. Between the two calls, the inner table suspends
        /// notifications, index maintenance and constraints.
        /// </summary>
        public void BeginLoadData()
        {
            _datatable.BeginLoadData();
        }

        /// <summary>
        /// The inner Clear raises TableClearing and TableCleared, which reach subscribers through
        /// the relays above.
        /// </summary>
        public void Clear()
        {
            _datatable.Clear();
        }

        /// <summary>
        /// Clone returns a new wrapper over a copy of the schema only. Copy below copies the rows
        /// too, and neither one shares inner data with this table.
        /// </summary>
        public virtual DataTable Clone()
        {
            return new CrestronData.DataTable(_datatable.Clone());
        }

        /// <summary>
        /// The computed value comes back as the raw object from System.Data and is not wrapped.
        /// </summary>
        public object Compute(string expression, string filter)
        {
            return _datatable.Compute(expression, filter);
        }

        public DataTable Copy()
        {
            return new CrestronData.DataTable(_datatable.Copy());
        }

        public DataTableReader CreateDataReader()
        {
            return new CrestronData.DataTableReader(_datatable.CreateDataReader());
        }

        public virtual void EndInit()
        {
            _datatable.EndInit();
        }

        public void EndLoadData()
        {
            _datatable.EndLoadData();
        }

        /// <summary>
        /// Each row with errors is wrapped anew. When no rows have errors, the result is an empty
        /// array.
        /// </summary>
        public DataRow[] GetErrors()
        {
            return _datatable.GetErrors().Select(x => new CrestronData.DataRow(x)).ToArray();
        }

        /// <summary>
        /// A null row is passed through as null rather than dereferenced, which leaves the outcome
        /// to the inner ImportRow.
        /// </summary>
        public void ImportRow(DataRow row)
        {
            _datatable.ImportRow(row==null ? null : row._datarow);
        }

        /// <summary>
        /// reader must be a CrestronData reader whose InnerObject is a System.Data.IDataReader. A
        /// null reader throws NullReferenceException before the inner Load runs, and any other
        /// InnerObject type throws InvalidCastException.
        /// </summary>
        public void Load(IDataReader reader)
        {
            _datatable.Load((System.Data.IDataReader)reader.InnerObject);
        }

        public void Load(IDataReader reader, LoadOption loadOption)
        {
            _datatable.Load((System.Data.IDataReader)reader.InnerObject, (System.Data.LoadOption)loadOption);
        }

        public virtual void Load(IDataReader reader, LoadOption loadOption, FillErrorEventHandler errorHandler)
        {
            // A non-null callback is always handed to the inner Load. It wraps each
            // FillErrorEventArgs and calls errorHandler only when one was given, so a null
            // errorHandler still leaves a handler attached on the inner side.
            _datatable.Load((System.Data.IDataReader)reader.InnerObject, (System.Data.LoadOption)loadOption, (s, a) =>
            {
                if (errorHandler != null)
                {
                    errorHandler(s, new CrestronData.FillErrorEventArgs(a));
                }
            });
        }

        /// <summary>
        /// Only this LoadDataRow overload routes failures through LogAndProcessDataException. The
        /// LoadOption overload below lets inner exceptions escape unchanged.
        /// </summary>
        public DataRow LoadDataRow(object[] values, bool acceptChanges)
        {
            try
            {
                return new CrestronData.DataRow(_datatable.LoadDataRow(values, acceptChanges));
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to find and update a specific row");
            }
        }

        public DataRow LoadDataRow(object[] values, LoadOption loadOption)
        {
            return new CrestronData.DataRow(_datatable.LoadDataRow(values, (System.Data.LoadOption)loadOption));
        }

        /// <summary>
        /// table must not be null, because its _datatable is read directly. The merge happens
        /// between the two inner tables, so every wrapper over this table sees the merged rows.
        /// </summary>
        public void Merge(DataTable table)
        {
            _datatable.Merge(table._datatable);
        }

        public void Merge(DataTable table, bool preserveChanges)
        {
            _datatable.Merge(table._datatable, preserveChanges);
        }

        /// <summary>
        /// missingSchemaAction is cast across by numeric value, like the other enum arguments.
        /// </summary>
        public void Merge(DataTable table, bool preserveChanges, MissingSchemaAction missingSchemaAction)
        {
            _datatable.Merge(table._datatable, preserveChanges, (System.Data.MissingSchemaAction)missingSchemaAction);
        }

        /// <summary>
        /// The new row is detached: it has the table's schema but is not in Rows until it is added.
        /// </summary>
        public DataRow NewRow()
        {
            return new CrestronData.DataRow(_datatable.NewRow());
        }

        public void RejectChanges()
        {
            _datatable.RejectChanges();
        }

        public virtual void Reset()
        {
            _datatable.Reset();
        }

        /// <summary>
        /// Each Select overload forwards to the inner Select and wraps every returned row in a new
        /// DataRow. The array is new on each call, and when no rows match it is empty.
        /// </summary>
        public DataRow[] Select()
        {
            return _datatable.Select().Select(x => new DataRow(x)).ToArray();
        }

        public DataRow[] Select(string filterExpression)
        {
            return _datatable.Select(filterExpression).Select(x => new DataRow(x)).ToArray();
        }

        public DataRow[] Select(string filterExpression, string sort)
        {
            return _datatable.Select(filterExpression, sort).Select(x => new DataRow(x)).ToArray();
        }

        /// <summary>
        /// recordStates is cast across by numeric value, so flag combinations keep their bits.
        /// </summary>
        public DataRow[] Select(string filterExpression, string sort, DataViewRowState recordStates)
        {
            return _datatable.Select(filterExpression, sort, (System.Data.DataViewRowState)recordStates).Select(x => new DataRow(x)).ToArray();
        }

        public override string ToString()
        {
            return _datatable.ToString();
        }

        /// <summary>
        /// Returns DefaultView's InnerObject cast to IList, so binding code gets whatever the view
        /// wrapper holds there rather than the wrapper itself. The cast throws if that object is
        /// not an IList.
        /// </summary>
        System.Collections.IList System.ComponentModel.IListSource.GetList()
        {
            return (System.Collections.IList)DefaultView.InnerObject;
        }
    }
}
