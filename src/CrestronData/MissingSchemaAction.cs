/*
 * Mirrors System.Data.MissingSchemaAction member for member, reusing the framework values so a
 * direct cast converts either way.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum MissingSchemaAction
    {
        Add = Data.MissingSchemaAction.Add,
        Ignore = Data.MissingSchemaAction.Ignore,
        Error = Data.MissingSchemaAction.Error,
        AddWithKey = Data.MissingSchemaAction.AddWithKey
    }
}
