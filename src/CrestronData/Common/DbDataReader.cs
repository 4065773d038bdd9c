/*
 * Abstract base for readers, which expose one row at a time through Read and its columns by
 * ordinal or name. Every member a reader needs is abstract, apart from a few defaults. InnerObject
 * is reachable from outside only through IDataReader. Disposal follows the Dispose(bool) pattern:
 * the public Dispose delegates to the virtual overload, which closes the reader.
 */
using System;
using System.Collections;

namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for readers. Members every reader implements are abstract; the provider-specific
    /// members and VisibleFieldCount fall back to their plain counterparts, and GetData routes to
    /// the protected GetDbDataReader.
    /// </summary>
    public abstract class DbDataReader : MarshalByRefObject, IDataReader, IEnumerable
    {
        /// <summary>
        /// Explicit implementation: the wrapped object is visible only through an IDataReader
        /// reference, and the internal abstract property below supplies it from subclasses in this
        /// assembly.
        /// </summary>
        object IDataReader.InnerObject { get { return InnerObject; } }

        internal abstract object InnerObject { get; set; }

        public abstract int Depth { get; }

        public abstract int FieldCount { get; }

        public abstract bool HasRows { get; }

        public abstract bool IsClosed { get; }

        public abstract int RecordsAffected { get; }

        /// <summary>
        /// By default every field counts as visible; a subclass that hides columns must override
        /// this.
        /// </summary>
        public virtual int VisibleFieldCount { get { return FieldCount; } }

        public abstract object this[int ordinal] { get; }

        public abstract object this[string name] { get; }

        public abstract void Close();

        public abstract bool GetBoolean(int ordinal);

        public abstract byte GetByte(int ordinal);

        public abstract long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length);

        public abstract char GetChar(int ordinal);

        public abstract long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length);

        /// <summary>
        /// Returns the IDataReader that IDataRecord requires, while subclasses produce their own
        /// DbDataReader type through GetDbDataReader.
        /// </summary>
        public IDataReader GetData(int ordinal) { return GetDbDataReader(ordinal); }

        protected internal abstract DbDataReader GetDbDataReader(int ordinal);

        public abstract string GetDataTypeName(int ordinal);

        public abstract DateTime GetDateTime(int ordinal);

        public abstract decimal GetDecimal(int ordinal);

        public abstract double GetDouble(int ordinal);

        public abstract IEnumerator GetEnumerator();

        public abstract Type GetFieldType(int ordinal);

        public abstract float GetFloat(int ordinal);

        public abstract Guid GetGuid(int ordinal);

        public abstract short GetInt16(int ordinal);

        public abstract int GetInt32(int ordinal);

        public abstract long GetInt64(int ordinal);

        public abstract string GetName(int ordinal);

        public abstract int GetOrdinal(string name);

        /// <summary>
        /// Until overridden, the provider-specific type, value and values are the same as the plain
        /// GetFieldType, GetValue and GetValues results.
        /// </summary>
        public virtual Type GetProviderSpecificFieldType(int ordinal) { return GetFieldType(ordinal); }

        public virtual object GetProviderSpecificValue(int ordinal) { return GetValue(ordinal); }

        /// <summary>
        /// Returns what GetValues returns: the count of values copied into the caller's array.
        /// </summary>
        public virtual int GetProviderSpecificValues(object[] values) { return GetValues(values); }

        public abstract DataTable GetSchemaTable();

        public abstract string GetString(int ordinal);

        public abstract object GetValue(int ordinal);

        public abstract int GetValues(object[] values);

        public abstract bool IsDBNull(int ordinal);

        public abstract bool NextResult();

        public abstract bool Read();

        /// <summary>
        /// The public Dispose is not virtual; subclasses change cleanup by overriding
        /// Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Closes the reader; a reader that wraps another disposes it instead.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Close runs only when disposing is true; a call with false does nothing in this base.
            if (disposing) Close();
        }

        protected DbDataReader() { }
    }
}
