/*
 * Mirrors System.Data.StatementType, reusing each framework value so statement kinds convert by a
 * plain cast in either direction.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum StatementType
    {
        Select = Data.StatementType.Select,
        Insert = Data.StatementType.Insert,
        Update = Data.StatementType.Update,
        Delete = Data.StatementType.Delete,
        Batch = Data.StatementType.Batch,
    }
}
