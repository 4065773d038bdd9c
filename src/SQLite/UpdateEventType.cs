/*
 * Mirrors System.Data.SQLite's update event kinds with the library's values, allowing direct
 * casts.
 */
using SimplSharpCustomAttributeInterface15;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public enum UpdateEventType
    {
        Delete = SQLite.UpdateEventType.Delete,
        Insert = SQLite.UpdateEventType.Insert,
        Update = SQLite.UpdateEventType.Update
    }
}
