/*
 * Wraps a System.Data.DataSet and forwards its properties and methods, turning Crestron wrapper
 * arguments into their inner System.Data objects and wrapping results on the way out. The table
 * collection wrapper is built once in the constructor and reused. View managers, relations,
 * extended properties, clones, copies, readers and change sets get a new wrapper on every call.
 * Initialized and MergeFailed are relayed through one private handler each, attached to the inner
 * DataSet while there are subscribers. Enum arguments are converted by numeric cast, so the
 * Crestron and System.Data enums must share underlying values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Data;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
    public class DataSet : MarshalByValueComponent, ISupportInitializeNotification, ISupportInitialize, IListSource
    {
        internal System.Data.DataSet _dataset;
        private DataTableCollection _tablecollection;
        EventHandler _initialized;
        MergeFailedEventHandler _mergefailed;
        internal object InnerObject
        {
            get { return _dataset; }
            set { _dataset = (System.Data.DataSet)value; }
        }
        /// <summary>
        /// Every public constructor ends here. The table collection wrapper is created once over
        /// ds.Tables, so Tables returns the same object, with the same wrapper cache, for the life
        /// of this DataSet.
        /// </summary>
        internal DataSet(System.Data.DataSet ds)
        {
            _dataset = ds;
            _tablecollection = new DataTableCollection(ds.Tables);
        }
        public DataSet()
            : this(new System.Data.DataSet())
        {
        }
        public DataSet(string dataSetName)
            : this(new System.Data.DataSet(dataSetName))
        {
        }
        public bool CaseSensitive
        {
            get { return _dataset.CaseSensitive; }
            set { _dataset.CaseSensitive = value; }
        }
        public string DataSetName
        {
            get { return _dataset.DataSetName; }
            set { _dataset.DataSetName = value; }
        }
        public Crestron.SimplSharp.CrestronData.DataViewManager DefaultViewManager
        {
            // A new DataViewManager wrapper is built on each get, so two reads return distinct
            // wrapper objects over the same inner manager.
            get { return new Crestron.SimplSharp.CrestronData.DataViewManager(_dataset.DefaultViewManager); }
        }
        public bool EnforceConstraints
        {
            get 
            {
                try
                {
                    return _dataset.EnforceConstraints; 
                }
                catch( Exception e )
                {
                    throw e.LogAndProcessDataException("Unable to get a value indicating whether constraint rules are followed when attempting any update operation.");
                }
            }
            set 
            {
                try
                {
                    // Setting true makes the inner DataSet check the data it already holds, so
                    // this setter can throw when rows break a constraint. That exception goes to
                    // LogAndProcessDataException, and its result is thrown.
                    _dataset.EnforceConstraints = value; 
                }
                catch( Exception e )
                {
                    throw e.LogAndProcessDataException("Unable to set a value indicating whether constraint rules are followed when attempting any update operation.");
                }
            }
        }
        public Crestron.SimplSharp.CrestronData.PropertyCollection ExtendedProperties
        {
            get { return new Crestron.SimplSharp.CrestronData.PropertyCollection(_dataset.ExtendedProperties); }
        }
        public bool HasErrors
        {
            get { return _dataset.HasErrors; }
        }
        public bool IsInitialized
        {
            get { return _dataset.IsInitialized; }
        }
        public CultureInfo Locale
        {
            get { return _dataset.Locale; }
            set { _dataset.Locale = value; }
        }
        public string Namespace
        {
            get { return _dataset.Namespace; }
            set { _dataset.Namespace = value; }
        }
        public string Prefix
        {
            get { return _dataset.Prefix; }
            set { _dataset.Prefix = value; }
        }
        public Crestron.SimplSharp.CrestronData.DataRelationCollection Relations
        {
            get { return new Crestron.SimplSharp.CrestronData.DataRelationCollection(_dataset.Relations); }
        }
        public override ISite Site
        {
            get { return _dataset.Site; }
            set { _dataset.Site = value; }
        }

        public DataTableCollection Tables
        {
            // Returns the collection built in the constructor, so wrappers cached by earlier
            // lookups are reused.
            get { return _tablecollection; }
        }

        private void Data_Initialized_EventHandler(object sender, EventArgs e)
        {
            if (_initialized != null)
            {
                // Subscribers get a fresh DataSet wrapper around the sender, not this instance. A
                // reference comparison with this therefore fails, and the fresh wrapper has its
                // own, empty table cache.
                _initialized((sender == null ? null : new Crestron.SimplSharp.CrestronData.DataSet((System.Data.DataSet)sender)), e);
            }
        }

        public event EventHandler Initialized
        {
            add
            {
                // Removing before adding keeps a single relay handler on the inner event, however
                // many subscribers join.
                lock (_dataset)
                {
                    _initialized += value;
                    _dataset.Initialized -= new System.EventHandler(Data_Initialized_EventHandler);
                    _dataset.Initialized += new System.EventHandler(Data_Initialized_EventHandler);
                }
            }
            remove
            {
                lock (_dataset)
                {
                    _initialized -= value;
                    // The relay is detached only when the last subscriber leaves.
                    if (_initialized == null)
                    {
                        _dataset.Initialized -= new System.EventHandler(Data_Initialized_EventHandler);
                    }
                }
            }
        }

        private void Merge_Failed_EventHandler(object sender, System.Data.MergeFailedEventArgs e)
        {
            if (_mergefailed != null)
            {
                // Both the sender and the event arguments are wrapped anew for each failure.
                _mergefailed(new DataSet((System.Data.DataSet)sender), new MergeFailedEventArgs(e));
            }
        }
        public event MergeFailedEventHandler MergeFailed
        {
            add
            {
                lock (_dataset)
                {
                    _mergefailed += value;
                    _dataset.MergeFailed -= new System.Data.MergeFailedEventHandler(Merge_Failed_EventHandler);
                    _dataset.MergeFailed += new System.Data.MergeFailedEventHandler(Merge_Failed_EventHandler);
                }
            }
            remove
            {
                lock (_dataset)
                {
                    _mergefailed -= value;
                    if (_mergefailed == null)
                    {
                        _dataset.MergeFailed -= new System.Data.MergeFailedEventHandler(Merge_Failed_EventHandler);
                    }
                }
            }
        }

        public void AcceptChanges()
        {
            _dataset.AcceptChanges();
        }
        public void BeginInit()
        {
            _dataset.BeginInit();
        }
        public void Clear()
        {
            _dataset.Clear();
        }
        public virtual Crestron.SimplSharp.CrestronData.DataSet Clone()
        {
            // Clone copies only the schema, while Copy below copies schema and data. In both cases
            // the result is a separate inner DataSet with its own wrapper and table cache.
            return new DataSet(_dataset.Clone());
        }
        public Crestron.SimplSharp.CrestronData.DataSet Copy()
        {
            return new DataSet(_dataset.Copy());
        }
        public Crestron.SimplSharp.CrestronData.DataTableReader CreateDataReader()
        {
            return new Crestron.SimplSharp.CrestronData.DataTableReader(_dataset.CreateDataReader());
        }
        public Crestron.SimplSharp.CrestronData.DataTableReader CreateDataReader(params Crestron.SimplSharp.CrestronData.DataTable[] dataTables)
        {
            // Each wrapper's inner table is passed in the given order, and that order sets the
            // order of result sets in the reader.
            return new Crestron.SimplSharp.CrestronData.DataTableReader(_dataset.CreateDataReader(dataTables.Select(x => x._datatable).ToArray()));
        }
        public void EndInit()
        {
            _dataset.EndInit();
        }
        public Crestron.SimplSharp.CrestronData.DataSet GetChanges()
        {
            System.Data.DataSet ds = _dataset.GetChanges();
            // The inner call returns null when there are no changes, and that null is returned
            // rather than wrapped.
            if (ds != null)
            {
                return new DataSet(ds);
            }
            else
                return null;
        }
        public Crestron.SimplSharp.CrestronData.DataSet GetChanges(DataRowState rowStates)
        {
            System.Data.DataSet ds = _dataset.GetChanges((System.Data.DataRowState)rowStates);
            if (ds != null)
            {
                return new DataSet(ds);
            }
            else
                return null;
        }
        public bool HasChanges()
        {
            return _dataset.HasChanges();
        }
        public bool HasChanges(DataRowState rowStates)
        {
            return _dataset.HasChanges((System.Data.DataRowState)rowStates);
        }

        public void Load(IDataReader reader, LoadOption loadOption, params DataTable[] tables)
        {
            // A null tables array stays null and null entries stay null, so positions still line
            // up with the reader's result sets.
            _dataset.Load((System.Data.IDataReader)reader.InnerObject, (System.Data.LoadOption)loadOption, tables == null ? null : tables.Select(x => x == null ? null : x._datatable).ToArray());
        }
        public void Load(IDataReader reader, LoadOption loadOption, params string[] tables)
        {
            _dataset.Load((System.Data.IDataReader)reader.InnerObject, (System.Data.LoadOption)loadOption, tables);
        }
        public virtual void Load(IDataReader reader, LoadOption loadOption, FillErrorEventHandler errorHandler, params DataTable[] tables)
        {
            // The lambda wraps each inner FillErrorEventArgs in a new FillErrorEventArgs before
            // calling errorHandler, and it does nothing when errorHandler is null.
            _dataset.Load((System.Data.IDataReader)reader.InnerObject, (System.Data.LoadOption)loadOption, new System.Data.FillErrorEventHandler((s, a) =>
            {
                if (errorHandler != null)
                {
                    errorHandler(s, new FillErrorEventArgs(a));
                }
            }), tables == null ? null : tables.Select(x => x == null ? null : x._datatable).ToArray());
        }

        public void Merge(DataRow[] rows)
        {
            // Null rows stay null in the unwrapped array.
            _dataset.Merge(rows.Select(x => x == null ? null : x._datarow).ToArray());
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataSet dataSet)
        {
            try
            {
                // Among the Merge overloads, only this one routes failures through
                // LogAndProcessDataException; the others let exceptions from the inner DataSet
                // pass through unchanged.
                _dataset.Merge((System.Data.DataSet)dataSet.InnerObject);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to merge a specified DataSet and its schema into the current DataSet.");
            }
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            _dataset.Merge((System.Data.DataTable)table.InnerObject);
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataSet dataSet, bool preserveChanges)
        {
            // With preserveChanges true, the current values already in this DataSet are kept where
            // merged rows conflict with them.
            _dataset.Merge((System.Data.DataSet)dataSet.InnerObject, preserveChanges);
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataRow[] rows, bool preserveChanges,
            Crestron.SimplSharp.CrestronData.MissingSchemaAction missingSchemaAction)
        {
            _dataset.Merge(rows.Select(x => x == null ? null : x._datarow).ToArray(), preserveChanges, 
                (System.Data.MissingSchemaAction)missingSchemaAction);
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataSet dataSet, bool preserveChanges, 
            Crestron.SimplSharp.CrestronData.MissingSchemaAction missingSchemaAction)
        {
            _dataset.Merge((System.Data.DataSet)dataSet.InnerObject, preserveChanges, (System.Data.MissingSchemaAction)missingSchemaAction);
        }

        public void Merge(Crestron.SimplSharp.CrestronData.DataTable table, bool preserveChanges, 
            Crestron.SimplSharp.CrestronData.MissingSchemaAction missingSchemaAction)
        {
            _dataset.Merge((System.Data.DataTable)table.InnerObject, preserveChanges, (System.Data.MissingSchemaAction)missingSchemaAction);
        }

        public virtual void RejectChanges()
        {
            _dataset.RejectChanges();
        }
        public virtual void Reset()
        {
            _dataset.Reset();
        }
        /// <summary>
        /// True tells binders that GetList returns the view manager, a list of the tables' views.
        /// </summary>
        bool IListSource.ContainsListCollection
        {
            get { return true; }
        }
        IList IListSource.GetList()
        {
            // The inner System.Data view manager, cast to IList, is returned rather than the
            // wrapper. A new wrapper is built and discarded on each call.
            return (IList)DefaultViewManager.InnerObject;
        }
    }
}
