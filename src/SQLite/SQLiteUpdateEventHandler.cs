/*
 * Declares the handler signature for update events carrying UpdateEventArgs.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    public delegate void SQLiteUpdateEventHandler(object sender, UpdateEventArgs e);
}
