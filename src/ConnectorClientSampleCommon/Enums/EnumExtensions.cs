/*
 * Turns an enum value into display text by reading an EnumDescription attribute on its member
 * through reflection, falling back to the value's name.
 */
using System;
using System.Reflection;

namespace ConnectorClientSampleCommon.Enums
{
    public static class EnumExtensions
    {
        public static string ToDescription(this Enum enumeration)
        {
            var type = enumeration.GetType();
            var memInfo = type.GetMember(enumeration.ToString());

            // Combined flags or undefined numbers match no member name, so GetMember returns empty
            // and the plain name is used.
            if (memInfo.Length <= 0) return enumeration.ToString();
            var attrs = memInfo[0].GetCustomAttributes(typeof (EnumDescription), false);
            return attrs.Length > 0 ? ((EnumDescription) attrs[0]).Description : enumeration.ToString();
        }
    }
}
