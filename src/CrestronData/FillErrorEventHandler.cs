/*
 * Declares the handler signature for fill-error events carrying FillErrorEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void FillErrorEventHandler(object sender, FillErrorEventArgs e);
}
