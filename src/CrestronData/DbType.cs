/*
 * Gives callers the engine's parameter type codes under this library's namespace. Each member
 * takes its number from the System.Data member of the same name, so the position of a member in
 * this list has no effect on its value, and a value converts either way by a cast.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Mirrors System.Data.DbType; each value equals its counterpart so conversion is a plain cast.
    /// </summary>
    public enum DbType
    {
        /// <summary>
        /// A new member must take its value from the System.Data member with the same meaning;
        /// otherwise a cast in either direction lands on a different type.
        /// </summary>
        AnsiString = Data.DbType.AnsiString,
        Binary = Data.DbType.Binary,
        Byte = Data.DbType.Byte,
        Boolean = Data.DbType.Boolean,
        Currency = Data.DbType.Currency,
        Date = Data.DbType.Date,
        DateTime = Data.DbType.DateTime,
        Decimal = Data.DbType.Decimal,
        Double = Data.DbType.Double,
        Guid = Data.DbType.Guid,
        Int16 = Data.DbType.Int16,
        /// <summary>
        /// The demo program sets this value on its age parameter.
        /// </summary>
        Int32 = Data.DbType.Int32,
        Int64 = Data.DbType.Int64,
        Object = Data.DbType.Object,
        SByte = Data.DbType.SByte,
        Single = Data.DbType.Single,
        String = Data.DbType.String,
        Time = Data.DbType.Time,
        UInt16 = Data.DbType.UInt16,
        UInt32 = Data.DbType.UInt32,
        UInt64 = Data.DbType.UInt64,
        VarNumeric = Data.DbType.VarNumeric,
        AnsiStringFixedLength = Data.DbType.AnsiStringFixedLength,
        StringFixedLength = Data.DbType.StringFixedLength,
        Xml = Data.DbType.Xml,
        DateTime2 = Data.DbType.DateTime2,
        DateTimeOffset = Data.DbType.DateTimeOffset
    }
}
