/*
 * Wraps a System.Data.UniqueConstraint, building it from wrapper DataColumn objects, from column
 * names, or from an existing inner constraint, and forwarding its name, properties, columns, table
 * and primary-key flag. Getters that return columns, tables or properties build new wrappers or
 * copies on each read, while equality and hashing rest on the inner constraint.
 */
using System;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
	public class UniqueConstraint : Constraint
	{
		internal System.Data.UniqueConstraint _uniqueconstraint;

		internal override object InnerObject
		{
			get { return _uniqueconstraint; }
			set { _uniqueconstraint = (System.Data.UniqueConstraint)value; }
		}


		/// <summary>
		/// Called by Constraint.GetWrapper when an inner constraint is a UniqueConstraint.
		/// </summary>
		internal UniqueConstraint(System.Data.UniqueConstraint c)
		{
			_uniqueconstraint = c;
		}

		public UniqueConstraint(DataColumn column)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(column._datacolumn);
		}

		public UniqueConstraint(DataColumn[] columns)
		{
			// Wrapper columns are replaced by their inner DataColumn in the same order.
			_uniqueconstraint = new System.Data.UniqueConstraint(columns.Select(x => x._datacolumn).ToArray());
		}

		public UniqueConstraint(DataColumn column, bool isPrimaryKey)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(column._datacolumn, isPrimaryKey);
		}

		public UniqueConstraint(DataColumn[] columns, bool isPrimaryKey)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(columns.Select(x => x._datacolumn).ToArray(), isPrimaryKey);
		}

		public UniqueConstraint(string name, DataColumn column)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(name, column._datacolumn);
		}

		public UniqueConstraint(string name, DataColumn[] columns)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(name, columns.Select(x => x._datacolumn).ToArray());
		}

		public UniqueConstraint(string name, DataColumn column, bool isPrimaryKey)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(name, column._datacolumn, isPrimaryKey);
		}

		public UniqueConstraint(string name, DataColumn[] columns, bool isPrimaryKey)
		{
			_uniqueconstraint = new System.Data.UniqueConstraint(name, columns.Select(x => x._datacolumn).ToArray(), isPrimaryKey);
		}

		public UniqueConstraint(string name, string[] columnNames, bool isPrimaryKey)
		{
			// Column names are passed on as given, with nothing resolved by this wrapper.
			_uniqueconstraint = new System.Data.UniqueConstraint(name, columnNames, isPrimaryKey);
		}

		public override string ConstraintName
		{
			get
			{
				try
				{
					return _uniqueconstraint.ConstraintName;
				}
				catch (Exception e)
				{
					throw e.LogAndProcessDataException("Unable to get the name of a constraint in the ConstraintCollection.");
				}
			}
			set
			{
				try
				{
					_uniqueconstraint.ConstraintName = value;
				}
				catch (Exception e)
				{
					throw e.LogAndProcessDataException("Unable to set the name of a constraint in the ConstraintCollection.");
				}
			}
		}

		public override PropertyCollection ExtendedProperties
		{
			// Each read copies the inner properties into a new Hashtable-based collection, so
			// edits to it stay local.
			get { return new PropertyCollection(_uniqueconstraint.ExtendedProperties); }
		}

		public virtual DataColumn[] Columns
		{
			get
			{
				// A new DataColumn wrapper is made for every column on every read.
				return _uniqueconstraint.Columns.Select(x => new DataColumn(x)).ToArray();
			}
		}

		public bool IsPrimaryKey { get { return _uniqueconstraint.IsPrimaryKey; } }


		public override DataTable Table
		{
			get
			{
				var dataTable = _uniqueconstraint.Table;
				// Null when the constraint is not attached to a table; otherwise a new wrapper on
				// each read.
				return dataTable != null ? new DataTable(dataTable) : null;
			}
		}

		/// <summary>
		/// Any obj that is not a Constraint, including null, gives false without calling the inner
		/// Equals.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Comparison is against the other wrapper's inner constraint.
			return obj is Constraint && _uniqueconstraint.Equals(((Constraint)obj).InnerObject);
		}

		public override int GetHashCode()
		{
			// Matches Equals by hashing the inner constraint.
			return _uniqueconstraint.GetHashCode();
		}

		public override string ToString()
		{
			return _uniqueconstraint.ToString();
		}
	}
}
