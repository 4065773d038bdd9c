/*
 * Wraps a System.Data.SQLite commit event argument and forwards AbortTransaction reads and writes
 * straight to the wrapped object. Instances are built only inside the assembly, from the library's
 * own event data.
 */
using System;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public class CommitEventArgs : EventArgs
    {
        #region Fields

        internal SQLite.CommitEventArgs _commiteventargs;

        #endregion Fields

        #region Constructors

        internal CommitEventArgs(SQLite.CommitEventArgs ea)
        {
            _commiteventargs = ea;
        }

        #endregion Constructors

        #region Properties

        internal object InnerObject
        {
            get { return _commiteventargs; }
            // Because the setter casts, assigning a non-null value of any other type throws
            // InvalidCastException.
            set { _commiteventargs = (SQLite.CommitEventArgs)value; }
        }

        public bool AbortTransaction
        {
            get { return _commiteventargs.AbortTransaction; }
            set { _commiteventargs.AbortTransaction = value; }
        }

        #endregion Properties
    }
}
