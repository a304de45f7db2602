/*
 * Lets a property grid show a CBDataBaseCompareDef_cls value as one line of text. It inherits the
 * ordering type converter and adds handling for that class, leaving every other case to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace CheckBoxConfigSettings
{
    public class CBDataBaseCompareDef_ForPropertyGrid : PropertySorter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool ret_val;
            
            // Reports that conversion is possible when the settings class itself is the target;
            // PropertySorter decides for any other target type.
            if (destinationType == typeof(CBDataBaseCompareDef_cls))
            { ret_val = true; }
            else
            { ret_val = base.CanConvertTo(context, destinationType); }

            return ret_val;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object ret_val;

            // When a string is requested for an instance of the settings class, its ToString
            // summary is returned. Anything else, including a null value, falls through to the
            // base converter.
            if (destinationType == typeof(String) && value is CBDataBaseCompareDef_cls)
            {
                CBDataBaseCompareDef_cls temp = (CBDataBaseCompareDef_cls)value;
                ret_val = temp.ToString();
            }
            else
            {
                ret_val = base.ConvertTo(context, culture, value, destinationType);

            }

            return ret_val;
        }
    }
}
