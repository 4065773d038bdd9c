/*
 * Adapts a System.Data.IDbCommand to this namespace's IDbCommand interface, forwarding text,
 * timeout, type and execution calls. Connection, transaction, parameter and reader values are
 * wrapped as they cross over. Getters wrap inner objects in the matching Impl types, and setters
 * unwrap them through InnerObject. Command type, row source and behavior enums are cast in each
 * direction. Dispose passes through to the inner command.
 */
using System;
using System.Data;
using System.Data.SQLite;

using SharpCT.IO;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronDataStoreV2;
using System.Data.Common;

namespace Crestron.SimplSharp.CrestronData
{
	internal sealed class IDbCommandImpl : IDbCommand, System.IDisposable
	{
		internal System.Data.IDbCommand _idbcommand;

		public object InnerObject {
			get { return _idbcommand; }
		}

		internal IDbCommandImpl(System.Data.IDbCommand dbc) { _idbcommand = dbc; }

		public System.String CommandText {
			get { return _idbcommand.CommandText; }
			set { _idbcommand.CommandText = value; }
		}

		public System.Int32 CommandTimeout {
			get { return _idbcommand.CommandTimeout; }
			set { _idbcommand.CommandTimeout = value; }
		}

		public CommandType CommandType {
			get { return (CommandType)_idbcommand.CommandType; }
			set { _idbcommand.CommandType = (System.Data.CommandType)value; }
		}

		public IDbConnection Connection {
			get {
				System.Data.IDbConnection connection = _idbcommand.Connection;
				
				return connection == null ? null : new IDbConnectionImpl(connection);
			}
			// A null connection clears the inner one. Otherwise the value's InnerObject must be a
			// System.Data.IDbConnection, or the cast throws.
			set { _idbcommand.Connection = (value == null ? null : (System.Data.IDbConnection)value.InnerObject); }
		}

		public IDataParameterCollection Parameters {
			// Each read makes a new collection wrapper over the same inner parameters.
			get { return new IDataParameterCollectionImpl(_idbcommand.Parameters); }
		}

		public IDbTransaction Transaction {
			get {
				System.Data.IDbTransaction transaction = _idbcommand.Transaction;
				
				return transaction == null ? null : new IDbTransactionImpl(transaction);
			}
			// Same rules as Connection: null clears the inner transaction, and any other value is
			// unwrapped by cast.
			set { _idbcommand.Transaction = (value == null ? null : (System.Data.IDbTransaction)value.InnerObject); }
		}

		public UpdateRowSource UpdatedRowSource {
			get { return (UpdateRowSource)_idbcommand.UpdatedRowSource; }
			set { _idbcommand.UpdatedRowSource = (System.Data.UpdateRowSource)value; }
		}

		public void Cancel() { _idbcommand.Cancel(); }
		public IDbDataParameter CreateParameter() { return new IDbDataParameterImpl(_idbcommand.CreateParameter()); }
		public System.Int32 ExecuteNonQuery() { return _idbcommand.ExecuteNonQuery(); }
		/// <summary>
		/// Each call runs the command and wraps the resulting inner reader in IDataReaderImpl.
		/// </summary>
		public IDataReader ExecuteReader() { return new IDataReaderImpl(_idbcommand.ExecuteReader()); }
		public IDataReader ExecuteReader(CommandBehavior behavior) { return new IDataReaderImpl(_idbcommand.ExecuteReader((System.Data.CommandBehavior)behavior)); }
		public System.Object ExecuteScalar() { return _idbcommand.ExecuteScalar(); }
		public void Prepare() { _idbcommand.Prepare(); }
		public void Dispose() { _idbcommand.Dispose(); }

	}
}
