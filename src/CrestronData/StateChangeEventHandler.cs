/*
 * Declares the handler signature for state-change events carrying StateChangeEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void StateChangeEventHandler(object sender, StateChangeEventArgs e);
}
