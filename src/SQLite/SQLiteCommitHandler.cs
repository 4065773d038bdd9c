/*
 * Declares the handler signature for commit events carrying this assembly's CommitEventArgs.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    public delegate void SQLiteCommitHandler(object sender, CommitEventArgs e);
}
