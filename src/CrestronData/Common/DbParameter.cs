/*
 * Abstract base for parameters. Both explicit interface properties return the same internal
 * InnerObject, so IDataParameter and IDbDataParameter callers reach one wrapped engine parameter.
 * All value, type, direction and size members are left to the subclass.
 */
namespace Crestron.SimplSharp.CrestronData.Common
{
    /// <summary>
    /// Base for provider parameters; InnerObject is reached through both parameter interfaces.
    /// </summary>
    public abstract class DbParameter : System.MarshalByRefObject, IDbDataParameter
    {
        object IDataParameter.InnerObject { get { return InnerObject; } }

        object IDbDataParameter.InnerObject { get { return InnerObject; } }

        internal abstract object InnerObject { get; set; }

        public abstract DbType DbType { get; set; }

        public abstract ParameterDirection Direction { get; set; }

        public abstract bool IsNullable { get; }

        public abstract string ParameterName { get; set; }

        public abstract string SourceColumn { get; set; }

        public abstract DataRowVersion SourceVersion { get; set; }

        public abstract object Value { get; set; }

        /// <summary>
        /// Precision, Scale and Size are the members this class adds beyond the IDataParameter set.
        /// </summary>
        public abstract byte Precision { get; set; }

        public abstract byte Scale { get; set; }

        public abstract int Size { get; set; }

        protected DbParameter() { }
    }
}
