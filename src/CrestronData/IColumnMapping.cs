/*
 * Pairs a data source column name with the data set column name it maps to.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public interface IColumnMapping
    {
        string DataSetColumn { get; set; }

        string SourceColumn { get; set; }
    }
}
