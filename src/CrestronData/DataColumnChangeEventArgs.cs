/*
 * Wraps a System.Data.DataColumnChangeEventArgs so code in this namespace reads its column, row
 * and proposed value through its own DataRow and DataColumn wrappers. Every read builds a fresh
 * wrapper around the inner object, and setting ProposedValue writes straight through to the
 * wrapped args.
 */
using System;
using System.Data;
using System.Data.SQLite;

using SharpCT.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronDataStoreV2;
using System.Data.Common;

namespace Crestron.SimplSharp.CrestronData
{
    public class DataColumnChangeEventArgs : System.EventArgs
    {
		internal System.Data.DataColumnChangeEventArgs _datacolumnchangeeventargs;

		internal object InnerObject {
			get { return _datacolumnchangeeventargs; }
			set { _datacolumnchangeeventargs = (System.Data.DataColumnChangeEventArgs)value; }
		}

		internal DataColumnChangeEventArgs(System.Data.DataColumnChangeEventArgs ea) { _datacolumnchangeeventargs = ea; }

		/// <summary>
		/// A null column is passed on as null. The row is unwrapped through its internal field with
		/// no check, so it must not be null.
		/// </summary>
		public DataColumnChangeEventArgs(DataRow row, DataColumn column, System.Object value) { _datacolumnchangeeventargs = new System.Data.DataColumnChangeEventArgs(row._datarow, (column == null ? null : column._datacolumn), value); }

		public DataColumn Column {
			get {
				System.Data.DataColumn column = _datacolumnchangeeventargs.Column;
				
				// A null inner column yields null rather than a wrapper around null.
				return column == null ? null : new DataColumn(column);
			}
		}

		public System.Object ProposedValue {
			get { return _datacolumnchangeeventargs.ProposedValue; }
			set { _datacolumnchangeeventargs.ProposedValue = value; }
		}

		public DataRow Row {
			get { return new DataRow(_datacolumnchangeeventargs.Row); }
		}


    }
}
