using System.Collections;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// The table mappings of a data adapter.
    /// </summary>
    public interface ITableMappingCollection : IList
    {
        object this[string sourceTable] { get; set; }
        ITableMapping Add(string sourceTable, string dataSetTable);
        ITableMapping GetByDataSetTable(string dataSetTableName);
    }
}
