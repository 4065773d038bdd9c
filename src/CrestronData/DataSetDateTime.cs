/*
 * Mirrors System.Data.DataSetDateTime, giving each of its four modes the framework's numeric value
 * so casts between them are exact.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum DataSetDateTime
    {
        Local = Data.DataSetDateTime.Local,
        Unspecified = Data.DataSetDateTime.Unspecified,
        UnspecifiedLocal = Data.DataSetDateTime.UnspecifiedLocal,
        Utc = Data.DataSetDateTime.Utc,
    }
}
