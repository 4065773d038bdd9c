/*
 * Wraps a System.Data.DataTableCollection so callers see Crestron DataTable objects instead of
 * System.Data tables. Each inner table is paired with one wrapper in a dictionary.
 * RetrieveTableFromDictionary builds that wrapper on first request, and later requests get the
 * same one, so indexers, Add overloads, typed CopyTo and the enumerator return the same object for
 * the same table. Methods that change membership keep the dictionary in step: Add(table) and
 * AddRange register the caller's wrappers, Clear empties it, and the Remove overloads prune it
 * afterwards through UpdateTableDictionary. Dictionary access goes through
 * HashTableCriticalSection, and event subscriptions are relayed to the inner collection.
 */
using Crestron.SimplSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
    public sealed class DataTableCollection : InternalDataCollectionBase
    {
        internal System.Data.DataTableCollection _datatablecollection;
        /// <summary>
        /// Keyed by inner table reference, with the wrapper handed out for that table as the value.
        /// Entries are added on first lookup or by Add(table) and AddRange, and dropped by Clear
        /// and UpdateTableDictionary.
        /// </summary>
        internal Dictionary<System.Data.DataTable, Crestron.SimplSharp.CrestronData.DataTable> _datatables;
        /// <summary>
        /// Outside subscribers of CollectionChanged. The inner collection holds at most one relay
        /// handler from this instance, and it stays attached only while this delegate is non-null.
        /// </summary>
        private CollectionChangeEventHandler _collectionchanged;
        private CollectionChangeEventHandler _collectionchanging;

        internal object InnerObject
        {
            get { return _datatablecollection; }
            set { _datatablecollection = (System.Data.DataTableCollection)value; }
        }

        /// <summary>
        /// Guards _datatables: every method that reads or writes the dictionary enters it first and
        /// leaves it in a finally block.
        /// </summary>
        internal CCriticalSection HashTableCriticalSection = new CCriticalSection();

        internal DataTableCollection(System.Data.DataTableCollection dtc)
        {
            _datatablecollection = dtc;
            _datatables = new Dictionary<System.Data.DataTable, Crestron.SimplSharp.CrestronData.DataTable>();
        }

        public Crestron.SimplSharp.CrestronData.DataTable this [int index] 
        {
            get
            {
                // An out-of-range index throws from the inner collection before any wrapper is
                // looked up.
                return RetrieveTableFromDictionary(_datatablecollection[index]);
            }
        }

        public Crestron.SimplSharp.CrestronData.DataTable this [string name]
        {
            get
            {
                System.Data.DataTable dt = _datatablecollection[name];
                // The inner indexer yields null for an unknown name. Checking here returns null
                // instead of passing a null key to the dictionary, which would throw inside
                // RetrieveTableFromDictionary.
                if (dt != null)
                {
                    return RetrieveTableFromDictionary(dt);
                }
                else
                    return null;
            }
        }

        public Crestron.SimplSharp.CrestronData.DataTable this [string name, string tableNamespace]
        { 
            get
            {
                // Uses the same null handling as the name-only indexer, but both the name and the
                // namespace must match.
                System.Data.DataTable dt = _datatablecollection[name, tableNamespace];
                if (dt != null)
                {
                    return RetrieveTableFromDictionary(dt);
                }
                else
                    return null;
            }
        }

        private void Data_CollectionChanged_EventHandler(object sender, CollectionChangeEventArgs e)
        {
            if (_collectionchanged != null)
            {
                // Subscribers receive this instance as the sender.
                _collectionchanged(sender == null ? null : this, e);
            }
        }
        public event CollectionChangeEventHandler CollectionChanged
        {
            add
            {
                // Removing before adding keeps exactly one relay handler on the inner event,
                // because delegates built from the same method and target compare equal. With two
                // subscribers, the inner event still calls the relay once, and the relay invokes
                // both.
                lock (_datatablecollection)
                {
                    _collectionchanged += value;
                    _datatablecollection.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanged_EventHandler);
                    _datatablecollection.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanged_EventHandler);
                }
            }
            remove
            {
                lock (_datatablecollection)
                {
                    _collectionchanged -= value;
                    // The relay is detached only when the last outside subscriber leaves, so the
                    // inner collection stops calling into this wrapper.
                    if (_collectionchanged == null)
                    {
                        _datatablecollection.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanged_EventHandler);
                    }
                }
            }
        }

        private void Data_CollectionChanging_EventHandler(object sender, CollectionChangeEventArgs e)
        {
            if (_collectionchanging != null)
            {
                _collectionchanging(sender == null ? null : this, e);
            }
        }
        public event CollectionChangeEventHandler CollectionChanging
        {
            add
            {
                lock (_datatablecollection)
                {
                    // Uses the same single-relay pattern as CollectionChanged, for the
                    // notification raised before the change is made.
                    _collectionchanging += value;
                    _datatablecollection.CollectionChanging -= new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanging_EventHandler);
                    _datatablecollection.CollectionChanging += new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanging_EventHandler);
                }
            }
            remove
            {
                lock (_datatablecollection)
                {
                    _collectionchanging -= value;
                    if (_collectionchanging == null)
                    {
                        _datatablecollection.CollectionChanging -= new System.ComponentModel.CollectionChangeEventHandler(Data_CollectionChanging_EventHandler);
                    }
                }
            }
        }

        public Crestron.SimplSharp.CrestronData.DataTable Add()
        {
            try
            {
                // The inner Add creates a default-named table; the lookup then builds and caches
                // its wrapper.
                return RetrieveTableFromDictionary(_datatablecollection.Add());
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to add to the collection");
            }
        }

        public void Add(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            try
            {
                // The lock spans both the inner Add and the dictionary write, so a lookup on
                // another thread cannot build a second wrapper for this table between the two
                // steps. If the inner Add throws, the dictionary is left unchanged.
                HashTableCriticalSection.Enter();
                _datatablecollection.Add((System.Data.DataTable)table.InnerObject);
                // Registering the caller's own wrapper means later indexer or enumerator access
                // returns that same object.
                _datatables[(System.Data.DataTable)table.InnerObject] = table;
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to add the specified DataTable to the collection");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        public Crestron.SimplSharp.CrestronData.DataTable Add(string name)
        {
            try
            {
                return RetrieveTableFromDictionary(_datatablecollection.Add(name));
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to add DataTable with specified name to the collection.");
            }
        }

        public Crestron.SimplSharp.CrestronData.DataTable Add(string name, string tableNamespace)
        {
            try
            {
                return RetrieveTableFromDictionary(_datatablecollection.Add(name, tableNamespace));
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to add DataTable with specified name and namespace to the collection.");
            }
        }

        public void AddRange(Crestron.SimplSharp.CrestronData.DataTable[] tables)
        {
            try
            {
                HashTableCriticalSection.Enter();
                // A null array is passed through as null, and null entries stay null in the
                // unwrapped array, so positions match the input.
                _datatablecollection.AddRange(tables == null ? null : tables.Select(x => x == null ? null : x._datatable).ToArray());
                // Wrappers are registered only after the inner AddRange returns. Null entries are
                // skipped because null cannot be a dictionary key.
                if (tables != null)
                {
                    foreach (DataTable table in tables)
                    {
                        if (table != null)
                            _datatables[table._datatable] = table;
                    }
                }
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to add to the collection.");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        public bool CanRemove(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            // A null wrapper is mapped to a null table rather than dereferenced.
            return _datatablecollection.CanRemove(table == null ? null : (System.Data.DataTable)table.InnerObject);
        }

        public void Clear()
        {
            try
            {
                HashTableCriticalSection.Enter();
                // Both are emptied under the same lock, so the dictionary never holds a wrapper
                // for a table that has already left the collection.
                _datatablecollection.Clear();
                _datatables.Clear();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to clear all Tables from the collection.");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        public bool Contains(string name)
        {
            return _datatablecollection.Contains(name);
        }

        public bool Contains(string name, string tableNamespace)
        {
            return _datatablecollection.Contains(name, tableNamespace);
        }

        public void CopyTo(Crestron.SimplSharp.CrestronData.DataTable[] array, int index)
        {
            // The temporary array holds just the tables; their cached wrappers go to the
            // destination from index on.
            System.Data.DataTable[] dtArray = new System.Data.DataTable[_datatablecollection.Count];
            _datatablecollection.CopyTo(dtArray, 0);
            // For example, with three tables and index 2, wrappers land in array[2], array[3] and
            // array[4]; the destination must have that room or Array.CopyTo throws. Tables never
            // looked up before get their wrappers created here.
            dtArray.Select(x => RetrieveTableFromDictionary(x)).ToArray().CopyTo(array, index);
        }

        public int IndexOf(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            return _datatablecollection.IndexOf(table == null ? null : (System.Data.DataTable)table.InnerObject);
        }

        public int IndexOf(string tableName)
        {
            return _datatablecollection.IndexOf(tableName);
        }

        public int IndexOf(string tableName, string tableNamespace)
        {
            return _datatablecollection.IndexOf(tableName, tableNamespace);
        }

        public void Remove(Crestron.SimplSharp.CrestronData.DataTable table)
        {
            // After the inner removal, the dictionary is pruned by table name, so the removed
            // table's wrapper stops being handed out.
            _datatablecollection.Remove((System.Data.DataTable)table.InnerObject);
            UpdateTableDictionary();
        }

        public void Remove(string name)
        {
            _datatablecollection.Remove(name);
            UpdateTableDictionary();
        }

        public void Remove(string name, string tableNamespace)
        {
            _datatablecollection.Remove(name, tableNamespace);
            UpdateTableDictionary();
        }

        public void RemoveAt(int index)
        {
            _datatablecollection.RemoveAt(index);
            UpdateTableDictionary();
        }

        public override int Count
        {
            get { return _datatablecollection.Count; }
        }

        public override bool IsReadOnly
        {
            get { return _datatablecollection.IsReadOnly; }
        }

        public override bool IsSynchronized
        {
            get { return _datatablecollection.IsSynchronized; }
        }

        public override object SyncRoot
        {
            get { return _datatablecollection.SyncRoot; }
        }

        /// <summary>
        /// Unlike the typed overload, this copies the inner System.Data.DataTable objects, not
        /// their wrappers.
        /// </summary>
        public override void CopyTo(Array ar, int index)
        {
            _datatablecollection.CopyTo(ar, index);
        }

        public override IEnumerator GetEnumerator()
        {
            // Wrapping the inner enumerator makes foreach yield cached wrappers rather than
            // System.Data tables.
            return new DataTableEnumerator(_datatablecollection.GetEnumerator(), this);
        }

        /// <summary>
        /// Returns the wrapper for an inner table, creating and caching one on first request. A
        /// null table makes the dictionary throw; that exception goes to
        /// LogAndProcessDataException, and its result is thrown.
        /// </summary>
        internal Crestron.SimplSharp.CrestronData.DataTable RetrieveTableFromDictionary(System.Data.DataTable table)
        {
            try
            {
                HashTableCriticalSection.Enter();
                if (!_datatables.ContainsKey(table))
                    _datatables[table] = new Crestron.SimplSharp.CrestronData.DataTable(table);
                return _datatables[table];
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to retrieve Table from the collection");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        internal void UpdateTableDictionary()
        {
            try
            {
                HashTableCriticalSection.Enter();
                // The keys are copied to a list because removing entries from a Dictionary while
                // enumerating its Keys throws InvalidOperationException.
                var tables = _datatables.Keys.ToList();
                for (int i = 0; i < tables.Count; i++)
                {
                    // Membership is tested by name only. For example, with cached tables A and B,
                    // after B is removed the collection no longer contains "B", so B's entry is
                    // dropped and A's is kept.
                    if (!_datatablecollection.Contains(tables[i].TableName))
                        _datatables.Remove(tables[i]);
                }
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Unable to update keys");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }
    }

    /// <summary>
    /// Adapts the inner enumerator: moving and resetting go straight through, while each read of
    /// Current maps the inner table to its cached wrapper.
    /// </summary>
    internal class DataTableEnumerator : IEnumerator
    {
        private IEnumerator _enumerator;
        private DataTableCollection _collection;

        public DataTableEnumerator(IEnumerator en, DataTableCollection c)
        {
            _enumerator = en;
            _collection = c;
        }
        public object Current
        {
            // Each read takes the collection's lock and may create a wrapper the first time a
            // table is seen.
            get { return _collection.RetrieveTableFromDictionary((System.Data.DataTable)_enumerator.Current); }
        }

        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }

        public void Reset()
        {
            _enumerator.Reset();
        }
    }
}
