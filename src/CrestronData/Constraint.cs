/*
 * Wraps System.Data constraints behind one abstract type whose members each subclass forwards to
 * the inner constraint held in InnerObject. GetWrapper picks the wrapper class from the runtime
 * type of a System.Data constraint, and ConstraintImpl covers any constraint that is neither
 * foreign-key nor unique.
 */
using System;

namespace Crestron.SimplSharp.CrestronData
{
	public abstract class Constraint
	{
		internal abstract object InnerObject { get; set; }
		public abstract string ConstraintName { get; set; }
		public abstract PropertyCollection ExtendedProperties { get; }
		public abstract DataTable Table { get; }
		public abstract override string ToString();

		/// <summary>
		/// Foreign-key is tested before unique, and a constraint of neither type falls back to
		/// ConstraintImpl; each call builds a new wrapper, so ConstraintCollection caches the
		/// result to reuse one wrapper per constraint.
		/// </summary>
		internal static Constraint GetWrapper (System.Data.Constraint c)
		{
			if (c is System.Data.ForeignKeyConstraint)
				return new ForeignKeyConstraint (c as System.Data.ForeignKeyConstraint);
			if (c is System.Data.UniqueConstraint)
				return new UniqueConstraint (c as System.Data.UniqueConstraint);
			return new ConstraintImpl (c);
		}
	}

	internal sealed class ConstraintImpl : Constraint
	{
		internal override object InnerObject
		{
			get { return _constraint; }
			// A value of any type other than System.Data.Constraint makes the cast throw
			// InvalidCastException.
			set { _constraint = (System.Data.Constraint)value; }
		}

		internal System.Data.Constraint _constraint = null;

		internal ConstraintImpl(System.Data.Constraint c)
		{
			_constraint = c;
		}

		public static implicit operator ConstraintImpl(System.Data.Constraint c)
		{
			return new ConstraintImpl(c);
		}

		public static implicit operator System.Data.Constraint(ConstraintImpl c)
		{
			return (System.Data.Constraint)c.InnerObject;
		}

		public override string ConstraintName
		{
			get
			{
				try
				{
					return _constraint.ConstraintName;
				}
				catch (Exception e)
				{
					// The exception returned by LogAndProcessDataException for this message is
					// thrown in place of the original one.
					throw e.LogAndProcessDataException("Unable to get the name of a constraint in the ConstraintCollection.");
				}
			}
			set
			{
				try
				{
					_constraint.ConstraintName = value;
				}
				catch (Exception e)
				{
					throw e.LogAndProcessDataException("Unable to set the name of a constraint in the ConstraintCollection.");
				}
			}
		}

		public override PropertyCollection ExtendedProperties
		{
			get { return new PropertyCollection(_constraint.ExtendedProperties); }
		}

		public override DataTable Table
		{
			get
			{
				var dataTable = _constraint.Table;
				return dataTable != null ? new DataTable(dataTable) : null;
			}
		}

		public override string ToString()
		{
			return _constraint.ToString();
		}
	}
}
