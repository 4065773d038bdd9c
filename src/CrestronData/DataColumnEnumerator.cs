/*
 * Adapts an inner column enumerator so that iteration yields the collection's cached DataColumn
 * wrappers. MoveNext and Reset go straight to the inner enumerator, and each read of Current maps
 * through the collection's dictionary.
 */
using System.Collections;

namespace Crestron.SimplSharp.CrestronData
{
	internal class DataColumnEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;

		private DataColumnCollection _collection;

		public object Current
		{
			get
			{
                return this._collection.RetrieveColumnFromDictionary((global::System.Data.DataColumn)this._enumerator.Current);
			}
		}

		public DataColumnEnumerator(IEnumerator en, DataColumnCollection c)
		{
			this._enumerator = en;
			this._collection = c;
		}

		public bool MoveNext()
		{
			return this._enumerator.MoveNext();
		}

		public void Reset()
		{
			this._enumerator.Reset();
		}
	}
}
