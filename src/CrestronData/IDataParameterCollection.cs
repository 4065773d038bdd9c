using System.Collections;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    /// <summary>
    /// Parameter collection abstraction; InnerObject exposes the wrapped engine collection.
    /// </summary>
    public interface IDataParameterCollection : IList
    {
        object InnerObject { get; }
        object this[string parameterName] { get; set; }
        bool Contains(string parameterName);
        int IndexOf(string parameterName);
        void RemoveAt(string parameterName);
    }
}
