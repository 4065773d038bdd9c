/*
 * Mirrors System.Data.MappingType with the framework's numeric values, so a plain cast converts
 * column mapping types either way.
 */
using System;
using SimplSharpCustomAttributeInterface15;
using Data = System.Data;

namespace Crestron.SimplSharp.CrestronData
{
    public enum MappingType
    {
        Element = Data.MappingType.Element,
        Attribute = Data.MappingType.Attribute,
        SimpleContent = Data.MappingType.SimpleContent,
        Hidden = Data.MappingType.Hidden,
    }
}
