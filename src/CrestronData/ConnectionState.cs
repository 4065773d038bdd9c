/*
 * Mirrors System.Data.ConnectionState member for member; because the values are copied from the
 * framework enum, casts in either direction keep their meaning.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum ConnectionState
    {
        Closed = Data.ConnectionState.Closed,
        Open = Data.ConnectionState.Open,
        Connecting = Data.ConnectionState.Connecting,
        Executing = Data.ConnectionState.Executing,
        Fetching = Data.ConnectionState.Fetching,
        Broken = Data.ConnectionState.Broken,
    }
}
