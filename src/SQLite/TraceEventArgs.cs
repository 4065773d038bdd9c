/*
 * Wraps a System.Data.SQLite trace event argument and passes its Statement text through unchanged.
 * Instances are created only inside the assembly.
 */
using System;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public class TraceEventArgs : EventArgs
    {
        #region Fields

        internal SQLite.TraceEventArgs _traceeventargs;

        #endregion Fields

        #region Constructors

        internal TraceEventArgs(SQLite.TraceEventArgs ea)
        {
            _traceeventargs = ea;
        }

        #endregion Constructors

        #region Properties

        internal object InnerObject
        {
            get { return _traceeventargs; }
            // The cast here means assigning a non-null value of any other type throws
            // InvalidCastException.
            set { _traceeventargs = (SQLite.TraceEventArgs)value; }
        }

        public string Statement
        {
            get { return _traceeventargs.Statement; }
        }

        #endregion Properties
    }
}
