/*
 * Adapts a System.Data.DataTableReader to this namespace's DbDataReader base, forwarding each
 * member to the inner reader. The typed getters, the name indexer, GetValue(s),
 * GetProviderSpecificValue(s) and IsDBNull catch any exception. They rethrow whatever
 * LogAndProcessDataException returns for it, with a message naming the read that failed. Cursor,
 * metadata and ordinal-indexer members let exceptions pass unchanged. Read or NextResult moves the
 * cursor, and the getters read the current row. Schema tables and nested readers come back as this
 * namespace's own types.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using SharpCT.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronDataStoreV2;
using System.Data.Common;

namespace Crestron.SimplSharp.CrestronData
{
    public sealed class DataTableReader : Crestron.SimplSharp.CrestronData.Common.DbDataReader
    {
		/// <summary>
		/// Set by either constructor or through InnerObject. That setter casts, so any other
		/// non-null type throws InvalidCastException.
		/// </summary>
		internal System.Data.DataTableReader _datatablereader;


		internal override object InnerObject {
			get { return _datatablereader; }
			set { _datatablereader = (System.Data.DataTableReader)value; }
		}

		internal DataTableReader(System.Data.DataTableReader dtr) { _datatablereader = dtr; }

		/// <summary>
		/// Reads the single table's rows from the start. dataTable must not be null, because its
		/// inner table is taken directly.
		/// </summary>
		public DataTableReader(DataTable dataTable) { _datatablereader = new System.Data.DataTableReader(dataTable._datatable); }
		/// <summary>
		/// Each wrapper is unwrapped in array order, so the inner reader returns the tables as
		/// successive result sets in that order.
		/// </summary>
		public DataTableReader(DataTable[] dataTables) { _datatablereader = new System.Data.DataTableReader(dataTables.Select(x => x._datatable).ToArray()); }

		public override System.Int32 Depth {
			get { return _datatablereader.Depth; }
		}

		public override System.Int32 FieldCount {
			get { return _datatablereader.FieldCount; }
		}

		public override Boolean HasRows {
			get { return _datatablereader.HasRows; }
		}

		public override Boolean IsClosed {
			get { return _datatablereader.IsClosed; }
		}

		public override System.Int32 RecordsAffected {
			get { return _datatablereader.RecordsAffected; }
		}

		/// <summary>
		/// Ordinal access is outside the logging handler, so an out-of-range ordinal surfaces as
		/// the inner reader's own exception.
		/// </summary>
		public override System.Object this[System.Int32 ordinal] {
			get { return _datatablereader[ordinal]; }
		}

		public override System.Object this[System.String name] {
			get {
				// Any failure, such as an unknown column name, goes to LogAndProcessDataException,
				// and the caller sees the exception it returns.
				try {

					return _datatablereader[name];

					}
				catch (Exception e) {
					throw e.LogAndProcessDataException("Unable to get the value of the specified column in its native format given the column name.");
				}
			}
		}


		public override void Close() { _datatablereader.Close(); }
		public override Boolean GetBoolean(System.Int32 ordinal) {
			try {

				return _datatablereader.GetBoolean(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a System.Boolean.");
			}
		}
		public override System.Byte GetByte(System.Int32 ordinal) {
			try {

				return _datatablereader.GetByte(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a byte.");
			}
		}
		/// <summary>
		/// Copies up to length bytes of the field, starting at dataIndex, into buffer at
		/// bufferIndex, and returns the count. For example, dataIndex 4 and length 8 ask for field
		/// bytes 4 through 11. Fewer are returned near the end of the field.
		/// </summary>
		public override System.Int64 GetBytes(System.Int32 ordinal, System.Int64 dataIndex, System.Byte[] buffer, System.Int32 bufferIndex, System.Int32 length) {
			try {

				return _datatablereader.GetBytes(ordinal, dataIndex, buffer, bufferIndex, length);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to Reads a stream of bytes starting at the specified column offset into the buffer as an array starting at the specified buffer offset.");
			}
		}
		public override System.Char GetChar(System.Int32 ordinal) {
			try {

				return _datatablereader.GetChar(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a character.");
			}
		}
		/// <summary>
		/// Works like GetBytes, but counts and copies characters of the field into the char buffer.
		/// </summary>
		public override System.Int64 GetChars(System.Int32 ordinal, System.Int64 dataIndex, System.Char[] buffer, System.Int32 bufferIndex, System.Int32 length) {
			try {

				return _datatablereader.GetChars(ordinal, dataIndex, buffer, bufferIndex, length);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to return the value of the specified column as a character array.");
			}
		}
		/// <summary>
		/// Metadata lookups like this one, GetFieldType, GetName and GetOrdinal throw the inner
		/// reader's exceptions directly, without logging.
		/// </summary>
		public override System.String GetDataTypeName(System.Int32 ordinal) { return _datatablereader.GetDataTypeName(ordinal); }
		public override System.DateTime GetDateTime(System.Int32 ordinal) {
			try {

				return _datatablereader.GetDateTime(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a System.DateTime object.");
			}
		}
		public override System.Decimal GetDecimal(System.Int32 ordinal) {
			try {

				return _datatablereader.GetDecimal(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a System.Decimal.");
			}
		}
		public override System.Double GetDouble(System.Int32 ordinal) {
			try {

				return _datatablereader.GetDouble(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the column as a double-precision floating point number.");
			}
		}
		/// <summary>
		/// The enumerator comes unwrapped from the inner reader, so the inner reader produces the
		/// items.
		/// </summary>
		public override System.Collections.IEnumerator GetEnumerator() { return _datatablereader.GetEnumerator(); }
		public override System.Type GetFieldType(System.Int32 ordinal) { return _datatablereader.GetFieldType(ordinal); }
		public override System.Single GetFloat(System.Int32 ordinal) {
			try {

				return _datatablereader.GetFloat(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a single-precision floating point number.");
			}
		}
		public override System.Guid GetGuid(System.Int32 ordinal) {
			try {

				return _datatablereader.GetGuid(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a globally-unique identifier (GUID).");
			}
		}
		public override System.Int16 GetInt16(System.Int32 ordinal) {
			try {

				return _datatablereader.GetInt16(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a 16-bit signed integer.");
			}
		}
		public override System.Int32 GetInt32(System.Int32 ordinal) {
			try {

				return _datatablereader.GetInt32(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a 32-bit signed integer.");
			}
		}
		public override System.Int64 GetInt64(System.Int32 ordinal) {
			try {

				return _datatablereader.GetInt64(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a 64-bit signed integer.");
			}
		}
		public override System.String GetName(System.Int32 ordinal) { return _datatablereader.GetName(ordinal); }
		public override System.Int32 GetOrdinal(System.String name) { return _datatablereader.GetOrdinal(name); }
		public override System.Type GetProviderSpecificFieldType(System.Int32 ordinal) { return _datatablereader.GetProviderSpecificFieldType(ordinal); }
		public override System.Object GetProviderSpecificValue(System.Int32 ordinal) {
			try {

				return _datatablereader.GetProviderSpecificValue(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column in provider-specific format.");
			}
		}
		/// <summary>
		/// Fills values from the current row and returns how many were written, bounded by both the
		/// array length and FieldCount.
		/// </summary>
		public override System.Int32 GetProviderSpecificValues(System.Object[] values) {
			try {

				return _datatablereader.GetProviderSpecificValues(values);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to fill the supplied array with provider-specific type information for all the columns in the DataTableReader.");
			}
		}
		/// <summary>
		/// Each call builds a new DataTable wrapper around the inner schema table.
		/// </summary>
		public override DataTable GetSchemaTable() { return new DataTable(_datatablereader.GetSchemaTable()); }
		public override System.String GetString(System.Int32 ordinal) {
			try {

				return _datatablereader.GetString(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column as a string.");
			}
		}
		public override System.Object GetValue(System.Int32 ordinal) {
			try {

				return _datatablereader.GetValue(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get the value of the specified column in its native format.");
			}
		}
		/// <summary>
		/// With a 3-slot array and 5 columns, only the first 3 values are copied and 3 is returned.
		/// </summary>
		public override System.Int32 GetValues(System.Object[] values) {
			try {

				return _datatablereader.GetValues(values);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get an array of Objects that contains the values from the current row in the DataTableReader.");
			}
		}
		public override Boolean IsDBNull(System.Int32 ordinal) {
			try {

				return _datatablereader.IsDBNull(ordinal);

				}
			catch (Exception e) {
				throw e.LogAndProcessDataException("Unable to get a value that indicates whether the column contains non-existent or missing values.");
			}
		}
		/// <summary>
		/// Moves to the next table given to the array constructor. With one table it returns false.
		/// </summary>
		public override Boolean NextResult() { return _datatablereader.NextResult(); }
		/// <summary>
		/// Must return true before any getter reads the current row. It returns false once the
		/// current table's rows are used up.
		/// </summary>
		public override Boolean Read() { return _datatablereader.Read(); }
		/// <summary>
		/// The nested reader for the field at ordinal comes from the inner GetData and is handed to
		/// DbDataReaderImpl. Its exceptions are not logged.
		/// </summary>
		protected internal override Crestron.SimplSharp.CrestronData.Common.DbDataReader GetDbDataReader(System.Int32 ordinal) { return new Crestron.SimplSharp.CrestronData.Common.DbDataReaderImpl(_datatablereader.GetData(ordinal)); }


    }
}
