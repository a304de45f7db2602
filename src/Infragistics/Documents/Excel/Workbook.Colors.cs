using System;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
	// The colors and fonts of the workbook's theme and its palette. Until a file sets them, the theme is the default
	// theme of the spreadsheet applications (Office theme: its color scheme and the Cambria/Calibri fonts).
	public partial class Workbook
	{
		// The Office theme's color scheme, by WorkbookThemeColorType: lt1 (window), dk1 (window text), lt2, dk2,
		// accent1-6, hlink, folHlink.
		private static readonly int[] DefaultThemeColors =
		{
			0xFFFFFF, 0x000000, 0xEEECE1, 0x1F497D,
			0x4F81BD, 0xC0504D, 0x9BBB59, 0x8064A2, 0x4BACC6, 0xF79646,
			0x0000FF, 0x800080,
		};

		private const string DefaultMajorFontName = "Cambria";
		private const string DefaultMinorFontName = "Calibri";

		/// <summary>
		/// Reads a theme (an Office theme package) into the workbook's theme colors and fonts; the .xlsx load manager
		/// sets it, the .xls THEME record calls it with the theme it carries.
		/// </summary>
		internal static Func<Workbook, Stream, IPackageFactory, WorkItem> _LoadCustomThemeAction;

		private WorkbookColorPalette palette;
		private Color[] themeColors;
		private string majorFontName = DefaultMajorFontName;
		private string minorFontName = DefaultMinorFontName;

		/// <summary>
		/// The 56 colors a color index names (ECMA-376 Part 1, 18.8.27).
		/// </summary>
		public WorkbookColorPalette Palette
		{
			get
			{
				if ( this.palette == null )
					this.palette = new WorkbookColorPalette();

				return this.palette;
			}
		}

		/// <summary>
		/// The colors of the workbook's theme, indexed by WorkbookThemeColorType.
		/// </summary>
		internal Color[] ThemeColors
		{
			get
			{
				if ( this.themeColors == null )
				{
					this.themeColors = new Color[ DefaultThemeColors.Length ];
					for ( int i = 0; i < DefaultThemeColors.Length; i++ )
						this.themeColors[ i ] = Color.FromArgb( 255, Color.FromArgb( DefaultThemeColors[ i ] ) );
				}

				return this.themeColors;
			}
		}

		/// <summary>
		/// The font of headings of the workbook's theme (the major font, "+mj-lt").
		/// </summary>
		internal string MajorFontName
		{
			get { return this.majorFontName; }
			set { this.majorFontName = string.IsNullOrEmpty( value ) ? DefaultMajorFontName : value; }
		}

		/// <summary>
		/// The font of body text of the workbook's theme (the minor font, "+mn-lt").
		/// </summary>
		internal string MinorFontName
		{
			get { return this.minorFontName; }
			set { this.minorFontName = string.IsNullOrEmpty( value ) ? DefaultMinorFontName : value; }
		}

		/// <summary>
		/// The theme part of a loaded .xlsx file as read, saved again in its place; null for the default theme.
		/// </summary>
		internal byte[] ThemeFileCache { get; set; }

		/// <summary>
		/// The conformance class (ST_ConformanceClass) of the file the theme part was read from.
		/// </summary>
		internal byte ThemeFileConformance { get; set; }

		/// <summary>
		/// The version of the default theme the file was made with (workbookPr defaultThemeVersion), saved again.
		/// </summary>
		internal uint? DefaultThemeVersion2007 { get; set; }

		/// <summary>
		/// The color of the theme of the workbook, or of the default theme when there is no workbook.
		/// </summary>
		internal static Color GetThemeColor( Workbook workbook, WorkbookThemeColorType themeColorType )
		{
			int index = (int)themeColorType;

			if ( workbook != null )
				return workbook.ThemeColors[ index ];

			return Color.FromArgb( 255, Color.FromArgb( DefaultThemeColors[ index ] ) );
		}
	}
}
