/*
 * Wraps a System.Data.DataTableClearEventArgs and exposes the cleared table, its name and its
 * namespace. TableName and TableNamespace are read straight from the inner args. Table wraps the
 * inner table in a new DataTable each time it is read.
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
    public sealed class DataTableClearEventArgs : System.EventArgs
    {
		internal System.Data.DataTableClearEventArgs _datatablecleareventargs;

		internal object InnerObject {
			get { return _datatablecleareventargs; }
			set { _datatablecleareventargs = (System.Data.DataTableClearEventArgs)value; }
		}

		internal DataTableClearEventArgs(System.Data.DataTableClearEventArgs dtcea) { _datatablecleareventargs = dtcea; }

		/// <summary>
		/// dataTable is unwrapped through its internal field, so it must not be null.
		/// </summary>
		public DataTableClearEventArgs(DataTable dataTable) { _datatablecleareventargs = new System.Data.DataTableClearEventArgs(dataTable._datatable); }

		public DataTable Table {
			get { return new DataTable(_datatablecleareventargs.Table); }
		}

		public System.String TableName {
			get { return _datatablecleareventargs.TableName; }
		}

		public System.String TableNamespace {
			get { return _datatablecleareventargs.TableNamespace; }
		}


    }
}
