// Stand-in for members of the System.Data.SQLite provider that the library was written against
// and that the served package keeps internal or lacks. Each is an extension member over the
// served package's types, so the library's call sites stay as written; each does its work
// through the package's public surface.
using System;
using System.Collections.Generic;

namespace Crestron.SimplSharp
{
    public static class ProviderExtensions
    {
        extension(IDisposable target)
        {
            /// <summary>
            /// Disposes the provider object when called from Dispose; a finalizer leaves it to the
            /// provider object's own finalizer.
            /// </summary>
            public void _dispose(bool disposing)
            {
                if (disposing) target.Dispose();
            }
        }

        extension(System.Data.SQLite.SQLiteConnection)
        {
            /// <summary>
            /// Splits a connection string into its keys and values; keys compare without case.
            /// </summary>
            public static SortedList<string, string> ParseConnectionString(string connectionString)
            {
                return System.Data.SQLite.SQLiteConnection.ParseConnectionString(null, connectionString, false, false, false);
            }

            public static string FindKey(SortedList<string, string> items, string key, string defValue)
            {
                string value;
                return items.TryGetValue(key, out value) ? value : defValue;
            }

            /// <summary>
            /// Turns a "file:" URI into the path it names; any other value is returned as it is.
            /// </summary>
            public static string MapUriPath(string path)
            {
                if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return path.Substring(7);
                if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return path.Substring(5);
                return path;
            }
        }

        extension(System.Data.SQLite.SQLiteCommand command)
        {
            /// <summary>
            /// True when there is a command that has a connection and text to run.
            /// </summary>
            public bool IsValid
            {
                get { return command != null && command.Connection != null && !string.IsNullOrEmpty(command.CommandText); }
            }
        }
    }
}
