using System.Drawing;
using Infragistics.Documents.Excel.Serialization.BIFF8;

namespace Infragistics.Documents.Excel
{
	// The colours of the extended cell formats of an .xls file ([MS-XLS] XFPropColor, FullColorExt,
	// XFExtGradient with its GradStop), resolved against the workbook once it is loaded.
	internal static partial class Utilities
	{
		/// <summary>
		/// The colour of an XFProp: the type is in bits 1-7 of its first byte, the palette or theme index in icv, the
		/// colour in dwRgba (a LongRGBA: red, green, blue and alpha from the low byte up).
		/// </summary>
		internal static WorkbookColorInfo ResolveXFPropColor( Workbook workbook, XFPropColorInfo colorInfo )
		{
			XColorType type = (XColorType)( colorInfo.temp8 >> 1 );
			uint value = type == XColorType.RGB ? colorInfo.dwRgba : colorInfo.icv;
			return Utilities.ResolveXColor( workbook, type, value, colorInfo.nTintShade / 32767.0 );
		}

		internal static WorkbookColorInfo ResolveFullColorExt( Workbook workbook, FullColorExtInfo colorInfo )
		{
			return Utilities.ResolveXColor( workbook, colorInfo.colorType, colorInfo.xClrValue, colorInfo.nTintShade / 32767.0 );
		}

		/// <summary>
		/// The gradient of an XFExtGradient: type 0 is a linear gradient at numDegree, type 1 a path gradient filling
		/// to the given edges; each stop has its colour, position and tint.
		/// </summary>
		internal static CellFillGradient ResolveXFExtGradient( Workbook workbook, XFExtGradientInfo gradientInfo )
		{
			GradStopInfo[] gradStops = gradientInfo.rgGradStops ?? new GradStopInfo[ 0 ];
			CellFillGradientStop[] stops = new CellFillGradientStop[ gradStops.Length ];
			for ( int i = 0; i < gradStops.Length; i++ )
			{
				GradStopInfo stop = gradStops[ i ];
				stops[ i ] = new CellFillGradientStop( Utilities.ResolveXColor( workbook, stop.xclrType, stop.xClrValue, stop.numTint ), stop.numPosition );
			}

			if ( gradientInfo.type == 1 )
			{
				return new CellFillRectangularGradient( gradientInfo.numFillToLeft, gradientInfo.numFillToTop,
					gradientInfo.numFillToRight, gradientInfo.numFillToBottom, stops );
			}

			return new CellFillLinearGradient( gradientInfo.numDegree, stops );
		}

		/// <summary>
		/// A colour given by its XColorType: automatic, an index of the palette, a LongRGBA or an index of the theme's
		/// colours; a colour that is not set is null.
		/// </summary>
		internal static WorkbookColorInfo ResolveXColor( Workbook workbook, XColorType type, uint value, double tint )
		{
			double? tintValue = tint == 0 ? null : tint;

			switch ( type )
			{
				case XColorType.Auto:
					return WorkbookColorInfo.Automatic;

				case XColorType.Indexed:
					return new WorkbookColorInfo( WorkbookColorPalette.GetColorAtAbsoluteIndex( workbook, (int)value ), null, tintValue, true, true );

				case XColorType.RGB:
					Color color = Color.FromArgb( (int)( ( value >> 24 ) & 0xFF ), (int)( value & 0xFF ), (int)( ( value >> 8 ) & 0xFF ), (int)( ( value >> 16 ) & 0xFF ) );
					return new WorkbookColorInfo( color, null, tintValue, true, false );

				case XColorType.Themed:
					return new WorkbookColorInfo( null, (WorkbookThemeColorType)value, tintValue, true, false );

				default:
					return null;
			}
		}
	}
}
