/*
 * Declares the handler signature for connection events, which carry the wrapping
 * ConnectionEventArgs.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    public delegate void SQLiteConnectionEventHandler(object sender, ConnectionEventArgs e);
}
