/*
 * Declares the handler signature for column-change events carrying DataColumnChangeEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void DataColumnChangeEventHandler(object sender, DataColumnChangeEventArgs e);
}
