/*
 * Wraps System.Data library objects (connections, transactions, parameters, parameter collections
 * and readers) in platform types, and defines platform exceptions that mirror the library's data
 * exceptions. Each wrapper holds its library object in a field that InnerObject exposes, and most
 * members forward straight to that object. Enum values cross the boundary by numeric cast. Library
 * objects that a member returns are wrapped in a new wrapper on each call. A caught library
 * exception can be passed to ProcessDataException or LogAndProcessDataException to get the
 * matching platform exception, and in the Common namespace DbDataReaderImpl and the abstract
 * DbCommand give the same treatment to the DbDataReader and DbCommand surface.
 */
#region Using Statements
using System;
using System.Linq;
using Crestron.SimplSharp.SQLite;

using SBD = System.Data;

#endregion

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Adapts a library connection to the platform IDbConnection. Every member forwards to the held
    /// connection. BeginTransaction and CreateCommand wrap what the library returns, so each call
    /// yields a distinct wrapper object.
    /// </summary>
    internal sealed class IDbConnectionImpl : IDbConnection
    {
        /// <summary>
        /// The wrapped library connection, internal so other wrappers in the assembly can reach it.
        /// The constructor stores it without a null check, and every member dereferences it.
        /// </summary>
        internal SBD.IDbConnection _idbconnection;
        /// <summary>
        /// Returns the library connection itself, typed as object, so callers can reach members the
        /// platform interface does not expose.
        /// </summary>
        public object InnerObject { get { return _idbconnection; } }

        internal IDbConnectionImpl(SBD.IDbConnection dbc)
        {
            _idbconnection = dbc;
        }
        #region IDbConnection Members

        public string ConnectionString
        {
            get
            {
                return _idbconnection.ConnectionString;
            }
            set
            {
                _idbconnection.ConnectionString = value;
            }
        }

        public int ConnectionTimeout
        {
            get { return _idbconnection.ConnectionTimeout; }
        }

        public string Database
        {
            get { return _idbconnection.Database; }
        }

        public ConnectionState State
        {
            // The cast copies the numeric value, not the name, so it depends on the platform
            // ConnectionState sharing the library enum's numbers.
            get { return (ConnectionState)_idbconnection.State; }
        }

        public IDbTransaction BeginTransaction()
        {
            // The new transaction wrapper keeps only the library transaction. It holds no
            // reference back to this connection wrapper.
            return new IDbTransactionImpl(_idbconnection.BeginTransaction());
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            // The platform IsolationLevel is cast numerically to the library enum, so the two
            // enums must use the same underlying values.
            return new IDbTransactionImpl(_idbconnection.BeginTransaction((System.Data.IsolationLevel)il));
        }

        public void ChangeDatabase(string databaseName)
        {
            _idbconnection.ChangeDatabase(databaseName);
        }

        public void Close()
        {
            _idbconnection.Close();
        }

        public IDbCommand CreateCommand()
        {
            // Each call makes a new library command and a new wrapper around it. Nothing is cached
            // here.
            return new IDbCommandImpl(_idbconnection.CreateCommand());
        }

        public void Open()
        {
            _idbconnection.Open();
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // The wrapper owns no other resources, so disposing it only disposes the library
            // connection.
            _idbconnection.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Adapts a library transaction. Commit, Rollback and Dispose forward unchanged, and Connection
    /// rewraps the library connection on every read.
    /// </summary>
    internal sealed class IDbTransactionImpl : IDbTransaction
    {
        internal SBD.IDbTransaction _idbtransaction;
        public object InnerObject { get { return _idbtransaction; } }

        internal IDbTransactionImpl(SBD.IDbTransaction dbt)
        {
            _idbtransaction = dbt;
        }
        #region IDbTransaction Members

        public IDbConnection Connection
        {

            get
            {
                // The library connection is read fresh on each access rather than cached in this
                // wrapper.
                SBD.IDbConnection idbc = _idbtransaction.Connection;
                // A null library connection is returned as null instead of being wrapped, so
                // callers can test the result for null.
                if (idbc != null)
                {
                    // A new wrapper is made on every read, so two reads of Connection are never
                    // the same object even when they wrap the same library connection.
                    return new IDbConnectionImpl(idbc);
                }
                else
                {
                    return null;
                }
            }
        }

        public IsolationLevel IsolationLevel
        {
            // Numeric cast from the library enum, under the same matching-values rule as
            // BeginTransaction.
            get { return (IsolationLevel)_idbtransaction.IsolationLevel; }
        }

        public void Commit()
        {
            _idbtransaction.Commit();
        }

        public void Rollback()
        {
            _idbtransaction.Rollback();
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            _idbtransaction.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Adapts a library parameter. DbType, Direction, IsNullable, ParameterName, SourceColumn and
    /// Value forward to it. Precision, Scale, Size and SourceVersion are auto-properties held in
    /// this wrapper only.
    /// </summary>
    internal sealed class IDbDataParameterImpl : IDbDataParameter
    {
        internal SBD.IDbDataParameter _idbdataparameter;
        public object InnerObject { get { return _idbdataparameter; } }

        internal IDbDataParameterImpl(SBD.IDbDataParameter dbp)
        {
            _idbdataparameter = dbp;
        }

        #region IDbDataParameter Members

        /// <summary>
        /// Precision, Scale and Size are stored in the wrapper and never copied to the library
        /// parameter. A value set here is visible only through this wrapper object, and it starts
        /// at 0.
        /// </summary>
        public byte Precision
        {
            get;
            set;
        }

        public byte Scale
        {
            get;
            set;
        }

        public int Size
        {
            get;
            set;
        }
        #endregion

        #region IDataParameter Members

        public DbType DbType
        {
            // The DbType getter and setter both convert by numeric cast, so platform and library
            // DbType members must share the same numbers.
            get { return (DbType)_idbdataparameter.DbType; }
            set { _idbdataparameter.DbType = (System.Data.DbType)value; }
        }

        public ParameterDirection Direction
        {
            get { return (ParameterDirection)_idbdataparameter.Direction; }
            set { _idbdataparameter.Direction = (System.Data.ParameterDirection)value; }
        }

        /// <summary>
        /// Read-only here, even though the value comes from the library parameter.
        /// </summary>
        public bool IsNullable
        {
            get { return _idbdataparameter.IsNullable; }
        }

        public string ParameterName
        {
            get { return _idbdataparameter.ParameterName; }
            set { _idbdataparameter.ParameterName = value; }
        }

        public string SourceColumn
        {
            get { return _idbdataparameter.SourceColumn; }
            set { _idbdataparameter.SourceColumn = value; }
        }

        /// <summary>
        /// Held in this wrapper only and starts at the enum's default value. The library
        /// parameter's own source version is neither read nor set.
        /// </summary>
        public DataRowVersion SourceVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The value object passes through unchanged in both directions, including null and DBNull.
        /// </summary>
        public object Value
        {
            get { return _idbdataparameter.Value; }
            set { _idbdataparameter.Value = value; }
        }

        #endregion
    }

    /// <summary>
    /// Adapts a library parameter collection. Indexers, Add, Insert, Contains, IndexOf and Remove
    /// pass objects through unchanged: items read by index come back as library objects, and a
    /// wrapper passed to Add is stored as the wrapper itself. Only enumeration wraps elements, as
    /// IDbDataParameterImpl.
    /// </summary>
    internal sealed class IDataParameterCollectionImpl : IDataParameterCollection
    {
        internal SBD.IDataParameterCollection _idataparametercollection;
        public object InnerObject { get { return _idataparametercollection; } }

        internal IDataParameterCollectionImpl(SBD.IDataParameterCollection dpc)
        {
            _idataparametercollection = dpc;
        }
        #region IDataParameterCollection Members

        public object this[string parameterName]
        {
            get
            {
                // Returns the library's stored object as it is. Unlike GetEnumerator, this does
                // not wrap it.
                return _idataparametercollection[parameterName];
            }
            set
            {
                // Stores the given object as it is. A platform wrapper is not unwrapped through
                // InnerObject.
                _idataparametercollection[parameterName] = value;
            }
        }

        public bool Contains(string parameterName)
        {
            return _idataparametercollection.Contains(parameterName);
        }

        public int IndexOf(string parameterName)
        {
            return _idataparametercollection.IndexOf(parameterName);
        }

        public void RemoveAt(string parameterName)
        {
            // Removes by name through the library collection, which decides what happens when the
            // name is absent.
            _idataparametercollection.RemoveAt(parameterName);
        }

        #endregion

        #region ICollection Members

        public int Count
        {
            get { return _idataparametercollection.Count; }
        }

        public bool IsSynchronized
        {
            get { return _idataparametercollection.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _idataparametercollection.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _idataparametercollection.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumeration wraps each element, so a foreach over this collection yields
            // IDbDataParameterImpl objects rather than library parameters.
            return new DataParameterEnumerator(_idataparametercollection.GetEnumerator());
        }

        #endregion

        #region IList Members

        public bool IsFixedSize
        {
            get { return _idataparametercollection.IsFixedSize; }
        }

        public bool IsReadOnly
        {
            get { return _idataparametercollection.IsReadOnly; }
        }

        /// <summary>
        /// By-index access returns and stores raw objects, the same as the by-name indexer.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return _idataparametercollection[index];
            }
            set
            {
                _idataparametercollection[index] = value;
            }
        }

        public int Add(object value)
        {
            // Returns whatever index the library collection reports for the added item.
            return _idataparametercollection.Add(value);
        }

        public void Clear()
        {
            _idataparametercollection.Clear();
        }

        public bool Contains(object value)
        {
            return _idataparametercollection.Contains(value);
        }

        public int IndexOf(object value)
        {
            return _idataparametercollection.IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            _idataparametercollection.Insert(index, value);
        }

        public void Remove(object value)
        {
            _idataparametercollection.Remove(value);
        }

        public void RemoveAt(int index)
        {
            _idataparametercollection.RemoveAt(index);
        }

        #endregion
    }
    /// <summary>
    /// Wraps a library enumerator so that each element comes out as a platform parameter wrapper.
    /// MoveNext and Reset forward, and the position state lives entirely in the inner enumerator.
    /// </summary>
    internal class DataParameterEnumerator : System.Collections.IEnumerator
    {
        System.Collections.IEnumerator _enumerator;
        public DataParameterEnumerator(System.Collections.IEnumerator en)
        {
            _enumerator = en;
        }
        #region IEnumerator Members

        public object Current
        {
            get
            {
                // Each read of Current casts the element and builds a new wrapper, so two reads at
                // the same position give different objects. A null element casts and is wrapped as
                // null. An element that is not a library IDbDataParameter throws
                // InvalidCastException.
                return new IDbDataParameterImpl((SBD.IDbDataParameter)_enumerator.Current);
            }
        }

        public bool MoveNext()
        {
            // Must return true before Current is read. Current relies on the inner enumerator to
            // reject a read before the first MoveNext or after the end.
            return _enumerator.MoveNext();
        }

        public void Reset()
        {
            _enumerator.Reset();
        }

        #endregion
    }

    /// <summary>
    /// Adapts a library data reader. Column getters and Read/NextResult forward directly.
    /// GetSchemaTable returns a platform DataTable built around the library table, and GetData
    /// returns a new reader wrapper.
    /// </summary>
    internal sealed class IDataReaderImpl : IDataReader
    {
        internal SBD.IDataReader _idatareader;
        public object InnerObject { get { return _idatareader; } }

        internal IDataReaderImpl(SBD.IDataReader dr)
        {
            _idatareader = dr;
        }
        #region IDataReader Members

        public int Depth
        {
            get { return _idatareader.Depth; }
        }

        public bool IsClosed
        {
            get { return _idatareader.IsClosed; }
        }

        public int RecordsAffected
        {
            get { return _idatareader.RecordsAffected; }
        }

        public void Close()
        {
            _idatareader.Close();
        }

        public DataTable GetSchemaTable()
        {
            // The schema table is fetched from the library on every call. A null result becomes
            // null, and any other result is handed to the platform DataTable constructor.
            SBD.DataTable dt = _idatareader.GetSchemaTable();
            if (dt != null)
            {
                return new DataTable(dt);
            }
            else
            {
                return null;
            }
        }

        public bool NextResult()
        {
            return _idatareader.NextResult();
        }

        public bool Read()
        {
            // Advances the library reader. The column getters below read the row it is positioned
            // on.
            return _idatareader.Read();
        }

        #endregion
        #region IDataRecord Members

        public int FieldCount
        {
            get { return _idatareader.FieldCount; }
        }

        public object this[int i]
        {
            get { return _idatareader[i]; }
        }

        public object this[string name]
        {
            get { return _idatareader[name]; }
        }

        public bool GetBoolean(int i)
        {
            return _idatareader.GetBoolean(i);
        }

        public byte GetByte(int i)
        {
            return _idatareader.GetByte(i);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // Byte counts and offsets pass straight through. The library fills the caller's buffer
            // and returns the number of bytes it read.
            return _idatareader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public char GetChar(int i)
        {
            return _idatareader.GetChar(i);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return _idatareader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public IDataReader GetData(int i)
        {
            // The library result is wrapped with no null test, unlike GetSchemaTable. A null from
            // the library yields a wrapper around null.
            return new IDataReaderImpl(_idatareader.GetData(i));
        }

        public string GetDataTypeName(int i)
        {
            return _idatareader.GetDataTypeName(i);
        }

        public DateTime GetDateTime(int i)
        {
            return _idatareader.GetDateTime(i);
        }

        public decimal GetDecimal(int i)
        {
            return _idatareader.GetDecimal(i);
        }

        public double GetDouble(int i)
        {
            return _idatareader.GetDouble(i);
        }

        public Type GetFieldType(int i)
        {
            return _idatareader.GetFieldType(i);
        }

        public float GetFloat(int i)
        {
            return _idatareader.GetFloat(i);
        }

        public Guid GetGuid(int i)
        {
            return _idatareader.GetGuid(i);
        }

        public short GetInt16(int i)
        {
            return _idatareader.GetInt16(i);
        }

        public int GetInt32(int i)
        {
            return _idatareader.GetInt32(i);
        }

        public long GetInt64(int i)
        {
            return _idatareader.GetInt64(i);
        }

        public string GetName(int i)
        {
            return _idatareader.GetName(i);
        }

        public int GetOrdinal(string name)
        {
            return _idatareader.GetOrdinal(name);
        }

        public string GetString(int i)
        {
            return _idatareader.GetString(i);
        }

        public object GetValue(int i)
        {
            return _idatareader.GetValue(i);
        }

        public int GetValues(object[] values)
        {
            // The library fills the caller's array in place and returns how many slots it wrote.
            return _idatareader.GetValues(values);
        }

        public bool IsDBNull(int i)
        {
            return _idatareader.IsDBNull(i);
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            _idatareader.Dispose();
        }

        #endregion
    }

    #region Exceptions

    /// <summary>
    /// Platform base for the mirrored data exceptions. The internal constructor copies the library
    /// exception's message and its inner exception, not the library exception itself, so the
    /// library type and stack trace are not carried over.
    /// </summary>
    public class DataException : SystemException
    {
        internal DataException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public DataException()
        {
        }
        public DataException(string s) : base(s)
        {
        }
        public DataException(string s, Exception innerException)
            : base(s, innerException)
        {
        }
    }
    /// <summary>
    /// Each mirrored exception below has the same four constructors. The internal one builds the
    /// platform type from a library DataException, and ProcessDataException uses it to pick the
    /// match.
    /// </summary>
    public class DuplicateNameException : DataException
    {
        internal DuplicateNameException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public DuplicateNameException()
        {
        }
        public DuplicateNameException(string s)
            : base(s)
        {
        }
        public DuplicateNameException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class ConstraintException : DataException
    {
        internal ConstraintException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public ConstraintException()
        {
        }
        public ConstraintException(string s)
            : base(s)
        {
        }
        public ConstraintException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class NoNullAllowedException : DataException
    {
        internal NoNullAllowedException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public NoNullAllowedException()
        {
        }
        public NoNullAllowedException(string s)
            : base(s)
        {
        }
        public NoNullAllowedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    /// <summary>
    /// Unlike the other mirrored exceptions, this keeps the library exception in a field, and Row,
    /// RowCount and CopyToRows forward to it. Its constructors pass no message or inner exception
    /// to the base class, so the base Exception members keep their default values.
    /// </summary>
    public sealed class DBConcurrencyException : SystemException
    {
        internal SBD.DBConcurrencyException _dbconcurrencyexception;

        /// <summary>
        /// Used by ProcessDataException. The caught library exception is held as it is, so its rows
        /// remain reachable.
        /// </summary>
        internal DBConcurrencyException(SBD.DBConcurrencyException ex)
        {
            _dbconcurrencyexception = ex;
        }

        public DBConcurrencyException()
        {
            _dbconcurrencyexception = new SBD.DBConcurrencyException();
        }
        public DBConcurrencyException(string message)
        {
            _dbconcurrencyexception = new SBD.DBConcurrencyException(message);
        }
        public DBConcurrencyException(string message, Exception inner)
        {
            _dbconcurrencyexception = new SBD.DBConcurrencyException(message, inner);
        }
        public DBConcurrencyException(string message, Exception inner, DataRow[] dataRows)
        {
            // A null array is passed as null. Otherwise each platform row is unwrapped to its
            // library row through the internal _datarow field.
            _dbconcurrencyexception =
                new SBD.DBConcurrencyException(message, inner, dataRows == null ? null :
                dataRows.Select(x => x._datarow).ToArray());
        }

        public DataRow Row
        {
            // Null passes through as null. Otherwise each read wraps the library row in a new
            // DataRow.
            get { SBD.DataRow row = _dbconcurrencyexception.Row; if (row != null) { return new DataRow(row); } else { return null; } }
            // The setter reads value.InnerObject without a null test, so assigning null throws
            // NullReferenceException before the library is reached.
            set { _dbconcurrencyexception.Row = (SBD.DataRow)value.InnerObject; }
        }

        public int RowCount
        {
            get { return _dbconcurrencyexception.RowCount; }
        }

        /// <summary>
        /// Fills a library array of RowCount rows, then wraps each element and copies the results
        /// into the target starting at index 0.
        /// </summary>
        public void CopyToRows(DataRow[] array)
        {
            // The library array is sized to exactly RowCount, so the library copy fills every
            // slot.
            SBD.DataRow[] rows = new SBD.DataRow[_dbconcurrencyexception.RowCount];
            _dbconcurrencyexception.CopyToRows(rows);
            // With RowCount 3, three new wrappers are copied into array[0] through array[2]. A
            // target shorter than RowCount makes Array.CopyTo throw.
            rows.Select(x => new DataRow(x)).ToArray().CopyTo(array, 0);
        }

        /// <summary>
        /// The wrapped rows are copied into the target starting at arrayIndex; other slots are
        /// left intact.
        /// </summary>
        public void CopyToRows(DataRow[] array, int arrayIndex)
        {
            // The same RowCount-sized buffer as the single-argument overload.
            SBD.DataRow[] rows = new SBD.DataRow[_dbconcurrencyexception.RowCount];
            _dbconcurrencyexception.CopyToRows(rows);
            // With RowCount 3 and arrayIndex 2, wrappers land in array[2] through array[4], so the
            // target needs a length of at least 5.
            rows.Select(x => new DataRow(x)).ToArray().CopyTo(array, arrayIndex);
        }
    }

    public class DeletedRowInaccessibleException : DataException
    {
        internal DeletedRowInaccessibleException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public DeletedRowInaccessibleException()
        {
        }
        public DeletedRowInaccessibleException(string s)
            : base(s)
        {
        }
        public DeletedRowInaccessibleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class InvalidExpressionException : DataException
    {
        internal InvalidExpressionException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public InvalidExpressionException()
        {
        }
        public InvalidExpressionException(string s)
            : base(s)
        {
        }
        public InvalidExpressionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class EvaluateException : InvalidExpressionException
    {
        internal EvaluateException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public EvaluateException()
        {
        }
        public EvaluateException(string s)
            : base(s)
        {
        }
        public EvaluateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class InRowChangingEventException : DataException
    {
        internal InRowChangingEventException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public InRowChangingEventException()
        {
        }
        public InRowChangingEventException(string s)
            : base(s)
        {
        }
        public InRowChangingEventException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class InvalidConstraintException : DataException
    {
        internal InvalidConstraintException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public InvalidConstraintException()
        {
        }
        public InvalidConstraintException(string s)
            : base(s)
        {
        }
        public InvalidConstraintException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class MissingPrimaryKeyException : DataException
    {
        internal MissingPrimaryKeyException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public MissingPrimaryKeyException()
        {
        }
        public MissingPrimaryKeyException(string s)
            : base(s)
        {
        }
        public MissingPrimaryKeyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class ReadOnlyException : DataException
    {
        internal ReadOnlyException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public ReadOnlyException()
        {
        }
        public ReadOnlyException(string s)
            : base(s)
        {
        }
        public ReadOnlyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class RowNotInTableException : DataException
    {
        internal RowNotInTableException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public RowNotInTableException()
        {
        }
        public RowNotInTableException(string s)
            : base(s)
        {
        }
        public RowNotInTableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class StrongTypingException : DataException
    {
        internal StrongTypingException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public StrongTypingException()
        {
        }
        public StrongTypingException(string message)
            : base(message)
        {
        }
        public StrongTypingException(string s, Exception innerException)
            : base(s, innerException)
        {
        }
    }
    public class SyntaxErrorException : InvalidExpressionException
    {
        internal SyntaxErrorException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public SyntaxErrorException()
        {
        }
        public SyntaxErrorException(string s)
            : base(s)
        {
        }
        public SyntaxErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
    public class VersionNotFoundException : DataException
    {
        internal VersionNotFoundException(SBD.DataException ex)
            : this(ex.Message, ex.InnerException)
        { }
        public VersionNotFoundException()
        {
        }
        public VersionNotFoundException(string s)
            : base(s)
        {
        }
        public VersionNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Abstract base for provider exceptions. ErrorCode returns a stored code rather than the base
    /// ExternalException value.
    /// </summary>
    public abstract class DbException : System.Runtime.InteropServices.ExternalException
    {
        protected DbException()
            : base()
        {
        }

        protected DbException(string message)
            : base(message)
        {
        }

        protected DbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Set only by the (message, errorCode) constructor. The other constructors leave it 0, and
        /// ErrorCode then reports 0.
        /// </summary>
        private int _errorCode;

        protected DbException(string message, int errorCode)
            : base(message)
        {
            this._errorCode = errorCode;
        }

        public override int ErrorCode
        {
            get
            {
                return this._errorCode;
            }
        }
    }

    /// <summary>
    /// Converts caught library exceptions into their platform counterparts so that callers only
    /// ever need to catch platform types.
    /// </summary>
    internal static class SystemExceptionExtensions
    {
        /// <summary>
        /// Maps a library exception to the platform exception of the same name so callers can catch
        /// platform types. Each derived-type test must come before the test of its base
        /// (EvaluateException and SyntaxErrorException before InvalidExpressionException, all
        /// before the final DataException fallback), because it would also match the base test.
        /// Exceptions of any other type are returned unchanged, never null.
        /// </summary>
        internal static Exception ProcessDataException(this Exception Ex)
        {
            // Data exceptions are sorted first. DBConcurrencyException and SQLiteException are
            // tested only when this check fails.
            if (Ex is SBD.DataException)
            {
                if (Ex is SBD.DuplicateNameException) return new DuplicateNameException((SBD.DataException)Ex);
                if (Ex is SBD.ConstraintException) return new ConstraintException((SBD.DataException)Ex);
                if (Ex is SBD.NoNullAllowedException) return new NoNullAllowedException((SBD.DataException)Ex);                
                if (Ex is SBD.DeletedRowInaccessibleException) return new DeletedRowInaccessibleException((SBD.DataException)Ex);
                if (Ex is SBD.EvaluateException) return new EvaluateException((SBD.DataException)Ex);
                if (Ex is SBD.InRowChangingEventException) return new InRowChangingEventException((SBD.DataException)Ex);
                if (Ex is SBD.InvalidConstraintException) return new InvalidConstraintException((SBD.DataException)Ex);
                if (Ex is SBD.MissingPrimaryKeyException) return new MissingPrimaryKeyException((SBD.DataException)Ex);
                if (Ex is SBD.ReadOnlyException) return new ReadOnlyException((SBD.DataException)Ex);
                if (Ex is SBD.RowNotInTableException) return new RowNotInTableException((SBD.DataException)Ex);
                if (Ex is SBD.StrongTypingException) return new StrongTypingException((SBD.DataException)Ex);
                if (Ex is SBD.SyntaxErrorException) return new SyntaxErrorException((SBD.DataException)Ex);
                if (Ex is SBD.InvalidExpressionException) return new InvalidExpressionException((SBD.DataException)Ex);
                if (Ex is SBD.VersionNotFoundException) return new VersionNotFoundException((SBD.DataException)Ex);

                // A library DataException whose type matches none of the tests above, or the base
                // type itself, becomes a platform DataException carrying its message and inner
                // exception.
                return new DataException((SBD.DataException)Ex);
            }
            else if (Ex is SBD.DBConcurrencyException) return new DBConcurrencyException((SBD.DBConcurrencyException)Ex);
            else if (Ex is SBD.SQLite.SQLiteException) return new SQLite.SQLiteException((SBD.SQLite.SQLiteException)Ex);
            // A null argument fails every is test and comes back as null. The returned platform
            // exception is new and unthrown, so its stack trace starts wherever the caller throws
            // it.
            return Ex;
        }
        /// <summary>
        /// Logs the original library exception, then returns its converted form. The caller still
        /// has to throw the result.
        /// </summary>
        internal static Exception LogAndProcessDataException(this Exception Ex, string format, params object[] args)
        {
            // The message is formatted only when the extra-logging flag is on, so a format string
            // that does not match args throws only in that mode.
            if (InitialParametersClass.IsShowExtraEnabled) ErrorLog.Exception(string.Format(format, args), Ex);
            return ProcessDataException(Ex);
        }
    }
    #endregion
}

namespace Crestron.SimplSharp.CrestronData.Common
{

    /// <summary>
    /// Adapts a library DbDataReader to the platform abstract DbDataReader. Members forward
    /// directly. GetSchemaTable wraps the table, GetDbDataReader wraps nested readers, and
    /// GetEnumerator returns the library enumerator unwrapped.
    /// </summary>
    internal sealed class DbDataReaderImpl : DbDataReader
    {
        internal System.Data.Common.DbDataReader _dbdatareader;

        /// <summary>
        /// The setter casts to the library DbDataReader, so assigning any other type throws
        /// InvalidCastException. It is the only way to fill the field after the private
        /// parameterless constructor.
        /// </summary>
        internal override object InnerObject { get { return _dbdatareader; } set { this._dbdatareader = (System.Data.Common.DbDataReader)value; } }

        internal DbDataReaderImpl(System.Data.Common.DbDataReader dbdatareader) { _dbdatareader = dbdatareader; }
        /// <summary>
        /// Leaves the inner reader null. Members dereference it, so InnerObject must be set before
        /// any other use.
        /// </summary>
        private DbDataReaderImpl() { }
        public override int Depth
        {
            get { return _dbdatareader.Depth; }
        }

        public override int FieldCount
        {
            get { return _dbdatareader.FieldCount; }
        }

        public override bool HasRows
        {
            get { return _dbdatareader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return _dbdatareader.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return _dbdatareader.RecordsAffected; }
        }

        public override int VisibleFieldCount
        {
            get { return _dbdatareader.VisibleFieldCount; }
        }

        public override object this[int ordinal]
        {
            get { return _dbdatareader[ordinal]; }
        }

        public override object this[string name]
        {
            get { return _dbdatareader[name]; }
        }

        public override void Close()
        {
            _dbdatareader.Close();
        }

        public override bool GetBoolean(int ordinal)
        {
            return _dbdatareader.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return _dbdatareader.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _dbdatareader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return _dbdatareader.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _dbdatareader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return _dbdatareader.GetDataTypeName(ordinal);
        }

        public override System.DateTime GetDateTime(int ordinal)
        {
            return _dbdatareader.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return _dbdatareader.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return _dbdatareader.GetDouble(ordinal);
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            // The library enumerator is returned as is, so the items it yields are library
            // objects, not platform wrappers.
            return _dbdatareader.GetEnumerator();
        }

        public override Type GetFieldType(int ordinal)
        {
            return _dbdatareader.GetFieldType(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return _dbdatareader.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return _dbdatareader.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return _dbdatareader.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return _dbdatareader.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return _dbdatareader.GetInt64(ordinal);
        }

        public override string GetName(int ordinal)
        {
            return _dbdatareader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return _dbdatareader.GetOrdinal(name);
        }

        public override Type GetProviderSpecificFieldType(int ordinal)
        {
            return _dbdatareader.GetProviderSpecificFieldType(ordinal);
        }

        public override object GetProviderSpecificValue(int ordinal)
        {
            return _dbdatareader.GetProviderSpecificValue(ordinal);
        }

        public override int GetProviderSpecificValues(object[] values)
        {
            return _dbdatareader.GetProviderSpecificValues(values);
        }

        public override DataTable GetSchemaTable()
        {
            System.Data.DataTable dt = _dbdatareader.GetSchemaTable();
            // Same null handling as the IDataReaderImpl version: null stays null, and any other
            // table is handed to the platform DataTable constructor.
            if (dt != null) { return new DataTable(dt); } else { return null; }
        }

        public override string GetString(int ordinal)
        {
            return _dbdatareader.GetString(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            return _dbdatareader.GetValue(ordinal);
        }

        public override int GetValues(object[] values)
        {
            return _dbdatareader.GetValues(values);
        }

        public override bool IsDBNull(int ordinal)
        {
            return _dbdatareader.IsDBNull(ordinal);
        }

        public override bool NextResult()
        {
            return _dbdatareader.NextResult();
        }

        public override bool Read()
        {
            return _dbdatareader.Read();
        }

        protected internal override DbDataReader GetDbDataReader(int ordinal)
        {
            // Each call wraps the library nested reader in a new DbDataReaderImpl, with no null
            // test.
            return new DbDataReaderImpl(_dbdatareader.GetData(ordinal));
        }
    }

    /// <summary>
    /// Abstract platform command. Each public member and each explicit IDbCommand member routes to
    /// one protected abstract member (DbConnection, DbTransaction, DbParameterCollection,
    /// CreateDbParameter or ExecuteDbDataReader), so a derived class overrides just those.
    /// </summary>
    public abstract class DbCommand : System.ComponentModel.Component, IDbCommand
    {
        /// <summary>
        /// Exposes the internal abstract InnerObject to IDbCommand callers without making it public
        /// on this class.
        /// </summary>
        object IDbCommand.InnerObject { get { return InnerObject; } }

        internal abstract object InnerObject { get; set; }

        public abstract string CommandText { get; set; }

        public abstract int CommandTimeout { get; set; }

        public abstract CommandType CommandType { get; set; }

        /// <summary>
        /// The setter casts to DbConnection. Null passes, but any IDbConnection that does not
        /// derive from DbConnection throws InvalidCastException.
        /// </summary>
        IDbConnection IDbCommand.Connection { get { return this.DbConnection; } set { this.DbConnection = (DbConnection)value; } }

        protected internal abstract DbConnection DbConnection { get; set; }

        /// <summary>
        /// The public and interface CreateParameter both return CreateDbParameter's result, so they
        /// always agree.
        /// </summary>
        public DbParameter CreateParameter()
        {
            return CreateDbParameter();
        }

        IDbDataParameter IDbCommand.CreateParameter()
        {
            return CreateDbParameter();
        }

        protected internal abstract DbParameter CreateDbParameter();

        /// <summary>
        /// With no argument, ExecuteReader uses CommandBehavior.Default. All four ExecuteReader
        /// forms end in ExecuteDbDataReader.
        /// </summary>
        public DbDataReader ExecuteReader()
        {
            return ExecuteDbDataReader(CommandBehavior.Default);
        }

        IDataReader IDbCommand.ExecuteReader() { return ExecuteDbDataReader(CommandBehavior.Default); }

        public DbDataReader ExecuteReader(CommandBehavior behavior) { return ExecuteDbDataReader(behavior); }

        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) { return ExecuteDbDataReader(behavior); }

        protected internal abstract DbDataReader ExecuteDbDataReader(CommandBehavior behavior);

        public abstract int ExecuteNonQuery();

        public abstract object ExecuteScalar();

        /// <summary>
        /// The public and interface Parameters both return the same DbParameterCollection from the
        /// derived class.
        /// </summary>
        public DbParameterCollection Parameters { get { return this.DbParameterCollection; } }

        IDataParameterCollection IDbCommand.Parameters { get { return this.DbParameterCollection; } }

        protected internal abstract DbParameterCollection DbParameterCollection { get; }

        public abstract void Prepare();

        public DbTransaction Transaction { get { return this.DbTransaction; } set { this.DbTransaction = value; } }

        /// <summary>
        /// The interface setter casts to DbTransaction under the same rule as Connection: null
        /// passes, and other IDbTransaction types throw.
        /// </summary>
        IDbTransaction IDbCommand.Transaction { get { return this.DbTransaction; } set { this.DbTransaction = (DbTransaction)value; } }

        protected internal abstract DbTransaction DbTransaction { get; set; }

        public abstract bool DesignTimeVisible { get; set; }
        /// <summary>
        /// Gets or sets how the changes to the command executed take place in the data table used in the Update method of IDataAdapter
        /// </summary>
        public abstract UpdateRowSource UpdatedRowSource { get; set; }
        /// <summary>
        /// Attempts to cancel the execution of the command. If the attempt failed then, nothing happens
        /// </summary>
        public abstract void Cancel();

        /// <summary>
        /// Protected so that only derived classes can construct a command.
        /// </summary>
        protected DbCommand() { }
    }
}
