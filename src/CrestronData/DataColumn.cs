/*
 * Wraps a System.Data.DataColumn held in _datacolumn and exposes it under the CrestronData
 * namespace by forwarding each property and method to that inner column. Members typed with an
 * enum convert between the local enum types and the System.Data ones by casting. The Table and
 * ExtendedProperties getters build new wrapper objects on each read. Only ColumnName routes
 * failures through LogAndProcessDataException; every other member lets the System.Data exception
 * reach the caller unchanged.
 */
using System;
using System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// All state lives in the inner column, so two wrappers around the same inner column see the
    /// same values.
    /// </summary>
    public class DataColumn : System.ComponentModel.MarshalByValueComponent
    {
        internal object InnerObject
        {
            get
            {
                return _datacolumn;
            }
            set
            {
                // The cast throws InvalidCastException for any value that is not a
                // System.Data.DataColumn; null is accepted and leaves the wrapper with no inner
                // column.
                _datacolumn = (System.Data.DataColumn)value;
            }
        }

        internal System.Data.DataColumn _datacolumn;

        /// <summary>
        /// Wraps an existing inner column instead of creating one; DataRow.GetColumnsInError uses
        /// this to return wrappers for columns that already belong to a table.
        /// </summary>
        internal DataColumn(System.Data.DataColumn dc)
        {
            _datacolumn = dc;
        }
        public DataColumn()
        {
            _datacolumn = new System.Data.DataColumn();
        }
        public DataColumn(string columnName)
        {
            _datacolumn = new System.Data.DataColumn(columnName);
        }

        public DataColumn(string columnName, System.Type dataType)
        {
            _datacolumn = new System.Data.DataColumn(columnName, dataType);
        }

        public DataColumn(string columnName, System.Type dataType, string expr)
        {
            _datacolumn = new System.Data.DataColumn(columnName, dataType, expr);
        }

        public DataColumn(string columnName, System.Type dataType, string expr, MappingType type)
        {
            // The enum is cast by its underlying number, so each local MappingType member must
            // have the same numeric value as its System.Data counterpart.
            _datacolumn = new System.Data.DataColumn(columnName, dataType, expr, (System.Data.MappingType)type);
        }

        public bool AllowDBNull {
            get { return _datacolumn.AllowDBNull; }
            set { _datacolumn.AllowDBNull = value; }
        }

        public bool AutoIncrement {
            get { return _datacolumn.AutoIncrement; }
            set { _datacolumn.AutoIncrement = value; }
        }

        /// <summary>
        /// With AutoIncrement on, a seed of 10 and a step of 5 give new rows the values 10, 15 and
        /// 20 in turn.
        /// </summary>
        public long AutoIncrementSeed
        {
            get { return _datacolumn.AutoIncrementSeed; }
            set { _datacolumn.AutoIncrementSeed = value; }
        }

       

        public long AutoIncrementStep
        {
            get { return _datacolumn.AutoIncrementStep; }
            set
            {
                _datacolumn.AutoIncrementStep = value;
            }
        }

        public string Caption
        {
            get { return _datacolumn.Caption; }
            set { _datacolumn.Caption = value; }
        }

        public virtual MappingType ColumnMapping
        {
            get { return (MappingType)_datacolumn.ColumnMapping; }
            set
            {
                _datacolumn.ColumnMapping = (System.Data.MappingType)value;
            }
        }

        

        public string ColumnName
        {
            get {
                try
                {
                    return _datacolumn.ColumnName; 
                }
                catch (Exception ex)
                {
                    // The exception returned by LogAndProcessDataException is what gets thrown, so
                    // callers see that exception rather than the System.Data one.
                    throw ex.LogAndProcessDataException("Unable to get the name of the column in the DataColumnCollection.");
                }
            }
            set {
                try
                {
                     _datacolumn.ColumnName = value; 
                }
                catch (Exception ex)
                {
                    throw ex.LogAndProcessDataException("Unable to set the name of the column in the DataColumnCollection.");
                }
            }
        }

        

        public Type DataType
        {
            get { return _datacolumn.DataType; }
            set { _datacolumn.DataType = value; }
        }



        public DataSetDateTime DateTimeMode
        {
            get { return (DataSetDateTime)_datacolumn.DateTimeMode; }
            set
            {
                _datacolumn.DateTimeMode = (System.Data.DataSetDateTime)value;
            }
        }
        

        public object DefaultValue
        {
            get { return _datacolumn.DefaultValue; }
            set { _datacolumn.DefaultValue = value; }
        }



        public string Expression
        {
            get { return _datacolumn.Expression; }
            set { _datacolumn.Expression = value; }
        }

        

        public PropertyCollection ExtendedProperties
        {
            // A new PropertyCollection wrapper is built around the inner column's collection on
            // each read, so two reads give two distinct objects.
            get { return new PropertyCollection(_datacolumn.ExtendedProperties); }
        }
        
        

        public int MaxLength
        {
            get { return _datacolumn.MaxLength; }
            set { _datacolumn.MaxLength = value; }
        }
        


        public string Namespace
        {
            get { return _datacolumn.Namespace; }
            set { _datacolumn.Namespace = value; }
        }
        

        public int Ordinal
        {
            // Position within the owning table's columns; a column that is not in a table reports
            // -1.
            get { return _datacolumn.Ordinal; }
        }



        public string Prefix
        {
            get { return _datacolumn.Prefix; }
            set { _datacolumn.Prefix = value; }
        }



        public bool ReadOnly
        {
            get { return _datacolumn.ReadOnly; }
            set { _datacolumn.ReadOnly = value; }
        }

        

        public DataTable Table {
            get
            {
                System.Data.DataTable table = _datacolumn.Table;
                // Null when the column belongs to no table; otherwise a new DataTable wrapper is
                // built on every read, so comparing two reads by reference gives false.
                return table == null ? null : new DataTable(table);
            }
        }
        

        public bool Unique {
            get { return _datacolumn.Unique; }
            set { _datacolumn.Unique = value; }
        }

        

        public void SetOrdinal(int ordinal)
        {
            // Moves the column within its table's column collection; Ordinal then reports the new
            // position.
            _datacolumn.SetOrdinal(ordinal);
        }



        public override string ToString()
        {
            return _datacolumn.ToString();
        }
    }
}
