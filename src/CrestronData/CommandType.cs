/*
 * Mirrors System.Data.CommandType with identical numeric values, so a plain cast converts either
 * way.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum CommandType
    {
        Text = Data.CommandType.Text,
        StoredProcedure = Data.CommandType.StoredProcedure,
        TableDirect = Data.CommandType.TableDirect
    }
}
