/*
 * Command contract whose connection, transaction, parameter collection and readers are all this
 * library's types, so callers never handle engine objects; InnerObject is the one way back to the
 * wrapped engine command.
 */
using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Command abstraction; InnerObject exposes the wrapped engine command for unwrapping.
    /// </summary>
    public interface IDbCommand : IDisposable
    {
        object InnerObject { get; }
        string CommandText { get; set; }
        int CommandTimeout { get; set; }
        CommandType CommandType { get; set; }
        IDbConnection Connection { get; set; }
        IDataParameterCollection Parameters { get; }
        IDbTransaction Transaction { get; set; }
        UpdateRowSource UpdatedRowSource { get; set; }
        void Cancel();
        IDbDataParameter CreateParameter();
        int ExecuteNonQuery();
        IDataReader ExecuteReader();
        /// <summary>
        /// CommandBehavior values equal the System.Data ones, so passing a behavior through is a
        /// plain cast.
        /// </summary>
        IDataReader ExecuteReader(CommandBehavior behavior);
        object ExecuteScalar();
        void Prepare();
    }
}
