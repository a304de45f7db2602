using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
    /// Type converter that offers the keys of the popup tools of an <see cref="UltraToolbarsManager"/> as standard values
    /// </summary>
	public class ContextMenuUltraConverter : TypeConverter
	{
        /// <summary>
        /// Returns whether this object supports a standard set of values that can be picked from a list, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. You can use this object to get additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be a null reference Nothing.</param>
        /// <returns>true if <see cref="GetStandardValues"/> should be called to find a common set of values the object supports; otherwise, false.</returns>
		public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
		{
			return true;
		}
        /// <summary>
        /// Returns whether the collection of standard values returned from GetStandardValues is an exclusive list of possible values, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. You can use this object to get additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be a null reference Nothing.</param>
        /// <returns>true if the <see cref="StandardValuesCollection"/> returned from GetStandardValues is an exhaustive list of possible values; false if other values are possible.</returns>
		public override bool GetStandardValuesExclusive (ITypeDescriptorContext context)
		{
			return true;
		}
        /// <summary>
        /// Returns a collection of standard values for the data type this type converter is designed for when provided with a format context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be a null reference Nothing.</param>
        /// <returns>A <see cref="TypeConverter.StandardValuesCollection"/> that holds a standard set of valid values, or a null reference Nothing if the data type does not support a standard set of values.</returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
		{
			// The list always starts with a null entry, so "none" is offered even when no manager
			// or popup tool is found; ConvertTo shows it as NoneLiteral.
			List<string> collection = new List<string>();

			collection.Add(null);
			if (context == null)
				return new StandardValuesCollection(collection);
			
			Control control = context.Instance as Control;

			UltraToolbarsManager manager = null;

			// A property supplied by the toolbars manager as an extender names its provider
			// directly, which is cheaper and more exact than searching the parent chain.
			foreach (Attribute attr in context.PropertyDescriptor.Attributes)
			{
				if (attr is ExtenderProvidedPropertyAttribute && 
					((ExtenderProvidedPropertyAttribute)attr).Provider is UltraToolbarsManager)
				{
					manager = ((ExtenderProvidedPropertyAttribute)attr).Provider as UltraToolbarsManager;
					break;
				}
			}

			
			if ( manager == null )
			{
				if ( control == null )
					return new StandardValuesCollection(collection);

				Control temp = null;

				// Walks up from the control's parent, one level per pass, stopping at the first
				// container that has a manager or at the top of the chain.
				while ( true )
				{
					if ( temp == null ) 
						temp = control.Parent;

					if ( temp == null ) break;
				
					manager = UltraToolbarsManager.FromContainer( temp );

					// A parent-less container is checked before the loop stops, so a form hosting
					// the manager is still found.
					if ( manager != null || temp.Parent == null ) break;

					temp = temp.Parent;
				}
			}

			if ( manager == null ) 
				return new StandardValuesCollection(collection);
			
			for ( int i = 0; i < manager.Tools.Count; i++ )
			{
				// Only popup tools are listed; other tool types cannot serve as a context menu.
				if ( manager.Tools[i] is PopupToolBase )
				{
					collection.Add(manager.Tools[i].Key);
				}
			}

			// Sorting happens only with real keys present; the leading null entry is sorted along
			// with the keys.
			if (collection.Count > 1)
				collection.Sort();
			
			return new StandardValuesCollection(collection);
		}
        /// <summary>
        /// Converts the given value object to the specified destination type using the specified context and arguments.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. You can use this object to get additional information about the environment from which this converter is being invoked. This parameter or properties of this parameter can be a null reference Nothing.</param>
        /// <param name="culture">A <see cref="CultureInfo"/>. If a null reference Nothing is passed, the current culture is assumed. </param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destinationType">The Type to convert the value parameter to. </param>
        /// <returns>An Object that represents the converted value.</returns>
		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A null value shows as the manager's "none" text instead of an empty string, matching
			// the null entry in the standard values.
			if ( destinationType == typeof(string) && value == null )
				return UltraToolbarsManager.NoneLiteral;

			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
