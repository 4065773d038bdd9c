using System;
using drSql = System.Data.SQLite;
using Cd = Crestron.SimplSharp.CrestronData;
using CdCommon = Crestron.SimplSharp.CrestronData.Common;
using static Crestron.SimplSharp.CrestronData.SystemExceptionExtensions;
using System.Data;
using System.Linq;

namespace Crestron.SimplSharp.SQLite
{
   //////////////////////////////////////////////////////////
   /// <summary>
   /// Represents a set of data commands and a database connection
   /// that are used to fill the dataset and update a database.
   /// </summary>
   //////////////////////////////////////////////////////////
   public sealed class SQLiteDataAdapter : CdCommon.DbDataAdapter
   {
      /// <summary>
      /// The wrapped provider adapter. It also serves as the lock object for event subscription
      /// below, so it must not be replaced while handlers are being attached.
      /// </summary>
      internal drSql.SQLiteDataAdapter _sqlitedataadapter;
      internal object InnerObject
      {
         get { return _sqlitedataadapter; }
         set { _sqlitedataadapter = (drSql.SQLiteDataAdapter)value; }
      }
      /// <summary>
      /// Wraps an existing provider adapter without copying it. The event forwarders use it to
      /// present the sender as this library's type.
      /// </summary>
      internal SQLiteDataAdapter(drSql.SQLiteDataAdapter da)
      {
         _sqlitedataadapter = da;
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor for SQLiteDataAdapter
      /// </summary>
      //////////////////////////////////////////////////////////
      public SQLiteDataAdapter()
      {
         try
         {
            _sqlitedataadapter = new drSql.SQLiteDataAdapter();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor for SQLiteDataAdapter.
      /// </summary>
      /// <param name="cmd">Initialized SQLiteCommand.</param>
      //////////////////////////////////////////////////////////
      public SQLiteDataAdapter(SQLiteCommand cmd)
      {
         try 
         {
            // The command must not be null and must wrap a provider SQLiteCommand. Failures are
            // logged and rethrown.
            _sqlitedataadapter = new drSql.SQLiteDataAdapter((drSql.SQLiteCommand)cmd.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor for SQLiteDataAdapter.
      /// </summary>
      /// <param name="commandText">Set initial SelectCommand text</param>
      /// <param name="connection">Set initial open connection</param>
      //////////////////////////////////////////////////////////
      public SQLiteDataAdapter(string commandText, SQLiteConnection connection)
      {
         try
         {
            // The connection must not be null. The adapter uses the given connection as it is and
            // does not open it here.
            _sqlitedataadapter = new drSql.SQLiteDataAdapter(commandText, (drSql.SQLiteConnection)connection.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor for SQLiteDataAdapter from database file. 
      /// </summary>
      /// <param name="commandText">Set initial SelectCommand text</param>
      /// <param name="connectionString">Connection string</param>
      //////////////////////////////////////////////////////////      
      public SQLiteDataAdapter(string commandText, string connectionString)
      {
         // Rebuilt connection string. Every piece of the original is copied back, and only the
         // value after a "Data source" key may change.
         string sToGoTo = "";

         // Be nice - put back the parsing.
         string[] strSplit = connectionString.Split('=');
         bool nextPath = false;
         bool firstElement = true;

         // Make the needed changes for Mono
         foreach (string t in strSplit)
         {
            // Working copy. It can be rewritten by reference without altering the loop variable t.
            string workingCopy = t;
            if (nextPath)
            {
               // In the example above, the whole piece "C:\a.db;Version" is passed here, including
               // the text after ';' that names the next key.
               CrestronIO.Program0HiddenDirAndFileSystemHandling.AdjustPathForMono(ref workingCopy);
               nextPath = false;
            }

            // The test runs on the unmodified piece and ignores case, so "DATA SOURCE" and "data
            // source" both mark the following piece as the path.
            if (t.IndexOf("Data source", StringComparison.InvariantCultureIgnoreCase)>=0) nextPath = true;
            // Add the "=" back and append
            if (firstElement == false) sToGoTo += "=";
            sToGoTo += workingCopy;
            firstElement = false;
         }
         try
         {
            // Only the rebuilt string reaches the provider. Parsing happens outside the try, so an
            // exception from it is not logged here.
            _sqlitedataadapter = new drSql.SQLiteDataAdapter(commandText, sToGoTo);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor for SQLiteDataAdapter from database file. 
      /// </summary>
      /// <param name="commandText">Set initial SelectCommand text</param>
      /// <param name="connectionString">Connection string</param>
      /// <param name="parseViaFramework">Whether the connection string is parsed by the framework</param>
      //////////////////////////////////////////////////////////      
      public SQLiteDataAdapter(string commandText, string connectionString, bool parseViaFramework)
      {
         // Same path adjustment as the two-argument overload. The only difference is that
         // parseViaFramework is passed on to the provider.
         string sToGoTo = "";

         // Be nice - put back the parsing.
         string[] strSplit = connectionString.Split('=');
         bool nextPath = false;
         bool firstElement = true;

         // Make the needed changes for Mono
         foreach (string t in strSplit)
         {
            string workingCopy = t;
            if (nextPath)
            {
               // The adjusted value includes everything up to the next '='. See the example in the
               // other overload.
               CrestronIO.Program0HiddenDirAndFileSystemHandling.AdjustPathForMono(ref workingCopy);
               nextPath = false;
            }

            // The check looks at the original piece, not the adjusted copy.
            if (t.IndexOf("Data source", StringComparison.InvariantCultureIgnoreCase) >= 0) nextPath = true;
            // Add the "=" back and append
            if (firstElement == false) sToGoTo += "=";
            sToGoTo += workingCopy;
            firstElement = false;
         }
         try
         {
            _sqlitedataadapter = new drSql.SQLiteDataAdapter(commandText, sToGoTo, parseViaFramework);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Free unmanaged resources when not garbage collected
      /// </summary>
      //////////////////////////////////////////////////////////
      protected override void Dispose(bool disposing)
      {
         // The null check makes disposal of a wrapper without an adapter a no-op.
         if (_sqlitedataadapter != null)
            _sqlitedataadapter._dispose(disposing);
      }

      /// <summary>
      /// Forwards provider RowUpdating events to this wrapper's subscribers, wrapping the sender
      /// and the arguments in the platform types.
      /// </summary>
      private void SQLite_RowUpdating_EventHandler(object sender, System.Data.Common.RowUpdatingEventArgs e)
      {
         // Copied to a local first, so a concurrent unsubscribe between the null test and the call
         // cannot leave a null delegate to invoke.
         EventHandler<CdCommon.RowUpdatingEventArgs> carrier = _rowupdating;
         if (carrier != null)
            carrier(sender == null ? null : new SQLiteDataAdapter((drSql.SQLiteDataAdapter)sender), new CdCommon.RowUpdatingEventArgs(e));
      }
      private EventHandler<CdCommon.RowUpdatingEventArgs> _rowupdating;
      public event EventHandler<CdCommon.RowUpdatingEventArgs> RowUpdating
      {
         add
         {
            // Changes to the delegate and to the provider subscription happen together under one
            // lock, so concurrent add and remove cannot leave them out of step.
            lock (_sqlitedataadapter)
            {
               _rowupdating += value;
               // Removing before adding keeps at most one forwarding handler on the provider.
               // Without it, each subscriber would add another forwarder, and every subscriber
               // would be called once per forwarder.
               _sqlitedataadapter.RowUpdating -= SQLite_RowUpdating_EventHandler;
               _sqlitedataadapter.RowUpdating += SQLite_RowUpdating_EventHandler;
            }
         }
         remove
         {
            lock (_sqlitedataadapter)
            {
               _rowupdating -= value;
               // The provider forwarder is detached only after the last subscriber leaves, so
               // removing one subscriber keeps the others receiving events.
               if (_rowupdating == null)
                  _sqlitedataadapter.RowUpdating -= SQLite_RowUpdating_EventHandler;
            }
         }
      }

      /// <summary>
      /// Same forwarding scheme as RowUpdating, applied to RowUpdated.
      /// </summary>
      private void SQLite_RowUpdated_EventHandler(object sender, System.Data.Common.RowUpdatedEventArgs e)
      {
         // A local copy guards against a race with unsubscribe.
         EventHandler<CdCommon.RowUpdatedEventArgs> carrier = _rowupdated;
         if (carrier != null)
            carrier(sender == null ? null : new SQLiteDataAdapter((drSql.SQLiteDataAdapter)sender), new CdCommon.RowUpdatedEventArgs(e));
      }

      private EventHandler<CdCommon.RowUpdatedEventArgs> _rowupdated;
      public event EventHandler<CdCommon.RowUpdatedEventArgs> RowUpdated
      {
         add {
            lock (_sqlitedataadapter)
            {
               _rowupdated += value;
               // The remove-then-add order keeps a single forwarder on the provider.
               _sqlitedataadapter.RowUpdated -= SQLite_RowUpdated_EventHandler;
               _sqlitedataadapter.RowUpdated += SQLite_RowUpdated_EventHandler;
            }
         }
         remove
         {
            lock (_sqlitedataadapter)
            {
               _rowupdated -= value;
               // The forwarder is detached only once no subscribers remain.
               if (_rowupdated == null)
                  _sqlitedataadapter.RowUpdated -= SQLite_RowUpdated_EventHandler;
            }
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Retrieve the SELECT statement for the DataAdapter.
      /// </summary>
      //////////////////////////////////////////////////////////
      new public SQLiteCommand SelectCommand
      {
         get
         {
            // Each read builds a new wrapper around the provider command. It is built even when
            // the provider holds null, so check IsValid or the inner command before use.
            return new SQLiteCommand(_sqlitedataadapter.SelectCommand);
         }
         set
         {
            // Setting this to null throws NullReferenceException. The value must wrap a provider
            // SQLiteCommand.
            _sqlitedataadapter.SelectCommand = (drSql.SQLiteCommand)value.InnerObject;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Retrieve the INSERT statement for the DataAdapter.
      /// </summary>
      //////////////////////////////////////////////////////////
      new public SQLiteCommand InsertCommand
      {
         get
         {
            return new SQLiteCommand(_sqlitedataadapter.InsertCommand);
         }
         set
         {
            // The same non-null, provider-command rule as SelectCommand applies.
            _sqlitedataadapter.InsertCommand = (drSql.SQLiteCommand)value.InnerObject;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Retrieve the UPDATE statement for the DataAdapter.
      /// </summary>
      //////////////////////////////////////////////////////////
      new public SQLiteCommand UpdateCommand
      {
         get
         {
            return new SQLiteCommand(_sqlitedataadapter.UpdateCommand);
         }
         set
         {
            // The same non-null, provider-command rule as SelectCommand applies.
            _sqlitedataadapter.UpdateCommand = (drSql.SQLiteCommand)value.InnerObject;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Retrieve the DELETE statement for the DataAdapter.
      /// </summary>
      //////////////////////////////////////////////////////////
      new public SQLiteCommand DeleteCommand
      {
         get
         {
            return new SQLiteCommand(_sqlitedataadapter.DeleteCommand);
         }
         set
         {
            // The same non-null, provider-command rule as SelectCommand applies.
            _sqlitedataadapter.DeleteCommand = (drSql.SQLiteCommand)value.InnerObject;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets a System.Boolean value that indicates whether
      /// System.Data.DataAdapter.Fill(System.Data.DataSet) should call the
      /// System.Data.DataTable.AcceptChanges() method after performing fill operations.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override bool AcceptChangesDuringFill
      {
         get
         {
            return _sqlitedataadapter.AcceptChangesDuringFill;
         }
         set
         {
            _sqlitedataadapter.AcceptChangesDuringFill = value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets a System.Boolean value that indicates
      /// whether System.Data.DbDataAdapter.Update call the
      /// System.Data.DataTable.AcceptChanges() method after performing update oper
      /// </summary>
      //////////////////////////////////////////////////////////
      public override bool AcceptChangesDuringUpdate
      {
         get
         {
            return _sqlitedataadapter.AcceptChangesDuringUpdate;
         }
         set
         {
            _sqlitedataadapter.AcceptChangesDuringUpdate = value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets whether the update should continue or stop if an
      /// exception occurs while updating data.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override bool ContinueUpdateOnError
      {
         get
         {
            return _sqlitedataadapter.ContinueUpdateOnError;
         }
         set
         {
            _sqlitedataadapter.ContinueUpdateOnError = value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the System.Data.LoadOption to use when filling a System.Data.DataTable.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.LoadOption FillLoadOption
      {
         get
         {
            // Cast by numeric value in both directions, so the platform LoadOption and the
            // System.Data type must share member values.
            return (Cd.LoadOption)_sqlitedataadapter.FillLoadOption;
         }
         set
         {
            _sqlitedataadapter.FillLoadOption = (System.Data.LoadOption)value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds a System.Data.DataTable named "Table" to the specified System.Data.DataSet
      /// and configures the schema to match that in the data source.
      /// </summary>
      /// <param name="dataSet">Name of the System.Data.DataSet to insert the schema in.</param>
      /// <param name="schemaType">
      /// One of the System.Data.SchemaType values that specify how to insert the schema.
      /// </param>
      /// <returns> 
      /// A reference to a collection of System.Data.DataTable objects that were added to the System.Data.DataSet.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override Cd.DataTable[] FillSchema(Cd.DataSet dataSet, Cd.SchemaType schemaType)
      {
         try
         {
            // Each System.Data table is wrapped in a platform DataTable. The array keeps the
            // provider's order.
            return _sqlitedataadapter.FillSchema((System.Data.DataSet)dataSet.InnerObject, (System.Data.SchemaType)schemaType).Cast<System.Data.DataTable>()
               .Select(t => new Cd.DataTable(t)).ToArray();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets whether unmapped source tables or columns
      /// are passed with their source names in order to be filtered or to raise an error.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.MissingMappingAction MissingMappingAction
      {
         get
         {
            return (Cd.MissingMappingAction)_sqlitedataadapter.MissingMappingAction;
         }
         set
         {
            // Cast by value, so the platform and System.Data enums must share member values.
            _sqlitedataadapter.MissingMappingAction = (MissingMappingAction)value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets whether a source table is ignored,
      /// or whether an exception is generated if a corresponding table or column is missing.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.MissingSchemaAction MissingSchemaAction
      {
         get
         {
            return (Cd.MissingSchemaAction)_sqlitedataadapter.MissingSchemaAction;
         }
         set
         {
            // Same cast by value as MissingMappingAction.
            _sqlitedataadapter.MissingSchemaAction = (MissingSchemaAction)value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Resets System.Data.DataAdapter.FillLoadOption to its default state and causes
      /// System.Data.Common.DataAdapter.Fill(System.Data.DataSet) and System.Data.Common.DataAdapter.Fill(System.Data.DataTable[],System.Int32,System.Int32,System.Data.IDbCommand,System.Data.CommandBehavior)
      /// to honor System.Data.Common.DataAdapter.AcceptChangesDuringFill.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override void ResetFillLoadOption()
      {
         _sqlitedataadapter.ResetFillLoadOption();
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets whether the System.Data.Common.DataAdapter.Fill(System.Data.DataTable[],System.Data.IDataReader)
      /// method will return provider-specific values or common CLS-compliant values.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override bool ReturnProviderSpecificTypes
      {
         get
         {
            return _sqlitedataadapter.ReturnProviderSpecificTypes;
         }
         set
         {
            _sqlitedataadapter.ReturnProviderSpecificTypes = value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Indicates whether the System.Data.DataAdapter.AcceptChangesDuringFill property
      /// should be persisted.
      /// </summary>
      /// <returns> 
      /// true if the System.Data.DataAdapter.AcceptChangesDuringFill property should
      /// be persisted; otherwise false.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override bool ShouldSerializeAcceptChangesDuringFill()
      {
         return _sqlitedataadapter.ShouldSerializeAcceptChangesDuringFill();
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Indicates whether the System.Data.Common.DataAdapter.FillLoadOption property
      /// should be persisted.
      /// </summary>
      /// <returns> 
      /// true if the System.Data.Common.DataAdapter.FillLoadOption property should
      /// be persisted; otherwise false.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override bool ShouldSerializeFillLoadOption()
      {
         return _sqlitedataadapter.ShouldSerializeFillLoadOption();
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets a collection that provides the master mapping between a source table
      /// and a System.Data.DataTable.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override CdCommon.DataTableMappingCollection TableMappings
      {
         get
         {
            try
            {
               // A new mapping wrapper is built on each read. Changes made through it reach the
               // provider's mappings.
               return new CdCommon.DataTableMappingCollection(_sqlitedataadapter.TableMappings);
            }
            catch (global::System.Exception ex)
            {
               throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
            }
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds or refreshes rows in the System.Data.DataSet to match those in the data
      /// source using the System.Data.DataSet name.
      /// </summary>
      /// <param name="dataSet">
      /// A System.Data.DataSet to fill with records and, if necessary, schema.
      /// </param>
      /// <returns> 
      /// The number of rows successfully added to or refreshed in the System.Data.DataSet.
      /// This does not include rows affected by statements that do not return rows.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Fill(Cd.DataSet dataSet)
      {
         try
         {
            // The data set must not be null. Its InnerObject must be a System.Data.DataSet, or the
            // cast throws, and the exception is logged and rethrown.
            return _sqlitedataadapter.Fill((System.Data.DataSet)dataSet.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds or refreshes rows in the System.Data.DataTable to match those in the
      /// data source using the System.Data.DataTable name, handling any System.Data.DataSet
      /// errors that may occur while filling the System.Data.DataTable.
      /// </summary>
      /// <param name="dataTable">
      /// The name of the System.Data.DataTable to use for table mapping.
      /// </param>
      /// <returns> 
      /// The number of rows successfully added to or refreshed in the System.Data.DataTable.
      /// This does not include rows affected by statements that do not return rows.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Fill(Cd.DataTable dataTable)
      {
         try
         {
            return _sqlitedataadapter.Fill((System.Data.DataTable)dataTable.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds or refreshes rows in a System.Data.DataSet to match those in the data
      /// source using the System.Data.DataSet and System.Data.DataTable names.
      /// </summary>
      /// <param name="dataSet">
      /// The name of the System.Data.DataSet to fill with records and, if necessary,
      /// schema.
      /// </param>
      /// <param name="srcTable">The name of the source table to use for table mapping.</param>
      /// <returns> 
      /// The number of rows successfully added to or refreshed in the System.Data.DataSet.
      /// This does not include rows affected by statements that do not return rows.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Fill(Cd.DataSet dataSet, string srcTable)
      {
         try
         {
            return _sqlitedataadapter.Fill((System.Data.DataSet)dataSet.InnerObject, srcTable);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds or refreshes the specified range of rows in a collection of System.Data.DataTable
      /// objects to match a corresponding range of rows in the data source. The collection
      /// is populated with the appropriate System.Data.DataTable objects if they do
      /// not already exist in the collection.
      /// </summary>
      /// <param name="startRecord">The starting record for the range.</param>
      /// <param name="maxRecords">The maximum number of records to retrieve.</param>
      /// <param name="dataTables">
      /// A collection of System.Data.DataTable objects to insert into.
      /// </param>
      /// <returns> 
      /// The number of rows successfully added to or refreshed in the collection of
      /// System.Data.DataTable objects. This value does not include rows affected by
      /// statements that do not return rows.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Fill(int startRecord, int maxRecords, params Cd.DataTable[] dataTables)
      {
         try
         {
            // Each platform table is unwrapped to its System.Data table in order. A null array or
            // a null element throws, and the exception is logged below.
            System.Data.DataTable[] dtSystem = dataTables.Select(t => (System.Data.DataTable)t.InnerObject).ToArray();
            // startRecord and maxRecords are handed to the provider unchanged. A maxRecords of 0
            // means no limit under System.Data's DataAdapter rules.
            return _sqlitedataadapter.Fill(startRecord, maxRecords, dtSystem);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds or refreshes a range of rows from the source System.Data.DataSet object
      /// starting with the startRecord parameter to the destination System.Data.DataSet
      /// object starting with the maxRecords parameter and and retrieving rows from
      /// the srcTable. The System.Data.DataTable is created in the target if it does
      /// not exist.
      /// </summary>
      /// <param name="dataSet">The System.Data.DataSet to fill with records.</param>
      /// <param name="startRecord">The starting record number to retrieve.</param>
      /// <param name="maxRecords">The maximum number of records to retrieve.</param>
      /// <param name="srcTable">The name of the source table to use for table mapping.</param>
      /// <returns> 
      /// The number of rows successfully added to or refreshed in the System.Data.DataSet.
      /// This does not include rows affected by statements that do not return rows.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Fill(Cd.DataSet dataSet, int startRecord, int maxRecords, string srcTable)
      {
         try
         {
            return _sqlitedataadapter.Fill((System.Data.DataSet)dataSet.InnerObject, startRecord, maxRecords, srcTable);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Configures the schema of the specified System.Data.DataTable based on the
      /// specified System.Data.SchemaType.
      /// </summary>
      /// <param name="dataTable">The name of the System.Data.DataTable to fill.</param>
      /// <param name="schemaType">
      /// One of the System.Data.SchemaType values that specify how to configure the
      /// schema.
      /// </param>
      /// <returns> 
      /// A reference to a collection of System.Data.DataTable objects that were configured
      /// according to the System.Data.SchemaType provided.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override Cd.DataTable FillSchema(Cd.DataTable dataTable, Cd.SchemaType schemaType)
      {
         try
         {
            System.Data.DataTable dtReturn = _sqlitedataadapter.FillSchema((System.Data.DataTable)dataTable.InnerObject, (System.Data.SchemaType)schemaType);
            // A null provider result stays null instead of being wrapped.
            return dtReturn == null ? null : new Cd.DataTable(dtReturn);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Adds a System.Data.DataTable to the specified System.Data.DataSet and configures
      /// the schema to match that in the data source based on the specified System.Data.SchemaType.
      /// </summary>
      /// <param name="dataSet">Name of the System.Data.DataSet to fill.</param>
      /// <param name="schemaType">
      /// One of the System.Data.SchemaType values that specify how to configure the
      /// schema.
      /// </param>
      /// <param name="srcTable">
      /// The name of the source table to use for table mapping.
      /// </param>
      /// <returns> 
      /// An array of System.Data.DataTable objects that contains schema information
      /// returned from the data source.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override Cd.DataTable[] FillSchema(Cd.DataSet dataSet, Cd.SchemaType schemaType, string srcTable)
      {
         try
         {
            return _sqlitedataadapter.FillSchema((System.Data.DataSet)dataSet.InnerObject, (System.Data.SchemaType)schemaType, srcTable)
                .Cast<System.Data.DataTable>().Select(d => new Cd.DataTable(d)).ToArray();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the parameters set by the user when executing an SQL SELECT statement.
      /// </summary>
      /// <returns> 
      /// An array of System.Data.IDataParameter objects that contains
      /// the parameters set by the user.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override Cd.IDataParameter[] GetFillParameters()
      {
         try
         {
            // The select command's parameters, which the provider's own GetFillParameters would
            // return but cannot copy out, are each wrapped in this library's SQLiteParameter.
            // With no select command there are none.
            drSql.SQLiteCommand select = _sqlitedataadapter.SelectCommand;
            if (select == null) return new Cd.IDataParameter[0];
            return select.Parameters.Cast<drSql.SQLiteParameter>().Select(p => (Cd.IDataParameter)new SQLiteParameter(p)).ToArray();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted,
      /// updated, or deleted row in the specified array of System.Data.DataRow objects.
      /// </summary>
      /// <param name="dataRows">
      /// An array of System.Data.DataRow objects used to update the data source.
      /// </param>
      /// <returns> 
      /// The number of rows successfully updated from the System.Data.DataRow array.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Update(Cd.DataRow[] dataRows)
      {
         try
         {
            // The rows are unwrapped element by element to System.Data.DataRow. A null element
            // throws before any row is sent.
            return _sqlitedataadapter.Update(dataRows.Select(r => (System.Data.DataRow)r.InnerObject).ToArray());
         }
         catch (global::System.Exception ex)
         {
            // The update paths log a message naming the operation instead of the generic provider
            // text.
            throw ex.LogAndProcessDataException("Unable to call the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the specified array of System.Data.DataRow objects");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted,
      /// updated, or deleted row in the specified System.Data.DataSet.
      /// </summary>
      /// <param name="dataSet">
      /// The name of the System.Data.DataSet to use to update the data source.
      /// </param>
      /// <returns> 
      /// The number of rows successfully updated from the System.Data.DataSet.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Update(Cd.DataSet dataSet)
      {
         try
         {
            // The provider runs the matching INSERT, UPDATE or DELETE command for each changed
            // row. The matching command must be set for every kind of change present.
            return _sqlitedataadapter.Update((System.Data.DataSet)dataSet.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Unable to call the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the specified System.Data.DataSet.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted,
      /// updated, or deleted row in the specified System.Data.DataTable from a System.Data.DataSet.
      /// </summary>
      /// <param name="dataTable">
      /// The name of the System.Data.DataTable to use to update the data source.
      /// </param>
      /// <returns> 
      /// The number of rows successfully updated from the System.Data.DataTable.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Update(Cd.DataTable dataTable)
      {
         try
         {
            return _sqlitedataadapter.Update((System.Data.DataTable)dataTable.InnerObject);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Unable to call the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the specified DataTable.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted,
      /// updated, or deleted row in the DataSet with the specified DataTable name.
      /// </summary>
      /// <param name="dataSet">
      /// The name of the DataSet  to use to update from.
      /// </param>
      /// <param name="srcTable">
      /// The name of the source table to use for table mapping.
      /// </param>
      /// <returns> 
      /// The number of rows successfully updated.
      /// </returns>
      //////////////////////////////////////////////////////////
      public override int Update(Cd.DataSet dataSet, string srcTable)
      {
         try
         {
            return _sqlitedataadapter.Update(
            (System.Data.DataSet)dataSet.InnerObject, srcTable);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Unable to call the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the DataSet with the specified DataTable name.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Handles the FillError event
      /// </summary>
      //////////////////////////////////////////////////////////
      private void SQLite_FillError_EventHandler(object sender, System.Data.FillErrorEventArgs e)
      {
         // A local copy guards against a race with unsubscribe. Unlike the row events, the sender
         // is wrapped without a null check.
         Cd.FillErrorEventHandler carrier = _fillerror;
         if (carrier != null)
            carrier(new SQLiteDataAdapter((drSql.SQLiteDataAdapter)sender), new Cd.FillErrorEventArgs(e));
      }

      private Cd.FillErrorEventHandler _fillerror;
      public override event Cd.FillErrorEventHandler FillError
      {
         add
         {
            // The same locked add pattern as the row events keeps exactly one provider forwarder
            // while subscribers exist.
            lock (_sqlitedataadapter)
            {
               _fillerror += value;
               _sqlitedataadapter.FillError -= SQLite_FillError_EventHandler;
               _sqlitedataadapter.FillError += SQLite_FillError_EventHandler;
            }
         }
         remove
         {
            lock (_sqlitedataadapter)
            {
               _fillerror -= value;
               // The forwarder is detached only when the last FillError subscriber is gone.
               if(_fillerror == null)
                  _sqlitedataadapter.FillError -= SQLite_FillError_EventHandler;
            }
         }
      }
   }
}
