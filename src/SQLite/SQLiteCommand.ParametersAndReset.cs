using System;
using drSql = System.Data.SQLite;
using Cd = Crestron.SimplSharp.CrestronData;
using CdCommon = Crestron.SimplSharp.CrestronData.Common;
using static Crestron.SimplSharp.CrestronData.SystemExceptionExtensions;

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
   public sealed partial class SQLiteCommand : CdCommon.DbCommand
   {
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
            // The Transaction setter maps a null trans to no transaction.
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
      /// <summary>
      /// Reset the command and its parameters
      /// </summary>
      //////////////////////////////////////////////////////////
      public void Reset()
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
      /// <summary>
      /// Creates a new command that is an exact copy of this command.
      /// </summary>
      /// <returns> A new command that is an exact copy of this command. </returns>
      //////////////////////////////////////////////////////////
      public Cd.IDbCommand CreateDbCommand()
      {
         // Wraps the same provider command rather than a copy, so changes through either wrapper
         // affect both.
         return new SQLiteCommand(_sqlitecommand);
      }
   }
}
