using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// The design time editor of a format provider property: a drop down list of the cultures, the
	/// first entry (none) clearing the property.
	/// </summary>
	public class FormatProviderEditor : UITypeEditor
	{
		/// <summary>
		/// The cultures are chosen from a drop down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the cultures and returns the one chosen (null for none).
		/// </summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			IWindowsFormsEditorService service = null == provider ? null :
				provider.GetService( typeof( IWindowsFormsEditorService ) ) as IWindowsFormsEditorService;
			if ( null == service )
				return value;

			ListBox list = new ListBox( );
			list.BorderStyle = BorderStyle.None;
			list.Items.Add( FormatProviderTypeConverter.NoneText );
			list.Items.AddRange( CultureInfo.GetCultures( CultureTypes.AllCultures ).OrderBy( c => c.Name ).Cast<object>( ).ToArray( ) );
			list.SelectedItem = value is CultureInfo ? value : FormatProviderTypeConverter.NoneText;
			list.Click += delegate { service.CloseDropDown( ); };
			service.DropDownControl( list );

			if ( list.SelectedItem is CultureInfo )
				return list.SelectedItem;
			return FormatProviderTypeConverter.NoneText.Equals( list.SelectedItem ) ? null : value;
		}
	}
}
