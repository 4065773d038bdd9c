/*
 * Event arguments for the engine's authorizer callback. Nothing is copied: each getter reads the
 * wrapped engine object at the moment it is called. ReturnCode converts between this library's
 * enum and the engine's by numeric cast in both directions.
 */
using System;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    /// <summary>
    /// Wraps the engine's authorizer callback; values are read live from the wrapped instance, and
    /// the ReturnCode a handler picks is written back to it.
    /// </summary>
    public class AuthorizerEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Set only by the internal constructor, so only code in this assembly creates instances.
        /// </summary>
        internal SQLite.AuthorizerEventArgs _authorizereventargs;

        #endregion Fields

        #region Constructors

        internal AuthorizerEventArgs(SQLite.AuthorizerEventArgs ea)
        {
            _authorizereventargs = ea;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the engine's own enum type unconverted, unlike ReturnCode.
        /// </summary>
        public SQLite.SQLiteAuthorizerActionCode ActionCode
        {
            get { return _authorizereventargs.ActionCode; }
        }

        public string Argument1
        {
            get { return _authorizereventargs.Argument1; }
        }

        public string Argument2
        {
            get { return _authorizereventargs.Argument2; }
        }

        public string Database
        {
            get { return _authorizereventargs.Database; }
        }

        public string Context
        {
            get { return _authorizereventargs.Context; }
        }

        public SQLiteAuthorizerReturnCode ReturnCode
        {
            get { return (SQLiteAuthorizerReturnCode)_authorizereventargs.ReturnCode; }
            // Writes through to the wrapped object, so the engine sees the handler's choice. The
            // cast keeps the number, so a code keeps its meaning only where both enums give that
            // number the same meaning.
            set { _authorizereventargs.ReturnCode = (SQLite.SQLiteAuthorizerReturnCode)value; }
        }

        #endregion Properties
    }
}
