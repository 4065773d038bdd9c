/*
 * Mirrors System.Data.MissingMappingAction; members take the framework values, so casting between
 * the two enums is exact.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum MissingMappingAction
    {
        Passthrough = Data.MissingMappingAction.Passthrough,
        Ignore = Data.MissingMappingAction.Ignore,
        Error = Data.MissingMappingAction.Error
    }
}
