/*
 * Extends IDataParameter with precision, scale and size settings, plus a read-only, untyped
 * InnerObject.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public interface IDbDataParameter : IDataParameter
    {
        object InnerObject { get; }
        byte Precision { get; set; }
        byte Scale { get; set; }
        int Size { get; set; }
    }
}
