using Crestron.SimplSharp.CrestronData;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Error from the SQLite engine, or the library's own refusal of a database path. ErrorCode is
    /// the engine's result code, 0 for the library's own.
    /// </summary>
    public sealed class SQLiteException : DbException
    {
        internal SQLiteException(System.Data.SQLite.SQLiteException ex)
            : base(ex.Message, (int)ex.ResultCode)
        {
        }

        public SQLiteException(string message)
            : base(message)
        {
        }
    }
}
