/*
 * Declares the handler signature for authorizer events, which carry AuthorizerEventArgs.
 */
using Data = System.Data;
using SimplSharpCustomAttributeInterface15;
using SQLite = System.Data.SQLite;

namespace Crestron.SimplSharp.SQLite
{
    public delegate void SQLiteAuthorizerEventHandler(object sender, AuthorizerEventArgs e);
}
