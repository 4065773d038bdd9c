using System.Collections;

namespace Crestron.SimplSharp.CrestronData
{
	/// <summary>
	/// Wraps the underlying enumerator; each read of Current wraps the current setting anew.
	/// </summary>
	internal class DataViewSettingEnumerator : IEnumerator
	{
		private IEnumerator _enumerator;

		public object Current
		{
			get
			{
				return new DataViewSetting((global::System.Data.DataViewSetting)this._enumerator.Current);
			}
		}

		public DataViewSettingEnumerator(IEnumerator en)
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
