/*
 * Declares the handler signature for table-clear events carrying DataTableClearEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void DataTableClearEventHandler(object sender, DataTableClearEventArgs e);
}
