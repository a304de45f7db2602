using System;
using System.Drawing;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The 56 customizable colors of a workbook and the indexes the file formats give colors by.

	/// <summary>
	/// The palette of a workbook: the 56 colors a color index of the file formats names (ECMA-376 Part 1, 18.8.27
	/// indexedColors). Absolute indexes 0-7 are fixed colors, 8-63 the palette's colors 0-55, 64 the system foreground
	/// and 65 the system background color.
	/// </summary>
	public sealed class WorkbookColorPalette
	{
		#region Constants

		/// <summary>
		/// The number of colors of the palette.
		/// </summary>
		internal const int PaletteSize = 56;

		/// <summary>
		/// The absolute index of the first color of the palette (0-7 are the fixed colors).
		/// </summary>
		internal const int FirstPaletteIndex = 8;

		/// <summary>
		/// The absolute index of the system foreground color (window text).
		/// </summary>
		internal const int SystemForegroundIndex = 64;

		/// <summary>
		/// The absolute index of the system background color (window).
		/// </summary>
		internal const int SystemBackgroundIndex = 65;

		#endregion // Constants

		#region Static Variables

		// ECMA-376 Part 1, 18.8.27 indexedColors: indexes 0-7.
		private static readonly int[] FixedColors =
		{
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
		};

		// ECMA-376 Part 1, 18.8.27 indexedColors: indexes 8-63, the default palette.
		private static readonly int[] DefaultColors =
		{
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
			0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
			0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
			0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
			0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
			0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
		};

		#endregion // Static Variables

		#region Member Variables

		private readonly Color[] colors = new Color[ PaletteSize ];

		#endregion // Member Variables

		#region Constructor

		internal WorkbookColorPalette()
		{
			for ( int i = 0; i < PaletteSize; i++ )
				this.colors[ i ] = WorkbookColorPalette.DefaultColor( i );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The color of the palette at the index (0 to 55).
		/// </summary>
		public Color this[ int index ]
		{
			get
			{
				WorkbookColorPalette.VerifyIndex( index );
				return this.colors[ index ];
			}
			set
			{
				WorkbookColorPalette.VerifyIndex( index );
				this.colors[ index ] = Color.FromArgb( 255, value.R, value.G, value.B );
			}
		}

		/// <summary>
		/// Whether a color of the palette differs from the default palette (the file then saves the palette).
		/// </summary>
		public bool IsCustom
		{
			get
			{
				for ( int i = 0; i < PaletteSize; i++ )
				{
					if ( this.colors[ i ].ToArgb() != WorkbookColorPalette.DefaultColor( i ).ToArgb() )
						return true;
				}

				return false;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The color of an absolute index: 0-7 fixed, 8-63 the palette, 64 the system foreground (window text), 65 the
		/// system background (window); an empty color for another index.
		/// </summary>
		internal Color GetColorAtAbsoluteIndex( int absoluteIndex )
		{
			if ( 0 <= absoluteIndex && absoluteIndex < FirstPaletteIndex )
				return Color.FromArgb( 255, Color.FromArgb( FixedColors[ absoluteIndex ] ) );

			if ( FirstPaletteIndex <= absoluteIndex && absoluteIndex < FirstPaletteIndex + PaletteSize )
				return this.colors[ absoluteIndex - FirstPaletteIndex ];

			if ( absoluteIndex == SystemForegroundIndex )
				return SystemColorsInternal.WindowTextColor;

			if ( absoluteIndex == SystemBackgroundIndex )
				return SystemColorsInternal.WindowColor;

			return Color.Empty;
		}

		internal static Color GetColorAtAbsoluteIndex( Workbook workbook, int absoluteIndex )
		{
			WorkbookColorPalette palette = workbook != null ? workbook.Palette : new WorkbookColorPalette();
			return palette.GetColorAtAbsoluteIndex( absoluteIndex );
		}

		/// <summary>
		/// The absolute index that names the color for the item it colors: the automatic color and the system colors
		/// are the system foreground or background index (the background for a window-like color, and the automatic
		/// color of a cell fill), another color the nearest color of the palette.
		/// </summary>
		internal int FindIndex( WorkbookColorInfo colorInfo, ColorableItem item )
		{
			return WorkbookColorPalette.FindIndex( this, null, colorInfo, item );
		}

		internal static int FindIndex( Workbook workbook, WorkbookColorInfo colorInfo, ColorableItem item )
		{
			WorkbookColorPalette palette = workbook != null ? workbook.Palette : new WorkbookColorPalette();
			return WorkbookColorPalette.FindIndex( palette, workbook, colorInfo, item );
		}

		private static int FindIndex( WorkbookColorPalette palette, Workbook workbook, WorkbookColorInfo colorInfo, ColorableItem item )
		{
			if ( colorInfo == null || colorInfo.IsAutomatic )
				return item == ColorableItem.CellFill ? SystemBackgroundIndex : SystemForegroundIndex;

			if ( colorInfo.Color.HasValue && colorInfo.Color.Value.IsSystemColor && colorInfo.Tint == null && colorInfo.Transform == null )
			{
				return WorkbookColorPalette.IsBackgroundSystemColor( colorInfo.Color.Value )
					? SystemBackgroundIndex
					: SystemForegroundIndex;
			}

			Color color = colorInfo.GetResolvedColorInternal( workbook, item != ColorableItem.CellFill, false );

			int bestIndex = FirstPaletteIndex;
			int bestDistance = int.MaxValue;
			for ( int i = 0; i < PaletteSize; i++ )
			{
				Color candidate = palette.colors[ i ];
				int dr = candidate.R - color.R;
				int dg = candidate.G - color.G;
				int db = candidate.B - color.B;
				int distance = dr * dr + dg * dg + db * db;

				if ( distance < bestDistance )
				{
					bestDistance = distance;
					bestIndex = FirstPaletteIndex + i;

					if ( distance == 0 )
						break;
				}
			}

			return bestIndex;
		}

		private static Color DefaultColor( int index )
		{
			return Color.FromArgb( 255, Color.FromArgb( DefaultColors[ index ] ) );
		}

		private static bool IsBackgroundSystemColor( Color color )
		{
			switch ( color.ToKnownColor() )
			{
				case KnownColor.AppWorkspace:
				case KnownColor.ButtonFace:
				case KnownColor.ButtonHighlight:
				case KnownColor.Control:
				case KnownColor.ControlLight:
				case KnownColor.ControlLightLight:
				case KnownColor.Desktop:
				case KnownColor.Info:
				case KnownColor.Menu:
				case KnownColor.MenuBar:
				case KnownColor.ScrollBar:
				case KnownColor.Window:
					return true;

				default:
					return false;
			}
		}

		private static void VerifyIndex( int index )
		{
			if ( index < 0 || PaletteSize <= index )
				throw new ArgumentOutOfRangeException( "index", index, null );
		}

		#endregion // Methods
	}
}
