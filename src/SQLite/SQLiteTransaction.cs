using System;
using drSql = System.Data.SQLite;
using Cd = Crestron.SimplSharp.CrestronData;
using CdCommon = Crestron.SimplSharp.CrestronData.Common;
using static Crestron.SimplSharp.CrestronData.SystemExceptionExtensions;

namespace Crestron.SimplSharp.SQLite
{
   //////////////////////////////////////////////////////////
   /// <summary>
   /// Represents a Transaction to be made in the SQLite database.
   /// </summary>
   /// <example> 
   /// 
   /// string connectionString = "Data Source=" + CrestronIO.Directory.GetApplicationDirectory() + "\\Database1.db;Version=3;New=False;Compress=True";
   /// 
   /// using (SQLiteConnection conn = new SQLiteConnection(connectionString))
   ///{
   ///   conn.Open();
   ///   using (SQLiteTransaction transaction = conn.BeginTransaction())
   ///   {
   ///      using (SQLiteCommand cmdCommit = new SQLiteCommand("", conn, transaction, null))
   ///      {
   ///        cmdCommit.CommandText = "INSERT INTO PERSON([FirstName],[LastName],[AVIndex],[Age]) values('Zoombie', 'LastName', 1, 1);";
   ///        cmdCommit.ExecuteNonQuery();
   ///        cmdCommit.CommandText = "UPDATE Person SET [temp]='first';";
   ///        cmdCommit.ExecuteNonQuery();
   ///        transaction.Commit();
   ///      }
   ///   }
   ///   conn.Close();
   ///}  
   /// 
   /// 
   /// </example>
   //////////////////////////////////////////////////////////
   public sealed class SQLiteTransaction : CdCommon.DbTransaction
   {
      /// <summary>
      /// The wrapped provider transaction. Commit, Rollback and the properties all forward to it.
      /// </summary>
      internal drSql.SQLiteTransaction _sqlitetransaction;

      internal override object InnerObject
      {
         get { return _sqlitetransaction; }
         set { _sqlitetransaction = (drSql.SQLiteTransaction)value; }
      }
      /// <summary>
      /// Wraps an existing provider transaction without copying it. Connection and command wrappers
      /// use it to return transactions they hold.
      /// </summary>
      internal SQLiteTransaction(drSql.SQLiteTransaction tran)
      {
         _sqlitetransaction = tran;
      }
      //////////////////////////////////////////////////////////
      // Free unmanaged resources when not garbage collected
      //////////////////////////////////////////////////////////
      protected override void Dispose(bool disposing)
      {
         // Disposal is a no-op when no transaction is wrapped.
         if (_sqlitetransaction != null)
            _sqlitetransaction._dispose(disposing);
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Permanently commits the transaction.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override void Commit()
      {
         try
         {
            // Failures such as committing a transaction that has already finished are logged and
            // rethrown as processed exceptions.
            _sqlitetransaction.Commit();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the SQLite Connection associated with the transaction.
      /// </summary>
      //////////////////////////////////////////////////////////
      public SQLiteConnection Connection
      {
         get
         {
            // Each read returns a new connection wrapper over the provider connection, not the
            // wrapper that began the transaction.
            return new SQLiteConnection(_sqlitetransaction.Connection);
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Specifies the IsolationLevel for this transaction.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override Cd.IsolationLevel IsolationLevel
      {
         get
         {
            // Cast by numeric value, so the provider's IsolationLevel and the platform type must
            // share member values.
            return (Cd.IsolationLevel)_sqlitetransaction.IsolationLevel;
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Roll back a transaction from a pending state.
      /// </summary>
      //////////////////////////////////////////////////////////
      public override void Rollback()
      {
         try
         {
            // Goes through the same log-and-rethrow path as Commit.
            _sqlitetransaction.Rollback();
         }
         catch (global::System.Exception ex)
         {
            throw ex.LogAndProcessDataException("Exception in SQLite Data Provider."); 
         }
      }
      //////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the database connection when overridden in a derived class.
      /// </summary>
      //////////////////////////////////////////////////////////
      protected internal override CdCommon.DbConnection DbConnection
      {
         get
         {
            // Builds a new wrapper on every read, the same as the public Connection property.
            return new SQLiteConnection(_sqlitetransaction.Connection);
         }
      }
   }
}
