/*
 * Wraps a System.Data.SQLite update event argument and reads each property from it on demand; the
 * constructor only stores the reference. Database, Table and RowId pass through unchanged, while
 * Event is cast to the local UpdateEventType.
 */
using System;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public class UpdateEventArgs : EventArgs
    {
        #region Fields

        internal SQLite.UpdateEventArgs _updateeventargs;

        #endregion Fields

        #region Constructors

        internal UpdateEventArgs(SQLite.UpdateEventArgs ea)
        {
            _updateeventargs = ea;
        }

        #endregion Constructors

        #region Properties

        internal object InnerObject
        {
            get { return _updateeventargs; }
            set { _updateeventargs = (SQLite.UpdateEventArgs)value; }
        }

        public string Database
        {
            get { return _updateeventargs.Database; }
        }

        public string Table
        {
            get { return _updateeventargs.Table; }
        }

        public UpdateEventType Event
        {
            // The cast maps correctly because UpdateEventType copies the library enum's values
            // member for member.
            get { return (UpdateEventType)_updateeventargs.Event; }
        }

        public long RowId
        {
            get { return _updateeventargs.RowId; }
        }

        #endregion Properties
    }
}
