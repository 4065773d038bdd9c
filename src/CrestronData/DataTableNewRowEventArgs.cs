/*
 * Wraps a System.Data.DataTableNewRowEventArgs so the newly created row is seen through this
 * namespace's DataRow wrapper. Each read of Row builds a new wrapper around the same inner row.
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
    public sealed class DataTableNewRowEventArgs : System.EventArgs
    {
		internal System.Data.DataTableNewRowEventArgs _datatablenewroweventargs;

		internal object InnerObject {
			get { return _datatablenewroweventargs; }
			set { _datatablenewroweventargs = (System.Data.DataTableNewRowEventArgs)value; }
		}

		internal DataTableNewRowEventArgs(System.Data.DataTableNewRowEventArgs ea) { _datatablenewroweventargs = ea; }

		/// <summary>
		/// dataRow is unwrapped through its internal field and must not be null.
		/// </summary>
		public DataTableNewRowEventArgs(DataRow dataRow) { _datatablenewroweventargs = new System.Data.DataTableNewRowEventArgs(dataRow._datarow); }

		public DataRow Row {
			get { return new DataRow(_datatablenewroweventargs.Row); }
		}


    }
}
