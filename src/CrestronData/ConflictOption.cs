/*
 * Mirrors System.Data.ConflictOption, copying each framework value so a direct enum cast converts
 * between the two types.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum ConflictOption
    {
        CompareAllSearchableValues = Data.ConflictOption.CompareAllSearchableValues,
        CompareRowVersion = Data.ConflictOption.CompareRowVersion,
        OverwriteChanges = Data.ConflictOption.OverwriteChanges,
    }
}
