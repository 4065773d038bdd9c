/*
 * Wraps a System.Data.SQLite command so callers work only with this library's own connection,
 * transaction, parameter and reader wrapper types. The single field holds the library command, and
 * each member forwards to it: wrapper arguments are unwrapped through their InnerObject, and
 * library results are wrapped in new wrapper objects. Most calls catch any exception and throw
 * whatever LogAndProcessDataException returns, while most plain property accessors and the
 * protected overrides let library exceptions pass unchanged. The two static Execute overloads
 * first rebuild the connection string, sending the piece after a Data source key through
 * AdjustPathForMono, and then run the library's static Execute.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using Crestron.SimplSharp.CrestronIO;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Crestron 'safe' implementation of .NET's SQLiteCommand
    /// </summary>
    public sealed partial class SQLiteCommand : DbCommand, ICloneable
    {
        /// <summary>
        /// Every member reads through this field, so it must be set before use. The constructors
        /// set it and the InnerObject setter replaces it. When it is null, Dispose does nothing,
        /// while the other members throw NullReferenceException; inside a try block, that exception
        /// goes through LogAndProcessDataException.
        /// </summary>
        internal System.Data.SQLite.SQLiteCommand _sqlitecommand;

        /// <summary>
        /// Returns the encapsulated .NET object
        /// </summary>
        internal override object InnerObject
        {
            get
            {
                return _sqlitecommand;
            }
            set
            {
                // The cast sits outside any try block, so a value of another type throws
                // InvalidCastException directly. A null value passes the cast and clears the
                // field.
                _sqlitecommand = (System.Data.SQLite.SQLiteCommand)value;
            }
        }

        internal SQLiteCommand(System.Data.SQLite.SQLiteCommand cmd)
        {
            // Stores the given library command as it is, so this wrapper and the caller share one
            // command object. Clone uses this constructor to wrap the library's copy.
            _sqlitecommand = cmd;
        }

        //
        // Declaration from .NET
        //

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.SQLiteCommand()
        /// </summary>
        public SQLiteCommand()
        {
            try
            {
                _sqlitecommand = new System.Data.SQLite.SQLiteCommand();
            }
            catch (Exception e)
            {
                // Any failure is replaced by the exception that LogAndProcessDataException
                // returns. Each try/catch with this message in this class follows the same
                // pattern.
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.SQLiteCommand(System.String)
        /// </summary>
        /// <param name="commandText">command text</param>
        public SQLiteCommand(string commandText)
        {
            try
            {
                _sqlitecommand = new System.Data.SQLite.SQLiteCommand(commandText);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.SQLiteCommand(System.String, Crestron.SimplSharp.SQLite.SQLiteConnection)
        /// </summary>
        /// <param name="commandText">command text</param>
        /// <param name="connection">connection object</param>
        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            try
            {
                // A null connection fails on reading InnerObject inside the try, so it is reported
                // through LogAndProcessDataException. Unlike the transaction argument below, a
                // null connection is not mapped to null.
                _sqlitecommand = new System.Data.SQLite.SQLiteCommand(commandText, (System.Data.SQLite.SQLiteConnection)connection.InnerObject);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.SQLiteCommand(Crestron.SimplSharp.SQLite.SQLiteConnection)
        /// </summary>
        /// <param name="connection">connection object</param>
        public SQLiteCommand(SQLiteConnection connection)
        {
            try
            {
                // Same unwrapping as the constructor above: the connection's InnerObject must hold
                // a System.Data.SQLite.SQLiteConnection, or the cast throws inside the try.
                _sqlitecommand = new System.Data.SQLite.SQLiteCommand((System.Data.SQLite.SQLiteConnection)connection.InnerObject);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.SQLiteCommand(System.String, Crestron.SimplSharp.SQLite.SQLiteConnection, Crestron.SimplSharp.SQLite.SQLiteTransaction)
        /// </summary>
        /// <param name="commandText">command text</param>
        /// <param name="connection">connection object</param>
        /// <param name="transaction">transaction object</param>
        public SQLiteCommand(string commandText, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            try
            {
                // Both the connection and the transaction are unwrapped here; a null transaction
                // maps to null, as in the Transaction setter.
                _sqlitecommand = new System.Data.SQLite.SQLiteCommand(commandText, (System.Data.SQLite.SQLiteConnection)connection.InnerObject, transaction == null ? null : (System.Data.SQLite.SQLiteTransaction)transaction.InnerObject);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Dispose(System.Boolean)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Passes the disposing flag to _dispose on the wrapped command instead of calling a
            // base implementation. The field is kept, so members called afterwards still reach the
            // same library object.
            if (_sqlitecommand != null)
                _sqlitecommand._dispose(disposing);
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Cancel()
        /// </summary>
        public override void Cancel()
        {
            try
            {
                _sqlitecommand.Cancel();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.CommandText
        /// </summary>
        public override string CommandText
        {
            get
            {
                // CommandText has no try block, so library exceptions from either accessor
                // propagate unchanged, unlike the Execute methods.
                return _sqlitecommand.CommandText;
            }
            set
            {
                _sqlitecommand.CommandText = value;
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.CommandTimeout
        /// </summary>
        public override int CommandTimeout
        {
            get
            {
                // Forwards the value unchecked; any range rule on the timeout is left to the
                // library command.
                return _sqlitecommand.CommandTimeout;
            }
            set
            {
                _sqlitecommand.CommandTimeout = value;
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.CommandType
        /// </summary>
        public override CommandType CommandType
        {
            get
            {
                // Converts by casting the underlying numeric value in each direction, so the two
                // CommandType enums must share their numbers; a number with no named member passes
                // through unchecked.
                return (CommandType)_sqlitecommand.CommandType;
            }
            set
            {
                _sqlitecommand.CommandType = (System.Data.CommandType)value;
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.CreateParameter()
        /// </summary>
        public SQLiteParameter CreateParameter()
        {
            try
            {
                // Each call builds a new parameter wrapper. As in ADO.NET, creating a parameter
                // does not add it to Parameters.
                return new SQLiteParameter(_sqlitecommand.CreateParameter());
            }
            catch (Exception e)
            {

                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Connection
        /// </summary>
        public SQLiteConnection Connection
        {

            get
            {
                // Each read builds a new wrapper around the library connection that is current at
                // that moment, so two reads never return the same object. The wrapper is built
                // even when the library returns null.
                return new SQLiteConnection(_sqlitecommand.Connection);
            }
            set
            {
                // Unlike the Transaction setter, there is no null check here: a null value throws
                // NullReferenceException, and nothing catches it.
                _sqlitecommand.Connection = (System.Data.SQLite.SQLiteConnection)value.InnerObject;

            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Parameters
        /// </summary>
        public SQLiteParameterCollection Parameters
        {
            get
            {
                // Each read builds a new wrapper around the library's parameter collection.
                return new SQLiteParameterCollection(_sqlitecommand.Parameters);
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Transaction
        /// </summary>
        public SQLiteTransaction Transaction
        {
            get
            {
                // Like Connection, each read wraps the current library transaction in a new
                // object, even when none is set.
                return new SQLiteTransaction(_sqlitecommand.Transaction); ;
            }
            set
            {
                // Assigning null clears the transaction on the library command instead of failing
                // on InnerObject.
                _sqlitecommand.Transaction = ((null == value) ? null : (System.Data.SQLite.SQLiteTransaction)value.InnerObject);
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Execute(System.String, SQLiteExecuteType, System.String, System.Object[])
        /// </summary>
        public static object Execute(string commandText, SQLiteExecuteType executeType, string connectionString, params object[] args)
        {
            // Rebuilds the connection string piece by piece. For example, "Data
            // Source=app.db;Version=3" splits into "Data Source", "app.db;Version" and "3". The
            // first piece contains the key, so the second piece goes through AdjustPathForMono,
            // and the pieces are joined back with '='. A null connectionString throws here,
            // outside the try, so that failure is not logged.
            string connStr = "";
            string[] strs = connectionString.Split('=');

            bool appDataDir = false;
            // Ensures '=' goes only between pieces: n pieces get n-1 separators, so the string
            // comes back with its original separators.
            bool firstPair = true;
            foreach (string str in strs)
            {
                string newStr = str;
                // The flag was set by the previous piece, so the adjustment applies to the text
                // after the key's '='. That text runs to the next '=', and it includes any
                // following option name, such as ";Version" in the example.
                if (appDataDir)
                {
                    // AdjustPathForMono receives the piece by ref and may replace it. The original
                    // str is left alone for the key test below.
                    Program0HiddenDirAndFileSystemHandling.AdjustPathForMono(ref newStr);
                    appDataDir = false;
                }

                // Tests the unadjusted piece with a case-insensitive match anywhere in it, so
                // "DATA SOURCE" or a key preceded by other options, as in "a=1;Data Source", also
                // sets the flag.
                if (str.IndexOf("Data source", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    appDataDir = true;
                }

                if (firstPair == false)
                {
                    connStr += "=";
                }

                connStr += newStr;
                firstPair = false;
            }

            try
            {
                // A reader comes back wrapped, as ExecuteReader's does; other results as they are.
                object result = System.Data.SQLite.SQLiteCommand.Execute(commandText, (System.Data.SQLite.SQLiteExecuteType)executeType, connStr, args);
                return result is System.Data.SQLite.SQLiteDataReader reader ? new SQLiteDataReader(reader) : result;
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Execute(System.String, SQLiteExecuteType, CommandBehavior, System.String, System.Object[])
        /// </summary>
        public static object Execute(string commandText, SQLiteExecuteType executeType, CommandBehavior commandBehavior, string connectionString, params object[] args)
        {
            // Same connection-string rebuild as the overload above. Any change to how the key or
            // path is handled needs to be made in both places.
            string connStr = "";
            string[] strs = connectionString.Split('=');

            bool appDataDir = false;
            bool firstPair = true;
            foreach (string str in strs)
            {
                string newStr = str;
                if (appDataDir)
                {
                    Program0HiddenDirAndFileSystemHandling.AdjustPathForMono(ref newStr);
                    appDataDir = false;
                }

                if (str.IndexOf("Data source", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    appDataDir = true;
                }

                if (firstPair == false)
                {
                    connStr += "=";
                }

                connStr += newStr;
                firstPair = false;
            }

            try
            {
                // A reader comes back wrapped, as ExecuteReader's does; other results as they are.
                object result = System.Data.SQLite.SQLiteCommand.Execute(commandText, (System.Data.SQLite.SQLiteExecuteType)executeType, (System.Data.CommandBehavior)commandBehavior, connStr, args);
                return result is System.Data.SQLite.SQLiteDataReader reader ? new SQLiteDataReader(reader) : result;
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteReader(CommandBehavior)
        /// </summary>
        public SQLiteDataReader ExecuteReader(CommandBehavior behavior)
        {
            try
            {
                // Passes the behavior on by casting its numeric value, then wraps the library
                // reader so the caller never sees the library type.
                return new SQLiteDataReader(_sqlitecommand.ExecuteReader((System.Data.CommandBehavior)behavior));
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteReader()
        /// </summary>
        public SQLiteDataReader ExecuteReader()
        {
            try
            {
                return new SQLiteDataReader(_sqlitecommand.ExecuteReader());
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteNonQuery()
        /// </summary>
        public override int ExecuteNonQuery()
        {
            try
            {
                // Returns the library's count unchanged. A failure while running the statement is
                // reported through LogAndProcessDataException.
                return _sqlitecommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteNonQuery(CommandBehavior)
        /// </summary>

        public int ExecuteNonQuery(CommandBehavior behavior)
        {
            try
            {
                // This overload is not an override; it adds a CommandBehavior argument that is
                // converted by numeric cast like the others.
                return _sqlitecommand.ExecuteNonQuery((System.Data.CommandBehavior)behavior);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteScalar()
        /// </summary>
        public override object ExecuteScalar()
        {
            try
            {
                // Returns the library's value as it is, without wrapping. The reader-wrapping done
                // in Execute is not applied here.
                return _sqlitecommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.ExecuteScalar(CommandBehavior)
        /// </summary>        
        public object ExecuteScalar(CommandBehavior behavior)
        {
            try
            {
                // The behavior is cast to the System.Data enum by numeric value before the call.
                return _sqlitecommand.ExecuteScalar((System.Data.CommandBehavior)behavior);
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }
        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.Prepare()
        /// </summary>
        public override void Prepare()
        {
            try
            {
                // Errors from preparing the statement go through LogAndProcessDataException like
                // the execute methods.
                _sqlitecommand.Prepare();
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.UpdatedRowSource
        /// </summary>
        [DefaultValue(UpdateRowSource.None)]
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                // Unlike most other simple properties, both UpdatedRowSource accessors run inside
                // a try, so invalid values are reported through LogAndProcessDataException.
                try
                {
                    // Converted by numeric cast, so the two UpdateRowSource enums must agree
                    // member by member.
                    return (UpdateRowSource)_sqlitecommand.UpdatedRowSource;
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
                }
            }
            set
            {
                try
                {
                    _sqlitecommand.UpdatedRowSource = (System.Data.UpdateRowSource)value;
                }
                catch (Exception e)
                {
                    throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
                }
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of .NET's SQLiteCommand.DesignTimeVisible
        /// </summary>
        public override bool DesignTimeVisible
        {
            get
            {
                // No try block: exceptions from either accessor reach the caller unchanged.
                return _sqlitecommand.DesignTimeVisible;
            }
            set
            {
                _sqlitecommand.DesignTimeVisible = value;
            }
        }

        /// <summary>
        /// Crestron 'safe' implementation of System.Data.Common.DbCommand.Clone()
        /// </summary>
        public object Clone()
        {
            try
            {
                // The library's clone is wrapped, so the result casts to this class.
                return new SQLiteCommand((System.Data.SQLite.SQLiteCommand)_sqlitecommand.Clone());
            }
            catch (Exception e)
            {
                throw e.LogAndProcessDataException("Exception in SQLite Data Provider.");
            }
        }

        #region IDbCommand Members
        /// <summary>
        /// Crestron 'safe' implementation of a method created to implement IDbCommand
        /// </summary>
        protected internal override DbParameter CreateDbParameter()
        {
            // Protected counterpart of CreateParameter. It builds the same wrapper but has no try
            // block, so library exceptions pass unlogged.
            return new SQLiteParameter(_sqlitecommand.CreateParameter());
        }

        /// <summary>
        /// Protected counterpart of Connection, with the same new wrapper on each read and no null
        /// check on set. Both need to stay in step.
        /// </summary>
        protected internal override DbConnection DbConnection
        {
            get
            {
                return new SQLiteConnection(_sqlitecommand.Connection);
            }
            set
            {

                _sqlitecommand.Connection = (System.Data.SQLite.SQLiteConnection)value.InnerObject;
            }
        }

        protected internal override DbParameterCollection DbParameterCollection
        {
            // Protected counterpart of Parameters; each read wraps the library collection anew.
            get { return new SQLiteParameterCollection(_sqlitecommand.Parameters); }
        }

        /// <summary>
        /// Protected counterpart of Transaction; a null value clears the library transaction here
        /// too.
        /// </summary>
        protected internal override DbTransaction DbTransaction
        {
            get
            {
                return new SQLiteTransaction(_sqlitecommand.Transaction);
            }
            set
            {
                _sqlitecommand.Transaction = ((null == value) ? null : (System.Data.SQLite.SQLiteTransaction)value.InnerObject);
            }
        }

        /// <summary>
        /// Protected counterpart of ExecuteReader(CommandBehavior) without the try block, so
        /// library errors are not passed through LogAndProcessDataException on this path.
        /// </summary>
        protected internal override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SQLiteDataReader(_sqlitecommand.ExecuteReader((System.Data.CommandBehavior)behavior));
        }
        #endregion
    }
}
