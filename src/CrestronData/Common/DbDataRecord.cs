// ReSharper disable once CheckNamespace
namespace Crestron.SimplSharp.CrestronData.Common
{
    using System;
    using System.ComponentModel;

    /// <summary> A database data record. </summary>
    /// <seealso cref="T:System.Data.IDataRecord"/>
    /// <seealso cref="T:System.ComponentModel.ICustomTypeDescriptor"/>
    public class DbDataRecord : IDataRecord, ICustomTypeDescriptor
    {
        /// <summary> The dbdatarecord. </summary>
        internal System.Data.IDataRecord _dbdatarecord;

        /// <summary> Initializes a new instance of the <see cref="DbDataRecord"/> class. </summary>
        /// <param name="record"> The record. </param>
        internal DbDataRecord(System.Data.IDataRecord record)
        {
            // Stores the reference as given, with no null check, so a null record surfaces only on
            // the first member access. Construction is internal, so only this library creates
            // wrappers.
            this._dbdatarecord = record;
        }

        /// <summary> Gets the number of columns found in this record. </summary>
        public int FieldCount
        {
            get
            {
                try
                {
                    // Wrapped in try so that failures reading the column count are logged before
                    // the caller sees them.
                    return this._dbdatarecord.FieldCount;
                }
                catch (Exception ex)
                {
                    // The exception thrown is the one LogAndProcessDataException returns, after
                    // logging, with this message attached. Only FieldCount and GetGuid go through
                    // this path; every other member lets the wrapped record's exceptions propagate
                    // unchanged.
                    throw ex.LogAndProcessDataException("Unable to retrieve FieldCount");
                }
            }
        }

        #region IDataRecord Members

        /// <summary> Indexer to get items within this collection using array index syntax. </summary>
        /// <value> The object. </value>
        public object this[int i] => this._dbdatarecord[i];

        /// <summary> Gets the named.</summary>
        /// <value>The named.</value>
        public object this[string name] => this._dbdatarecord[name];

        /// <summary>Gets the boolean.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The boolean.</returns>
        public bool GetBoolean(int i)
        {
            // Typed getters pass straight through. Conversion rules, out-of-range indexes and NULL
            // columns are all handled, or rejected, by the wrapped record.
            return this._dbdatarecord.GetBoolean(i);
        }

        /// <summary>Gets the byte.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The byte.</returns>
        public byte GetByte(int i)
        {
            return this._dbdatarecord.GetByte(i);
        }

        /// <summary>Gets the bytes.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <param name="dataIndex">Zero-based index of the data.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferIndex">Zero-based index of the buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>The bytes.</returns>
        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            // Offsets, partial reads and the result for a null buffer follow the wrapped record's
            // contract. The return value is the count it reports, for example up to length bytes
            // copied starting at dataIndex.
            return this._dbdatarecord.GetBytes(i, dataIndex, buffer, bufferIndex, length);
        }

        /// <summary>Gets a character.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The character.</returns>
        public char GetChar(int i)
        {
            return this._dbdatarecord.GetChar(i);
        }

        /// <summary>Gets the data.</summary>
        /// <exception cref="NotSupportedException">Thrown when the requested operation is not supported.</exception>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The data.</returns>
        public IDataReader GetData(int i)
        {
            // Nested readers are not exposed. This always throws, regardless of the index or the
            // column's contents.
            throw new NotSupportedException();
        }

