/*
 * Exposes a System.Data constraint collection through wrapper types while keeping one wrapper per
 * inner constraint in a dictionary, so indexers, Add, CopyTo and enumeration hand back the same
 * Constraint object each time. RetrieveConstraintFromDictionary is the single lookup path: it
 * creates a wrapper with Constraint.GetWrapper on first sight and caches it. Adds store wrappers
 * after the inner collection accepts them, and removals call UpdateConstraintDictionary to drop
 * entries whose constraints are gone. Every cache access runs inside HashTableCriticalSection, and
 * ConstraintEnumerator maps the inner enumerator through the same cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Crestron.SimplSharp.CrestronData
{
	public sealed class ConstraintCollection : InternalDataCollectionBase
	{
		internal System.Data.ConstraintCollection _constraintcollection = null;
		/// <summary>
		/// Maps each inner constraint to the wrapper handed out for it; entries are pruned only by
		/// Clear and by the Remove methods through UpdateConstraintDictionary.
		/// </summary>
		internal Dictionary<System.Data.Constraint, Constraint> _constraints = null;

		internal object InnerObject
		{
			get { return _constraintcollection; }
			set { _constraintcollection = (System.Data.ConstraintCollection)value; }
		}

		/// <summary>
		/// Guards every read and write of _constraints; it is entered inside each try and left in
		/// finally, so an exception still releases it.
		/// </summary>
		internal CCriticalSection HashTableCriticalSection = new CCriticalSection();

		internal ConstraintCollection(System.Data.ConstraintCollection cc)
			: base()
		{
			_constraintcollection = cc;
			_constraints = new Dictionary<System.Data.Constraint, Constraint>();
		}

		public Constraint this[int index]
		{
			get { return RetrieveConstraintFromDictionary(_constraintcollection[index]); }
		}

		public Constraint this[string name]
		{
			get
			{
				var constraint = _constraintcollection[name];
				// When the inner lookup yields null, null is returned without touching the cache.
				return constraint != null ? RetrieveConstraintFromDictionary(constraint) : null;
			}
		}

		private CollectionChangeEventHandler _collectionchanged;

		private void Data_CollectionChanged_EventHandler(
			object sender, CollectionChangeEventArgs e)
		{
			// The delegate is copied first so that a handler removed on another thread between the
			// check and the call cannot leave a null to invoke; the event arguments are forwarded
			// unchanged.
			CollectionChangeEventHandler handler = _collectionchanged;
			// The sender is this collection, so wrappers obtained through it are the ones cached here.
			if (handler != null) handler(
				sender == null ? null : this, e);
		}

		public event CollectionChangeEventHandler CollectionChanged
		{
			add
			{
				lock (_constraintcollection)
				{
					_collectionchanged += value;
					// Removing before adding keeps the forwarding handler subscribed to the inner
					// collection exactly once, however many handlers are added here.
					_constraintcollection.CollectionChanged -= Data_CollectionChanged_EventHandler;
					_constraintcollection.CollectionChanged += Data_CollectionChanged_EventHandler;
				}
			}
			remove
			{
				lock (_constraintcollection)
				{
					_collectionchanged -= value;
					// The forwarding handler is detached only when the last outside handler is
					// gone.
					if (_collectionchanged == null)
						_constraintcollection.CollectionChanged -= Data_CollectionChanged_EventHandler;
				}
			}
		}

		public void Add (Constraint constraint)
		{
			try
			{
				HashTableCriticalSection.Enter();
				// The inner Add runs first, so a constraint it rejects is never cached.
				_constraintcollection.Add((System.Data.Constraint)constraint.InnerObject);
				_constraints[(System.Data.Constraint)constraint.InnerObject] = constraint;
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to add the specified Constraint object to the collection.");
			}
			finally { HashTableCriticalSection.Leave(); }
		}

		public Constraint Add (string name, DataColumn column, bool primaryKey)
		{
			try
			{
				// The inner collection builds the UniqueConstraint, and
				// RetrieveConstraintFromDictionary creates and caches its wrapper.
				return RetrieveConstraintFromDictionary(_constraintcollection.Add(name, column._datacolumn, primaryKey));
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to construct a new UniqueConstraint with the specified name, DataColumn, and value that indicates whether the column is a primary key, and adds it to the collection.");
			}
		}

		public Constraint Add (string name, DataColumn primaryKeyColumn, DataColumn foreignKeyColumn)
		{
			// Builds a foreign key between the two columns' inner DataColumns and returns its
			// cached wrapper.
			return RetrieveConstraintFromDictionary(_constraintcollection.Add(name, primaryKeyColumn._datacolumn, foreignKeyColumn._datacolumn));				
		}

		public Constraint Add (string name, DataColumn[] columns, bool primaryKey)
		{
			try
			{
				// Each wrapper column is replaced by its inner DataColumn, keeping the order of
				// the array.
				return RetrieveConstraintFromDictionary(
					_constraintcollection.Add(name, columns.Select(x => x._datacolumn).ToArray(), primaryKey));
			}
			catch (Exception e)
			{ 
				throw e.LogAndProcessDataException("Unable to construct a new UniqueConstraint with the specified name, array of DataColumn objects, and value that indicates whether the column is a primary key, and adds it to the collection.");
			}
		}

		public Constraint Add (string name, DataColumn[] primaryKeyColumns, DataColumn[] foreignKeyColumns)
		{
			return RetrieveConstraintFromDictionary(
				_constraintcollection.Add(name, 
				                          primaryKeyColumns.Select(x => x._datacolumn).ToArray(), 
				                          foreignKeyColumns.Select(x => x._datacolumn).ToArray()));			
		}

		public void AddRange(Constraint[] constraints)
		{
			try
			{
				HashTableCriticalSection.Enter();
				// A null array is passed to the inner AddRange as null; caching follows only after
				// the inner call returns, so nothing is cached if it throws.
				_constraintcollection.AddRange(constraints == null ? null : constraints.Select(x => (System.Data.Constraint)x.InnerObject).ToArray());
				if (constraints != null)
				{
					for (var i = 0; i < constraints.Length; i++)
					{
						_constraints[(System.Data.Constraint)constraints[i].InnerObject] = constraints[i];
					}
				}
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to add the constraint to the collection.");
			}
			finally { HashTableCriticalSection.Leave(); }
		}

		public bool CanRemove(Constraint constraint)
		{
			return _constraintcollection.CanRemove((System.Data.Constraint)constraint.InnerObject);
		}

		public void Clear()
		{
			try
			{
				HashTableCriticalSection.Enter();
				_constraintcollection.Clear();
				// Both are emptied under the lock so no cached wrapper outlives the inner
				// collection's contents.
				_constraints.Clear();
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to clear the collection.");
			}
			finally { HashTableCriticalSection.Leave(); }
		}

		public bool Contains(string name)
		{
			return _constraintcollection.Contains(name);
		}

		public void CopyTo(Constraint[] array, int index)
		{
			// The temporary array holds just the constraints; their cached wrappers, of the
			// foreign-key or unique subclass, go to the target from index on.
			var innerConstraints = new System.Data.Constraint[_constraintcollection.Count];
			_constraintcollection.CopyTo(innerConstraints, 0);
			innerConstraints.Select(x => RetrieveConstraintFromDictionary(x)).ToArray().CopyTo(array, index);
		}

		public int IndexOf(Constraint constraint)
		{
			// A null constraint is passed on as null rather than dereferenced.
			return _constraintcollection.IndexOf(constraint == null ? null : (System.Data.Constraint)constraint.InnerObject);
		}

		public int IndexOf(string constraintName)
		{
			return _constraintcollection.IndexOf(constraintName);
		}

		public void Remove(Constraint constraint)
		{
			_constraintcollection.Remove((System.Data.Constraint)constraint.InnerObject);
			// Pruning after the inner removal drops the removed constraint's wrapper from the
			// cache.
			UpdateConstraintDictionary();
		}

		public void Remove(string name)
		{
			_constraintcollection.Remove(name);
			UpdateConstraintDictionary();
		}

		public void RemoveAt(int index)
		{
			_constraintcollection.RemoveAt(index);
			UpdateConstraintDictionary();
		}

		public override int Count
		{
			get { return _constraintcollection.Count; }
		}

		public override bool IsReadOnly
		{
			get { return _constraintcollection.IsReadOnly; }
		}

		public override bool IsSynchronized
		{
			get { return _constraintcollection.IsSynchronized; }
		}

		public override object SyncRoot
		{
			get { return _constraintcollection.SyncRoot; }
		}

		public override void CopyTo(System.Array ar, int index)
		{
			// Copies the inner System.Data constraints as they are, not their wrappers.
			_constraintcollection.CopyTo(ar, index);
		}

		public override IEnumerator GetEnumerator()
		{
			// Wrapping the inner enumerator lets each element be mapped to its cached wrapper as
			// it is read.
			return new ConstraintEnumerator(_constraintcollection.GetEnumerator(), this);
		}

		/// <summary>
		/// Looks up the wrapper for an inner constraint, creating it with Constraint.GetWrapper on
		/// first request; a later request for the same constraint returns that same object.
		/// </summary>
		internal Constraint RetrieveConstraintFromDictionary(System.Data.Constraint constraint)
		{
			try
			{
				HashTableCriticalSection.Enter();
		// constraint does not implement IEquatable. This will use default equality and internal reference check
				if (!_constraints.ContainsKey(constraint))
				{
					_constraints[constraint] = Constraint.GetWrapper(constraint);
				}
				return _constraints[constraint];
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to get from the collection");
			}
			finally { HashTableCriticalSection.Leave(); }
		}

		internal void UpdateConstraintDictionary()
		{
			try
			{
				HashTableCriticalSection.Enter();
				// The keys are copied because the loop removes entries from the dictionary, which
				// cannot change while its own key collection is enumerated.
				var keys = new List<System.Data.Constraint>(_constraints.Keys);
				for (var i = 0; i < keys.Count; i++)
				{
					// For example, with A, B and C cached and B already gone from the inner
					// collection, IndexOf(B) returns -1 and only B's entry is removed.
					if (_constraintcollection.IndexOf(keys[i]) == -1)
					{
						_constraints.Remove(keys[i]);
					}
				}
			}
			catch (Exception e)
			{
			    throw e.LogAndProcessDataException("Unable update keys");
			}
			finally { HashTableCriticalSection.Leave(); }
		}
	}

	internal class ConstraintEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;
		private ConstraintCollection _collection;

		public ConstraintEnumerator (IEnumerator en, ConstraintCollection c)
		{
			_enumerator = en;
			_collection = c;
		}

		//
		// Summary:
		// Gets the current element in the collection.
		//
		// Returns:
		//  The current element in the collection...
		//
		// Exceptions:
		//   T:System.InvalidOperationException:
		//     The enumerator is positioned before the first element of the collection or
		//   after the last element.
		public object Current
		{
			// Mapping each inner element through the collection's cache makes enumeration yield
			// the same wrappers as the indexers.
			get { return _collection.RetrieveConstraintFromDictionary((System.Data.Constraint)_enumerator.Current); }
		}

		//
		// Summary:
		// Advances the enumerator to the next element of the collection.
		//
		// Returns:
		//  true if the enumerator was successfully advanced to the next element; false
		//  if the enumerator has passed the end of the collection.
		//
		// Exceptions:
		//   T:System.InvalidOperationException:
		//     The collection was modified after the enumerator was created.
		public bool MoveNext ()
		{
			return _enumerator.MoveNext();
		}

		//
		// Summary:
		// Sets the enumerator to its initial position, which is before the first element
		// in the collection.
		//
		// Exceptions:
		//   T:System.InvalidOperationException:
		//     The collection was modified after the enumerator was created.
		public void Reset ()
		{
			_enumerator.Reset();
		}
	}
}
