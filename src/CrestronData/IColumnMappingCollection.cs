using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// The column mappings of a table mapping; InnerObject exposes the wrapped engine collection.
    /// </summary>
    public interface IColumnMappingCollection
    {
        object InnerObject { get; }
    }
}
