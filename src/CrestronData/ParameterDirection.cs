/*
 * Mirrors System.Data.ParameterDirection, each member taking the framework value, so parameter
 * directions cast directly between the two enums.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum ParameterDirection
    {
        Input = Data.ParameterDirection.Input,
        Output = Data.ParameterDirection.Output,
        InputOutput = Data.ParameterDirection.InputOutput,
        ReturnValue = Data.ParameterDirection.ReturnValue
    }
}
