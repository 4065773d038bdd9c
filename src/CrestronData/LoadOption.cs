/*
 * Mirrors System.Data.LoadOption, copying each framework value so a direct cast converts between
 * the two.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum LoadOption
    {
        OverwriteChanges = Data.LoadOption.OverwriteChanges,
        PreserveChanges = Data.LoadOption.PreserveChanges,
        Upsert = Data.LoadOption.Upsert
    }
}
