/*
 * Declares the handler signature for merge-failure events carrying MergeFailedEventArgs.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public delegate void MergeFailedEventHandler(object sender, MergeFailedEventArgs e);
}
