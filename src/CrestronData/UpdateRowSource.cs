/*
 * Mirrors System.Data.UpdateRowSource; members copy the framework values, so a direct cast
 * converts between the two types.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum UpdateRowSource
    {
        None = Data.UpdateRowSource.None,
        OutputParameters = Data.UpdateRowSource.OutputParameters,
        FirstReturnedRecord = Data.UpdateRowSource.FirstReturnedRecord,
        Both = Data.UpdateRowSource.Both,
    }
}
