/*
 * Mirrors System.Data.SQLite's authorizer return codes, reusing the library's values so a direct
 * cast converts between the two enums.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;

namespace Crestron.SimplSharp.SQLite
{
    using SQLite = System.Data.SQLite;

    public enum SQLiteAuthorizerReturnCode
    {
        Ok = SQLite.SQLiteAuthorizerReturnCode.Ok,
        Deny = SQLite.SQLiteAuthorizerReturnCode.Deny,
        Ignore = SQLite.SQLiteAuthorizerReturnCode.Ignore
    }
}
