using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Mirrors System.Data.IsolationLevel; each value equals its counterpart so conversion is a plain cast.
    /// </summary>
    public enum IsolationLevel
    {
        Unspecified = Data.IsolationLevel.Unspecified,
        Chaos = Data.IsolationLevel.Chaos,
        ReadUncommitted = Data.IsolationLevel.ReadUncommitted,
        ReadCommitted = Data.IsolationLevel.ReadCommitted,
        RepeatableRead = Data.IsolationLevel.RepeatableRead,
        Serializable = Data.IsolationLevel.Serializable,
        Snapshot = Data.IsolationLevel.Snapshot
    }
}
