/*
 * Column access for the current row, by ordinal i or by name. Apart from the name indexer, the
 * typed getters take only an ordinal, so a caller holding a column name gets the ordinal from
 * GetOrdinal first.
 */
using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Access to the column values of one row.
    /// </summary>
    public interface IDataRecord
    {
        int FieldCount { get; }
        object this[int i] { get; }
        object this[string name] { get; }
        bool GetBoolean(int i);
        byte GetByte(int i);
        /// <summary>
        /// GetBytes and GetChars copy up to length items from the field offset into the buffer at
        /// bufferoffset, and return a long count.
        /// </summary>
        long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length);
        char GetChar(int i);
        long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length);
        /// <summary>
        /// Returns a nested reader as this library's IDataReader, not the engine's.
        /// </summary>
        IDataReader GetData(int i);
        string GetDataTypeName(int i);
        DateTime GetDateTime(int i);
        decimal GetDecimal(int i);
        double GetDouble(int i);
        Type GetFieldType(int i);
        float GetFloat(int i);
        Guid GetGuid(int i);
        short GetInt16(int i);
        int GetInt32(int i);
        long GetInt64(int i);
        string GetName(int i);
        int GetOrdinal(string name);
        string GetString(int i);
        object GetValue(int i);
        /// <summary>
        /// Fills the caller's array and returns an int count.
        /// </summary>
        int GetValues(object[] values);
        bool IsDBNull(int i);
    }
}
