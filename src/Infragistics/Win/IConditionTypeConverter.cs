/*
 * Converts ICondition values for property display and designer use. For one of the three supported
 * condition classes it returns the value cast to ICondition, which is null if the value is not
 * one; for string it returns the runtime type's simple name.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Infragistics.Win
{
	public sealed class IConditionTypeConverter : TypeConverter
	{
		internal static IList<Type> SupportedTypes
		{
			get
			{
				// Each call builds a new array, so a change made by one caller is never seen by
				// another.
				return new Type[] { typeof(OperatorCondition), typeof(RangeCondition), typeof(ContainedInListCondition) };
			}
		}

		public IConditionTypeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (IConditionTypeConverter.SupportedTypes.Contains(destinationType))
			{
				return true;
			}
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));
			}
			if (IConditionTypeConverter.SupportedTypes.Contains(destinationType))
			{
				return value as ICondition;
			}
			if (destinationType == typeof(string))
			{
				if (value != null)
				{
					return value.GetType().Name;
				}
				// A null value yields a localized resource string in place of a type name.
				return SR.GetString("LS_IConditionTypeConverter_None");
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
