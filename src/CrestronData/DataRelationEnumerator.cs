/*
 * Wraps an inner relation enumerator so that each read of Current returns the collection's cached
 * DataRelation wrapper, creating one on first visit. MoveNext and Reset pass straight to the inner
 * enumerator.
 */
using System.Collections;

namespace Crestron.SimplSharp.CrestronData
{
	internal class DataRelationEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;

		private DataRelationCollection _collection;

		public object Current
		{
			get
			{
                return this._collection.RetrieveRelationFromDictionary((global::System.Data.DataRelation)this._enumerator.Current);
			}
		}

		public DataRelationEnumerator(IEnumerator en, DataRelationCollection c)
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
