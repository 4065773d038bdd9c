/*
 * Wraps a System.Data.DataRowCollection and keeps a dictionary mapping each inner row to one
 * DataRow wrapper. Because of this cache, repeated lookups of the same row through the indexer,
 * Find, Add(values) and enumeration return the same wrapper object. RetrieveRowFromDictionary
 * creates and caches a wrapper the first time it sees a row, and Add stores the caller's own
 * wrapper. Clear empties both the collection and the cache, while Remove and RemoveAt call
 * UpdateRowDictionary to drop entries for rows no longer in the collection. After construction,
 * every read or change of the dictionary happens while HashTableCriticalSection is held.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Crestron.SimplSharp.CrestronData
{
    public sealed class DataRowCollection : InternalDataCollectionBase
    {
        internal System.Data.DataRowCollection _datarowcollection;
        /// <summary>
        /// Keyed by the inner row object; a wrapper stays cached until Clear runs, or until Remove
        /// or RemoveAt finds its row gone.
        /// </summary>
        internal Dictionary<System.Data.DataRow, DataRow> _datarows;
        /// <summary>
        /// Guards _datarows; each method that takes it enters it in a try and leaves it in the
        /// finally, so an exception inside does not leave it held.
        /// </summary>
        internal CCriticalSection HashTableCriticalSection = new CCriticalSection();
        

        internal object InnerObject
        {
            get
            {
                return _datarowcollection;
            }
            set
            {
                _datarowcollection = (System.Data.DataRowCollection)value;
            }
        }

        internal DataRowCollection(System.Data.DataRowCollection drc)
        {
            InnerObject = drc;
            _datarows = new Dictionary<System.Data.DataRow, DataRow>();
        }

        public override int Count
        {
            get { return _datarowcollection.Count; }
        }



        public DataRow this[int index]
        {
            get
            {
                // An out-of-range index throws from the inner collection before the cache is
                // consulted; there is no try here, so that exception is not processed.
                return RetrieveRowFromDictionary(_datarowcollection[index]);
            }
        }

        public void Add(DataRow row)
        {
            try
            {
                HashTableCriticalSection.Enter();
                // Adds a DataRow object to the DataRowCollection.
                _datarowcollection.Add(row._datarow);
                // Registers the caller's own wrapper, so later lookups of this row return the
                // object the caller added. The inner Add runs first, so a row it rejects, such as
                // one already in a table, is never cached.
                _datarows[(System.Data.DataRow)(row.InnerObject)] = row;
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to add the specified DataRow to the DataRowCollection object.");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        public DataRow Add(params object[] values)
        {
            try
            {
                // The inner Add builds a new row from the values in column order and adds it; a
                // wrapper for that row is then created and cached, and the cached wrapper is
                // returned.
                return RetrieveRowFromDictionary(_datarowcollection.Add(values));
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to create a row using specified values and adds it to the DataRowCollection.");
            }
        }

        public void Clear()
        {
            try
            {
                HashTableCriticalSection.Enter();
                // Clears the collection of any rows.
                _datarowcollection.Clear();
                _datarows.Clear();
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to clear the collection of all rows.");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }

        public bool Contains(object key)
        {
            try
            {
                // Checks against the table's primary key; a table without one fails, and the
                // failure is reported through the processed exception.
                return _datarowcollection.Contains(key);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get a value that indicates whether the primary key of any row in the collection contains the specified value.");
            }
        }

        public bool Contains(object[] keys)
        {
            try
            {
                return _datarowcollection.Contains(keys);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to Gets a value that indicates whether the primary key columns of any row in the collection contain the values specified in the object array.");
            }
        }

        public override void CopyTo(System.Array ar, int index)
        {
            // Copies the inner System.Data.DataRow objects, not the wrappers; the typed overload
            // below is the one that yields DataRow wrappers.
            _datarowcollection.CopyTo(ar, index);
        }

        public void CopyTo(DataRow[] array, int index)
        {
            var databaseDataRow = new System.Data.DataRow[_datarowcollection.Count];

            // The cached wrappers of the rows are copied into array from index onward. Example:
            // with array length 5, index 1 and three rows, slots 1 to 3 are filled and slots 0
            // and 4 keep what they held.
            _datarowcollection.CopyTo(databaseDataRow, 0);

            databaseDataRow.Select(x => RetrieveRowFromDictionary(x)).ToArray().CopyTo(array, index);
        }

        public DataRow Find(object key)
        {
            try
            {
                System.Data.DataRow dataRow = _datarowcollection.Find(key);
                // A key that matches no row gives null from the inner Find, and that null is
                // passed back without creating a cache entry.
                return dataRow == null ? null : RetrieveRowFromDictionary(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the row specified by the primary key value.");
            }
        }

        public DataRow Find(object[] keys)
        {
            try
            {
                System.Data.DataRow dataRow = _datarowcollection.Find(keys);
                return dataRow == null ? null : RetrieveRowFromDictionary(dataRow);
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get the row that contains the specified primary key values.");
            }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            // Each item the enumerator yields goes through the cache, so foreach gives the same
            // wrappers as the indexer.
            return new DataRowEnumerator(_datarowcollection.GetEnumerator(), this);
        }

        public int IndexOf(DataRow row)
        {
            // Null passes through as null; a row that is not in the collection gives -1.
            return _datarowcollection.IndexOf(row == null ? null : row._datarow);
        }

        public void InsertAt(DataRow row, int pos)
        {
            // Inserts a DataRow object into the DataRowCollection at the specified position.
            _datarowcollection.InsertAt(row._datarow, pos);
        }

        public void Remove(DataRow row)
        {
            _datarowcollection.Remove(row._datarow);
            // Prunes the cache after removal so the removed row's wrapper is dropped. This scans
            // every cached key with IndexOf, so it costs roughly the number of cached rows times
            // the collection size.
            UpdateRowDictionary();
        }

        public void RemoveAt(int index)
        {
            _datarowcollection.RemoveAt(index);
            UpdateRowDictionary();
        }

        public override bool IsReadOnly
        {
            get { return _datarowcollection.IsReadOnly; }
        }

        public override bool IsSynchronized
        {
            get { return _datarowcollection.IsSynchronized; }
        }

        public override object SyncRoot
        {
            get { return _datarowcollection.SyncRoot; }
        }

        internal DataRow RetrieveRowFromDictionary(System.Data.DataRow Row)
        {
            try
            {
                HashTableCriticalSection.Enter();
                // The lookup and the insert both happen under the lock, so two threads asking for
                // the same new row cannot each create a different wrapper.
                if (!_datarows.ContainsKey(Row))
                {
                    _datarows[Row] = new DataRow(Row);
                }
                return _datarows[Row];
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get from the collection");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
            
        }

        internal void UpdateRowDictionary()
        {
            try
            {
                HashTableCriticalSection.Enter();
                // Keys are copied into a list first because removing from a Dictionary while
                // enumerating its Keys throws InvalidOperationException.
                List<System.Data.DataRow> keys = new List<System.Data.DataRow>(_datarows.Keys);

                for (int i = 0; i < keys.Count; i++)
                {
                    // Example: the cache holds rows A, B and C, and B was just removed from the
                    // collection; IndexOf(B) is -1, so only B's entry goes.
                    if (_datarowcollection.IndexOf(keys[i]) == -1)
                    {
                        _datarows.Remove(keys[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to update keys");
            }
            finally
            {
                HashTableCriticalSection.Leave();
            }
        }
    }
    /// <summary>
    /// Adapts the inner enumerator so Current returns cached wrappers; MoveNext and Reset forward
    /// to the inner enumerator, so its position always matches the inner one.
    /// </summary>
    class DataRowEnumerator : System.Collections.IEnumerator
    {
        System.Collections.IEnumerator _enumerator;
        DataRowCollection _collection;
        public DataRowEnumerator(System.Collections.IEnumerator en, DataRowCollection c)
        {
            _enumerator = en;
            _collection = c;
        }

        #region IEnumerator Members

        public object Current
        {
            // Each read of Current takes the cache lock and looks the row up, creating and caching
            // a wrapper the first time a row is met.
            get { return _collection.RetrieveRowFromDictionary((System.Data.DataRow)_enumerator.Current); }
        }

        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }


        public void Reset()
        {
            _enumerator.Reset();
        }

        #endregion
    }
}
