/*
 * Mirrors System.Data.SchemaType with matching values, so a plain cast converts between the two.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum SchemaType
    {
        Source = Data.SchemaType.Source,
        Mapped = Data.SchemaType.Mapped,
    }
}
