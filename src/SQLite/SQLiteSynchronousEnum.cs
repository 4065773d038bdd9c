/*
 * Internal synchronous mode values, with Default at -1 and the rest numbered upward from zero.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    internal enum SQLiteSynchronousEnum
    {
        Default = -1,
        Off = 0,
        Normal = 1,
        Full = 2
    }
}
