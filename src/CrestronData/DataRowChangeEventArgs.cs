/*
 * Exposes a System.Data.DataRowChangeEventArgs through this namespace's DataRow wrapper, keeping
 * the wrapped args in one field. Action is returned as is, and each read of Row wraps the inner
 * row anew, so two reads give distinct wrapper objects.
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
    public class DataRowChangeEventArgs : System.EventArgs
    {
		internal System.Data.DataRowChangeEventArgs _datarowchangeeventargs;

		internal object InnerObject {
			get { return _datarowchangeeventargs; }
			set { _datarowchangeeventargs = (System.Data.DataRowChangeEventArgs)value; }
		}

		internal DataRowChangeEventArgs(System.Data.DataRowChangeEventArgs ea) { _datarowchangeeventargs = ea; }

		/// <summary>
		/// The row is unwrapped through its internal field, so a null row throws here.
		/// </summary>
		public DataRowChangeEventArgs(DataRow row, DataRowAction action) { _datarowchangeeventargs = new System.Data.DataRowChangeEventArgs(row._datarow, action); }

		public DataRowAction Action {
			get { return _datarowchangeeventargs.Action; }
		}

		public DataRow Row {
			get { return new DataRow(_datarowchangeeventargs.Row); }
		}


    }
}
