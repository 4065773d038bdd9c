using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Mirrors System.Data.DataViewRowState; each value equals its counterpart so conversion is a plain cast.
    /// </summary>
    public enum DataViewRowState
    {
        None = Data.DataViewRowState.None,
        Unchanged = Data.DataViewRowState.Unchanged,
        Added = Data.DataViewRowState.Added,
        Deleted = Data.DataViewRowState.Deleted,
        ModifiedCurrent = Data.DataViewRowState.ModifiedCurrent,
        ModifiedOriginal = Data.DataViewRowState.ModifiedOriginal,
        OriginalRows = Data.DataViewRowState.OriginalRows,
        CurrentRows = Data.DataViewRowState.CurrentRows
    }
}
