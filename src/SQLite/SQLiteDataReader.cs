using System;
using System.Data.SQLite;
using System.Collections;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using System.Collections.Specialized;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Crestron 'safe' implementation of .NET's SQLiteDataReader
    /// </summary>
    public sealed class SQLiteDataReader : DbDataReader
    {
        /// <summary>
        /// This is the wrapped library reader. Dispose is the only member that tolerates null, and
        /// every other member dereferences it.
        /// </summary>
        internal System.Data.SQLite.SQLiteDataReader _sqlitedatareader;

        /// <summary>
        /// Returns the encapsulated .NET object
        /// </summary>
        internal override object InnerObject
        {
            get
            {
                return _sqlitedatareader;
            }
            set
            {
                _sqlitedatareader = (System.Data.SQLite.SQLiteDataReader)value;
            }
        }

        /// <summary>
        /// The library reader is stored as it is. The command's ExecuteReader overloads wrap each
        /// call's result in a new instance of this class.
        /// </summary>
        internal SQLiteDataReader(System.Data.SQLite.SQLiteDataReader dr)
        {
            _sqlitedatareader = dr;
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Dispose(System.Boolean)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check lets a wrapper around a missing reader be disposed without throwing.
            if (_sqlitedatareader != null)
                _sqlitedatareader._dispose(disposing);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Close()
        /// </summary>
        public override void Close()
        {
            try
            {
                // Close, GetEnumerator, NextResult and Read are the only members of this class
                // with a try block. The typed getters, indexers and properties pass library
                // exceptions straight through, neither logged nor processed.
                _sqlitedatareader.Close();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetEnumerator()
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            try
            {
                return _sqlitedatareader.GetEnumerator();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Depth
        /// </summary>
        public override int Depth
        {
            get
            {
                return _sqlitedatareader.Depth;
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.FieldCount
        /// </summary>
        public override int FieldCount
        {
            get
            {
                return _sqlitedatareader.FieldCount;
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.StepCount
        /// </summary>
        public int StepCount
        {
            // This property is specific to the library reader and is not an override, so it can
            // only be reached through this class type.
            get { return _sqlitedatareader.StepCount; }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.VisibleFieldCount
        /// </summary>
        public override int VisibleFieldCount
        {
            get
            {
                return _sqlitedatareader.VisibleFieldCount;
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetBoolean(System.Int32)
        /// </summary>

        public override bool GetBoolean(int i)
        {
            // The column index is passed through without a check. Range and type checks belong to
            // the library, and their exceptions reach the caller unchanged.
            return _sqlitedatareader.GetBoolean(i);
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetByte(System.Int32)
        /// </summary>
        public override byte GetByte(int i)
        {
            return _sqlitedatareader.GetByte(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetBytes(System.Int32, System.Int64, System.Byte[], System.Int32, System.Int32)
        /// </summary>

        public override long GetBytes(int i, long fieldOffset, byte[] buffer,
               int bufferoffset, int length)
        {
            return _sqlitedatareader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetChar(System.Int32)
        /// </summary>
        public override char GetChar(int i)
        {
            return _sqlitedatareader.GetChar(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetChars(System.Int32, System.Int64, System.Char[], System.Int32, System.Int32)
        /// </summary> 
        public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return _sqlitedatareader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetData(System.Int32)
        /// </summary>
        protected internal override DbDataReader GetDbDataReader(Int32 ordinal)
        {
            // The nested reader for the column is wrapped in DbDataReaderImpl rather than in this
            // class.
            return new DbDataReaderImpl(_sqlitedatareader.GetData(ordinal));
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetDataTypeName(System.Int32)
        /// </summary>
        public override string GetDataTypeName(int i)
        {
            return _sqlitedatareader.GetDataTypeName(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetDateTime(System.Int32)
        /// </summary>
        public override DateTime GetDateTime(int i)
        {
            return _sqlitedatareader.GetDateTime(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetDecimal(System.Int32)
        /// </summary>
        public override decimal GetDecimal(int i)
        {
            return _sqlitedatareader.GetDecimal(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetDouble(System.Int32)
        /// </summary>
        public override double GetDouble(int i)
        {
            return _sqlitedatareader.GetDouble(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetFieldType(System.Int32)
        /// </summary>
        public override Type GetFieldType(int i)
        {
            return _sqlitedatareader.GetFieldType(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetFloat(System.Int32)
        /// </summary>
        public override float GetFloat(int i)
        {
            return _sqlitedatareader.GetFloat(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetGuid(System.Int32)
        /// </summary>
        public override Guid GetGuid(int i)
        {
            return _sqlitedatareader.GetGuid(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetInt16(System.Int32)
        /// </summary>
        public override short GetInt16(int i)
        {
            return _sqlitedatareader.GetInt16(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetInt32(System.Int32)
        /// </summary>
        public override int GetInt32(int i)
        {
            return _sqlitedatareader.GetInt32(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetInt64(System.Int32)
        /// </summary>
        public override long GetInt64(int i)
        {
            return _sqlitedatareader.GetInt64(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetName(System.Int32)
        /// </summary>
        public override string GetName(int i)
        {
            return _sqlitedatareader.GetName(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetOrdinal(System.String)
        /// </summary>
        public override int GetOrdinal(string name)
        {
            return _sqlitedatareader.GetOrdinal(name);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetSchemaTable()
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            // Each call wraps the library schema table in a new DataTable, so repeated calls
            // return distinct objects.
            return new DataTable(_sqlitedatareader.GetSchemaTable());

        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetString(System.Int32)
        /// </summary>
        public override string GetString(int i)
        {
            return _sqlitedatareader.GetString(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetValue(System.Int32)
        /// </summary>
        public override object GetValue(int i)
        {
            return _sqlitedatareader.GetValue(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetValues(System.Object[])
        /// </summary>
        public override int GetValues(object[] values)
        {
            // This fills the caller's array and returns how many values were written.
            return _sqlitedatareader.GetValues(values);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.GetValues()
        /// </summary>
        public NameValueCollection GetValues()
        {
            // The library's name/value collection is returned directly, not copied into a platform
            // type.
            return _sqlitedatareader.GetValues();
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.HasRows
        /// </summary>
        public override bool HasRows
        {
            get
            {
                return _sqlitedatareader.HasRows;
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.IsClosed
        /// </summary>
        public override bool IsClosed
        {
            get { return _sqlitedatareader.IsClosed; }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.IsDBNull(System.Int32)
        /// </summary>
        public override bool IsDBNull(int i)
        {
            return _sqlitedatareader.IsDBNull(i);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.NextResult()
        /// </summary>
        public override bool NextResult()
        {
            try
            {
                // This moves to the result set of the next statement and returns false when there
                // is none.
                return _sqlitedatareader.NextResult();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Read()
        /// </summary>
        public override bool Read()
        {
            try
            {
                // This returns false once the rows are exhausted, and it must be called before the
                // first row can be read.
                return _sqlitedatareader.Read();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.RecordsAffected
        /// </summary>
        public override int RecordsAffected
        {
            get { return _sqlitedatareader.RecordsAffected; }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Item(System.String)
        /// </summary>

        public override object this[string name]
        {
            get
            {
                // The library resolves the name, and any failure passes through unwrapped.
                return _sqlitedatareader[name];
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteDataReader.Item(System.Int32)
        /// </summary>
        public override object this[int i]
        {
            get
            {
                return _sqlitedatareader[i];
            }
        }
    }
}
