using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The color helpers of the object model and the serialization (written from their callers: the color elements of
	// the .xlsx parts, the theme part, the VML and DrawingML shapes, the conditional formats' copies). The object
	// model stores System.Drawing colors, so a color's stored and native forms are the same.
	internal static partial class Utilities
	{
		/// <summary>
		/// The color of a 32-bit ARGB value (the rgb attribute of a color element).
		/// </summary>
		internal static Color ColorFromArgb( int argb )
		{
			return Color.FromArgb( argb );
		}

		/// <summary>
		/// The 32-bit ARGB value of a color.
		/// </summary>
		internal static int ColorToArgb( Color color )
		{
			return color.ToArgb();
		}

		/// <summary>
		/// Whether the color is a system color (it has no fixed value; the files name it by index).
		/// </summary>
		internal static bool ColorIsSystem( Color color )
		{
			return color.IsSystemColor;
		}

		/// <summary>
		/// The color as HTML writes it (#RRGGBB), as the VML attributes take it.
		/// </summary>
		internal static string ColorToHtml( Color color )
		{
			return "#" + color.R.ToString( "X2" ) + color.G.ToString( "X2" ) + color.B.ToString( "X2" );
		}

		internal static Color ToNative( Color color )
		{
			return color;
		}

		internal static Color ToStorage( this Color color )
		{
			return color;
		}

		/// <summary>
		/// The color as the RGB color it shows in the workbook (theme, transform and tint applied), as a copy that keeps
		/// its source's look takes it; null and the automatic color stay.
		/// </summary>
		internal static WorkbookColorInfo ToResolved( WorkbookColorInfo colorInfo, Workbook workbook )
		{
			if ( colorInfo == null || colorInfo.IsAutomatic )
				return colorInfo;

			return new WorkbookColorInfo( colorInfo.GetResolvedColorInternal( workbook, true, false ) );
		}
	}
}
