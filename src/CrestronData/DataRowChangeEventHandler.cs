/*
 * Declares the handler signature for row-change events carrying DataRowChangeEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void DataRowChangeEventHandler(object sender, DataRowChangeEventArgs e);
}
