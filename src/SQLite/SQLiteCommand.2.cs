using System;
using drSql = System.Data.SQLite;
using Cdt = Crestron.SimplSharp.CrestronData.Target;
using Cd = Crestron.SimplSharp.CrestronData;
using CdCommon = Crestron.SimplSharp.CrestronData.Common;

namespace Crestron.SimplSharp.SQLite
{
   //////////////////////////////////////////////////////////
   /// <summary> Represents a SQL statement to execute against a SQLite database. </summary>
   /// <example> 
   /// <code language="">
   /// 
   /// SQLiteCommand cmd = new SQLiteCommand("SELECT *, count(*) FROM Person ORDER BY LastName DESC;");
   /// cmd.Connection = conn;
   /// SQLiteDataReader r = cmd.ExecuteReader();
   /// while(r.Read())
   ///     CrestronConsole.PrintLine("Last Name: " + r[r.GetOrdinal("LastName")] + ", First Name:" + r["FirstName"]);
   /// 
   /// </code>
   /// </example>
   //////////////////////////////////////////////////////////
   public sealed class SQLiteCommand : CdCommon.DbCommand
   {
      /// <summary>
      /// The wrapped provider command. Every member of this class forwards to it, so it must be set
      /// before any other member is used.
      /// </summary>
      internal drSql.SQLiteCommand _sqlitecommand;

