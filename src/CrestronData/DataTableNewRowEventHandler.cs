/*
 * Declares the handler signature for new-row events carrying DataTableNewRowEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void DataTableNewRowEventHandler(object sender, DataTableNewRowEventArgs e);
}
