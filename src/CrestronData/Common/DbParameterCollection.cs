/*
 * Abstract base for parameter collections, offering IList access plus lookup by parameter name.
 * All four indexers, two typed public ones and two object-typed explicit ones, go through four
 * protected GetParameter and SetParameter methods, so a subclass writes index access and name
 * access once each. Adding, removing, searching and copying stay abstract.
 */
using System;
using System.Collections;

namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for provider parameter collections. The indexers, public and explicit, route to the
    /// protected GetParameter and SetParameter members, as DbCommand routes to its Db* members.
    /// </summary>
    public abstract class DbParameterCollection : MarshalByRefObject, IDataParameterCollection
    {
        object IDataParameterCollection.InnerObject { get { return InnerObject; } }

        /// <summary>
        /// Getter only, unlike the other bases, which also declare a setter.
        /// </summary>
        internal abstract object InnerObject { get; }

        public abstract int Count { get; }

        public abstract bool IsFixedSize { get; }

        public abstract bool IsReadOnly { get; }

        public abstract bool IsSynchronized { get; }

        public abstract object SyncRoot { get; }

        /// <summary>
        /// The typed indexer returns DbParameter and hides the object-typed IList indexer for
        /// callers holding this class.
        /// </summary>
        public DbParameter this[int index] { get { return GetParameter(index); } set { SetParameter(index, value); } }

        /// <summary>
        /// The setter casts to DbParameter before the subclass sees the value: any other object
        /// throws InvalidCastException, and null passes the cast unchanged.
        /// </summary>
        object IList.this[int index] { get { return GetParameter(index); } set { SetParameter(index, (DbParameter)value); } }

        public DbParameter this[string parameterName] { get { return GetParameter(parameterName); } set { SetParameter(parameterName, value); } }

        /// <summary>
        /// Name-keyed access through the interface makes the same cast, so it has the same rule for
        /// non-parameter values.
        /// </summary>
        object IDataParameterCollection.this[string parameterName] { get { return GetParameter(parameterName); } set { SetParameter(parameterName, (DbParameter)value); } }

        protected abstract DbParameter GetParameter(int index);

        protected abstract DbParameter GetParameter(string parameterName);

        protected abstract void SetParameter(int index, DbParameter value);

        protected abstract void SetParameter(string parameterName, DbParameter value);

        /// <summary>
        /// Add takes an object and returns an int, as IList requires; the demo program adds its two
        /// parameters this way.
        /// </summary>
        public abstract int Add(object value);

        public abstract void Clear();

        public abstract bool Contains(object value);

        public abstract bool Contains(string value);

        public abstract void CopyTo(Array array, int index);

        public abstract IEnumerator GetEnumerator();

        public abstract int IndexOf(object value);

        public abstract int IndexOf(string parameterName);

        public abstract void Insert(int index, object value);

        public abstract void Remove(object value);

        public abstract void RemoveAt(int index);

        public abstract void RemoveAt(string parameterName);

        protected DbParameterCollection() { }
    }
}
