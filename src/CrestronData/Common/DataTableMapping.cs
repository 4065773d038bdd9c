namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Wraps a System.Data.Common.DataTableMapping; every member reads through to it.
    /// </summary>
    public sealed class DataTableMapping : ITableMapping
    {
        internal System.Data.Common.DataTableMapping _datatablemapping;

        internal object InnerObject
        {
            get { return _datatablemapping; }
            set { _datatablemapping = (System.Data.Common.DataTableMapping)value; }
        }

        internal DataTableMapping(System.Data.Common.DataTableMapping dtm)
        {
            _datatablemapping = dtm;
        }

        /// <summary>
        /// A new wrapper on each read, over the mapping's own column mappings.
        /// </summary>
        public IColumnMappingCollection ColumnMappings
        {
            get { return new IColumnMappingCollectionImpl(_datatablemapping.ColumnMappings); }
        }

        public string DataSetTable
        {
            get { return _datatablemapping.DataSetTable; }
            set { _datatablemapping.DataSetTable = value; }
        }

        public string SourceTable
        {
            get { return _datatablemapping.SourceTable; }
            set { _datatablemapping.SourceTable = value; }
        }
    }

    /// <summary>
    /// Adapter over a library column mapping collection.
    /// </summary>
    internal sealed class IColumnMappingCollectionImpl : IColumnMappingCollection
    {
        internal System.Data.IColumnMappingCollection _icolumnmappingcollection;
        public object InnerObject { get { return _icolumnmappingcollection; } }

        internal IColumnMappingCollectionImpl(System.Data.IColumnMappingCollection cmc)
        {
            _icolumnmappingcollection = cmc;
        }
    }
}
