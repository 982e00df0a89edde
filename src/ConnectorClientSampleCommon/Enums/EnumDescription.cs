/*
 * Attribute that can be placed only on fields, such as enum members, and holds a description
 * string fixed by its constructor.
 */
using System;

namespace ConnectorClientSampleCommon.Enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescription : Attribute
    {
        public EnumDescription(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
