using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Parameter abstraction; InnerObject exposes the wrapped engine parameter for unwrapping.
    /// </summary>
    public interface IDataParameter
    {
        object InnerObject { get; }
        DbType DbType { get; set; }
        ParameterDirection Direction { get; set; }
        bool IsNullable { get; }
        string ParameterName { get; set; }
        string SourceColumn { get; set; }
        DataRowVersion SourceVersion { get; set; }
        object Value { get; set; }
    }
}
