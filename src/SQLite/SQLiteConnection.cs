/*
 * Wraps a System.Data.SQLite connection behind the Crestron DbConnection API. Most members forward
 * to the single library connection held in _sqliteconnection, and rethrow any library exception
 * through LogAndProcessDataException, so callers see whatever exception that helper returns. The
 * string constructor rewrites the Data Source path with AdjustPathForMono before the library sees
 * it. Open and OpenAndReturn run IsDataSourceValid first, which rejects empty sources, FullUri,
 * in-memory databases and hidden directories. Each event keeps its own delegate field and attaches
 * one forwarding handler to the matching library event, wrapping the library sender and arguments
 * in Crestron types on every raise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronData;
using Crestron.SimplSharp.CrestronData.Common;
using Crestron.SimplSharp.CrestronIO;
using System.Data.SQLite;
using crestronSQLData = Crestron.SimplSharp.CrestronData;

namespace Crestron.SimplSharp.SQLite
{
	/// <summary>
	/// Every wrapper owns one library connection. Event senders and backup callbacks get new
	/// wrapper objects around the library connection, so a handler cannot compare its sender by
	/// reference with the wrapper it subscribed on.
	/// </summary>
	public sealed class SQLiteConnection : DbConnection, ICloneable
	{
		/// <summary>
		/// Other wrapper types reach the library connection through this property. The setter
		/// casts, so a non-null value of any other type throws InvalidCastException, while null is
		/// stored as is.
		/// </summary>
		internal override object InnerObject
		{
			get
			{
				return _sqliteconnection;
			}
			set
			{
				_sqliteconnection = (System.Data.SQLite.SQLiteConnection)value;
			}
		}
		
		internal System.Data.SQLite.SQLiteConnection _sqliteconnection;

		/// <summary>
		/// Wraps an existing library connection without copying or checking it. Clone,
		/// OpenAndReturn and the event forwarders use it to hand library objects back as wrappers.
		/// </summary>
		internal SQLiteConnection(System.Data.SQLite.SQLiteConnection conn)
		{
			_sqliteconnection = conn;
		}
		
		public SQLiteConnection()
		{
			try
			{
					_sqliteconnection = new System.Data.SQLite.SQLiteConnection();
				
			} catch (Exception ex)
			{
				// The helper's return value is the exception thrown here, so the original library
				// exception reaches callers only in the form that helper gives it.
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public SQLiteConnection(string connectionString) : this(connectionString, false)
		{

		}
		/// <summary>
		/// The connection string is rebuilt segment by segment on ';'. For example, "Data Source =
		/// db.sqlite;Version=3" becomes "Data Source=X; Version=3; ", where X is db.sqlite after
		/// AdjustPathForMono. Every other segment, including an empty one after a trailing ';', is
		/// appended verbatim with "; ".
		/// </summary>
		public SQLiteConnection(string connectionString, bool parseViaFramework)
		{
			string sTemp = "";
			// The null check must come before Split, which would otherwise throw
			// NullReferenceException without naming the argument.
			if (connectionString == null)
			{
				throw new ArgumentNullException("connectionString");
			}
			string[] splitValues = connectionString.Split(';');
			foreach (string splitValue in splitValues)
			{
				// The match is on the start of the segment and ignores case, so "data source=..."
				// is rewritten. A segment with leading spaces before the key does not match and
				// passes through unchanged, without path adjustment.
				if (splitValue.StartsWith("data source", StringComparison.OrdinalIgnoreCase))
				{
					string DataSource = string.Empty;
					// Only the piece after the first '=' becomes the value; with no '=' the value
					// stays empty.
					string[] splitNext = splitValue.Split('=');
					if (splitNext.Length > 1)
					{
						DataSource = splitNext[1].Trim();
					}
					// An empty value skips path adjustment but is still written as "Data Source=;
					// ". Open then rejects it in IsDataSourceValid, unless a Uri key supplies the
					// path.
					if (DataSource != string.Empty)
						Crestron.SimplSharp.CrestronIO.Program0HiddenDirAndFileSystemHandling.AdjustPathForMono(ref DataSource);
					sTemp += string.Format("Data Source={0}; ", DataSource);
				}
				else
				{
					sTemp = sTemp + splitValue + "; ";
				}
			}
			try
			{
				_sqliteconnection = new System.Data.SQLite.SQLiteConnection(sTemp, parseViaFramework);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		/// <summary>
		/// Hands the other wrapper's library connection to the library's copy constructor. A null
		/// argument fails on InnerObject inside the try, so it too comes out through
		/// LogAndProcessDataException.
		/// </summary>
		public SQLiteConnection(SQLiteConnection connection)
		{
			try
			{
					_sqliteconnection = new System.Data.SQLite.SQLiteConnection((System.Data.SQLite.SQLiteConnection)connection.InnerObject);
				
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}

		/// <summary>
		/// Static forwarder for the library's global Changed event. Copying _changed to a local
		/// first means a concurrent removal between the null check and the call cannot leave a null
		/// delegate to invoke.
		/// </summary>
		static void SQLite_Changed_EventHandler(object sender, System.Data.SQLite.ConnectionEventArgs e) {
			var handler = _changed;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new ConnectionEventArgs(e));
			
		}
		
		/// <summary>
		/// A single static delegate shared by all wrappers, guarded by _sync.
		/// </summary>
		static SQLiteConnectionEventHandler _changed;
		static object _sync = new object();
		public static event SQLiteConnectionEventHandler Changed
		{
			add
			{
				// Detaching before attaching keeps exactly one forwarder on the library event,
				// however many subscribers are added. Remove detaches it only once the last
				// subscriber is gone.
				lock (_sync)
				{
					_changed += value;
					System.Data.SQLite.SQLiteConnection.Changed -= SQLite_Changed_EventHandler;
					System.Data.SQLite.SQLiteConnection.Changed += SQLite_Changed_EventHandler;
				}
			}
			remove
			{
				lock (_sync)
				{
					_changed -= value;
					if (_changed == null) System.Data.SQLite.SQLiteConnection.Changed -= SQLite_Changed_EventHandler;
				}
			}
		}
		
		/// <summary>
		/// The library's callback is adapted by wrapping its source and destination connections in
		/// new wrappers on every call; a null callback stays null, for no progress calls. The
		/// destination must be one of these wrappers, because its InnerObject is cast straight to
		/// the library type.
		/// </summary>
		public void BackupDatabase(SQLiteConnection destination, string destinationName, string sourceName, int pages, SQLiteBackupCallback callback, int retryMilliseconds)
		{
			// There is no try block here, so library exceptions from the backup reach the caller
			// unchanged.
			_sqliteconnection.BackupDatabase((System.Data.SQLite.SQLiteConnection)destination.InnerObject, destinationName, sourceName, pages, callback == null ? null : (_source, _sourceName, _destination, _destinationName, _pages, _remainingPages, _totalPages, _retry) => callback(new SQLiteConnection(_source), _sourceName, new SQLiteConnection(_destination), _destinationName, _pages, _remainingPages, _totalPages, _retry), retryMilliseconds);
		}
		public int ClearTypeMappings()
		{
			try
			{
				return _sqliteconnection.ClearTypeMappings();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public Dictionary<string, object> GetTypeMappings()
		{
			try
			{
				return _sqliteconnection.GetTypeMappings();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public int AddTypeMapping(string typeName, DbType dataType, bool primary)
		{
			try
			{
				// The enum cast converts by underlying numeric value, so each Crestron DbType
				// member must have the same number as its System.Data counterpart.
				return _sqliteconnection.AddTypeMapping(typeName, (System.Data.DbType)dataType, primary);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}

		protected override void Dispose(bool disposing)
		{
			// A wrapper whose inner connection is null is skipped, so Dispose does not throw in
			// that case. Otherwise the disposing flag is passed straight to the library.
			if (_sqliteconnection != null)
			{
				_sqliteconnection._dispose(disposing);
			}
		}

		public override int ConnectionTimeout
		{
			get
			{
				try
				{
					return _sqliteconnection.ConnectionTimeout;
				} catch (Exception ex)
				{
					throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
				}
			}
		}
		public object Clone()
		{
			try
			{
					// The library clone is wrapped in a fresh wrapper whose instance event fields
					// start empty. Subscriptions to this wrapper's events therefore do not carry
					// over, while the static Changed event stays shared.
					return new SQLiteConnection((System.Data.SQLite.SQLiteConnection)_sqliteconnection.Clone());
				
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		/// <summary>
		/// IsDatabasePathValid throws SecurityException for a path in a hidden directory. The empty
		/// using block opens and at once closes the stream, leaving only the file that File.Create
		/// produced.
		/// </summary>
		public static void CreateFile(string databaseFileName)
		{
			if (!IsDatabasePathValid(databaseFileName))
			{
				throw new SQLiteException(string.Format("Invalid Database Path: {0}", databaseFileName));
			}
			using (FileStream fileStream = File.Create(databaseFileName))
			{
			}
		}
		public SQLiteTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			try
			{
				// The isolation level is cast by numeric value, like the other enum casts here,
				// and the library transaction is wrapped before it is returned.
				return new SQLiteTransaction(_sqliteconnection.BeginTransaction((System.Data.IsolationLevel)isolationLevel));
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public SQLiteTransaction BeginTransaction()
		{
			try
			{
				return new SQLiteTransaction(_sqliteconnection.BeginTransaction());
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}

		public override void ChangeDatabase(string databaseName)
		{
			try
			{
				_sqliteconnection.ChangeDatabase(databaseName);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public override void Close()
		{
			try
			{
				_sqliteconnection.Close();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		/// <summary>
		/// The getter returns the string rebuilt by the constructor, not the caller's original. The
		/// setter passes its value straight through, with no AdjustPathForMono rewrite.
		/// </summary>
		public override string ConnectionString
		{
			get
			{
				return _sqliteconnection.ConnectionString;
			}
			set
			{
				_sqliteconnection.ConnectionString = value;
			}
		}
		public SQLiteCommand CreateCommand()
		{
			try
			{
				return new SQLiteCommand(_sqliteconnection.CreateCommand());
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public override string DataSource
		{
			get
			{
				return _sqliteconnection.DataSource;
			}
		}
		public override string Database
		{
			get
			{
				return _sqliteconnection.Database;
			}
		}
		public void EnableExtensions(bool enable)
		{
			// This forwards without a try block, unlike LoadExtension, so library exceptions
			// propagate unchanged.
			_sqliteconnection.EnableExtensions(enable);
		}
		public void LoadExtension(string fileName)
		{
			try
			{
				_sqliteconnection.LoadExtension(fileName);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public void LoadExtension(string fileName, string procName)
		{
			try
			{
				_sqliteconnection.LoadExtension(fileName, procName);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}

		public override void Open()
		{
			// Validation runs outside the try, so its ArgumentException or SecurityException
			// reaches the caller directly rather than through LogAndProcessDataException.
			if (!IsDataSourceValid(_sqliteconnection.ConnectionString))
			{
				throw new SQLiteException(string.Format("Invalid Database Path: {0}", _sqliteconnection.ConnectionString));
			}
			try
			{
				_sqliteconnection.Open();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public SQLiteConnection OpenAndReturn()
		{
			// The same pre-open check as Open. The library's return value is wrapped in a new
			// wrapper, so the result is a different object from this one.
			if (!IsDataSourceValid(_sqliteconnection.ConnectionString))
			{
				throw new SQLiteException(string.Format("Invalid Database Path: {0}", _sqliteconnection.ConnectionString));
			}
			try
			{
				return new SQLiteConnection(_sqliteconnection.OpenAndReturn());
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public int DefaultTimeout
		{
			get
			{
				return _sqliteconnection.DefaultTimeout;
			}
			set
			{
				_sqliteconnection.DefaultTimeout = value;
			}
		}
		public bool ParseViaFramework
		{
			get
			{
				return _sqliteconnection.ParseViaFramework;
			}
			set
			{
				_sqliteconnection.ParseViaFramework = value;
			}
		}
		public SQLiteConnectionFlags Flags
		{
			get
			{
				return _sqliteconnection.Flags;
			}
			set
			{
				_sqliteconnection.Flags = value;
			}
		}
		public bool OwnHandle
		{
			get
			{
				return _sqliteconnection.OwnHandle;
			}
		}
		public override string ServerVersion
		{
			get
			{
				return _sqliteconnection.ServerVersion;
			}
		}
		public long LastInsertRowId
		{
			get
			{
				return _sqliteconnection.LastInsertRowId;
			}
		}
		public void Cancel()
		{
			try
			{
				_sqliteconnection.Cancel();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public int Changes
		{
			get
			{
				return _sqliteconnection.Changes;
			}
		}
		public bool AutoCommit
		{
			get
			{
				return _sqliteconnection.AutoCommit;
			}
		}
		public long MemoryUsed
		{
			get
			{
				return _sqliteconnection.MemoryUsed;
			}
		}
		public long MemoryHighwater
		{
			get
			{
				return _sqliteconnection.MemoryHighwater;
			}
		}
		public static void GetMemoryStatistics(ref IDictionary<string, long> statistics)
		{
			try
			{
				// The library fills the caller's dictionary through the ref parameter.
				System.Data.SQLite.SQLiteConnection.GetMemoryStatistics(ref statistics);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public void ReleaseMemory()
		{
			try
			{
				_sqliteconnection.ReleaseMemory();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public static SQLiteErrorCode ReleaseMemory(int nBytes, bool reset, bool compact, ref int nFree, ref bool resetOk, ref uint nLargest)
		{
			try
			{
				// The ref outputs nFree, resetOk and nLargest are filled by the library and pass
				// straight back to the caller.
				return System.Data.SQLite.SQLiteConnection.ReleaseMemory(nBytes, reset, compact, ref nFree, ref resetOk, ref nLargest);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public static SQLiteErrorCode SetMemoryStatus(bool value)
		{
			return System.Data.SQLite.SQLiteConnection.SetMemoryStatus(value);
		}
		public static string DefineConstants
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.DefineConstants;
			}
		}
		public static string SQLiteVersion
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.SQLiteVersion;
			}
		}
		public static string SQLiteSourceId
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.SQLiteSourceId;
			}
		}
		public static string SQLiteCompileOptions
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.SQLiteCompileOptions;
			}
		}
		public static string InteropVersion
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.InteropVersion;
			}
		}
		public static string InteropSourceId
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.InteropSourceId;
			}
		}
		public static string InteropCompileOptions
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.InteropCompileOptions;
			}
		}

		public static string ProviderVersion
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.ProviderVersion;
			}
		}
		public static string ProviderSourceId
		{
			get
			{
				return System.Data.SQLite.SQLiteConnection.ProviderSourceId;
			}
		}

		public override ConnectionState State
		{
			get
			{
				try
				{
					// Converted to the Crestron ConnectionState by numeric value.
					return (ConnectionState)_sqliteconnection.State;
				} catch (Exception ex)
				{
					throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
				}
			}
		}
		public SQLiteErrorCode Shutdown()
		{
			try
			{
				return _sqliteconnection.Shutdown();
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public static void Shutdown(bool directories, bool noThrow)
		{
			try
			{
				System.Data.SQLite.SQLiteConnection.Shutdown(directories, noThrow);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		/// <summary>
		/// The expression-bodied forwarders, including the password members below, have no try
		/// block, so library exceptions surface unchanged.
		/// </summary>
		public void SetExtendedResultCodes(bool bOnOff) => _sqliteconnection.SetExtendedResultCodes(bOnOff);
		public SQLiteErrorCode ResultCode() => _sqliteconnection.ResultCode();
		public SQLiteErrorCode ExtendedResultCode() => _sqliteconnection.ExtendedResultCode();
		public void LogMessage(SQLiteErrorCode iErrCode, string zMessage)
		{
			try
			{
				_sqliteconnection.LogMessage(iErrCode, zMessage);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public void LogMessage(int iErrCode, string zMessage)
		{
			try
			{
				_sqliteconnection.LogMessage(iErrCode, zMessage);
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public void ChangePassword(string newPassword) => _sqliteconnection.ChangePassword(newPassword);
		public void ChangePassword(byte[] newPassword) => _sqliteconnection.ChangePassword(newPassword);
		public void SetPassword(string databasePassword) => _sqliteconnection.SetPassword(databasePassword);
		public void SetPassword(byte[] databasePassword) => _sqliteconnection.SetPassword(databasePassword);
		public SQLiteErrorCode SetAvRetry(ref int count, ref int interval) => _sqliteconnection.SetAvRetry(ref count, ref interval);

		public override DataTable GetSchema()
		{
			try
			{
				// Each GetSchema overload wraps the library's DataTable in a Crestron DataTable.
				return new DataTable(_sqliteconnection.GetSchema());
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}

		public override DataTable GetSchema(string collectionName)
		{
			try
			{
				return new DataTable(_sqliteconnection.GetSchema(collectionName));
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			try
			{
				return new DataTable(_sqliteconnection.GetSchema(collectionName, restrictionValues));
			} catch (Exception ex)
			{
				throw crestronSQLData.SystemExceptionExtensions.LogAndProcessDataException(ex, "Exception in SQLite Data Provider.");
			}
		}
		/// <summary>
		/// These fields hold the subscribers of this wrapper only. Each is paired with one
		/// forwarding method attached to the matching event of _sqliteconnection.
		/// </summary>
		SQLiteAuthorizerEventHandler _authorize;
		SQLiteUpdateEventHandler _update;
		SQLiteCommitHandler _commit;
		SQLiteTraceEventHandler _trace;
		EventHandler _rollback;
		StateChangeEventHandler _statechange;
		
		/// <summary>
		/// Like the static forwarder, it copies the delegate before invoking it and wraps both
		/// sender and arguments in Crestron types.
		/// </summary>
		void SQLite_Authorizer_EventHandler(object sender, System.Data.SQLite.AuthorizerEventArgs e) {
			var handler = _authorize;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new AuthorizerEventArgs(e));
		}
		
		public event SQLiteAuthorizerEventHandler Authorize
		{
			add
			{
				// The instance events lock on the library connection object itself, so this lock
				// is shared with any other code that locks the same object. The detach-then-attach
				// step keeps exactly one forwarder attached.
				lock (_sqliteconnection)
				{
					_authorize += value;
					_sqliteconnection.Authorize -= SQLite_Authorizer_EventHandler;
					_sqliteconnection.Authorize += SQLite_Authorizer_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_authorize -= value;
					if (_authorize == null) _sqliteconnection.Authorize -= SQLite_Authorizer_EventHandler;
				}
			}
		}

		void SQLite_Update_EventHandler(object sender, System.Data.SQLite.UpdateEventArgs e) {
			var handler = _update;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new UpdateEventArgs(e));
		}
		
		public event SQLiteUpdateEventHandler Update
		{
			add
			{
				lock (_sqliteconnection)
				{
					_update += value;
					_sqliteconnection.Update -= SQLite_Update_EventHandler;
					_sqliteconnection.Update += SQLite_Update_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_update -= value;
					if (_update == null) _sqliteconnection.Update -= SQLite_Update_EventHandler;
				}
			}
		}

		void SQLite_Commit_EventHandler(object sender, System.Data.SQLite.CommitEventArgs e) {
			var handler = _commit;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new CommitEventArgs(e));
		}
		
		public event SQLiteCommitHandler Commit
		{
			add
			{
				lock (_sqliteconnection)
				{
					_commit += value;
					_sqliteconnection.Commit -= SQLite_Commit_EventHandler;
					_sqliteconnection.Commit += SQLite_Commit_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_commit -= value;
					if (_commit == null) _sqliteconnection.Commit -= SQLite_Commit_EventHandler;
				}
			}
		}

		void SQLite_Trace_EventHandler(object sender, System.Data.SQLite.TraceEventArgs e) {
			var handler = _trace;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new TraceEventArgs(e));
		}
		
		public event SQLiteTraceEventHandler Trace
		{
			add
			{
				lock (_sqliteconnection)
				{
					_trace += value;
					_sqliteconnection.Trace -= SQLite_Trace_EventHandler;
					_sqliteconnection.Trace += SQLite_Trace_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_trace -= value;
					if (_trace == null) _sqliteconnection.Trace -= SQLite_Trace_EventHandler;
				}
			}
		}
		
		void Data_RollBack_EventHandler(object sender, System.EventArgs e)
		{
			var handler = _rollback;
			// Unlike the other forwarders, a null sender is passed on as null, and the
			// System.EventArgs are passed through unwrapped.
			if (handler != null) handler((sender == null ? null : new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender)), e);
		}
		
		public event EventHandler RollBack
		{
			add
			{
				lock (_sqliteconnection)
				{
					_rollback += value;
					_sqliteconnection.RollBack -= Data_RollBack_EventHandler;
					_sqliteconnection.RollBack += Data_RollBack_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_rollback -= value;
					if (_rollback == null) _sqliteconnection.RollBack -= Data_RollBack_EventHandler;
				}
			}
		}
		
		void SQLite_StateChange_EventHandler(object sender, System.Data.StateChangeEventArgs e)
		{
			var handler = _statechange;
			if (handler != null) handler(new SQLiteConnection((System.Data.SQLite.SQLiteConnection)sender), new StateChangeEventArgs(e));
		}
		
		/// <summary>
		/// It overrides the base event but uses the same single-forwarder pattern, so subscribers
		/// are reached through the library's own StateChange event.
		/// </summary>
		public override event StateChangeEventHandler StateChange
		{
			add
			{
				lock(_sqliteconnection)
				{
					_statechange += value;
					_sqliteconnection.StateChange -= SQLite_StateChange_EventHandler;
					_sqliteconnection.StateChange += SQLite_StateChange_EventHandler;
				}
			}
			remove
			{
				lock (_sqliteconnection)
				{
					_statechange -= value;
					if (_statechange == null) _sqliteconnection.StateChange -= SQLite_StateChange_EventHandler;
				}
			}
		}
		
		/// <summary>
		/// The base class's protected paths reach these two factories. They wrap the library
		/// objects like the public methods do, but have no try block.
		/// </summary>
		protected internal override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new SQLiteTransaction(_sqliteconnection.BeginTransaction((System.Data.IsolationLevel)isolationLevel));
		}
		
		protected internal override DbCommand CreateDbCommand()
		{
			return new SQLiteCommand(_sqliteconnection.CreateCommand());
		}
		
		/// <summary>
		/// This override is empty, so a base-class call to OnStateChange raises nothing.
		/// Notifications come only through SQLite_StateChange_EventHandler.
		/// </summary>
		protected internal override void OnStateChange(StateChangeEventArgs stateChange) {
		}
		
		/// <summary>
		/// It returns true or throws, and never returns false. "Data Source" is tried first. If it
		/// is empty, "Uri" is used and mapped by MapUriPath. A FullUri-only string and a string
		/// with none of the three keys throw ArgumentException. For example, "Data Source=:MEMORY:"
		/// matches ":memory:" ignoring case and is rejected.
		/// </summary>
		internal static bool IsDataSourceValid(string connStr)
		{
			SortedList<string, string> connProperties = System.Data.SQLite.SQLiteConnection.ParseConnectionString(connStr);

			string dataSource = System.Data.SQLite.SQLiteConnection.FindKey(connProperties, "Data Source", null);
			if (String.IsNullOrEmpty(dataSource)) //This keyname can't be null, and must have a value!
			{
				dataSource = System.Data.SQLite.SQLiteConnection.FindKey(connProperties, "Uri", null);
				if (String.IsNullOrEmpty(dataSource))
				{
					dataSource = System.Data.SQLite.SQLiteConnection.FindKey(connProperties, "FullUri", null);
					if (String.IsNullOrEmpty(dataSource))
					{
						throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Data Source cannot be empty"));
					}
					else
					{
						throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
							"'FullUri' is not supported.  Use 'Data Source' or 'Uri' instead"));
					}
				}
				dataSource = System.Data.SQLite.SQLiteConnection.MapUriPath(dataSource);
			}

			bool inMemory = (String.Compare(dataSource, ":memory:", StringComparison.OrdinalIgnoreCase) == 0);

			if (!inMemory)
			{
				return IsDatabasePathValid(dataSource);
			}
			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "In-memory database is not supported."));
		}

		internal static bool IsDatabasePathValid(string pathStr)
		{
			// GetFullPath resolves a relative path against the current directory before the
			// hidden-directory check. A hidden directory raises a SecurityException with no
			// message, and any other path returns true.
			if (Crestron.SimplSharp.CrestronIO.Program0HiddenDirAndFileSystemHandling.IsDirHidden(System.IO.Path.GetFullPath(pathStr)))
			{
				throw new System.Security.SecurityException();
			}
			return true;
		}
		
	}
}
