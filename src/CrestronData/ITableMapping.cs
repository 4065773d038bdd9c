/*
 * Links a source table name to a data set table name, together with a collection of column
 * mappings.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public interface ITableMapping
    {
        IColumnMappingCollection ColumnMappings { get; }

        string DataSetTable { get; set; }

        string SourceTable { get; set; }
    }
}
