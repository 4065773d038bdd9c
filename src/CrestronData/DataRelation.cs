/*
 * Wraps a System.Data.DataRelation, forwarding each member to it and converting between Crestron
 * wrappers and their inner System.Data objects. Constructors unwrap the _datacolumn of each given
 * column and build the inner relation. Getters that return related objects build new wrappers
 * around the inner ones on every read, and return null where the inner value is null. Most
 * constructors and RelationName route failures through LogAndProcessDataException before throwing.
 */
using System;

using System.Collections.Generic;

using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
	public class DataRelation
	{
		/// <summary>
		/// Every member reads or writes through this field; a constructor or InnerObject sets it.
		/// </summary>
		internal global::System.Data.DataRelation _datarelation;

		public virtual DataColumn[] ChildColumns
		{
			get
			{
                // A new DataColumn wrapper is built for each inner column on every read. These are
                // not the instances a DataColumnCollection caches, so a reference comparison with
                // those fails.
                return this._datarelation.ChildColumns.Select(x => new DataColumn(x)).ToArray();
			}
		}

		public virtual ForeignKeyConstraint ChildKeyConstraint
		{
			get
			{
                global::System.Data.ForeignKeyConstraint childKeyConstraint = this._datarelation.ChildKeyConstraint;
				// When the inner relation has no child key constraint, null is returned rather
				// than a wrapper.
				if (childKeyConstraint != null)
				{
					return new ForeignKeyConstraint(childKeyConstraint);
				}
				return null;
			}
		}

		public virtual DataTable ChildTable
		{
			get
			{
				// A new DataTable wrapper is built on each read, so two reads give distinct
				// instances around the same inner table.
				return new DataTable(this._datarelation.ChildTable);
			}
		}

		public virtual DataSet DataSet
		{
			get
			{
				global::System.Data.DataSet dataSet = this._datarelation.DataSet;
				// A null inner DataSet is passed through as null rather than wrapped.
				if (dataSet != null)
				{
					return new DataSet(dataSet);
				}
				return null;
			}
		}

		public PropertyCollection ExtendedProperties
		{
			get
			{
				return new PropertyCollection(this._datarelation.ExtendedProperties);
			}
		}

		internal object InnerObject
		{
			get
			{
				return this._datarelation;
			}
			set
			{
				// The cast throws InvalidCastException for any object that is not a
				// System.Data.DataRelation.
				this._datarelation = (global::System.Data.DataRelation)value;
			}
		}

		public virtual bool Nested
		{
			get
			{
				return this._datarelation.Nested;
			}
			set
			{
				this._datarelation.Nested = value;
			}
		}

		public virtual DataColumn[] ParentColumns
		{
			get
			{
                return this._datarelation.ParentColumns.Select(x => new DataColumn(x)).ToArray();
			}
		}

		public virtual UniqueConstraint ParentKeyConstraint
		{
			get
			{
                global::System.Data.UniqueConstraint parentKeyConstraint = this._datarelation.ParentKeyConstraint;
				if (parentKeyConstraint != null)
				{
					return new UniqueConstraint(parentKeyConstraint);
				}
				return null;
			}
		}

		public virtual DataTable ParentTable
		{
			get
			{
				return new DataTable(this._datarelation.ParentTable);
			}
		}

		public virtual string RelationName
		{
			get
			{
				string relationName;
				// Failures reading or writing the inner name are logged and rethrown through
				// LogAndProcessDataException.
				try
				{
					relationName = this._datarelation.RelationName;
				}
				catch (global::System.Exception ex)
				{
					throw ex.LogAndProcessDataException("Unable to get the name used to retrieve a DataRelation from the DataRelationCollection.");
				}
				return relationName;
			}
			set
			{
				try
				{
                    this._datarelation.RelationName = value;
				}
				catch (global::System.Exception ex)
				{
					throw ex.LogAndProcessDataException("Unable to set the name used to retrieve a DataRelation from the DataRelationCollection.");
				}
			}
		}

		internal DataRelation(global::System.Data.DataRelation dr)
		{
            // The collections use this to wrap an existing inner relation, keeping a reference to
            // it rather than building a new one.
            this._datarelation = dr;
		}

		public DataRelation(string relationName, DataColumn parentColumn, DataColumn childColumn)
		{
			try
			{
                // Each wrapper's inner column is passed on, so the inner relation links the same
                // System.Data columns the wrappers hold.
                this._datarelation = new global::System.Data.DataRelation(relationName, parentColumn._datacolumn, childColumn._datacolumn);
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to initialize a new instance of the DataRelation class using the specified DataRelation name, and parent and child DataColumn objects.");
			}
		}

		public DataRelation(string relationName, DataColumn[] parentColumns, DataColumn[] childColumns)
		{
			try
			{
                // The arrays are unwrapped element by element in order, so parent and child
                // positions stay paired as the inner relation expects.
                this._datarelation = new global::System.Data.DataRelation(relationName, parentColumns.Select(x => x._datacolumn).ToArray(), childColumns.Select(x => x._datacolumn).ToArray());
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to initialize a new instance of the DataRelation class using the specified DataRelation name and matched arrays of parent and child DataColumn objects.");
			}
		}

		public DataRelation(string relationName, DataColumn parentColumn, DataColumn childColumn, bool createConstraints)
		{
			try
			{
                // The createConstraints flag is passed through unchanged to the inner constructor.
                this._datarelation = new global::System.Data.DataRelation(relationName, parentColumn._datacolumn, childColumn._datacolumn, createConstraints);
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to initialize a new instance of the DataRelation class using the specified name, parent and child DataColumn objects, and a value that indicates whether to create constraints.");
			}
		}

		public DataRelation(string relationName, DataColumn[] parentColumns, DataColumn[] childColumns, bool createConstraints)
		{
			try
			{
                this._datarelation = new global::System.Data.DataRelation(relationName, parentColumns.Select(x => x._datacolumn).ToArray(), childColumns.Select(x => x._datacolumn).ToArray(), createConstraints);
			}
			catch (global::System.Exception ex)
			{
				throw ex.LogAndProcessDataException("Unable to initialize a new instance of the DataRelation class using the specified name, matched arrays of parent and child DataColumn objects, and value that indicates whether to create constraints.");
			}
		}

		public DataRelation(string relationName, string parentTableName, string childTableName, string[] parentColumnNames, string[] childColumnNames, bool nested)
		{
            // The names are passed through unchanged, and this constructor has no try block, so
            // inner failures are not logged.
            this._datarelation = new global::System.Data.DataRelation(relationName, parentTableName, childTableName, parentColumnNames, childColumnNames, nested);
		}

		public override string ToString()
		{
			return this._datarelation.ToString();
		}
	}
}
