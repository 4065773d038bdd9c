/*
 * Wraps a System.Data.DataView and forwards its filter, sort, permission and search members.
 * Crestron tables and enums are turned into their System.Data forms on the way in, and tables and
 * row views are wrapped on the way out. No wrappers are cached: Table, the indexer, FindRows,
 * AddNew, ToTable and each relayed event build new wrapper objects, so two reads of the same row
 * or table give distinct objects over one inner object. Initialized and ListChanged subscribers
 * are reached through one private handler per event, attached to the inner view while anyone is
 * subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
    public class DataView : MarshalByValueComponent, IEnumerable, ISupportInitializeNotification, ISupportInitialize
    {
        internal System.Data.DataView _dataview;
        EventHandler _initialized;
        ListChangedEventHandler _listchanged;
        internal object InnerObject
        {
            get { return _dataview; }
            set { _dataview = (System.Data.DataView)value; }
        }

        internal DataView(System.Data.DataView dv)
        {
            _dataview = dv;
        }
        public DataView()
        {
            _dataview = new System.Data.DataView();
        }
        /// <summary>
        /// A null table is passed as null, giving an unbound view that can be bound later through
        /// the Table setter.
        /// </summary>
        public DataView(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            _dataview = new System.Data.DataView(table == null ? null : table._datatable);
        }
        public DataView(Crestron.SimplSharp.CrestronData.DataTable table, string RowFilter, string Sort, Crestron.SimplSharp.CrestronData.DataViewRowState RowState)
        {
            // The filter and sort strings go to the inner view unchanged, and the row state is
            // cast numerically to the System.Data enum.
            _dataview = new System.Data.DataView(table._datatable, RowFilter, Sort, (System.Data.DataViewRowState)RowState);
        }
        public bool AllowDelete
        {
            get { return _dataview.AllowDelete; }
            set { _dataview.AllowDelete = value; }
        }
        public bool AllowEdit
        {
            get { return _dataview.AllowEdit; }
            set { _dataview.AllowEdit = value; }
        }
        public bool AllowNew
        {
            get { return _dataview.AllowNew; }
            set { _dataview.AllowNew = value; }
        }
        public bool ApplyDefaultSort
        {
            get { return _dataview.ApplyDefaultSort; }
            set { _dataview.ApplyDefaultSort = value; }
        }
        public int Count
        {
            get { return _dataview.Count; }
        }
        public Crestron.SimplSharp.CrestronData.DataViewManager DataViewManager
        {
            get
            {
                // When the inner view has no manager, null is returned instead of a wrapper around
                // null.
                System.Data.DataViewManager dvm = _dataview.DataViewManager;
                if (dvm != null)
                    return new Crestron.SimplSharp.CrestronData.DataViewManager(dvm);
                else
                    return null;
            }
        }
        public bool IsInitialized
        {
            get { return _dataview.IsInitialized; }
        }
        public virtual string RowFilter
        {
            get { return _dataview.RowFilter; }
            set { _dataview.RowFilter = value; }
        }
        public Crestron.SimplSharp.CrestronData.DataViewRowState RowStateFilter
        {
            get { return (DataViewRowState)_dataview.RowStateFilter; }
            set { _dataview.RowStateFilter = (System.Data.DataViewRowState)value; }
        }
        public string Sort
        {
            get { return _dataview.Sort; }
            set { _dataview.Sort = value; }
        }
        public Crestron.SimplSharp.CrestronData.DataTable Table
        {
            get 
            {
                System.Data.DataTable table = _dataview.Table;
                if ( table != null )
                {
                    // This wrapper is new on each get and separate from any wrapper a
                    // DataTableCollection has cached for the same table.
                    return new Crestron.SimplSharp.CrestronData.DataTable( table );
                }
                else
                    return null;
            }
            // Assigning null unbinds the view; otherwise the wrapper's inner table is bound.
            set { _dataview.Table = value == null ? null : (System.Data.DataTable)value.InnerObject; }
        }
        public Crestron.SimplSharp.CrestronData.DataRowView this[int recordIndex]
        {
            // recordIndex counts rows as the view filters and sorts them, not as the table stores
            // them. An out-of-range index throws from the inner view.
            get { return new Crestron.SimplSharp.CrestronData.DataRowView(_dataview[recordIndex]); }
        }

        private void Data_Initialized_EventHandler(object sender, EventArgs e)
        {
            if (_initialized != null)
            {
                // The sender is wrapped in a new DataView, so subscribers never receive this
                // instance.
                _initialized((sender == null ? null : new Crestron.SimplSharp.CrestronData.DataView((System.Data.DataView)sender)), e);
            }
        }
        public event EventHandler Initialized
        {
            add
            {
                lock (_dataview)
                {
                    // Removing before adding keeps one relay handler on the inner event, however
                    // many subscribers join.
                    _initialized += value;
                    _dataview.Initialized -= new System.EventHandler(Data_Initialized_EventHandler);
                    _dataview.Initialized += new System.EventHandler(Data_Initialized_EventHandler);
                }
            }
            remove
            {
                lock (_dataview)
                {
                    _initialized -= value;
                    if (_initialized == null)
                    {
                        _dataview.Initialized -= new System.EventHandler(Data_Initialized_EventHandler);
                    }
                }
            }
        }

        private void Data_ListChanged_EventHandler(object sender, ListChangedEventArgs e)
        {
            if (_listchanged != null)
            {
                // As with Initialized, each notification carries a fresh DataView wrapper as
                // sender, while the ListChangedEventArgs pass through unchanged.
                _listchanged((sender == null ? null : new Crestron.SimplSharp.CrestronData.DataView((System.Data.DataView)sender)), e);
            }
        }

        public event ListChangedEventHandler ListChanged
        {
            add
            {
                lock (_dataview)
                {
                    _listchanged += value;
                    _dataview.ListChanged -= new ListChangedEventHandler(Data_ListChanged_EventHandler);
                    _dataview.ListChanged += new ListChangedEventHandler(Data_ListChanged_EventHandler);
                }
            }
            remove
            {
                lock (_dataview)
                {
                    _listchanged -= value;
                    // The relay is detached only when the last subscriber leaves.
                    if (_listchanged == null)
                    {
                        _dataview.ListChanged -= new ListChangedEventHandler(Data_ListChanged_EventHandler);
                    }
                }
            }
        }
        public virtual Crestron.SimplSharp.CrestronData.DataRowView AddNew()
        {
            return new Crestron.SimplSharp.CrestronData.DataRowView(_dataview.AddNew());
        }
        public void BeginInit()
        {
            _dataview.BeginInit();
        }
        public void CopyTo(Array array, int index)
        {
            // Copies the inner System.Data row view objects, not Crestron wrappers.
            _dataview.CopyTo(array, index);
        }
        public void Delete(int index)
        {
            _dataview.Delete(index);
        }
        protected override void Dispose(bool disposing)
        {
            // The inner view is disposed only when disposing is true, not on a finalizer-driven
            // call.
            if (disposing)
            {
                _dataview.Dispose();
            }
        }
        public void EndInit()
        {
            _dataview.EndInit();
        }
        public virtual bool Equals(Crestron.SimplSharp.CrestronData.DataView view)
        {
            // Compares the inner views, and a null argument is passed as null.
            return _dataview.Equals(view == null ? null : (System.Data.DataView)view.InnerObject);
        }
        public int Find(object key)
        {
            // Searches the view's sort key columns and returns the row's index in the view, or -1
            // when nothing matches, so Sort must be set first.
            return _dataview.Find(key);
        }
        public int Find(object[] key)
        {
            return _dataview.Find(key);
        }
        public Crestron.SimplSharp.CrestronData.DataRowView[] FindRows(object key)
        {
            return _dataview.FindRows(key).Select(x => new Crestron.SimplSharp.CrestronData.DataRowView(x)).ToArray();
        }
        public Crestron.SimplSharp.CrestronData.DataRowView[] FindRows(object[] key)
        {
            return _dataview.FindRows(key).Select(x => new Crestron.SimplSharp.CrestronData.DataRowView(x)).ToArray();
        }
        public IEnumerator GetEnumerator()
        {
            // The enumerator is wrapped so that iteration yields Crestron row views.
            return new Crestron.SimplSharp.CrestronData.DataRowViewEnumerator(_dataview.GetEnumerator());
        }
        public Crestron.SimplSharp.CrestronData.DataTable ToTable()
        {
            // Builds a new, separate inner table from the rows the view currently shows, then
            // wraps it.
            return new Crestron.SimplSharp.CrestronData.DataTable(_dataview.ToTable());
        }
        public Crestron.SimplSharp.CrestronData.DataTable ToTable(string tableName)
        {
            return new Crestron.SimplSharp.CrestronData.DataTable(_dataview.ToTable(tableName));
        }
        public Crestron.SimplSharp.CrestronData.DataTable ToTable(bool distinct, params string[] columnNames)
        {
            // With distinct true, only one row is kept for each distinct combination of values in
            // the named columns.
            return new Crestron.SimplSharp.CrestronData.DataTable(_dataview.ToTable(distinct, columnNames));
        }
        public Crestron.SimplSharp.CrestronData.DataTable ToTable(string tableName, bool distinct, params string[] columnNames)
        {
            return new Crestron.SimplSharp.CrestronData.DataTable(_dataview.ToTable(tableName, distinct, columnNames));
        }
    }
}
