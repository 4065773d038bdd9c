/*
 * Mirrors System.Data.DataRowVersion with the same numeric values, so framework row versions cast
 * directly to this type.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum DataRowVersion
    {
        Original = Data.DataRowVersion.Original,
        Current = Data.DataRowVersion.Current,
        Proposed = Data.DataRowVersion.Proposed,
        Default = Data.DataRowVersion.Default,
    }
}
