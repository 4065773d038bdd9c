/*
 * Mirrors System.Data.Common.CatalogLocation; values match the framework's, so casting between
 * them keeps each member.
 */
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData.Common
{
    public enum CatalogLocation
    {
        Start = Data.Common.CatalogLocation.Start,
        End = Data.Common.CatalogLocation.End,
    }
}
