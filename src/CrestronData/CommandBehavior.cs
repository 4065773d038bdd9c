using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Mirrors System.Data.CommandBehavior; each value equals its counterpart so conversion is a plain cast.
    /// </summary>
    public enum CommandBehavior
    {
        Default = Data.CommandBehavior.Default,
        SingleResult = Data.CommandBehavior.SingleResult,
        SchemaOnly = Data.CommandBehavior.SchemaOnly,
        KeyInfo = Data.CommandBehavior.KeyInfo,
        SingleRow = Data.CommandBehavior.SingleRow,
        SequentialAccess = Data.CommandBehavior.SequentialAccess,
        CloseConnection = Data.CommandBehavior.CloseConnection
    }
}
