using Data = System.Data;
using SimplSharpCustomAttributeInterface15;

namespace Crestron.SimplSharp.SQLite
{
    /// <summary>
    /// Called by BackupDatabase after each step with this library's connections; returning false
    /// stops the backup.
    /// </summary>
    public delegate bool SQLiteBackupCallback(SQLiteConnection source, string sourceName, SQLiteConnection destination, string destinationName, int pages, int remainingPages, int totalPages, bool retry);
}
