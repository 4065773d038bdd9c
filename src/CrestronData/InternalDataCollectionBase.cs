/*
 * Abstract ICollection base whose internal constructor lets only types in this assembly derive
 * from it. Every member is left for subclasses to implement.
 */
using System;
using System.Collections;

namespace Crestron.SimplSharp.CrestronData
{
    public abstract class InternalDataCollectionBase : System.Collections.ICollection
    {
        internal InternalDataCollectionBase()
        {
        }

        public abstract int Count { get; }

        public abstract bool IsReadOnly { get; }

        public abstract bool IsSynchronized { get; }

        public abstract object SyncRoot { get; }

        public abstract void CopyTo(Array ar, int index);

        public abstract IEnumerator GetEnumerator();
    }
}