        /// <summary>Gets the characters.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <param name="dataIndex">Zero-based index of the data.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferIndex">Zero-based index of the buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns>The characters.</returns>
        public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            // Same pass-through contract as GetBytes, counted in characters instead of bytes.
            return this._dbdatarecord.GetChars(i, dataIndex, buffer, bufferIndex, length);
        }

        /// <summary>Gets the name of the data type.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The data type name.</returns>
        public string GetDataTypeName(int i)
        {
            return this._dbdatarecord.GetDataTypeName(i);
        }

        /// <summary>Gets the date time.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The date time.</returns>
        public DateTime GetDateTime(int i)
        {
            return this._dbdatarecord.GetDateTime(i);
        }

        /// <summary>Gets the decimal.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The decimal.</returns>
        public decimal GetDecimal(int i)
        {
            return this._dbdatarecord.GetDecimal(i);
        }

        /// <summary>Gets the double.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The double.</returns>
        public double GetDouble(int i)
        {
            return this._dbdatarecord.GetDouble(i);
        }

        /// <summary>Gets the type of the field.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The field type.</returns>
        public Type GetFieldType(int i)
        {
            // Reports the wrapped record's type for the column, which may differ from the declared
            // SQL type name returned by GetDataTypeName.
            return this._dbdatarecord.GetFieldType(i);
        }

        /// <summary>Gets the float.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The float.</returns>
        public float GetFloat(int i)
        {
            return this._dbdatarecord.GetFloat(i);
        }

        /// <summary>Gets the unique identifier.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>A Guid.</returns>
        public Guid GetGuid(int i)
        {
            try
            {
                return this._dbdatarecord.GetGuid(i);
            }
            catch (Exception ex)
            {
                // Same log-and-rethrow path as FieldCount. A column that is NULL or not stored in
                // a form the wrapped record reads as a Guid ends up here rather than reaching the
                // caller raw.
                throw ex.LogAndProcessDataException("Unable to retrieve Guid");
            }
        }

        /// <summary>Gets the 16-bit integer.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The 16 bit integer.</returns>
        public short GetInt16(int i)
        {
            return this._dbdatarecord.GetInt16(i);
        }

        /// <summary>Gets the 32-bit integer.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The 32 bit integer.</returns>
        public int GetInt32(int i)
        {
            return this._dbdatarecord.GetInt32(i);
        }

        /// <summary>Gets the 64-bit integer.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The 64 bit integer.</returns>
        public long GetInt64(int i)
        {
            return this._dbdatarecord.GetInt64(i);
        }

        /// <summary>Gets the name.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The name.</returns>
        public string GetName(int i)
        {
            // GetName and GetOrdinal are answered by the same wrapped record, so a name returned
            // here resolves back to its index through GetOrdinal.
            return this._dbdatarecord.GetName(i);
        }

        /// <summary>Gets the ordinal.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The ordinal.</returns>
        public int GetOrdinal(string name)
        {
            // Name matching, including case sensitivity and the result for an unknown name, is
            // decided by the wrapped record.
            return this._dbdatarecord.GetOrdinal(name);
        }

        /// <summary>Gets the string.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The string.</returns>
        public string GetString(int i)
        {
            return this._dbdatarecord.GetString(i);
        }

        /// <summary>Gets the value.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>The value.</returns>
        public object GetValue(int i)
        {
            return this._dbdatarecord.GetValue(i);
        }

        /// <summary>Gets the values.</summary>
        /// <param name="values">The values.</param>
        /// <returns>The values.</returns>
        public int GetValues(object[] values)
        {
            // The wrapped record decides how many values are copied when the array is shorter or
            // longer than FieldCount. The returned count is whatever it reports.
            return this._dbdatarecord.GetValues(values);
        }

        /// <summary>Query if 'i' is database null.</summary>
        /// <param name="i">The Int32 to process.</param>
        /// <returns>True if database null, false if not.</returns>
        public bool IsDBNull(int i)
        {
            // Check this before a typed getter when a column may be NULL, because the getters do
            // not guard against it here.
            return this._dbdatarecord.IsDBNull(i);
        }

        #endregion

        #region ICustomTypeDescriptor Members

        /// <summary>Returns a collection of custom attributes for this instance of a component.</summary>
        /// <returns>An <see cref="T:System.ComponentModel.AttributeCollection" /> containing the attributes for this object.</returns>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // Every ICustomTypeDescriptor member casts the wrapped record, so it must itself
            // implement ICustomTypeDescriptor or these calls throw InvalidCastException.
            // Descriptors then describe the underlying record, which lets data binding see its
            // columns rather than this wrapper's members.
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetAttributes();
        }

        /// <summary>Returns the class name of this instance of a component.</summary>
        /// <returns>The class name of the object, or null if the class does not have a name.</returns>
        string ICustomTypeDescriptor.GetClassName()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetClassName();
        }

        /// <summary>Returns the name of this instance of a component.</summary>
        /// <returns>The name of the object, or null if the object does not have a name.</returns>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetComponentName();
        }

        /// <summary>Returns a type converter for this instance of a component.</summary>
        /// <returns>A <see cref="T:System.ComponentModel.TypeConverter" /> that is the converter for this object, or null if there is no <see cref="T:System.ComponentModel.TypeConverter" /> for this object.</returns>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetConverter();
        }

        /// <summary>Returns the default event for this instance of a component.</summary>
        /// <returns>An <see cref="T:System.ComponentModel.EventDescriptor" /> that represents the default event for this object, or null if this object does not have events.</returns>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetDefaultEvent();
        }

        /// <summary>Returns the default property for this instance of a component.</summary>
        /// <returns>A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the default property for this object, or null if this object does not have properties.</returns>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetDefaultProperty();
        }

        /// <summary>Returns an editor of the specified type for this instance of a component.</summary>
        /// <param name="editorBaseType">A <see cref="T:System.Type" /> that represents the editor for this object.</param>
        /// <returns>An <see cref="T:System.Object" /> of the specified type that is the editor for this object, or null if the editor cannot be found.</returns>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetEditor(editorBaseType);
        }

        /// <summary>Returns the events for this instance of a component.</summary>
        /// <returns>An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the events for this component instance.</returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetEvents();
        }

        /// <summary>Returns the events for this instance of a component using the attribute array as a filter.</summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that will be used as a filter.</param>
        /// <returns>An <see cref="T:System.ComponentModel.EventDescriptorCollection" /> that represents the filtered events for this component instance.</returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetEvents(attributes);
        }

        /// <summary>Returns the properties for this instance of a component.</summary>
        /// <returns>A <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> that represents the properties for this component instance.</returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetProperties();
        }

        /// <summary>Returns the properties for this instance of a component using the attribute array as a filter.</summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that will be used as a filter.</param>
        /// <returns>A <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> that represents the filtered properties for this component instance.</returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetProperties(attributes);
        }

        /// <summary>Returns an object that contains the property described by the specified property descriptor.</summary>
        /// <param name="pd">A <see cref="T:System.ComponentModel.PropertyDescriptor" /> that represents the property whose owner is to be found.</param>
        /// <returns>An <see cref="T:System.Object" /> that represents the owner of the specified property.</returns>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return ((ICustomTypeDescriptor)this._dbdatarecord).GetPropertyOwner(pd);
        }

        #endregion

        /// <summary>Implements the operator ==.</summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(DbDataRecord left, DbDataRecord right)
        {
            // Equality is identity of the wrapped record, not of the wrapper, so two wrappers
            // built around the same record compare equal. A null wrapper reduces to null here,
            // which also makes it equal to a wrapper whose inner record is null.
            System.Data.IDataRecord obj1 = ReferenceEquals(left, null) ? null : left._dbdatarecord;
            System.Data.IDataRecord obj2 = ReferenceEquals(right, null) ? null : right._dbdatarecord;

            // Column values are never compared. Two records holding identical data but distinct
            // instances are unequal.
            return ReferenceEquals(obj1, obj2);
        }

        /// <summary>Implements the operator !=.</summary>
        /// <param name="obj1">The first instance to compare.</param>
        /// <param name="obj2">The second instance to compare.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(DbDataRecord obj1, DbDataRecord obj2)
        {
            // Defined through == so both operators share the same null handling and cannot drift
            // apart.
            return !(obj1 == obj2);
        }

        /// <summary>Returns the hash code.</summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Delegates to the inner record so that wrappers which Equals treats as equal also
            // hash alike, which dictionaries and sets rely on.
            return this._dbdatarecord.GetHashCode();
        }

        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>True if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Kept in step with operator ==, so Equals and == agree for any two non-null wrappers.
            // A wrapper never equals an IDataRecord passed directly, only another DbDataRecord.
            return obj is DbDataRecord && ReferenceEquals(this._dbdatarecord, ((DbDataRecord)obj)._dbdatarecord);
        }
    }
}
