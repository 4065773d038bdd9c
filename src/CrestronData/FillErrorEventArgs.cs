/*
 * Wraps System.Data.FillErrorEventArgs, exposing the failed row's values, the error and the
 * Continue flag, and wrapping the target table in this namespace's DataTable. Continue and Errors
 * write through to the inner args, so a handler's changes land on the same inner object.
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
    public class FillErrorEventArgs : System.EventArgs
    {
		internal System.Data.FillErrorEventArgs _fillerroreventargs;

		internal object InnerObject {
			get { return _fillerroreventargs; }
			set { _fillerroreventargs = (System.Data.FillErrorEventArgs)value; }
		}

		internal FillErrorEventArgs(System.Data.FillErrorEventArgs ea) { _fillerroreventargs = ea; }

		/// <summary>
		/// A null table is allowed and passes on as null. values is stored as given.
		/// </summary>
		public FillErrorEventArgs(DataTable dataTable, System.Object[] values) { _fillerroreventargs = new System.Data.FillErrorEventArgs((dataTable == null ? null : dataTable._datatable), values); }

		public Boolean Continue {
			get { return _fillerroreventargs.Continue; }
			set { _fillerroreventargs.Continue = value; }
		}

		public DataTable DataTable {
			get {
				System.Data.DataTable table = _fillerroreventargs.DataTable;
				
				// A null inner table yields null rather than a wrapper around null.
				return table == null ? null : new DataTable(table);
			}
		}

		public System.Exception Errors {
			get { return  _fillerroreventargs.Errors; }
			set { _fillerroreventargs.Errors = value; }
		}

		public System.Object[] Values {
			get { return _fillerroreventargs.Values; }
		}


    }
}
