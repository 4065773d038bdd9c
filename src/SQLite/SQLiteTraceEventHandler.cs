/*
 * Declares the handler signature for trace events carrying TraceEventArgs.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    public delegate void SQLiteTraceEventHandler(object sender, TraceEventArgs e);
}
