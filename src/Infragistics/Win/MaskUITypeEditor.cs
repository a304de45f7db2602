using System.Windows.Forms.Design; 
using Infragistics.Shared;
using System;
using System.Runtime.InteropServices;


namespace Infragistics.Win
{
	/// <summary>
	/// Summary description for MaskUITypeEditor.
	/// </summary>
	[ComVisible(false)]
	public class MaskUITypeEditor : UITypeEditorListBase
	{	
		/// <summary>
		/// Initializes the listbox with common properties.
		/// </summary>
		protected override void InitializeListBox( System.Windows.Forms.ListBox listbox )
		{
			base.InitializeListBox( listbox );
			listbox.HorizontalScrollbar = true;
			listbox.Width = 300;		
			// The extra height makes room for the horizontal scroll bar that the fixed 300 width
			// can bring up for long masks.
			listbox.Height = listbox.PreferredHeight + (2 * ScaledSystemInformation.GetHorizontalScrollBarHeight (listbox));
		}	
		
		
		/// <summary>
		/// Retrieves an array of items that the UIEditor should display.
		/// </summary>
		protected override object[] GetListItems(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry)
		{
			// Items are shown only for properties that use MaskTypeConverter; otherwise the list
			// is empty. GetStandardMasks can return null.
			if( context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.Converter is MaskTypeConverter )
				return MaskTypeConverter.GetStandardMasks( context );
			
			return new object[0];
		}

		/// <summary>
		/// Validates an edit item.
		/// </summary>
		protected override object ValidateEditItem(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry)
		{
			// A selected pair is turned into its mask text so that the property receives a string.
			// Typed text passes through unchanged.
			if( selectedEntry is MaskTypeConverter.MaskDescPair )
				return ((MaskTypeConverter.MaskDescPair)selectedEntry).mask;//display member

			return selectedEntry;
		}
		
	}
}
