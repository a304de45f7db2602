using System;

namespace Infragistics.Documents.Excel
{
	// The workbook's cache of cell formats, its number formats by index, its default font and the width of a digit
	// of that font, the unit column widths are counted in.
	public partial class Workbook
	{
		#region Constants

		// ECMA-376 Part 1, 18.3.1.13 (col, width): the maximum digit width of the default font, Calibri 11 pt, is 7
		// pixels at 96 dpi.
		private const int DefaultFontMaxDigitWidthAt96Dpi = 7;
		private const string DefaultFontName = "Calibri";
		private const int DefaultFontHeight = 220;      // twips: 11 pt

		#endregion // Constants

		#region Member Variables

		// The cell formats (CellFormats) stand in Workbook.CellFormatCollection.cs (WorksheetCellFormatCollection).
		private GenericCachedCollectionEx<WorksheetCellFormatData> differentialCellFormats;
		private WorkbookFormatCollection formats;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The differential formats of the workbook (those of conditional formats: only the values they change), each
		/// distinct format once.
		/// </summary>
		internal GenericCachedCollectionEx<WorksheetCellFormatData> DifferentialCellFormats
		{
			get
			{
				if ( this.differentialCellFormats == null )
				{
					this.differentialCellFormats = new GenericCachedCollectionEx<WorksheetCellFormatData>(
						this.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.DifferentialFormat ), this, 0 );
				}

				return this.differentialCellFormats;
			}
		}

		/// <summary>
		/// The number formats of the workbook by index.
		/// </summary>
		internal WorkbookFormatCollection Formats
		{
			get
			{
				if ( this.formats == null )
					this.formats = new WorkbookFormatCollection( this );

				return this.formats;
			}
		}

		/// <summary>
		/// True when the number formats of the workbook were asked for or loaded.
		/// </summary>
		internal bool HasFormats
		{
			get { return this.formats != null; }
		}

		/// <summary>
		/// The most cell formats the workbook's format can hold (Excel's limits: 4,000 in an .xls file, 64,000 in an
		/// .xlsx file).
		/// </summary>
		internal int MaxCellFormats
		{
			get { return Utilities.Is2003Format( this.CurrentFormat ) ? 4000 : 64000; }
		}

		/// <summary>
		/// The width in pixels of a digit of the workbook's default font at the screen resolution: column widths are
		/// counted in it.
		/// </summary>
		internal int ZeroCharacterWidth
		{
			get
			{
				double dpi = Workbook.GetScreenDpi( this, false );
				return (int)Math.Round( DefaultFontMaxDigitWidthAt96Dpi * dpi / 96, MidpointRounding.AwayFromZero );
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A new, empty cell format of the workbook (not in the cache).
		/// </summary>
		internal WorksheetCellFormatData CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType type )
		{
			return new WorksheetCellFormatData( this, type );
		}

		/// <summary>
		/// The height in twips of the workbook's default font (the first font of a loaded file), Calibri 11 pt when
		/// none is set.
		/// </summary>
		internal static int GetDefaultFontHeight( Workbook workbook )
		{
			WorkbookFontData font = workbook == null ? null : workbook.Fonts.DefaultElement;
			return font != null && font.Height >= 0 ? font.Height : DefaultFontHeight;
		}

		/// <summary>
		/// The name of the workbook's default font (the first font of a loaded file), Calibri when none is set.
		/// </summary>
		internal static string GetDefaultFontName( Workbook workbook )
		{
			WorkbookFontData font = workbook == null ? null : workbook.Fonts.DefaultElement;
			return font != null && font.Name != null ? font.Name : DefaultFontName;
		}

		#endregion // Methods
	}
}
