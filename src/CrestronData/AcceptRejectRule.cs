/*
 * Mirrors System.Data.AcceptRejectRule, each member taking the framework member's numeric value.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum AcceptRejectRule
    {
        None = Data.AcceptRejectRule.None,
        Cascade = Data.AcceptRejectRule.Cascade
    }
}
