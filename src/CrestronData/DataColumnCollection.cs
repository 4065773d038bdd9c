/*
 * Wraps a System.Data.DataColumnCollection and hands out Crestron DataColumn wrappers in place of
 * the inner columns. A dictionary maps each inner column to one wrapper, which
 * RetrieveColumnFromDictionary creates on first lookup, so the indexers, enumeration and the typed
 * CopyTo return the same instance for the same column. Adds that take a wrapper store it in that
 * dictionary. Removals prune entries whose column has left the inner collection, and Clear empties
 * both sides. A CCriticalSection guards the dictionary, while event subscription locks on the
 * inner collection instead.
 */
using System;

using System.Collections;

using System.Collections.Generic;
using System.ComponentModel;

using System.Data;

using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
	public sealed class DataColumnCollection : InternalDataCollectionBase
	{
		/// <summary>
		/// Guards every read and write of the wrapper dictionary; it is separate from the lock the
		/// CollectionChanged accessors take.
		/// </summary>
		internal CCriticalSection HashTableCriticalSection = new CCriticalSection();

		internal global::System.Data.DataColumnCollection _datacolumncollection;

		/// <summary>
		/// Holds one wrapper per inner column. An entry is added by Add with a wrapper or on first
		/// lookup, and UpdateColumnDictionary drops it once the column is no longer in the inner
		/// collection.
		/// </summary>
		internal Dictionary<global::System.Data.DataColumn, global::Crestron.SimplSharp.CrestronData.DataColumn> _datacolumns;

		/// <summary>
		/// Handlers subscribed on this wrapper; the inner collection's event is hooked only while
		/// this is non-null.
		/// </summary>
		private global::System.ComponentModel.CollectionChangeEventHandler _collectionchanged;

		internal object InnerObject
		{
			get
			{
				return this._datacolumncollection;
			}
			set
			{
				// Replacing the inner collection does not clear the wrapper dictionary, so entries
				// for the old collection's columns stay until a removal prunes them.
				this._datacolumncollection = (global::System.Data.DataColumnCollection)value;
			}
		}

		public DataColumn this[int index]
		{
			get
			{
				// Looks up the inner column by position, then maps it to its cached wrapper,
				// creating one on first access.
				return this.RetrieveColumnFromDictionary(this._datacolumncollection[index]);
			}
		}

		public DataColumn this[string name]
		{
			get
			{
				global::System.Data.DataColumn dataColumn = this._datacolumncollection[name];
				// The inner name lookup yields null for an unknown name, and returning null here
				// keeps the cache from gaining an entry for it.
				if (dataColumn != null)
				{
					return this.RetrieveColumnFromDictionary(dataColumn);
				}
				return null;
			}
		}

		public override int Count
		{
			get
			{
				return this._datacolumncollection.Count;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this._datacolumncollection.IsReadOnly;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return this._datacolumncollection.IsSynchronized;
			}
		}

		public override object SyncRoot
		{
			get
			{
				return this._datacolumncollection.SyncRoot;
			}
		}

		internal DataColumnCollection(global::System.Data.DataColumnCollection dcc)
		{
            this._datacolumncollection = dcc;
            this._datacolumns = new Dictionary<global::System.Data.DataColumn, global::Crestron.SimplSharp.CrestronData.DataColumn>();
		}

		/// <summary>
		/// Forwards a change from the underlying collection to subscribers, passing this instance
		/// as sender, so lookups through it use this dictionary.
		/// </summary>
		private void Data_CollectionChanged_EventHandler(object sender, global::System.ComponentModel.CollectionChangeEventArgs e)
		{
			 // Reading the field once into a local means an unsubscribe on another thread between
			 // the null check and the call cannot leave the delegate null.
			 global::System.ComponentModel.CollectionChangeEventHandler collectionChangeEventHandler = this._collectionchanged;
			if (collectionChangeEventHandler != null)
			{
                collectionChangeEventHandler(sender == null ? null : this, e);
			}
		}

		public  event global::System.ComponentModel.CollectionChangeEventHandler CollectionChanged
		{
			add
			{
				lock (this._datacolumncollection)
				{
					this._collectionchanged += value;
                    // Removing before adding keeps exactly one subscription on the inner event
                    // however many handlers are added here. Delegates for the same method and
                    // target compare equal, so this new delegate matches the one added earlier.
                    this._datacolumncollection.CollectionChanged -= new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
                    this._datacolumncollection.CollectionChanged += new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
				}
			}
			remove
			{
				lock (this._datacolumncollection)
				{
					this._collectionchanged -= value;
					// The inner event is unhooked only once the last handler has left, so the
					// inner collection stops calling into this wrapper.
					if (this._collectionchanged == null)
					{
                        this._datacolumncollection.CollectionChanged -= new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
					}
				}
			}
		}

		public DataColumn Add()
		{
            // The inner collection creates a column with a default name, and the lookup then
            // creates and caches its wrapper.
            return this.RetrieveColumnFromDictionary(this._datacolumncollection.Add());
		}

		public void Add(DataColumn column)
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // The inner add runs first, so if it throws the dictionary is left unchanged.
                this._datacolumncollection.Add(column._datacolumn);
                // Caching the caller's own wrapper means later indexer or enumerator lookups
                // return that same instance instead of a new one.
                this._datacolumns[column._datacolumn] = column;
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add the specified DataColumn object to the DataColumnCollection.");
			}
			finally
			{
				this.HashTableCriticalSection.Leave();
			}
		}

		public DataColumn Add(string columnName)
		{
			try
			{
				// A newly created inner column has no cache entry yet, so the lookup builds its
				// wrapper.
				return this.RetrieveColumnFromDictionary(this._datacolumncollection.Add(columnName));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add the DataColumn with the specified name to the DataColumnCollection.");
			}
		}

		public DataColumn Add(string columnName, global::System.Type type)
		{
			try
			{
				return this.RetrieveColumnFromDictionary(this._datacolumncollection.Add(columnName, type));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add the DataColumn with the specified name and type to the DataColumnCollection.");
			}
		}

		public DataColumn Add(string columnName, global::System.Type type, string expression)
		{
			try
			{
				return this.RetrieveColumnFromDictionary(this._datacolumncollection.Add(columnName, type, expression));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to create and add a DataColumn object that has the specified name, type, and expression to the DataColumnCollection.");
			}
		}

		public void AddRange(DataColumn[] columns)
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // The inner columns are added before any caching, so if the inner AddRange throws,
                // no wrapper from this call is stored.
                this._datacolumncollection.AddRange(columns.Select(x => x._datacolumn).ToArray());
				for (int i = 0; i < columns.Length; i++)
				{
					this._datacolumns[columns[i]._datacolumn] = columns[i];
				}
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add to the collection.");
			}
			finally
			{
				this.HashTableCriticalSection.Leave();
			}
		}

		public bool CanRemove(DataColumn column)
		{
			// A null wrapper is passed on as a null column rather than dereferenced.
			return this._datacolumncollection.CanRemove((column == null ? null : column._datacolumn));
		}

		public void Clear()
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // Both sides are cleared under the same lock, so no lookup sees wrappers for
                // columns that are already gone.
                this._datacolumncollection.Clear();
                this._datacolumns.Clear();
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to clear the collection.");
			}
			finally
			{
				this.HashTableCriticalSection.Leave();
			}
		}

		public bool Contains(string name)
		{
			return this._datacolumncollection.Contains(name);
		}

		/// <summary>
		/// Copies the cached wrappers of the columns into the target from index on; the other
		/// positions are left as they were.
		/// </summary>
		public void CopyTo(DataColumn[] array, int index)
		{
			global::System.Data.DataColumn[] innerColumns = new global::System.Data.DataColumn[this._datacolumncollection.Count];
            this._datacolumncollection.CopyTo(innerColumns, 0);
            // Each inner column goes through the cache, so the target receives the same wrappers
            // the indexers return. For example, with 3 columns and index 2, positions 2 to 4 are
            // written, so the array needs a length of at least 5.
            innerColumns.Select(x => this.RetrieveColumnFromDictionary(x)).ToArray().CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			// The enumerator maps each inner item to its cached wrapper as it is read.
			return new DataColumnEnumerator(this._datacolumncollection.GetEnumerator(), this);
		}

		public int IndexOf(DataColumn column)
		{
			return this._datacolumncollection.IndexOf((column == null ? null : column._datacolumn));
		}

		public int IndexOf(string columnName)
		{
			return this._datacolumncollection.IndexOf(columnName);
		}

		public void Remove(DataColumn column)
		{
            this._datacolumncollection.Remove(column._datacolumn);
			// Pruning after the inner removal leaves the dictionary with no entry for a column
			// outside the collection.
			this.UpdateColumnDictionary();
		}

		public void Remove(string name)
		{
            this._datacolumncollection.Remove(name);
			this.UpdateColumnDictionary();
		}

		public void RemoveAt(int index)
		{
            this._datacolumncollection.RemoveAt(index);
			this.UpdateColumnDictionary();
		}

        internal DataColumn RetrieveColumnFromDictionary(global::System.Data.DataColumn Column)
        {
            try
            {
                this.HashTableCriticalSection.Enter();
                // A wrapper is created only on first request, so each inner column has at most
                // one. A null column makes the dictionary lookup throw, and that failure is logged
                // and rethrown below.
                if (!this._datacolumns.ContainsKey(Column))
                {
                    this._datacolumns[Column] = new DataColumn(Column);
                }
                return this._datacolumns[Column];
            }
            catch (global::System.Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to get from the collection");
            }
            finally
            {
                this.HashTableCriticalSection.Leave();
            }
        }

        internal void UpdateColumnDictionary()
        {
            try
            {
                this.HashTableCriticalSection.Enter();
                // The keys are copied to a list first because removing from a Dictionary while
                // enumerating its keys throws.
                List<global::System.Data.DataColumn> list = this._datacolumns.Keys.ToList<global::System.Data.DataColumn>();
                for (int i = 0; i < list.Count; i++)
                {
                    // For example, if wrappers are cached for A, B and C and B has been removed,
                    // IndexOf(B) is -1, so only B's entry is dropped.
                    if (this._datacolumncollection.IndexOf(list[i]) == -1)
                    {
                        this._datacolumns.Remove(list[i]);
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                throw ex.LogAndProcessDataException("Unable to update keys");
            }
            finally
            {
                this.HashTableCriticalSection.Leave();
            }
        }

		public override void CopyTo(global::System.Array ar, int index)
		{
			// Copies the inner System.Data columns themselves, not their wrappers, unlike the
			// typed CopyTo.
			this._datacolumncollection.CopyTo(ar, index);
		}
	}
}
