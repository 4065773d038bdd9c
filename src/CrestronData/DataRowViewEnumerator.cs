using System.Collections;

namespace Crestron.SimplSharp.CrestronData
{
	/// <summary>
	/// Wraps the underlying enumerator; each read of Current wraps the current row view anew.
	/// </summary>
	internal class DataRowViewEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;

		public object Current
		{
			get
			{
				return new DataRowView((global::System.Data.DataRowView)this._enumerator.Current);
			}
		}

		public DataRowViewEnumerator(IEnumerator en)
		{
			this._enumerator = en;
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
