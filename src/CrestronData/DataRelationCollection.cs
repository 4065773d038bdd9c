/*
 * Wraps a System.Data.DataRelationCollection and returns Crestron DataRelation wrappers for its
 * inner relations. A dictionary keyed by inner relation holds one wrapper per relation.
 * RetrieveRelationFromDictionary fills it on first lookup, Add and AddRange fill it when the
 * caller supplies wrappers, and UpdateRelationDictionary prunes it after each removal. A
 * CCriticalSection guards that dictionary, and the CollectionChanged accessors lock the inner
 * collection to keep a single forwarding subscription on its event. Several members route failures
 * through LogAndProcessDataException.
 */
using System;

using System.Collections;

using System.Collections.Generic;
using System.ComponentModel;

using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
	public class DataRelationCollection : InternalDataCollectionBase
	{
		/// <summary>
		/// Guards the wrapper dictionary in every method that touches it; event subscription uses a
		/// separate lock on the inner collection.
		/// </summary>
		internal CCriticalSection HashTableCriticalSection = new CCriticalSection();

		internal global::System.Data.DataRelationCollection _datarelationcollection;

		/// <summary>
		/// Holds one wrapper per inner relation, so lookups by index, by name, through enumeration
		/// or through the typed CopyTo return the same instance each time.
		/// </summary>
		internal Dictionary<global::System.Data.DataRelation, global::Crestron.SimplSharp.CrestronData.DataRelation> _datarelations;

		/// <summary>
		/// Handlers subscribed here; while this is non-null, the inner event has exactly one
		/// forwarding handler attached.
		/// </summary>
		private global::System.ComponentModel.CollectionChangeEventHandler _collectionchanged;

		internal object InnerObject
		{
			get
			{
				return this._datarelationcollection;
			}
			set
			{
				// Replacing the inner collection leaves the wrapper dictionary as it is, so
				// entries for the old collection's relations remain until a removal prunes them.
				this._datarelationcollection = (global::System.Data.DataRelationCollection)value;
			}
		}

		public DataRelation this[int index]
		{
			get
			{
				// Looks up the inner relation by position, then maps it to its cached wrapper.
				return this.RetrieveRelationFromDictionary(this._datarelationcollection[index]);
			}
		}

		public DataRelation this[string name]
		{
			get
			{
				global::System.Data.DataRelation dataRelation = this._datarelationcollection[name];
				// An unknown name yields null from the inner indexer, and null is returned without
				// touching the cache.
				if (dataRelation != null)
				{
					return this.RetrieveRelationFromDictionary(dataRelation);
				}
				return null;
			}
		}

		public override int Count
		{
			get
			{
				return this._datarelationcollection.Count;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this._datarelationcollection.IsReadOnly;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return this._datarelationcollection.IsSynchronized;
			}
		}

		public override object SyncRoot
		{
			get
			{
				return this._datarelationcollection.SyncRoot;
			}
		}

		internal DataRelationCollection(global::System.Data.DataRelationCollection drc)
		{
            this._datarelationcollection = drc;
            this._datarelations = new Dictionary<global::System.Data.DataRelation, global::Crestron.SimplSharp.CrestronData.DataRelation>();
		}

		/// <summary>
		/// The forwarded sender is this instance, so lookups through it use this cache.
		/// </summary>
		private void Data_CollectionChanged_EventHandler(object sender, global::System.ComponentModel.CollectionChangeEventArgs e)
		{
			 // Reading the field once into a local means an unsubscribe on another thread between
			 // the check and the call cannot leave it null.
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
				lock (this._datarelationcollection)
				{
					this._collectionchanged += value;
                    // Removing before adding keeps exactly one forwarding subscription, because
                    // delegates for the same method and target compare equal.
                    this._datarelationcollection.CollectionChanged -= new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
                    this._datarelationcollection.CollectionChanged += new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
				}
			}
			remove
			{
				lock (this._datarelationcollection)
				{
					this._collectionchanged -= value;
					// The inner event is unhooked once the last handler leaves, so the inner
					// collection stops calling into this wrapper.
					if (this._collectionchanged == null)
					{
                        this._datarelationcollection.CollectionChanged -= new global::System.ComponentModel.CollectionChangeEventHandler(this.Data_CollectionChanged_EventHandler);
					}
				}
			}
		}

		public void Add(DataRelation relation)
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // The inner add runs first, so if it throws the dictionary is left unchanged.
                this._datarelationcollection.Add(relation._datarelation);
                // Caching the caller's wrapper makes later lookups return that same instance.
                this._datarelations[relation._datarelation] = relation;
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add a DataRelation to the DataRelationCollection.");
			}
			finally
			{
				this.HashTableCriticalSection.Leave();
			}
		}

		public virtual DataRelation Add(DataColumn parentColumn, DataColumn childColumn)
		{
            // This overload has no try block, so inner failures propagate without going through
            // LogAndProcessDataException. The new inner relation's wrapper is created by the
            // lookup.
            return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(parentColumn._datacolumn, childColumn._datacolumn));
		}

		public virtual DataRelation Add(DataColumn[] parentColumns, DataColumn[] childColumns)
		{
			try
			{
                // Parent and child arrays are unwrapped in order, so their positions still pair up
                // for the inner relation.
                return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(parentColumns.Select(x => x._datacolumn).ToArray(), childColumns.Select(x => x._datacolumn).ToArray()));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to create a DataRelation with the specified parent and child columns, and adds it to the collection.");
			}
		}

		public virtual DataRelation Add(string name, DataColumn parentColumn, DataColumn childColumn)
		{
            return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(name, parentColumn._datacolumn, childColumn._datacolumn));
		}

		public virtual DataRelation Add(string name, DataColumn[] parentColumns, DataColumn[] childColumns)
		{
			try
			{
                return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(name, parentColumns.Select(x => x._datacolumn).ToArray(), childColumns.Select(x => x._datacolumn).ToArray()));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to create a DataRelation with the specified name and arrays of parent and child columns, and add it to the collection.");
			}
		}

		public virtual DataRelation Add(string name, DataColumn parentColumn, DataColumn childColumn, bool createConstraints)
		{
            return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(name, parentColumn._datacolumn, childColumn._datacolumn, createConstraints));
		}

		public virtual DataRelation Add(string name, DataColumn[] parentColumns, DataColumn[] childColumns, bool createConstraints)
		{
			try
			{
                return this.RetrieveRelationFromDictionary(this._datarelationcollection.Add(name, parentColumns.Select(x => x._datacolumn).ToArray(), childColumns.Select(x => x._datacolumn).ToArray(), createConstraints));
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to create a DataRelation with the specified name, arrays of parent and child columns, and value specifying whether to create a constraint, and adds it to the collection.");
			}
		}

		protected virtual void AddCore(DataRelation relation)
		{
			try
			{
                // Adds to the inner collection only, without the lock or a cache entry; a wrapper
                // for the relation is created when a lookup first asks for it.
                this._datarelationcollection.Add(relation._datarelation);
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to perform verification on the table.");
			}
		}

		public virtual void AddRange(DataRelation[] relations)
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // A null array is passed on as null instead of being projected, and caching is
                // skipped for it. With a non-null array, the inner relations are added before any
                // wrapper is cached.
                this._datarelationcollection.AddRange(relations == null ? null : relations.Select(x => x._datarelation).ToArray());
				if (relations != null)
				{
					for (int i = 0; i < relations.Length; i++)
					{
						this._datarelations[relations[i]._datarelation] = relations[i];
					}
				}
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to add relation to the collection.");
			}
			finally
			{
				this.HashTableCriticalSection.Leave();
			}
		}

		public virtual bool CanRemove(DataRelation relation)
		{
			// A null wrapper is passed on as a null relation rather than dereferenced.
			return this._datarelationcollection.CanRemove((relation == null ? null : relation._datarelation));
		}

		public virtual void Clear()
		{
			try
			{
				this.HashTableCriticalSection.Enter();
                // Both sides are cleared under the same lock, so no lookup sees wrappers for
                // relations that are already gone.
                this._datarelationcollection.Clear();
                this._datarelations.Clear();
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

		public virtual bool Contains(string name)
		{
			return this._datarelationcollection.Contains(name);
		}

		/// <summary>
		/// Copies the cached wrappers of the relations into the target from index on; the other
		/// positions are left as they were.
		/// </summary>
		public void CopyTo(DataRelation[] array, int index)
		{
			global::System.Data.DataRelation[] innerRelations = new global::System.Data.DataRelation[this._datarelationcollection.Count];
            this._datarelationcollection.CopyTo(innerRelations, 0);
            // For example, with 2 relations and index 1, positions 1 and 2 get the cached
            // wrappers, so the array must hold at least 3 elements.
            innerRelations.Select(x => this.RetrieveRelationFromDictionary(x)).ToArray().CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			// The enumerator maps each inner relation to its cached wrapper as it is read.
			return new DataRelationEnumerator(this._datarelationcollection.GetEnumerator(), this);
		}

		public virtual int IndexOf(DataRelation relation)
		{
			return this._datarelationcollection.IndexOf((relation == null ? null : relation._datarelation));
		}

		public virtual int IndexOf(string relationName)
		{
			return this._datarelationcollection.IndexOf(relationName);
		}

		public void Remove(DataRelation relation)
		{
            this._datarelationcollection.Remove(relation._datarelation);
			// Pruning after the inner removal leaves no cached entry for a relation outside the
			// collection.
			this.UpdateRelationDictionary();
		}

		public void Remove(string name)
		{
            this._datarelationcollection.Remove(name);
			this.UpdateRelationDictionary();
		}

		public void RemoveAt(int index)
		{
            this._datarelationcollection.RemoveAt(index);
			this.UpdateRelationDictionary();
		}

        internal DataRelation RetrieveRelationFromDictionary(global::System.Data.DataRelation relation)
        {
            try
            {
                this.HashTableCriticalSection.Enter();
                // A wrapper is created only on first request, so each inner relation has at most
                // one. A null relation makes the dictionary lookup throw, and that failure is
                // logged and rethrown.
                if (!this._datarelations.ContainsKey(relation))
                {
                    DataRelation value = new DataRelation(relation);
                    this._datarelations[relation] = value;
                }
                return this._datarelations[relation];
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

        internal void UpdateRelationDictionary()
        {
            try
            {
                this.HashTableCriticalSection.Enter();
                // The keys are copied to a list first because removing from a Dictionary while
                // enumerating its keys throws.
                List<global::System.Data.DataRelation> list = this._datarelations.Keys.ToList<global::System.Data.DataRelation>();
                for (int i = 0; i < list.Count; i++)
                {
                    // For example, if wrappers are cached for R1 and R2 and R1 has been removed,
                    // IndexOf(R1) is -1, so only R1's entry is dropped.
                    if (this._datarelationcollection.IndexOf(list[i]) == -1)
                    {
                        this._datarelations.Remove(list[i]);
                    }
                }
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

		public override void CopyTo(global::System.Array ar, int index)
		{
			// Copies the inner System.Data relations themselves, not their wrappers, unlike the
			// typed CopyTo.
			this._datarelationcollection.CopyTo(ar, index);
		}
	}
}
