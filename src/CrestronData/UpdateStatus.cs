/*
 * Mirrors System.Data.UpdateStatus, giving each member the framework's numeric value so a plain
 * cast converts an update status either way.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum UpdateStatus
    {
        Continue = Data.UpdateStatus.Continue,
        ErrorsOccurred = Data.UpdateStatus.ErrorsOccurred,
        SkipCurrentRow = Data.UpdateStatus.SkipCurrentRow,
        SkipAllRemainingRows = Data.UpdateStatus.SkipAllRemainingRows,
    }
}
