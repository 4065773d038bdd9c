/*
 * Mirrors System.Data.SQLite's execute types, reusing the library's values for direct casts.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public enum SQLiteExecuteType
    {
        None = SQLite.SQLiteExecuteType.None,
        NonQuery = SQLite.SQLiteExecuteType.NonQuery,
        Scalar = SQLite.SQLiteExecuteType.Scalar,
        Reader = SQLite.SQLiteExecuteType.Reader,
        /// <summary>
        /// Default shares NonQuery's value, so it is an alias: turning that value back into a name
        /// may yield either.
        /// </summary>
        Default = SQLite.SQLiteExecuteType.NonQuery
    }
}
