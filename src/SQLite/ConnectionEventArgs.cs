/*
 * Wraps a System.Data.SQLite connection event argument and exposes its data through the
 * CrestronData types. Text and Data pass straight through, and EventType is cast to the local
 * enum. The transaction, command, reader and state-change properties each build a new wrapper
 * around the inner object on every read. Instances are created only inside the assembly, and the
 * constructor only stores the reference.
 */
using System;
using Crestron.SimplSharp.CrestronData;
using CrestronData = System.Data;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public class ConnectionEventArgs : EventArgs
    {
        #region Fields

        internal SQLite.ConnectionEventArgs _connectioneventargs;

        #endregion Fields

        #region Constructors

        internal ConnectionEventArgs(SQLite.ConnectionEventArgs ea)
        {
            _connectioneventargs = ea;
        }

        #endregion Constructors

        #region Properties

        internal object InnerObject
        {
            get { return _connectioneventargs; }
            set { _connectioneventargs = (SQLite.ConnectionEventArgs)value; }
        }

        public SQLiteConnectionEventType EventType
        {
            // The cast converts by numeric value alone and does no range checking.
            get { return (SQLiteConnectionEventType)_connectioneventargs.EventType; }
        }

        public StateChangeEventArgs EventArgs
        {
            // Each read allocates a fresh wrapper, so two reads return distinct objects that are
            // not reference-equal; the same holds for the three properties below.
            get { return new StateChangeEventArgs(_connectioneventargs.EventArgs); }
        }

        public IDbTransaction Transaction
        {
            get { return new IDbTransactionImpl(_connectioneventargs.Transaction); }
        }

        public IDbCommand Command
        {
            get { return new IDbCommandImpl(_connectioneventargs.Command); }
        }

        public IDataReader DataReader
        {
            get { return new IDataReaderImpl(_connectioneventargs.DataReader); }
        }

        internal object CriticalHandle
        {
            get { return _connectioneventargs.CriticalHandle; }
        }

        public string Text
        {
            get { return _connectioneventargs.Text; }
        }

        public object Data
        {
            get { return _connectioneventargs.Data; }
        }

        #endregion Properties
    }
}
