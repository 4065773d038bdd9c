/*
 * Mirrors System.Data.Rule, copying the framework values so a direct cast converts either way.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum Rule
    {
        None = Data.Rule.None,
        Cascade = Data.Rule.Cascade,
        SetNull = Data.Rule.SetNull,
        SetDefault = Data.Rule.SetDefault,
    }
}
