/*
 * Wraps one System.Data.SQLite parameter and forwards every property get and set to it, so the
 * caller holding this wrapper and the library holding the inner object see the same state.
 * Enum-typed properties cross between this library's enums and System.Data's by explicit cast.
 * That cast keeps the underlying number, so each value lands on the member with the same number in
 * the other enum.
 */
using System;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Crestron 'safe' implementation of .NET's SQLiteParameter
    /// </summary>
    public sealed class SQLiteParameter : DbParameter
    {
        /// <summary>
        /// This is the wrapped library parameter. Every member forwards to it.
        /// </summary>
        internal System.Data.SQLite.SQLiteParameter _sqliteparameter;

        /// <summary>
        /// Returns the encapsulated .NET object
        /// </summary>
        internal override object InnerObject
        {
            get { return _sqliteparameter; }
            // The cast throws InvalidCastException for an object of any other type. Null passes
            // and leaves the wrapper with no inner parameter, after which the forwarding members
            // fail with a NullReferenceException.
            set { _sqliteparameter = (System.Data.SQLite.SQLiteParameter)value; }
        }

        /// <summary>
        /// The given object is kept by reference, not copied, so a change made through the wrapper
        /// or through the library object shows on both.
        /// </summary>
        internal SQLiteParameter(System.Data.SQLite.SQLiteParameter parameter)
        {
            _sqliteparameter = parameter;
        }

        public override DbType DbType
        {
            // For example, setting DbType.Int32 stores the System.Data member with the same
            // number, and reading it back casts that number back to DbType.Int32.
            get { return (DbType)_sqliteparameter.DbType; }
            set { _sqliteparameter.DbType = (System.Data.DbType)value; }
        }

        public override ParameterDirection Direction
        {
            get { return (ParameterDirection)_sqliteparameter.Direction; }
            set { _sqliteparameter.Direction = (System.Data.ParameterDirection)value; }
        }

        /// <summary>
        /// Read-only here: only the getter is forwarded.
        /// </summary>
        public override bool IsNullable
        {
            get { return _sqliteparameter.IsNullable; }
        }

        public override string ParameterName
        {
            get { return _sqliteparameter.ParameterName; }
            set { _sqliteparameter.ParameterName = value; }
        }

        public override string SourceColumn
        {
            get { return _sqliteparameter.SourceColumn; }
            set { _sqliteparameter.SourceColumn = value; }
        }

        public override DataRowVersion SourceVersion
        {
            get { return (DataRowVersion)_sqliteparameter.SourceVersion; }
            set { _sqliteparameter.SourceVersion = (System.Data.DataRowVersion)value; }
        }

        public override object Value
        {
            get { return _sqliteparameter.Value; }
            set { _sqliteparameter.Value = value; }
        }

        public override byte Precision
        {
            get { return _sqliteparameter.Precision; }
            set { _sqliteparameter.Precision = value; }
        }

        public override byte Scale
        {
            get { return _sqliteparameter.Scale; }
            set { _sqliteparameter.Scale = value; }
        }

        public override int Size
        {
            get { return _sqliteparameter.Size; }
            set { _sqliteparameter.Size = value; }
        }
    }
}
