/*
 * Names the connection events the engine reports: open and close steps, pool use, creation,
 * disposal and finalizing of commands and readers, and previews of strings and readers. Each
 * member takes its number from the engine member of the same name, so conversion is a cast. The
 * order of members here does not determine their numbers.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    /// <summary>
    /// Values equal the engine's connection event types, so they cast directly.
    /// </summary>
    public enum SQLiteConnectionEventType
    {
        /// <summary>
        /// A cast of an engine value that has no member here still yields its number, but that
        /// value has no name, and Enum.IsDefined returns false for it.
        /// </summary>
        Invalid = SQLite.SQLiteConnectionEventType.Invalid,
        Unknown = SQLite.SQLiteConnectionEventType.Unknown,
        Opening = SQLite.SQLiteConnectionEventType.Opening,
        ConnectionString = SQLite.SQLiteConnectionEventType.ConnectionString,
        Opened = SQLite.SQLiteConnectionEventType.Opened,
        ChangeDatabase = SQLite.SQLiteConnectionEventType.ChangeDatabase,
        NewTransaction = SQLite.SQLiteConnectionEventType.NewTransaction,
        EnlistTransaction = SQLite.SQLiteConnectionEventType.EnlistTransaction,
        NewCommand = SQLite.SQLiteConnectionEventType.NewCommand,
        NewDataReader = SQLite.SQLiteConnectionEventType.NewDataReader,
        NewCriticalHandle = SQLite.SQLiteConnectionEventType.NewCriticalHandle,
        Closing = SQLite.SQLiteConnectionEventType.Closing,
        Closed = SQLite.SQLiteConnectionEventType.Closed,
        DisposingCommand = SQLite.SQLiteConnectionEventType.DisposingCommand,
        DisposingDataReader = SQLite.SQLiteConnectionEventType.DisposingDataReader,
        ClosingDataReader = SQLite.SQLiteConnectionEventType.ClosingDataReader,
        OpenedFromPool = SQLite.SQLiteConnectionEventType.OpenedFromPool,
        ClosedToPool = SQLite.SQLiteConnectionEventType.ClosedToPool,
        DisposingConnection = SQLite.SQLiteConnectionEventType.DisposingConnection,
        DisposedConnection = SQLite.SQLiteConnectionEventType.DisposedConnection,
        FinalizingConnection = SQLite.SQLiteConnectionEventType.FinalizingConnection,
        FinalizedConnection = SQLite.SQLiteConnectionEventType.FinalizedConnection,
        NothingToDo = SQLite.SQLiteConnectionEventType.NothingToDo,
        /// <summary>
        /// The three preview members are separate values with no Flags attribute, so a switch needs
        /// a case for each one it handles.
        /// </summary>
        ConnectionStringPreview = SQLite.SQLiteConnectionEventType.ConnectionStringPreview,
        SqlStringPreview = SQLite.SQLiteConnectionEventType.SqlStringPreview,
        Canceled = SQLite.SQLiteConnectionEventType.Canceled,
        DisposedCommand = SQLite.SQLiteConnectionEventType.DisposedCommand,
        DisposedDataReader = SQLite.SQLiteConnectionEventType.DisposedDataReader,
        FinalizingCommand = SQLite.SQLiteConnectionEventType.FinalizingCommand,
        FinalizedCommand = SQLite.SQLiteConnectionEventType.FinalizedCommand,
        FinalizingDataReader = SQLite.SQLiteConnectionEventType.FinalizingDataReader,
        FinalizedDataReader = SQLite.SQLiteConnectionEventType.FinalizedDataReader,
        /// <summary>
        /// Adding a member means taking its value from the engine member of the same name; a plain
        /// number or an implicit value could collide with an existing one.
        /// </summary>
        DataReaderPreview = SQLite.SQLiteConnectionEventType.DataReaderPreview
    }
}
