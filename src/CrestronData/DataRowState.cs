/*
 * Mirrors System.Data.DataRowState; each member reuses the framework value, so a direct cast
 * converts a row state either way.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum DataRowState
    {
        Detached = Data.DataRowState.Detached,
        Unchanged = Data.DataRowState.Unchanged,
        Added = Data.DataRowState.Added,
        Deleted = Data.DataRowState.Deleted,
        Modified = Data.DataRowState.Modified
    }
}
