namespace Infragistics.Win
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Collections.Generic;
	using System.Drawing.Design;
	using System.Collections;
	using Infragistics.Shared;


	/// <summary>
	/// A <see cref="System.Drawing.Design.UITypeEditor"/> for editing <see cref="Infragistics.Win.IValueList"/> properties.
	/// </summary>
	/// <seealso cref="ValueList.Key">ValueList.Key</seealso>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ValueListEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc;
	
		/// <summary>
		/// Returns the editor style for editing a value (DropDown).
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> associated with the context.</param>
		/// <returns>A <see cref="UITypeEditorEditStyle"/> enum which signifies the editor style.</returns>
		public override 
			System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
			ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Displays a DropDownListBox for selecting a valuelist.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> value representing the context.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> value representing the provider.</param>
		/// <param name="value">The value of the property.</param>
		/// <returns>The new value of the property.</returns>
		public override object EditValue(
			ITypeDescriptorContext context, 
			IServiceProvider provider, 
			object value)
		{
			
			if ( context != null &&
				context.Instance != null && 
				provider != null )
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(
						typeof(IWindowsFormsEditorService));

				if ( edSvc != null )
				{
					// ------------------------------------------------------------------
					IValueListOwner vlOwner = context.Instance as IValueListOwner;
					IValueListsCollectionProvider vlCollProvider = context.Instance as IValueListsCollectionProvider;

					// Return the value unchanged unless the instance is either a usable value list
					// owner or a collection provider with a control; this guarantees one branch
					// below has a control to build the list from.
					if ( ( vlOwner == null || vlOwner.Control == null ||
							vlOwner.ValueLists == null ) && 
						( vlCollProvider == null || vlCollProvider.Control == null  ) )
						return value;
					// ------------------------------------------------------------------

					// Ensure the clicked valuelist is selected in the listbox.
					string valueListKey;
					if ( value is IValueList )
					{
						// The key is the converter's display string, the same text ValueListData
						// stores, so FindDefaultItem can match the current value by comparing
						// strings.
						valueListKey = TypeDescriptor.GetConverter( typeof( IValueList ) ).ConvertTo( value, typeof( string )) as string;
					}
					else
					{
						valueListKey = string.Empty;
					}

					// Get the design host service and if it's not available, get a root component
					// for the imaging editor.
					// 
					DropDownListBox lbox = null;

					IDesignerHost designer = (IDesignerHost)provider.GetService( typeof( IDesignerHost ) );
					Control rootControl;

					// The designer's root component is preferred; without a designer host the
					// top-level control of the owning control is used, which may be null.
					if ( null != designer )
						rootControl = designer.RootComponent as Control;
					else if ( vlOwner != null && vlOwner.Control != null )
						rootControl = ValueListEditor.GetTopLevelControl( vlOwner.Control );
					else if ( vlCollProvider != null && vlCollProvider.Control != null )
						rootControl = ValueListEditor.GetTopLevelControl( vlCollProvider.Control );
					else
						rootControl = null;

					// The owner takes priority when complete; otherwise the earlier guard ensures
					// vlCollProvider and its Control are non-null here.
					if ( vlOwner != null && vlOwner.Control != null && vlOwner.ValueLists != null )
						lbox = this.CreateListBox( vlOwner.Control, vlOwner.ValueLists,
							valueListKey, rootControl );
					else
						lbox = this.CreateListBox( vlCollProvider.Control, vlCollProvider.ValueLists,
							valueListKey, rootControl );

					// This blocks until the drop-down closes, either by OnListClick or by the user
					// dismissing it.
					edSvc.DropDownControl( lbox );

					// The value changes only on an actual click, so closing the drop-down without
					// clicking keeps the original value even though a default item was
					// preselected.
					if ( lbox.SelectedItem != null && lbox.WasItemClicked )
					{
						ValueListData data = lbox.SelectedItem as ValueListEditor.ValueListData;
						if ( data != null )
							value = data.Value;
					}
				}
			}
            
			return value;
		}

		/// <summary>
		/// Reading TopLevelControl can throw a SecurityException under partial trust; null is
		/// returned then, and the list is built without form controls.
		/// </summary>
		private static Control GetTopLevelControl( Control control )
		{
			Control controlRet = null;
			try
			{
				controlRet = control.TopLevelControl;
			}
			catch ( System.Security.SecurityException )
			{
				return null;
			}

			return controlRet;
		}
		
		// Uses the rootControl to gather the value lists on the form.
		// 
		private DropDownListBox CreateListBox( Control control, ValueListsCollection valueLists, 
			string valueListKey, Control rootControl )
		{
			DropDownListBox lbox = null;

			ValueListData[] items = this.GetValueListItems( control, valueLists, rootControl );
			ValueListData defaultItem = FindDefaultItem( items, valueListKey );
			lbox = new DropDownListBox( items, defaultItem );

			// A click closes the drop-down through the editor service saved in edSvc, so EditValue
			// must set edSvc before the list box is created.
			lbox.Click += OnListClick;
			
			return lbox;
		}

		private static ValueListData FindDefaultItem( ValueListData[] items, string valueListKey )
		{
			// No preselection when there are no items or the key is null or empty.
			if ( null == items || null == valueListKey || 0 == items.Length || 0 == valueListKey.Length )
				return null;

			foreach ( ValueListData item in items )
			{
				if ( valueListKey.Equals( item.ToString( ) ) )
					return item;
			}

			return null;
		}

		// Considers the ValueLists collection and the controls on the form and avoids
		// exceptions in the UITypeEditor.
		// 
		private ValueListData[] GetValueListItems( Control ctrl, ValueListsCollection valueLists, Control rootControl )
		{
			List<ValueListData> collItems = new List<ValueListData>( 6 );
			
			if ( null != valueLists )
			{
				foreach ( ValueList vl in valueLists )
					collItems.Add( new ValueListData( vl ) );
			}

			// Any exception while walking the form's controls is swallowed, so the items gathered
			// so far, plus the null entry, are still offered.
			try
			{
				if ( rootControl != null )
					CheckControlsCollection( collItems, rootControl.Controls );
			}
			catch ( Exception ) { }

			// ----------------------------------------------------------------------------
			// Add an entry for the null VL item. Do it after the call to CheckControlsCollection
			// so that the null VL item is placed at the end.
			collItems.Add( new ValueListData( null ) );
			// ----------------------------------------------------------------------------

			return collItems.ToArray( );
		}

		/// <summary>
		/// Walks controls depth-first; a control listed as a value list is not searched further,
		/// only non-list controls have their children visited.
		/// </summary>
		private void CheckControlsCollection( List<ValueListData> items, Control.ControlCollection controls )
		{
			if ( controls == null )
			{
				return;
			}

			// Go through each control in the passed on collection and 
			// try and gather as many value lists as possible.
			IEnumerator enumControls = controls.GetEnumerator();
			try
			{
				while ( enumControls.MoveNext() )
				{
					Control currentControl = (Control)enumControls.Current;
					bool bDataSource = currentControl is IValueList;

					// Controls explicitly marked with a ValueListBindable attribute
					// are only listed when that attribute allows it.
					// 
					if ( bDataSource )
					{
						ValueList.ValueListBindableAttribute vlBindable = null;

						object[] attributes = currentControl.GetType( ).GetCustomAttributes( true );
						if ( null != attributes )
						{
							for( int i = 0; i < attributes.Length; i++ )
							{
								if ( attributes[i] is ValueList.ValueListBindableAttribute )
								{
									vlBindable = attributes[i] as ValueList.ValueListBindableAttribute;
									break;
								}
							}
						}

						// A ValueListBindable attribute, if present, overrides the IValueList
						// test; a control marked not bindable is then searched for child controls
						// instead.
						if ( null != vlBindable )
							bDataSource = vlBindable.Bindable;
					}

					if ( bDataSource )
					{
						items.Add( new ValueListData( (IValueList)currentControl ) );
					}
					else
					{
						// If the control is not a value list, check if the control has
						// any child controls and iterate through them.
						// 
						CheckControlsCollection( items, currentControl.Controls );
					}
				}
			}
			finally
			{
				// The enumerator is disposed even when recursion throws, because the exception
				// propagates up to GetValueListItems.
				IDisposable disposable = enumControls as IDisposable;
				if ( disposable != null )
				{
					disposable.Dispose();
				}
			}
		}

		private void OnListClick(object sender, EventArgs e)
		{
			if ( null != edSvc )
				edSvc.CloseDropDown();
		}

		/// <summary>
		/// Wraps a list entry for the list box; a null value list is the entry that clears the
		/// property, and its text comes from the same resource string the converter uses for null.
		/// </summary>
		private class ValueListData
		{
			private IValueList valueList;
			private string displayString;

			public ValueListData(IValueList valueList)
			{
				this.valueList = valueList;

				if (valueList == null)
				{
					this.displayString = SR.GetString("ValueListNull");
					return;
				}

				this.displayString = TypeDescriptor.GetConverter(typeof(IValueList)).ConvertTo(valueList, typeof(string)) as string;
			}

			public IValueList Value
			{
				get { return this.valueList; }
			}
			
			public override string ToString()
			{
				return this.displayString;
			}
		}
	}
}
