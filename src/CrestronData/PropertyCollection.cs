/*
 * A Hashtable that can be built as a copy of a System.Data PropertyCollection.
 */
namespace Crestron.SimplSharp.CrestronData
{
	public class PropertyCollection : System.Collections.Hashtable
	{
		internal PropertyCollection(System.Data.PropertyCollection pc)
			: base(pc)
		{
		}

		public PropertyCollection()
			: base()
		{
		}
	}
}