      /// <summary>
      /// Gives the other wrappers in this library access to the wrapped provider object. The setter
      /// casts, so assigning anything other than a provider SQLiteCommand throws
      /// InvalidCastException.
      /// </summary>
      internal override object InnerObject
      {
         get { return _sqlitecommand; }
         set { _sqlitecommand = (drSql.SQLiteCommand)value; }
      }
      /// <summary>
      /// Wraps an existing provider command without copying it. Other wrappers use it to hand back
      /// a command they already hold.
      /// </summary>
      internal SQLiteCommand(drSql.SQLiteCommand cmd)
      {
         _sqlitecommand = cmd;
      }
      //////////////////////////////////////////////////////////
      /// <summary> Construct SQL command </summary>
      /// <example> 
      /// <code language="">
      ///
      /// SQLiteCommand cmd = new SQLiteCommand("Create table IF NOT EXISTS MyTable('Key' INTEGER, 'Value' INTEGER)"); 
      /// </code>
      /// </example>
      //////////////////////////////////////////////////////////
      public SQLiteCommand()
      {
         // Provider exceptions are logged and rethrown through LogAndProcessDataException, so
         // callers see the processed exception rather than the raw one.
         try
         {
            _sqlitecommand = new drSql.SQLiteCommand();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary> Construct SQL command taking SQL string as input </summary>
      /// <param name="sqltext"> SQL statement to execute</param>
      /// <example> 
      /// <code language="">
      ///
      /// SQLiteCommand cmd = new SQLiteCommand("SELECT *, count(*) FROM Person ORDER BY LastName DESC;");
      /// cmd.Connection = conn;
      /// SQLiteDataReader r = cmd.ExecuteReader();
      /// while(r.Read())
      ///     CrestronConsole.PrintLine("Last Name: " + r[r.GetOrdinal("LastName")] + ", First Name:" + r["FirstName"]);
      /// </code>
      /// </example>
      //////////////////////////////////////////////////////////
      public SQLiteCommand(string sqltext)
      {
         // The SQL text is only stored here. Syntax errors surface at execution, not at
         // construction.
         try
         {
            _sqlitecommand = new drSql.SQLiteCommand(sqltext);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <param name="sqltext" />
      /// <param name="conn" />
      /// <param name="trans" />
      /// <param name="dbParam"></param>
      //////////////////////////////////////////////////////////	
      public SQLiteCommand(string sqltext, SQLiteConnection conn, SQLiteTransaction trans, Cd.IDataParameter[] dbParam)
      {
         try
         {
            // The inner command must exist first, because the property setters below write through
            // to it.
            _sqlitecommand = new drSql.SQLiteCommand();
            CommandText = sqltext;
            // The Connection setter dereferences conn, so a null conn fails here and is reported
            // through the catch below.
            Connection = conn;
            // The Transaction setter dereferences trans in the same way, so trans must not be null
            // either.
            Transaction = trans;

            // A null parameter array means no parameters. Each element is added in order through
            // the Parameters wrapper.
            if (dbParam != null)
               foreach (Cd.IDataParameter d in dbParam)
                  Parameters.Add(d);
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      // Free unmanaged resources when not garbage collected
      //////////////////////////////////////////////////////////
      protected override void Dispose(bool disposing)
      {
         // Disposing twice, or disposing a wrapper whose inner command was never created, does
         // nothing beyond this null check.
         if (_sqlitecommand != null)
            _sqlitecommand._dispose(disposing);
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Reset the command and its parameters
      /// </summary>
      //////////////////////////////////////////////////////////
      public override void Reset()
      {
         // Unlike the property accessors, this call goes through the same log-and-rethrow path as
         // execution.
         try
         {
            _sqlitecommand.Reset();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }

      //////////////////////////////////////////////////////////
      /// <summary> get SQL statement to execute </summary>
      //////////////////////////////////////////////////////////
      public override string CommandText
      {
         get
         {
            return _sqlitecommand.CommandText;
         }
         set
         {
            _sqlitecommand.CommandText = value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary> get or set the database connection </summary>
      //////////////////////////////////////////////////////////
      public override Cd.IDbConnection Connection
      {
         get
         {
            // Each read builds a new wrapper around the provider connection. Two reads return
            // different objects, so compare the objects they wrap rather than the wrappers.
            return new SQLiteConnection(_sqlitecommand.Connection);
         }
         set
         {
            // Only wrappers that expose a provider SQLiteConnection through InnerObject are
            // accepted. Any other type throws InvalidCastException, and null throws
            // NullReferenceException.
            _sqlitecommand.Connection = (drSql.SQLiteConnection)(value.InnerObject);
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the command timeout
      /// </summary>
      //////////////////////////////////////////////////////////
      public override int CommandTimeout
      {
         get { return _sqlitecommand.CommandTimeout; }
         set { _sqlitecommand.CommandTimeout = value; }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets a value wether the Command object is valid.
      /// </summary>
      //////////////////////////////////////////////////////////
      public bool IsValid
      {
         get
         {
            // Read straight from the provider command, without the log-and-rethrow wrapping.
            return _sqlitecommand.IsValid;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary> Execute the SQL as non query </summary>
      /// <returns> Number of affected records </returns>
      //////////////////////////////////////////////////////////
      public override int ExecuteNonQuery()
      {
         try
         {
            // Returns the provider's affected-row count unchanged.
            return _sqlitecommand.ExecuteNonQuery();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary> Execute the SQL as scalar </summary>
      /// <returns> Scalar output </returns>
      //////////////////////////////////////////////////////////
      public override object ExecuteScalar()
      {
         try
         {
            return _sqlitecommand.ExecuteScalar();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>Execute SQL as reader</summary>
      /// <returns> SQLite DataReader </returns>
      /// <example> 
      /// <code language="">
      ///
      /// SQLiteCommand cmd = new SQLiteCommand("SELECT *, count(*) FROM Person ORDER BY LastName DESC;");
      /// cmd.Connection = conn;
      /// SQLiteDataReader r = cmd.ExecuteReader();
      /// while(r.Read())
      ///     CrestronConsole.PrintLine("Last Name: " + r[r.GetOrdinal("LastName")] + ", First Name:" + r["FirstName"]);
      /// </code>
      /// </example>    
      //////////////////////////////////////////////////////////
      new public SQLiteDataReader ExecuteReader()
      {
         try
         {
            // The returned reader wraps the provider reader. The command's connection must already
            // be open when this runs.
            return new SQLiteDataReader(_sqlitecommand.ExecuteReader());
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>Execute SQL as reader</summary>
      /// <param name="behavior"></param>
      /// <returns> SQLite DataReader </returns>
      //////////////////////////////////////////////////////////
      new public SQLiteDataReader ExecuteReader(Cd.CommandBehavior behavior)
      {
         try
         {
            // The platform's CommandBehavior is cast to System.Data.CommandBehavior by numeric
            // value, so the two enums must share the same member values.
            return new SQLiteDataReader(_sqlitecommand.ExecuteReader((System.Data.CommandBehavior)behavior));
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the DataParameterCollection
      /// </summary>
      //////////////////////////////////////////////////////////
      public SQLiteParameterCollection Parameters
      {
         get
         {
            // A fresh collection wrapper is built on each read, but additions go to the same
            // provider collection. A parameter added through one read is visible through the next.
            return new SQLiteParameterCollection(_sqlitecommand.Parameters);
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the SQLiteTransaction used by this command.
      /// </summary>
      //////////////////////////////////////////////////////////
      public SQLiteTransaction Transaction
      {
         get
         {
            // A new wrapper is returned on every read, and it wraps whatever the provider holds,
            // including null when no transaction is set.
            return new SQLiteTransaction(_sqlitecommand.Transaction);
         }
         set
         {
            // The value must not be null and must wrap a provider SQLiteTransaction.
            _sqlitecommand.Transaction = (drSql.SQLiteTransaction)(value.InnerObject);
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the command type
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.CommandType CommandType
      {
         get
         {
            // Cast by numeric value between the platform and System.Data enums in both directions.
            return (Cd.CommandType)_sqlitecommand.CommandType;
         }
         set
         {
            _sqlitecommand.CommandType = (System.Data.CommandType)value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the DataReader contained in progress.
      /// </summary>
      //////////////////////////////////////////////////////////
      protected internal override CdCommon.DbDataReader DbDataReader
      {
         get
         {
            // Each read builds a new reader wrapper around the provider's current reader.
            return new SQLiteDataReader(_sqlitecommand.DataReader);
         }
         set
         {
            // The value must wrap a provider SQLiteDataReader, or the cast throws.
            _sqlitecommand.DataReader = (drSql.SQLiteDataReader)value.InnerObject;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets the SQLiteTransaction used by this command.
      /// </summary>
      //////////////////////////////////////////////////////////
      protected override CdCommon.DbTransaction DbTransaction
      {
         get
         {
            // Goes through the public Transaction getter, so the result is always a newly built
            // wrapper.
            return (CdCommon.DbTransaction)Transaction;
         }
         set
         {
            // Only this library's transaction type is accepted. A transaction wrapper from another
            // provider is rejected with ArgumentException instead of failing inside the cast.
            if (value is SQLiteTransaction)
               Transaction = (SQLiteTransaction)value;
            else
               throw new global::System.ArgumentException("Argument must be SQLiteTransaction.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the SQLiteParameterCollection
      /// </summary>
      //////////////////////////////////////////////////////////
      protected override CdCommon.DbParameterCollection DbParameterCollection
      {
         get
         {
            // Returns a new wrapper over the same provider parameter collection.
            return Parameters;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets a value indicating whether the command object should be visible in a designer.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override bool DesignTimeVisible
      {
         get { return _sqlitecommand.DesignTimeVisible; }
         set { _sqlitecommand.DesignTimeVisible = value; }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets or sets how command results are applied to the System.Data.DataRow when used by the System.Data.IDataAdapter.Update(System.Data.DataSet)
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.UpdateRowSource UpdatedRowSource
      {
         get
         {
            // Cast by numeric value between the two UpdateRowSource enums.
            return (Cd.UpdateRowSource)_sqlitecommand.UpdatedRowSource;
         }
         set
         {
            _sqlitecommand.UpdatedRowSource = (System.Data.UpdateRowSource)value;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Creates a new command that is an exact copy of this command.
      /// </summary>
      /// <returns> A new command that is an exact copy of this command. </returns>
      //////////////////////////////////////////////////////////
      public override object Clone()
      {
         try
         {
            // The provider's own clone is returned, not a wrapper. Callers receive a provider
            // SQLiteCommand, not this class.
            return _sqlitecommand.Clone();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider.");
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Creates a new command that is an exact copy of this command.
      /// </summary>
      /// <returns> A new command that is an exact copy of this command. </returns>
      //////////////////////////////////////////////////////////
      public override Cd.IDbCommand CreateDbCommand()
      {
         // Wraps the same provider command rather than a copy, so changes through either wrapper
         // affect both.
         return new SQLiteCommand(_sqlitecommand);
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Creates a new instance of a <see cref="System.Data.IDataParameter"/> object. 
      /// </summary>
      /// <returns> A <see cref="System.Data.IDataParameter"/> object. </returns>
      //////////////////////////////////////////////////////////
      new public SQLiteParameter CreateParameter()
      {
         // The parameter is created by the provider command and wrapped, but it is not added to
         // Parameters.
         return new SQLiteParameter(_sqlitecommand.CreateParameter());
      }
   }
}
