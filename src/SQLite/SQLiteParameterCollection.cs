/*
 * Presents the command's System.Data.SQLite parameter list through this library's collection type.
 * Values going in pass through Unwrap, so a wrapper is stored as its library parameter. Each read
 * by index, by name or by enumeration builds a fresh SQLiteParameter over the stored object.
 * Because reads wrap anew, two reads of the same slot give two different wrapper objects over one
 * library parameter. Contains, IndexOf and Remove still work with a wrapper because they unwrap
 * before the inner collection compares.
 */
using System;
using System.Collections;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Crestron 'safe' implementation of .NET's SQLiteParameterCollection. Parameters go in as
    /// this library's wrappers and are unwrapped; they come out wrapped anew.
    /// </summary>
    public sealed class SQLiteParameterCollection : DbParameterCollection
    {
        /// <summary>
        /// This is the wrapped library collection, the command's own, so every change reaches the
        /// command.
        /// </summary>
        internal System.Data.SQLite.SQLiteParameterCollection _sqliteparametercollection;

        internal override object InnerObject
        {
            get { return _sqliteparametercollection; }
        }

        internal SQLiteParameterCollection(System.Data.SQLite.SQLiteParameterCollection collection)
        {
            // No null check is made here; a null collection fails only when a member is first
            // used.
            _sqliteparametercollection = collection;
        }

        /// <summary>
        /// A parameter wrapper gives its library parameter; any other value is passed as it is.
        /// </summary>
        private static object Unwrap(object value)
        {
            // The as-cast yields null both for a value that is not a parameter and for null
            // itself, so null is passed on unchanged to the inner collection.
            IDataParameter parameter = value as IDataParameter;
            return parameter == null ? value : parameter.InnerObject;
        }

        public override int Count
        {
            get { return _sqliteparametercollection.Count; }
        }

        public override bool IsFixedSize
        {
            get { return _sqliteparametercollection.IsFixedSize; }
        }

        public override bool IsReadOnly
        {
            get { return _sqliteparametercollection.IsReadOnly; }
        }

        public override bool IsSynchronized
        {
            get { return _sqliteparametercollection.IsSynchronized; }
        }

        public override object SyncRoot
        {
            get { return _sqliteparametercollection.SyncRoot; }
        }

        protected override DbParameter GetParameter(int index)
        {
            // Each call builds a new wrapper. Setting Value on it still reaches the stored
            // parameter, since the wrapper forwards to that same object.
            return new SQLiteParameter(_sqliteparametercollection[index]);
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return new SQLiteParameter(_sqliteparametercollection[parameterName]);
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            // The result of Unwrap is cast to the library type, so a value whose inner object is
            // not a library parameter throws InvalidCastException before the inner list changes.
            // Null casts to null.
            _sqliteparametercollection[index] = (System.Data.SQLite.SQLiteParameter)Unwrap(value);
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _sqliteparametercollection[parameterName] = (System.Data.SQLite.SQLiteParameter)Unwrap(value);
        }

        public override int Add(object value)
        {
            // Returns the index the inner collection gives the new item. Values that are not
            // wrappers reach the inner collection unchanged, and it decides whether to accept
            // them.
            return _sqliteparametercollection.Add(Unwrap(value));
        }

        public override void Clear()
        {
            _sqliteparametercollection.Clear();
        }

        public override bool Contains(object value)
        {
            return _sqliteparametercollection.Contains(Unwrap(value));
        }

        public override bool Contains(string value)
        {
            return _sqliteparametercollection.Contains(value);
        }

        public override void CopyTo(Array array, int index)
        {
            // The inner collection copies its own items, so the array receives library parameters,
            // not wrappers.
            _sqliteparametercollection.CopyTo(array, index);
        }

        /// <summary>
        /// Each item is wrapped as it is read, as the interface-based collection does.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return new DataParameterEnumerator(_sqliteparametercollection.GetEnumerator());
        }

        public override int IndexOf(object value)
        {
            return _sqliteparametercollection.IndexOf(Unwrap(value));
        }

        public override int IndexOf(string parameterName)
        {
            return _sqliteparametercollection.IndexOf(parameterName);
        }

        public override void Insert(int index, object value)
        {
            // As with Add, the value is unwrapped, so the inner list holds the library parameter
            // at that index.
            _sqliteparametercollection.Insert(index, Unwrap(value));
        }

        public override void Remove(object value)
        {
            _sqliteparametercollection.Remove(Unwrap(value));
        }

        public override void RemoveAt(int index)
        {
            _sqliteparametercollection.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _sqliteparametercollection.RemoveAt(parameterName);
        }
    }
}
