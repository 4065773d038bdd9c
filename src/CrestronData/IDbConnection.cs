/*
 * Connection contract: Open comes before commands run, as in the demo program, and commands and
 * transactions come back as this library's interfaces. DbConnection implements the overload
 * without a level by passing IsolationLevel.Unspecified.
 */
using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Connection abstraction; InnerObject exposes the wrapped engine connection for unwrapping.
    /// </summary>
    public interface IDbConnection : IDisposable
    {
        object InnerObject { get; }
        string ConnectionString { get; set; }
        int ConnectionTimeout { get; }
        string Database { get; }
        ConnectionState State { get; }
        IDbTransaction BeginTransaction();
        IDbTransaction BeginTransaction(IsolationLevel il);
        void ChangeDatabase(string databaseName);
        void Close();
        IDbCommand CreateCommand();
        void Open();
    }
}
