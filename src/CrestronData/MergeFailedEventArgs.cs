/*
 * Wraps System.Data.MergeFailedEventArgs so the conflict text and the table involved are read
 * through this namespace's types. The constructor unwraps the table through InnerObject, Table
 * wraps it again, and both allow null.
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
    public class MergeFailedEventArgs : System.EventArgs
    {
		internal System.Data.MergeFailedEventArgs _mergefailedeventargs;

		internal object InnerObject {
			get { return _mergefailedeventargs; }
			set { _mergefailedeventargs = (System.Data.MergeFailedEventArgs)value; }
		}

		internal MergeFailedEventArgs(System.Data.MergeFailedEventArgs ea) { _mergefailedeventargs = ea; }

		/// <summary>
		/// A null table passes on as null. The conflict string is stored as given.
		/// </summary>
		public MergeFailedEventArgs(DataTable table, System.String conflict) { _mergefailedeventargs = new System.Data.MergeFailedEventArgs((table == null ? null : (System.Data.DataTable)table.InnerObject), conflict); }

		public System.String Conflict {
			get { return _mergefailedeventargs.Conflict; }
		}

		public DataTable Table {
			get {
				System.Data.DataTable table = _mergefailedeventargs.Table;
				
				return table == null ? null : new DataTable(table);
			}
		}


    }
}
