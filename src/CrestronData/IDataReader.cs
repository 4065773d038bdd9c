using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Forward-only reader abstraction; InnerObject exposes the wrapped engine reader.
    /// </summary>
    public interface IDataReader : IDisposable, IDataRecord
    {
        object InnerObject { get; }
        int Depth { get; }
        bool IsClosed { get; }
        int RecordsAffected { get; }
        void Close();
        DataTable GetSchemaTable();
        bool NextResult();
        bool Read();
    }
}
