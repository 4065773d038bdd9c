/*
 * Describes a disposable transaction exposing its connection and isolation level, ended by Commit
 * or Rollback, plus an untyped InnerObject.
 */
using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public interface IDbTransaction : IDisposable
    {
        object InnerObject { get; }
        IDbConnection Connection { get; }
        IsolationLevel IsolationLevel { get; }
        void Commit();
        void Rollback();
    }
}
