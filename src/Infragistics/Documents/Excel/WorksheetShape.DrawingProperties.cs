using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel
{
	// The Office Art properties of a shape in an .xls drawing (the property tables of its shape container): the primary
	// ones read from the file or gathered by a save from the shape's fill and outline, the others as read.
	public abstract partial class WorksheetShape
	{
		#region Member Variables

		private List<PropertyTableBase_PropertyValue> drawingProperties1 = new List<PropertyTableBase_PropertyValue>();

		#endregion // Member Variables

		#region DrawingProperties1

		internal List<PropertyTableBase_PropertyValue> DrawingProperties1
		{
			get { return this.drawingProperties1; }
			set { this.drawingProperties1 = value; }
		}

		#endregion // DrawingProperties1

		#region DrawingProperties2, DrawingProperties3

		/// <summary>
		/// The secondary and tertiary Office Art properties of the shape as read (OfficeArtSecondaryFOPT,
		/// OfficeArtTertiaryFOPT), written back as they are.
		/// </summary>
		internal List<PropertyTableBase_PropertyValue> DrawingProperties2 { get; set; }

		internal List<PropertyTableBase_PropertyValue> DrawingProperties3 { get; set; }

		#endregion // DrawingProperties2, DrawingProperties3

		#region PopulateColorProperties

		/// <summary>
		/// Adds the colour as an Office Art colour ([MS-ODRAW] OfficeArtCOLORREF: red, green and blue in the low
		/// three bytes) under the colour property and, for a colour that is not opaque, its alpha as a 16.16 fixed-point
		/// fraction under the opacity property. Theme colours and tints are resolved against the shape's workbook.
		/// </summary>
		internal void PopulateColorProperties( WorkbookColorInfo colorInfo, PropertyType colorProperty, PropertyType opacityProperty )
		{
			Worksheet worksheet = this.Worksheet;
			Color color = colorInfo.GetResolvedColorInternal( worksheet == null ? null : worksheet.Workbook, false, false );

			uint colorValue = (uint)( color.R | ( color.G << 8 ) | ( color.B << 16 ) );
			this.drawingProperties1.Add( new PropertyTableBase_PropertyValue( colorProperty, colorValue ) );

			if ( color.A != 255 )
			{
				uint opacity = (uint)( ( color.A * 0x10000 + 127 ) / 255 );
				this.drawingProperties1.Add( new PropertyTableBase_PropertyValue( opacityProperty, opacity ) );
			}
		}

		#endregion // PopulateColorProperties
	}
}
