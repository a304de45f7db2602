using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace VALSALOR.Tools.Extensions
{
    /// <summary>
    /// Extension methods for enum values: test against a list of values, read the
    /// [Description] text of a member.
    /// </summary>
    public static class Extensions_Enum
    {
        /// <summary>
        /// Where the member name goes in the text of JFGetDescription.
        /// </summary>
        public enum MemNameAdd
        {
            NO = 0,
            atBEGIN = 1
        }

        /// <summary>
        /// True when the value equals one of the given values.
        /// </summary>
        public static bool JFEqualsAnyOf<t>(this t Value_p, params t[] Values_p) where t : struct
        {
            return Values_p != null && Values_p.Contains(Value_p);
        }

        /// <summary>
        /// The [Description] text of the enum member, or its name when it has none; with
        /// atBEGIN the name is put before the text, e.g. "CB1_Younger_CB2: CB1.xml ...".
        /// </summary>
        public static string JFGetDescription<t>(this t Value_p, MemNameAdd MemNameAdd_p = MemNameAdd.NO) where t : struct
        {
            string name_l = Value_p.ToString();
            string description_l = name_l;
            FieldInfo field_l = typeof(t).GetField(name_l);
            if (field_l != null)
            {
                var attribute_l = (DescriptionAttribute)Attribute.GetCustomAttribute(field_l, typeof(DescriptionAttribute));
                if (attribute_l != null)
                {
                    description_l = attribute_l.Description;
                }
            }
            switch (MemNameAdd_p)
            {
                case MemNameAdd.atBEGIN:
                    return name_l + ": " + description_l;
                default:
                    return description_l;
            }
        }
    }
}
