/*
 * Wraps System.Data.StateChangeEventArgs, casting connection states between this namespace's
 * ConnectionState and the System.Data one in both directions.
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
    public sealed class StateChangeEventArgs : System.EventArgs
    {
		internal System.Data.StateChangeEventArgs _statechangeeventargs;

		internal object InnerObject {
			get { return _statechangeeventargs; }
			set { _statechangeeventargs = (System.Data.StateChangeEventArgs)value; }
		}

		internal StateChangeEventArgs(System.Data.StateChangeEventArgs ea) { _statechangeeventargs = ea; }

		/// <summary>
		/// The casts keep underlying values, so each state maps to the System.Data member with the
		/// same number.
		/// </summary>
		public StateChangeEventArgs(ConnectionState originalState, ConnectionState currentState) { _statechangeeventargs = new System.Data.StateChangeEventArgs((System.Data.ConnectionState)originalState, (System.Data.ConnectionState)currentState); }

		public ConnectionState CurrentState {
			// Both states are read-only and fixed when the args are built.
			get { return (ConnectionState)_statechangeeventargs.CurrentState; }
		}

		public ConnectionState OriginalState {
			get { return (ConnectionState)_statechangeeventargs.OriginalState; }
		}


    }
}
