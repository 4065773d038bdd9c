using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp.CrestronData;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Represents a collection of DataTableMappings objects.
	/// </summary>
	/// <remarks>Contains 0 or more <see cref="T:System.Data.Common.DataTableMapping"/> objects. This class cannot be inherited.</remarks>
	public sealed class DataTableMappingCollection : MarshalByRefObject, ITableMappingCollection, IList, ICollection, IEnumerable
	{
		internal System.Data.Common.DataTableMappingCollection _datatablemappingcollection = null;

		internal object InnerObject
		{
			get { return _datatablemappingcollection; }
			set { _datatablemappingcollection = (System.Data.Common.DataTableMappingCollection)value; }
		}

		internal DataTableMappingCollection(System.Data.Common.DataTableMappingCollection dtmc)
		{
			_datatablemappingcollection = dtmc;
		}

		/// <summary>
		/// A wrapper mapping gives its inner mapping; any other object is returned as it is.
		/// </summary>
		private static object Unwrap(object value)
		{
			DataTableMapping mapping = value as DataTableMapping;
			return mapping == null ? value : mapping.InnerObject;
		}

		/// <summary>
		/// Creates an instance of the <see cref="T:System.Data.Common.DataTableMappingCollection"/> class.
		/// </summary>
		/// <remarks>Contains 0 or more <see cref="T:System.Data.Common.DataTableMapping"/> objects. This class cannot be inherited.</remarks>
		public DataTableMappingCollection()
		{
			_datatablemappingcollection = new System.Data.Common.DataTableMappingCollection();
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			// The wrapper itself serves as the sync root, so locking on it does not lock the inner
			// collection.
			get { return this; }
		}
		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		object IList.this[int index] {
			get { return this[index]; }
			// Null and wrong types are rejected here before the cast, so the typed indexer never
			// sees a value it cannot unwrap.
			set {
				if (value == null) {
					throw new ArgumentNullException();
				} else if (!(value is DataTableMapping)) {
					throw new InvalidCastException();
				}
				this[index] = (DataTableMapping)value;
			}
		}

		/// <summary>
		/// Gets the number of <see cref="T:System.Data.Common.DataTableMapping"/> objects in the collection.
		/// </summary>
		/// <value>The number of <see cref="T:System.Data.Common.DataTableMapping"/> objects in the collection.</value>
		public int Count
		{
			get {
				return _datatablemappingcollection.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.Common.DataTableMapping"/> object at the specified index.
		/// </summary>
		/// <value>The <see cref="T:System.Data.Common.DataTableMapping"/> object at the specified index.</value>
		public DataTableMapping this[int index] {
			get {
				// Each read returns a new wrapper around the inner mapping, so two reads of the
				// same index give different wrapper objects over one shared mapping.
				return new DataTableMapping(_datatablemappingcollection[index]);
			}

			set {
				// The setter stores the wrapper's inner object, not the wrapper, so the inner
				// collection only ever holds framework mappings.
				_datatablemappingcollection[index] = (System.Data.Common.DataTableMapping)value.InnerObject;
			}
		}

		object ITableMappingCollection.this[string sourceTable] {
			get { return this[sourceTable]; }
			set { this[sourceTable] = (DataTableMapping)value; }
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.Common.DataTableMapping"/> object with the specific SourceTable name.
		/// </summary>
		/// <param name="sourceTable">The <see cref="T:System.Data.Common.DataTableMapping"/> with the source table name.</param>
		/// <value>The <see cref="T:System.Data.Common.DataTableMapping"/> object with the specific SourceTable name.</value>
		public DataTableMapping this[string sourceTable] {
			get {
				return new DataTableMapping(_datatablemappingcollection[sourceTable]);
			}

			set {
				_datatablemappingcollection[sourceTable] = (System.Data.Common.DataTableMapping)value.InnerObject;
			}
		}

		/// <summary>
		/// Adds a <see cref="T:System.Object"/> mapping type to the <see cref="T:System.Data.IDataAdapter"/> object. This method is called when you explicitly initiate a fill in a table. Rows in the source table are mapped to the DataColumnMapping specified by name. This method is used for any <see cref="T:System.Data.Common.DataTableMapping"/> object in the collection with a name that matches the name in the <paramref name="value"/>.
		/// </summary>
		/// <param name="value">The table <see cref="T:System.Object"/> mapping to add to the collection.</param>
		/// <returns>The <see cref="T:System.Int32"/> index of the newly added <see cref="T:System.Object"/> type.</returns>
		public int Add(object value)
		{
			// A wrapper is unwrapped; any other object is handed to the inner collection unchanged.
			return _datatablemappingcollection.Add(Unwrap(value));
		}

		ITableMapping ITableMappingCollection.Add(string sourceTable, string dataSetTable)
		{
			return Add(sourceTable, dataSetTable);
		}

		/// <summary>
		/// Creates and adds a <see cref="T:System.Data.Common.DataTableMapping"/> to the <see cref="T:System.Data.IDataAdapter"/> object using the source table name, mapped to a table name in a DataSet. This method is called when you explicitly initiate a fill in a table. Rows in the source table are mapped to a DataTable named in the DataSet, when that name exists. Otherwise, a DataTable with the specified name is created. Columns in the source table are mapped to the DataColumns in the destination table with matching names. Columns with no matching name are added to the destination table.
		/// </summary>
		/// <param name="sourceTable">The name of table in the data source to map.</param>
		/// <param name="dataSetTable">The name of the DataTable in the DataSet to map.</param>
		/// <returns>A <see cref="T:System.Data.Common.DataTableMapping"/> object.</returns>
		public DataTableMapping Add(string sourceTable, string dataSetTable)
		{
			return new DataTableMapping(_datatablemappingcollection.Add(sourceTable, dataSetTable));
		}

		/// <summary>
		/// Adds an array of items with the type, <see cref="T:System.Object"/>, to the end of the <see cref="T:System.Data.Common.DataTableMappingCollection"/>.
		/// </summary>
		/// <param name="values">The objects to add to the collection.</param>
		public void AddRange(Array values)
		{
			_datatablemappingcollection.AddRange(values);
		}

		/// <summary>
		/// Adds an array of items with the type, <see cref="T:System.Data.Common.DataTableMapping"/>, to the end of the <see cref="T:System.Data.Common.DataTableMappingCollection"/>.
		/// </summary>
		/// <param name="values">The objects to add to the collection.</param>
		public void AddRange(DataTableMapping[] values)
		{
			// Each wrapper is unwrapped before the range is added, keeping the inner collection
			// free of wrapper objects.
			_datatablemappingcollection.AddRange((from x in values select x._datatablemapping).ToArray());
		}

		/// <summary>
		/// Removes all <see cref="T:System.Object"/> tables that exist in the collection.
		/// </summary>
		public void Clear()
		{
			_datatablemappingcollection.Clear();
		}

		/// <summary>
		/// Verifies whether a specified <see cref="T:System.Data.Common.DataTableMapping"/> object exists in the collection.
		/// </summary>
		/// <param name="value">The object to verify.</param>
		/// <returns>true if the collection contains the specified object; otherwise false.</returns>
		public bool Contains(object value)
		{
			// A wrapper is looked up by its inner mapping.
			return _datatablemappingcollection.Contains(Unwrap(value));
		}

		/// <summary>
		/// Indicates whether a <see cref="T:System.Data.Common.DataTableMapping"/> object with the specified <see cref="T:System.Data.Common.DataTableMapping.SourceTable"/> name is in the collection.
		/// </summary>
		/// <param name="value">The table name.</param>
		/// <returns>true if the collection contains the specified object; otherwise false.</returns>
		public bool Contains(string value)
		{
			return _datatablemappingcollection.Contains(value);
		}

		/// <summary>
		/// Copies the mappings in the collection to the <see cref="T:System.Array"/>, beginning at the specified index location.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="index">The <see cref="T:System.Int32"/> index location in the destination at which copying begins.</param>
		public void CopyTo(Array array, int index)
		{
			_datatablemappingcollection.CopyTo(array, index);
		}

		/// <summary>
		/// Copies the mappings in the collection to the <see cref="T:System.Data.Common.DataTableMapping"/> array, beginning at the specified index location.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="index">The <see cref="T:System.Int32"/> index location in the destination at which copying begins.</param>
		public void CopyTo(DataTableMapping[] array, int index)
		{
			// The temporary array matches the destination's full length so the inner CopyTo can
			// write at the same index and the wrapper loop can use the same positions.
			System.Data.Common.DataTableMapping[] _dbarray = new System.Data.Common.DataTableMapping[array.Length];
			_datatablemappingcollection.CopyTo(_dbarray, index);

			// Slots before index and any slots the inner copy left empty stay untouched in the
			// destination, so existing entries there are not overwritten with null.
			for (int i = index; i < _dbarray.Length; i++) {
				if (_dbarray[i] != null) {
					array[i] = new DataTableMapping(_dbarray[i]);
				}
			}
		}

		ITableMapping ITableMappingCollection.GetByDataSetTable(string dataSetTableName)
		{
			return GetByDataSetTable(dataSetTableName);
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.Common.DataTableMapping"/> object with the specified <see cref="T:System.Data.Common.DataTableMapping.DataSetTable"/> name.
		/// </summary>
		/// <param name="dataSetTable">The <see cref="T:System.Data.Common.DataTableMapping.DataSetTable"/> name to match.</param>
		/// <returns>A <see cref="T:System.Data.Common.DataTableMapping"/> object.</returns>
		public DataTableMapping GetByDataSetTable(string dataSetTable)
		{
			return new DataTableMapping(_datatablemappingcollection.GetByDataSetTable(dataSetTable));
		}

		/// <summary>
		/// Returns an enumerator that iterates through <see cref="T:System.Data.Common.DataTableMapping"/>.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"/> type used to iterate through the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			return new DataTableMappingEnumerator(_datatablemappingcollection.GetEnumerator());
		}

		/// <summary>
		/// Returns the <see cref="T:System.Data.Common.DataTableMapping"/> object with the matching <paramref name="dataSetTable"/> name.
		/// </summary>
		/// <param name="tableMappings">The collection to search.</param>
		/// <param name="sourceTable">The <see cref="T:System.Data.Common.DataTableMapping.SourceTable"/> to search for.</param>
		/// <param name="dataSetTable">The <see cref="T:System.Data.Common.DataTableMapping.DataSetTable"/> to search for.</param>
		/// <param name="mappingAction">The <see cref="T:System.Data.MissingMappingAction"/> behavior for the method.</param>
		/// <returns>A <see cref="T:System.Data.Common.DataTableMapping"/> object.</returns>
		public static DataTableMapping GetTableMappingBySchemaAction(DataTableMappingCollection tableMappings, string sourceTable, string dataSetTable, MissingMappingAction mappingAction)
		{
			// A null collection is passed through as null rather than dereferenced, so the static
			// lookup still runs and applies mappingAction on its own.
			System.Data.Common.DataTableMapping result = System.Data.Common.DataTableMappingCollection.GetTableMappingBySchemaAction(tableMappings == null ? null : (System.Data.Common.DataTableMappingCollection)tableMappings.InnerObject, sourceTable, dataSetTable, (System.Data.MissingMappingAction)mappingAction);

			// A null result, which depends on mappingAction, is returned as null instead of being
			// wrapped, so callers can test for a missing mapping.
			if (result != null) {
				return new DataTableMapping(result);
			}

			return null;
		}

		/// <summary>
		/// Returns the <see cref="T:System.Int32"/> location of the specified <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="value">The object search for in the collection.</param>
		/// <returns>The zero-based index.</returns>
		public int IndexOf(object value)
		{
			return _datatablemappingcollection.IndexOf(Unwrap(value));
		}

		/// <summary>
		/// Returns the <see cref="T:System.Int32"/> location of the specified <see cref="T:System.Data.Common.DataTableMapping"/>.
		/// </summary>
		/// <param name="sourceTable">The object to search for in the collection.</param>
		/// <returns>The zero-based index.</returns>
		public int IndexOf(string sourceTable)
		{
			return _datatablemappingcollection.IndexOf(sourceTable);
		}

		/// <summary>
		/// Returns the index of the <see cref="T:System.Data.Common.DataTableMapping"/> object with the specified <see cref="T:System.Data.Common.DataTableMapping.DataSetTable"/> name.
		/// </summary>
		/// <param name="dataSetTable">The <see cref="T:System.Data.Common.DataTableMapping.DataSetTable"/> name to match.</param>
		/// <returns>The zero-based index.</returns>
		public int IndexOfDataSetTable(string dataSetTable)
		{
			return _datatablemappingcollection.IndexOfDataSetTable(dataSetTable);
		}

		/// <summary>
		/// Inserts a <see cref="T:System.Data.Common.DataTableMapping"/> to the <see cref="T:System.Data.Common.DataTableMappingCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index to place the value.</param>
		/// <param name="value">The <see cref="T:System.Data.Common.DataTableMapping"/> type.</param>
		public void Insert(int index, DataTableMapping value)
		{
			// Only the inner mapping is inserted; later reads return a new wrapper rather than
			// this instance.
			_datatablemappingcollection.Insert(index, (System.Data.Common.DataTableMapping)value.InnerObject);
		}

		/// <summary>
		/// Inserts a <see cref="T:System.Object"/> to the <see cref="T:System.Data.Common.DataTableMappingCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index to place the value.</param>
		/// <param name="value">The <see cref="T:System.Object"/>.</param>
		public void Insert(int index, object value)
		{
			_datatablemappingcollection.Insert(index, Unwrap(value));
		}

		/// <summary>
		/// Removes the specified <see cref="T:System.Data.Common.DataTableMapping"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="T:System.Data.Common.DataTableMapping"/> to be removed.</param>
		public void Remove(DataTableMapping value)
		{
			// Removal is by the inner mapping, so any wrapper over the same mapping removes the
			// same entry.
			_datatablemappingcollection.Remove((System.Data.Common.DataTableMapping)value.InnerObject);
		}

		/// <summary>
		/// Removes the specified <see cref="T:System.Data.Common.DataTableMapping"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="T:System.Data.Common.DataTableMapping"/> object.</param>
		public void Remove(object value)
		{
			_datatablemappingcollection.Remove(Unwrap(value));
		}

		/// <summary>
		/// Removes the <see cref="T:System.Data.Common.DataTableMapping"/> object at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero based index.</param>
		public void RemoveAt(int index)
		{
			_datatablemappingcollection.RemoveAt(index);
		}

		/// <summary>
		/// Removes the <see cref="T:System.Data.Common.DataTableMapping"/> object with the specified table name from the collection.
		/// </summary>
		/// <param name="sourceTable">The table name.</param>
		public void RemoveAt(string sourceTable)
		{
			_datatablemappingcollection.RemoveAt(sourceTable);
		}
	}

	/// <summary>
	/// Wraps each framework mapping produced by the inner enumerator so callers only see wrapper
	/// types.
	/// </summary>
	internal class DataTableMappingEnumerator : IEnumerator
	{
		private System.Collections.IEnumerator _enumerator = null;

		public DataTableMappingEnumerator(System.Collections.IEnumerator en)
		{
			_enumerator = en;
		}

		public object Current
		{
			// A new wrapper is built on every read of Current, so repeated reads give distinct
			// objects over the same mapping.
			get {
				return new DataTableMapping((System.Data.Common.DataTableMapping)(_enumerator.Current));
			}
		}

		public bool MoveNext()
		{
			return _enumerator.MoveNext();
		}

		public void Reset()
		{
			_enumerator.Reset();
		}
	}
}

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Provides the names of the columns in the SchemaTable.
	/// </summary>
	public static class SchemaTableColumn
	{
		/// <summary>
		/// Corresponds to a bool value.
		/// </summary>
		public static readonly string AllowDBNull = System.Data.Common.SchemaTableColumn.AllowDBNull;

		/// <summary>
		/// The name of the column or a null value if it cannot be determined.
		/// </summary>
		public static readonly string BaseColumnName = System.Data.Common.SchemaTableColumn.BaseColumnName;

		/// <summary>
		/// The name of the schema or a null value if it cannot be determined
		/// </summary>
		public static readonly string BaseSchemaName = System.Data.Common.SchemaTableColumn.BaseSchemaName;

		/// <summary>
		/// The name of the table or a null value if it cannot be determined. For a derived column, an empty string.
		/// </summary>
		public static readonly string BaseTableName = System.Data.Common.SchemaTableColumn.BaseTableName;

		/// <summary>
		/// The name of a column, as returned by the IDataReader.GetName method. If the column name is not determinable, a null value is returned. This can occur for columns that are derived, but not aliased, such as the results of an expression.
		/// </summary>
		public static readonly string ColumnName = System.Data.Common.SchemaTableColumn.ColumnName;

		/// <summary>
		/// The ordinal position of the column, beginning with a value of one. BaseColumnName is a null value if the column was renamed in the result using an alias.
		/// </summary>
		public static readonly string ColumnOrdinal = System.Data.Common.SchemaTableColumn.ColumnOrdinal;

		/// <summary>
		/// The maximum possible length of a value in the column. For columns that use a fixed-length data type, this is the size of the data type.
		/// </summary>
		public static readonly string ColumnSize = System.Data.Common.SchemaTableColumn.ColumnSize;

		/// <summary>
		/// The DataType for the column.
		/// </summary>
		public static readonly string DataType = System.Data.Common.SchemaTableColumn.DataType;

		/// <summary>
		/// This field returns a bool value of true if the column name is beeing aliased. It returns a value of false if the column name is not aliased.
		/// </summary>
		public static readonly string IsAliased = System.Data.Common.SchemaTableColumn.IsAliased;

		/// <summary>
		/// Indicates whether the column is the result of an expression.
		/// </summary>
		public static readonly string IsExpression = System.Data.Common.SchemaTableColumn.IsExpression;

		/// <summary>
		/// Indicates whether the column is a key for the table.
		/// </summary>
		public static readonly string IsKey = System.Data.Common.SchemaTableColumn.IsKey;

		/// <summary>
		/// Indicates whether this is a very long data column.
		/// </summary>
		public static readonly string IsLong = System.Data.Common.SchemaTableColumn.IsLong;

		/// <summary>
		/// Returns the column value unique index within the DataTable.
		/// </summary>
		public static readonly string IsUnique = System.Data.Common.SchemaTableColumn.IsUnique;

		/// <summary>
		/// For OLE DB data stores that support both a column type and separately a variation of a type, this returns the old type value; otherwise, this returns the same value as the DataType column.
		/// </summary>
		public static readonly string NonVersionedProviderType = System.Data.Common.SchemaTableColumn.NonVersionedProviderType;

		/// <summary>
		/// If the ColumnSize is large, this returns the maximum number of digits used by the data type, otherwise, this returns a null value.
		/// </summary>
		public static readonly string NumericPrecision = System.Data.Common.SchemaTableColumn.NumericPrecision;

		/// <summary>
		/// If the DataType is System.Decimal, this returns the number of digits to the right of the decimal point; otherwise, this returns a null value.
		/// </summary>
		public static readonly string NumericScale = System.Data.Common.SchemaTableColumn.NumericScale;

		/// <summary>
		/// Indicates the data type of the column.
		/// </summary>
		public static readonly string ProviderType = System.Data.Common.SchemaTableColumn.ProviderType;
	}
}

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Contains the optional column names added to the SchemaTable DataTable when calling MetaData.
	/// </summary>
	/// <remarks>If the column is not meaningful for a data source, it may not appear in the schema table.</remarks>
	public static class SchemaTableOptionalColumn
	{
		/// <summary>
		/// A value indicating the starting value for AutoIncrement. This is a System.UInt64 type.
		/// </summary>
		public static readonly string AutoIncrementSeed = System.Data.Common.SchemaTableOptionalColumn.AutoIncrementSeed;

		/// <summary>
		/// A value indicating the step by which an AutoIncrement value is calculated. This is a System.UInt64 type.
		/// </summary>
		public static readonly string AutoIncrementStep = System.Data.Common.SchemaTableOptionalColumn.AutoIncrementStep;

		/// <summary>
		/// The name of the catalog or a null value if it cannot be determined.
		/// </summary>
		public static readonly string BaseCatalogName = System.Data.Common.SchemaTableOptionalColumn.BaseCatalogName;

		/// <summary>
		/// The namespace of the column or a null value if it cannot be determined.
		/// </summary>
		public static readonly string BaseColumnNamespace = System.Data.Common.SchemaTableOptionalColumn.BaseColumnNamespace;

		/// <summary>
		/// The name of the server or a null value if it cannot be determined.
		/// </summary>
		public static readonly string BaseServerName = System.Data.Common.SchemaTableOptionalColumn.BaseServerName;

		/// <summary>
		/// The namespace of the table or a null value if it cannot be determined.
		/// </summary>
		public static readonly string BaseTableNamespace = System.Data.Common.SchemaTableOptionalColumn.BaseTableNamespace;

		/// <summary>
		/// MissingMappingAction for the column mapping, if a SELECT query was used to generate the schema. Value can either be: MissingMappingAction.Passthrough, MissingMappingAction.Ignore, or MissingMappingAction.Error.
		/// </summary>
		public static readonly string ColumnMapping = System.Data.Common.SchemaTableOptionalColumn.ColumnMapping;

		/// <summary>
		/// The data source-specific default value of the column, which may be a null value.
		/// </summary>
		public static readonly string DefaultValue = System.Data.Common.SchemaTableOptionalColumn.DefaultValue;

		/// <summary>
		/// For a calculated column, the definition or a null value if it cannot be determined.
		/// </summary>
		public static readonly string Expression = System.Data.Common.SchemaTableOptionalColumn.Expression;

		/// <summary>
		/// Indicates whether this column contains autoincrementing values. This is a System.Boolean type.
		/// </summary>
		public static readonly string IsAutoIncrement = System.Data.Common.SchemaTableOptionalColumn.IsAutoIncrement;

		/// <summary>
		/// Indicates whether the column is hidden. This is a System.Boolean type.
		/// </summary>
		public static readonly string IsHidden = System.Data.Common.SchemaTableOptionalColumn.IsHidden;

		/// <summary>
		/// Indicates whether the column is read only. This is a System.Boolean type.
		/// </summary>
		public static readonly string IsReadOnly = System.Data.Common.SchemaTableOptionalColumn.IsReadOnly;

		/// <summary>
		/// Indicates that this column contains a persistent row identifier associated with the row and that the value should be used after it is changed anywhere on the row. The column does not have to be 'hidden' nor does it need to be 'unique'. This is a System.Boolean type.
		/// </summary>
		public static readonly string IsRowVersion = System.Data.Common.SchemaTableOptionalColumn.IsRowVersion;

		/// <summary>
		/// For a provider specific data type, this is that type.
		/// </summary>
		public static readonly string ProviderSpecificDataType = System.Data.Common.SchemaTableOptionalColumn.ProviderSpecificDataType;
	}
}

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Provides data for the RowUpdated event.
	/// </summary>
	public class RowUpdatedEventArgs : EventArgs
	{
		internal System.Data.Common.RowUpdatedEventArgs _rowupdatedeventargs = null;

		internal object InnerObject
		{
			get { return _rowupdatedeventargs; }
			set { _rowupdatedeventargs = (System.Data.Common.RowUpdatedEventArgs)value; }
		}

		internal RowUpdatedEventArgs(System.Data.Common.RowUpdatedEventArgs ea)
		{
			_rowupdatedeventargs = ea;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:System.Data.Common.RowUpdatedEventArgs"/> class.
		/// </summary>
		/// <param name="dataRow">Underlying <see cref="T:System.Data.DataRow"/> to define.</param>
		/// <param name="command">The <see cref="T:System.Data.IDbCommand"/> executed during the Update(System.Data.DataSet).</param>
		/// <param name="statementType">One of the <see cref="T:System.Data.StatementType"/> values that specifies the type of query executed.</param>
		/// <param name="tableMapping">The <see cref="T:System.Data.Common.DataTableMapping"/> sent through an Update(System.Data.DataSet).</param>
		public RowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			// Only command is null-checked; a null dataRow or tableMapping throws here when its
			// inner object is read.
			_rowupdatedeventargs = new System.Data.Common.RowUpdatedEventArgs((System.Data.DataRow)dataRow.InnerObject, command == null ? null : (System.Data.IDbCommand)command.InnerObject, (System.Data.StatementType)statementType, (System.Data.Common.DataTableMapping)tableMapping.InnerObject);
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.IDbCommand"/> executed when Update is called.
		/// </summary>
		/// <value>The <see cref="T:System.Data.IDbCommand"/> executed when Update is called.</value>
		public IDbCommand Command
		{
			get {
				System.Data.IDbCommand result = _rowupdatedeventargs.Command;

				// A null inner command is returned as null rather than wrapped.
				if (result != null) {
					return new IDbCommandImpl(result);
				}

				return null;
			}
		}

		/// <summary>
		/// Gets errors generated by the .NET Framework data provider when the Command was executed.
		/// </summary>
		/// <value>The exception generated by the .NET Framework data provider when the Command was executed or the update is attempted. If no error occurred during the update, this property contains a null value.</value>
		public Exception Errors
		{
			get { return _rowupdatedeventargs.Errors; }
			set { _rowupdatedeventargs.Errors = value; }
		}

		/// <summary>
		/// Gets the number of rows changed, inserted, or deleted by execution of the SQL statement.
		/// </summary>
		/// <value>The number of rows changed, inserted, or deleted.</value>
		/// <remarks>0 for UPDATE, DELETE, or INSERT statements when the execution has no effect on any rows; -1 for SELECT statements; and -1 if one or more batch records was displayed in a SELECT statement.</remarks>
		public int RecordsAffected
		{
			get { return _rowupdatedeventargs.RecordsAffected; }
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.DataRow"/> sent through an Update.
		/// </summary>
		/// <value>The <see cref="T:System.Data.DataRow"/> sent through an Update to the database. This can be a null value.</value>
		public DataRow Row
		{
			// The row is wrapped without a null check, so a null inner row still yields a wrapper
			// object.
			get { return new DataRow(_rowupdatedeventargs.Row); }
		}

		/// <summary>
		/// Gets the number of rows processed in a batch of updated records.
		/// </summary>
		/// <value>The number of rows processed.</value>
		public int RowCount
		{
			get { return _rowupdatedeventargs.RowCount; }
		}

		/// <summary>
		/// Gets the type of statement executed.
		/// </summary>
		/// <value>One of the StatementType values that specifies the type of query executed.</value>
		public StatementType StatementType
		{
			get { return (StatementType)_rowupdatedeventargs.StatementType; }
		}

		/// <summary>
		/// The <see cref="P:System.Data.Common.RowUpdatedEventArgs.Status"/> of the Command after it has been executed.
		/// </summary>
		/// <value>One of the UpdateStatus values.</value>
		public UpdateStatus Status
		{
			get { return (UpdateStatus)_rowupdatedeventargs.Status; }
			set { _rowupdatedeventargs.Status = (System.Data.UpdateStatus)value; }
		}

		/// <summary>
		/// Gets the DataTableMapping sent through an Update.
		/// </summary>
		/// <value>The DataTableMapping sent through an Update(System.Data.DataSet).</value>
		public DataTableMapping TableMapping
		{
			get { return new DataTableMapping(_rowupdatedeventargs.TableMapping); }
		}

		/// <summary>
		/// Copies all Row objects into an array, starting at the beginning of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the Row objects. The Array must have zero-based indexing.</param>
		public void CopyToRows(DataRow[] array)
		{
			// The temporary array holds just the rows, so slots past them keep what they held.
			System.Data.DataRow[] _dbarray = new System.Data.DataRow[_rowupdatedeventargs.RowCount];

			_rowupdatedeventargs.CopyToRows(_dbarray);

			(from x in _dbarray select new DataRow(x)).ToArray().CopyTo(array, 0);
		}

		/// <summary>
		/// Copies all Row objects into an array, starting at the specified index in the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the Row objects. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">A 32-bit integer representing the zero-based index in the target array at which copying begins.</param>
		public void CopyToRows(DataRow[] array, int arrayIndex)
		{
			// The wrapped rows go to the destination from arrayIndex on; other slots are left intact.
			System.Data.DataRow[] _dbarray = new System.Data.DataRow[_rowupdatedeventargs.RowCount];
			_rowupdatedeventargs.CopyToRows(_dbarray);

			(from x in _dbarray select new DataRow(x)).ToArray().CopyTo(array, arrayIndex);
		}
	}
}

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Provides data for the RowUpdating event.
	/// </summary>
	public class RowUpdatingEventArgs : EventArgs
	{
		internal System.Data.Common.RowUpdatingEventArgs _rowupdatingeventargs = null;

		internal object InnerObject
		{
			get { return _rowupdatingeventargs; }
			set { _rowupdatingeventargs = (System.Data.Common.RowUpdatingEventArgs)value; }
		}

		internal RowUpdatingEventArgs(System.Data.Common.RowUpdatingEventArgs ea)
		{
			_rowupdatingeventargs = ea;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:System.Data.Common.RowUpdatingEventArgs"/> class.
		/// </summary>
		/// <param name="dataRow">Underlying <see cref="T:System.Data.DataRow"/> to define.</param>
		/// <param name="command">The <see cref="T:System.Data.IDbCommand"/> to execute during Update(System.Data.DataSet).</param>
		/// <param name="statementType">One of the <see cref="T:System.Data.StatementType"/> values that specifies the type of query executed.</param>
		/// <param name="tableMapping">The <see cref="T:System.Data.Common.DataTableMapping"/> sent through an Update(System.Data.DataSet).</param>
		public RowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			// Only command may be null; dataRow and tableMapping must be non-null to unwrap.
			_rowupdatingeventargs = new System.Data.Common.RowUpdatingEventArgs((System.Data.DataRow)dataRow.InnerObject, command == null ? null : (System.Data.IDbCommand)command.InnerObject, (System.Data.StatementType)statementType, (System.Data.Common.DataTableMapping)tableMapping.InnerObject);
		}

		/// <summary>
		/// Gets or sets the <see cref="T:System.Data.IDbCommand"/> to execute when performing the Update.
		/// </summary>
		/// <value>The <see cref="T:System.Data.IDbCommand"/> to execute when performing the Update.</value>
		public IDbCommand Command
		{
			get {
				System.Data.IDbCommand result = _rowupdatingeventargs.Command;

				if (result != null) {
					return new IDbCommandImpl(result);
				}

				return null;
			}
			// A null command is stored as null; otherwise the inner command replaces the one the
			// update will run.
			set { _rowupdatingeventargs.Command = value == null ? null : (System.Data.IDbCommand)value.InnerObject; }
		}

		/// <summary>
		/// Gets errors generated by the .NET Framework DataProvider when a <see cref="T:System.Data.DataRow"/> Update was attempted.
		/// </summary>
		/// <value>Errors generated by the .NET Framework DataProvider when a DataRow Update was attempted.</value>
		public Exception Errors
		{
			get { return _rowupdatingeventargs.Errors; }
			set { _rowupdatingeventargs.Errors = value; }
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.DataRow"/> to Update.
		/// </summary>
		/// <value>The <see cref="T:System.Data.DataRow"/> to Update.</value>
		public DataRow Row
		{
			get { return new DataRow(_rowupdatingeventargs.Row); }
		}

		/// <summary>
		/// Gets the type of SQL statement executed.
		/// </summary>
		/// <value>One of the <see cref="T:System.Data.StatementType"/> values that specifies the type of query executed.</value>
		public StatementType StatementType
		{
			get { return (StatementType)_rowupdatingeventargs.StatementType; }
		}

		/// <summary>
		/// Gets or sets the UpdateStatus of the Command.
		/// </summary>
		/// <value>One of the UpdateStatus values.</value>
		public UpdateStatus Status
		{
			get { return (UpdateStatus)_rowupdatingeventargs.Status; }
			set { _rowupdatingeventargs.Status = (System.Data.UpdateStatus)value; }
		}

		/// <summary>
		/// Gets the <see cref="T:System.Data.Common.DataTableMapping"/> sent through an <see cref="T:System.Data.Common.DbDataAdapter.Update"/>.
		/// </summary>
		/// <value>The <see cref="T:System.Data.Common.DataTableMapping"/> sent through an <see cref="T:System.Data.Common.DbDataAdapter.Update"/>.</value>
		public DataTableMapping TableMapping
		{
			get { return new DataTableMapping(_rowupdatingeventargs.TableMapping); }
		}
	}
}

namespace Crestron.SimplSharp.CrestronData.Common
{
	/// <summary>
	/// Exposes the records of an <see cref="T:System.Data.IDataReader"/> through an enumerator.
	/// </summary>
	public class DbEnumerator : IEnumerator
	{
		internal System.Data.Common.DbEnumerator _dbenumerator = null;

		public DbEnumerator(IDataReader reader)
		{
			try {
				// The null check sits inside the try so the argument error is also logged and
				// processed like other creation failures.
				if (reader == null) {
					throw new ArgumentNullException("reader");
				}

				// The inner enumerator works on the framework reader, so the wrapper reader must
				// expose its inner object.
				_dbenumerator = new System.Data.Common.DbEnumerator((System.Data.IDataReader)reader.InnerObject);
			} catch (Exception ex) {
				throw ex.LogAndProcessDataException("Unable to create a DbEnumerator object");
			}
		}

		public DbEnumerator(IDataReader reader, bool closeReader)
		{
			try {
				if (reader == null) {
					throw new ArgumentNullException("reader");
				}

				// closeReader is passed through, so whether the reader is closed after the last
				// record follows the inner enumerator.
				_dbenumerator = new System.Data.Common.DbEnumerator((System.Data.IDataReader)reader.InnerObject, closeReader);
			} catch (Exception ex) {
				throw ex.LogAndProcessDataException("Unable to create a DbEnumerator object");
			}
		}

		public bool MoveNext()
		{
			try {
				// Every failure is logged and rethrown as the processed exception, so callers
				// never see the raw inner exception.
				return _dbenumerator.MoveNext();
			} catch (Exception ex) {
				throw ex.LogAndProcessDataException("Could not move to next element");
			}
		}

		public void Reset()
		{
			try {
				_dbenumerator.Reset();
			} catch (Exception ex) {
				throw ex.LogAndProcessDataException("Could not reset the enumerator");
			}
		}

		public object Current
		{
			get {
				try {
					// Each read of Current wraps the inner record in a new DbDataRecord.
					return new DbDataRecord((System.Data.IDataRecord)_dbenumerator.Current);
				} catch (Exception ex) {
					throw ex.LogAndProcessDataException("Could not get current object");
				}
			}
		}
	}
}
