/*
 * Wraps a System.Data.ForeignKeyConstraint, building it from wrapper DataColumn objects or from
 * table and column names, and forwarding each property to it. Wrapper columns are turned into
 * their inner DataColumn before construction, and the wrapper's AcceptRejectRule and Rule enums
 * are cast to and from the System.Data enums by numeric value. Column and table getters return new
 * wrappers on each read, while equality and hashing go through the inner constraint.
 */
using System;
using System.Linq;

namespace Crestron.SimplSharp.CrestronData
{
	public class ForeignKeyConstraint : Constraint
	{
		internal System.Data.ForeignKeyConstraint _foreignkeyconstraint;

		internal override object InnerObject
		{
			get { return _foreignkeyconstraint; }
			set { _foreignkeyconstraint = (System.Data.ForeignKeyConstraint)value; }
		}

		/// <summary>
		/// Used by Constraint.GetWrapper to wrap an existing inner constraint, which is held by
		/// reference.
		/// </summary>
		internal ForeignKeyConstraint(System.Data.ForeignKeyConstraint c)
		{
			_foreignkeyconstraint = c;
		}

		public ForeignKeyConstraint(DataColumn parentColumn, DataColumn childColumn)
		{
			try
			{
				_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(parentColumn._datacolumn, childColumn._datacolumn);
			}
			catch (Exception e)
			{
				// Any failure from the inner constructor is rethrown as the exception
				// LogAndProcessDataException returns for this message.
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class with the specified parent and child DataColumn objects.");
			}
		}

		public ForeignKeyConstraint(DataColumn[] parentColumns, DataColumn[] childColumns)
		{
			try
			{
				// Each array is mapped element by element, so parent and child positions stay
				// paired, e.g. parent column 0 with child column 0.
				_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(parentColumns.Select(x => x._datacolumn).ToArray(), 
				                                                             childColumns.Select(x => x._datacolumn).ToArray());
			}
			catch (Exception e)
			{                                                          
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class with the specified arrays of parent and child DataColumn objects.");
			}
		}

		public ForeignKeyConstraint(string constraintName, DataColumn parentColumn, DataColumn childColumn)
		{
			try
			{
				_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(constraintName, parentColumn._datacolumn, childColumn._datacolumn);
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class with the specified name, parent and child DataColumn objects.");                                             
			}
		}

		public ForeignKeyConstraint(string constraintName, DataColumn[] parentColumns, DataColumn[] childColumns)
		{
			try
			{
				_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(constraintName,
				                                                             parentColumns.Select(x => x._datacolumn).ToArray(), 
				                                                             childColumns.Select(x => x._datacolumn).ToArray());
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class with the specified name, and arrays of parent and child DataColumn objects.");
			}
		}

		public ForeignKeyConstraint(string constraintName, string parentTableName, string[] parentColumnNames, string[] childColumnNames, AcceptRejectRule acceptRejectRule, Rule deleteRule, Rule updateRule)
		{
			try
			{
				// This overload takes table and column names instead of DataColumn wrappers and
				// passes them on unchanged; each enum is cast by numeric value.
				_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(constraintName, parentTableName, parentColumnNames, childColumnNames, (System.Data.AcceptRejectRule)acceptRejectRule, (System.Data.Rule)deleteRule, (System.Data.Rule)updateRule);
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class.");
			}
		}

		public ForeignKeyConstraint(string constraintName, string parentTableName, string parentTableNamespace, string[] parentColumnNames, string[] childColumnNames, AcceptRejectRule acceptRejectRule, Rule deleteRule, Rule updateRule)
		{
			try
			{
			// Same as the name-based overload above, with the parent table's namespace passed on
			// as well.
			_foreignkeyconstraint = new System.Data.ForeignKeyConstraint(constraintName, parentTableName, parentTableNamespace, parentColumnNames, childColumnNames, (System.Data.AcceptRejectRule)acceptRejectRule, (System.Data.Rule)deleteRule, (System.Data.Rule)updateRule);
			}
			catch (Exception e)
			{
				throw e.LogAndProcessDataException("Unable to initialize a new instance of the ForeignKeyConstraint class.");
			}
		}

		public override string ConstraintName
		{
			get
			{
				try
				{
					return _foreignkeyconstraint.ConstraintName;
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
					_foreignkeyconstraint.ConstraintName = value;
				}
				catch (Exception e)
				{
					throw e.LogAndProcessDataException("Unable to set the name of a constraint in the ConstraintCollection.");
				}
			}
		}

		public override PropertyCollection ExtendedProperties
		{
			// Hashtable's copy constructor copies the entries, so each read returns a separate
			// snapshot and changes to it do not reach the inner constraint.
			get { return new PropertyCollection(_foreignkeyconstraint.ExtendedProperties); }
		}

		public virtual AcceptRejectRule AcceptRejectRule
		{
			// The cast converts by numeric value, so each wrapper member maps to the System.Data
			// member with the same number.
			get { return (AcceptRejectRule)_foreignkeyconstraint.AcceptRejectRule; }
			set { _foreignkeyconstraint.AcceptRejectRule = (System.Data.AcceptRejectRule)value; }
		}

		public virtual DataColumn[] Columns
		{
			get
			{
				// Each element becomes a new DataColumn wrapper on every read, so repeated reads
				// return different wrapper objects.
				return _foreignkeyconstraint.Columns.Select(x => new DataColumn(x)).ToArray();
			}
		}

		public virtual Rule DeleteRule
		{
			get { return (Rule)_foreignkeyconstraint.DeleteRule;}
			set { _foreignkeyconstraint.DeleteRule = (System.Data.Rule)value; }
		}

		public virtual DataColumn[] RelatedColumns
		{
			get
			{
				return _foreignkeyconstraint.RelatedColumns.Select(x => new DataColumn(x)).ToArray();
			}
		}

		public virtual DataTable RelatedTable
		{
			// A new DataTable wrapper is built around the inner RelatedTable on each read.
			get { return new DataTable(_foreignkeyconstraint.RelatedTable); }
		}

		public override DataTable Table
		{
			get
			{
				var dataTable = _foreignkeyconstraint.Table;
				// Null when the inner constraint has no table.
				return dataTable != null ? new DataTable(dataTable) : null;
			}
		}

		public virtual Rule UpdateRule
		{
			get { return (Rule)_foreignkeyconstraint.UpdateRule;}
			set { _foreignkeyconstraint.UpdateRule = (System.Data.Rule)value; }
		}

		public override bool Equals(object obj)
		{
			// Equality and hashing follow the inner constraint, so a wrapper equals any wrapper
			// of the same constraint.
			return obj is Constraint && _foreignkeyconstraint.Equals(((Constraint)obj).InnerObject);
		}

		/// <summary>
		/// Hashing on the inner constraint matches Equals, so wrappers of one constraint hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return _foreignkeyconstraint.GetHashCode();
		}

		public override string ToString()
		{
			return _foreignkeyconstraint.ToString();
		}
	}
}
