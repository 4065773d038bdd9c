/*
 * Abstract base of the adapter layer: it holds the four commands as plain stored properties, and
 * leaves every option, fill, schema and update member abstract. A concrete adapter decides how the
 * commands are run. The protected constructor means that an instance only ever exists as a
 * subclass.
 */
namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for provider data adapters. A provider adapter implements the fill and update members
    /// and hides the four command properties with its own command type.
    /// </summary>
    public abstract class DbDataAdapter : System.ComponentModel.Component
    {
        /// <summary>
        /// A subclass that hides this property with new has its own member, so a caller holding a
        /// DbDataAdapter reference reads and writes this auto-property, not the subclass one.
        /// </summary>
        public DbCommand SelectCommand { get; set; }

        public DbCommand InsertCommand { get; set; }

        public DbCommand UpdateCommand { get; set; }

        public DbCommand DeleteCommand { get; set; }

        public abstract bool AcceptChangesDuringFill { get; set; }

        public abstract bool AcceptChangesDuringUpdate { get; set; }

        public abstract bool ContinueUpdateOnError { get; set; }

        public abstract LoadOption FillLoadOption { get; set; }

        public abstract MissingMappingAction MissingMappingAction { get; set; }

        public abstract MissingSchemaAction MissingSchemaAction { get; set; }

        public abstract bool ReturnProviderSpecificTypes { get; set; }

        public abstract DataTableMappingCollection TableMappings { get; }

        public abstract event FillErrorEventHandler FillError;

        /// <summary>
        /// Each Fill overload returns an int count. The startRecord and maxRecords forms take a
        /// window of the result rather than every row.
        /// </summary>
        public abstract int Fill(DataSet dataSet);

        public abstract int Fill(DataTable dataTable);

        public abstract int Fill(DataSet dataSet, string srcTable);

        public abstract int Fill(int startRecord, int maxRecords, params DataTable[] dataTables);

        public abstract int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable);

        /// <summary>
        /// The FillSchema overloads return the tables they shaped: one for a DataTable, and an
        /// array for a DataSet.
        /// </summary>
        public abstract DataTable FillSchema(DataTable dataTable, SchemaType schemaType);

        public abstract DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType);

        public abstract DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable);

        public abstract IDataParameter[] GetFillParameters();

        public abstract void ResetFillLoadOption();

        public abstract bool ShouldSerializeAcceptChangesDuringFill();

        public abstract bool ShouldSerializeFillLoadOption();

        /// <summary>
        /// The Update overloads take rows, a table or a set, and return an int count.
        /// </summary>
        public abstract int Update(DataRow[] dataRows);

        public abstract int Update(DataSet dataSet);

        public abstract int Update(DataTable dataTable);

        public abstract int Update(DataSet dataSet, string srcTable);

        protected DbDataAdapter() { }
    }
}
