using System;

namespace Infragistics.Documents.Excel
{
	// Written from their callers (the worksheet's column blocks, cell formats and column widths, Styles.cs, the
	// conditional formats, the load and save managers): the workbook's cache of cell formats and the width of a
	// digit of its default font, the unit column widths are counted in.
	public partial class Workbook
	{
		#region Constants

		// ECMA-376 Part 1, 18.3.1.13 (col, width): the maximum digit width of the default font, Calibri 11 pt, is 7
		// pixels at 96 dpi.
		private const int DefaultFontMaxDigitWidthAt96Dpi = 7;

		#endregion // Constants

		#region Member Variables

		// Styles.cs (WorksheetCellFormatCollection, a GenericCachedCollectionEx<WorksheetCellFormatData> with
		// AddDirect) waits for the rest of the style model; this field takes that type when it joins.
		private GenericCachedCollectionEx<WorksheetCellFormatData> cellFormats;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The cell formats of the workbook, each distinct format once; the default element is the empty format.
		/// </summary>
		internal GenericCachedCollectionEx<WorksheetCellFormatData> CellFormats
		{
			get
			{
				if ( this.cellFormats == null )
				{
					this.cellFormats = new GenericCachedCollectionEx<WorksheetCellFormatData>(
						this.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat ), this, this.MaxCellFormats );
				}

				return this.cellFormats;
			}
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

		#endregion // Methods
	}
}
