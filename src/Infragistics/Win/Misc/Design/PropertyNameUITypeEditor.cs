using System;
using System.Collections;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Shared;
using System.ComponentModel;



namespace Infragistics.Win.Misc.Design
{
	/// <summary>
	/// Custom type editor that inherits from <see cref="Infragistics.Shared.UITypeEditorListBase"/> and provides a list 
	/// of properties available to the control assigned to a ValidationSettings object.
	/// </summary>
	public sealed class PropertyNameUITypeEditor : UITypeEditorListBase
	{
		/// <summary>
		/// Method used to populate the list of avaialble propertys
		/// </summary>
		/// <param name="context">A custom parameter required by UITypeEditorListBase that can be any object you desire.</param>
		/// <param name="provider">Required parameter that provides services</param>
		/// <param name="value">Required parameter representing the value of the attribtue</param>
		/// <param name="currentEntry">
		/// A parameter which in the inherited class can be set to what the current value of the listbox should
		/// be after op <see cref="Infragistics.Shared.UITypeEditorListBase.GetListItems(ITypeDescriptorContext,IServiceProvider,object,ref object)"/>
		/// is completed.  This can be to <c>null</c> or not used.
		/// </param>
		protected override object[] GetListItems(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry)
		{
			ArrayList properties = new ArrayList();
			ArrayList validationSettingsCollection = new ArrayList();


			// please ensure that we are always recieveing an array of validation settings objects. (even if it is just
			// an array of one)
			if(context.Instance is ValidationSettings)
				validationSettingsCollection.Add( context.Instance );
			else
				foreach( ValidationSettings settings in (Array)context.Instance )
					validationSettingsCollection.Add( settings );

			// Every control's property list is intersected, so only names that are bindable on all
			// the selected controls survive.
			properties = GetCommonPropertyList( validationSettingsCollection );


			// The current value is preselected only when it is still among the common names;
			// otherwise the list opens with no entry marked.
			if( properties.Contains( value ) )
				currentEntry = value;

			return properties.ToArray();
		}

		/// <summary>
		/// <see cref="UITypeEditorListBase.ValidateEditItem(ITypeDescriptorContext,IServiceProvider,object,object)"/>
		/// </summary>
		protected override object ValidateEditItem(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry)
		{
			// The picked entry is accepted as is, since the list holds only names already known to
			// be common and bindable.
			return selectedEntry;
		}


		/// <summary>
		/// Returns an array list containing the names of the bindable properties shared by the controls of the validation settings objects.
		/// </summary>
		/// <param name="validationSettingsArray">Represents an array of ValidationSettings objects</param>
		/// <returns>returns an array list containing property names</returns>
		internal static ArrayList GetCommonPropertyList(ArrayList validationSettingsArray)
		{
			ArrayList properties = new ArrayList();


			// cast the first element in the array to a validation settings object
			// the first element must always exist!!!!
			ValidationSettings validationSettings = validationSettingsArray[ 0 ] as ValidationSettings;

			// A first entry that is not a ValidationSettings, or that has no control, yields an
			// empty list instead of an exception. An empty input list still throws on the index
			// above.
			Control controlToInspect = validationSettings?.Control;
			if (controlToInspect == null)
				return properties;

			PropertyDescriptorCollection validationToolProperties = TypeDescriptor.GetProperties( validationSettings.Control );

			foreach( PropertyDescriptor propertyDesc in validationToolProperties )
			{
				// we are only interested in properties that are bindable
				BindableAttribute bindable = propertyDesc.Attributes[ typeof( BindableAttribute ) ] as BindableAttribute;

				if( bindable != null && bindable.Bindable )
					properties.Add( propertyDesc.Name );
			}

			// iterate the list of tools and remove properties that don't exist or are not bindable
			for( int i = 1; i < validationSettingsArray.Count; i++ )
			{
				// Entries without a control are skipped rather than clearing the list, so they do
				// not narrow the common names.
				validationSettings = validationSettingsArray[ i ] as ValidationSettings;
				controlToInspect = validationSettings?.Control;
				if (controlToInspect != null )
				{
					validationToolProperties = TypeDescriptor.GetProperties( controlToInspect );

					// The loop walks backwards so that RemoveAt does not shift the entries still
					// to be checked.
					for( int j = properties.Count - 1; j >= 0; j-- )
					{
						string propertyName = (string)properties[ j ];
						// The lookup ignores case. A name that differs only in case on another
						// control still counts as present.
						PropertyDescriptor validationToolProperty = validationToolProperties.Find( propertyName, true );

						// see if the property is defined in the control too
						if( validationToolProperty == null )
						{
							properties.RemoveAt( j );
							continue;
						}

						// see if the control's property is also bindable
						BindableAttribute bindable = validationToolProperty.Attributes[ typeof( BindableAttribute ) ] as BindableAttribute;
						// A property that exists but is not marked bindable is dropped as well.
						// For example, Text bindable on the first control but not on the second
						// leaves Text out.
						if( bindable == null || bindable.Bindable == false )
							properties.RemoveAt( j );
					}
				}
				
			}

			// Sorting gives the drop-down a stable alphabetical order, whatever order the
			// descriptors came in.
			properties.Sort();

			return properties;
		}


		/// <summary>
		/// Returns an array list containing the names of the bindable properties of the control of a validation settings object.
		/// </summary>
		/// <param name="validationSettings">Represents a validation settings object</param>
		/// <returns>returns an array list containing property names</returns>
		internal static ArrayList GetCommonPropertyList( ValidationSettings validationSettings )
		{
			ArrayList properties = new ArrayList();
			// A single settings object is wrapped in a list of one so the same intersection code
			// serves both cases.
			properties.Add( validationSettings );
			return GetCommonPropertyList( properties );
		}



	}
}
