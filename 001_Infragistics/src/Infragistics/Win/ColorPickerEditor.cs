using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The editor of a Color value: it shows the colour as text (its name, or its components) and takes it back
	/// from such text; the tree and the list view give it to Color columns.
	/// </summary>
	public class ColorPickerEditor : EditorWithText
	{
		private static readonly TypeConverter colorConverter = TypeDescriptor.GetConverter( typeof( Color ) );

		/// <summary>
		/// Creates the editor.
		/// </summary>
		public ColorPickerEditor( ) : base( )
		{
		}

		/// <summary>
		/// Creates the editor with the owner it uses when none is given.
		/// </summary>
		public ColorPickerEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		/// <summary>
		/// Colours, and the text of a colour, can be edited.
		/// </summary>
		public override bool CanEditType( Type type )
		{
			return typeof( Color ) == type || typeof( string ) == type;
		}

		/// <summary>
		/// Colours, and the text of a colour, can be shown.
		/// </summary>
		public override bool CanRenderType( Type type )
		{
			return this.CanEditType( type );
		}

		/// <summary>
		/// Converts a colour to its text and the text back to a colour.
		/// </summary>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( sourceVal is Color && typeof( string ) == destinationType )
			{
				isValidConversion = true;
				Color color = (Color)sourceVal;
				return color.IsEmpty ? string.Empty : colorConverter.ConvertToInvariantString( color );
			}

			if ( sourceVal is string && typeof( Color ) == ( Nullable.GetUnderlyingType( destinationType ) ?? destinationType ) )
			{
				string text = ( (string)sourceVal ).Trim( );
				if ( text.Length == 0 )
				{
					isValidConversion = true;
					return Color.Empty;
				}

				try
				{
					isValidConversion = true;
					return colorConverter.ConvertFromInvariantString( text );
				}
				catch ( Exception )
				{
					isValidConversion = false;
					return null;
				}
			}

			return base.GetAutoConvertedDestinationValue( direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );
		}
	}
}
