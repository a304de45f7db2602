/*
 * Converts between the 20-byte XF record and WorksheetCellFormatData. Load only keeps the raw
 * bytes in an XFRecordInfo on the load manager's deferred list. LoadHelper later decodes one info
 * into a new cell or style format, finding the font through the loaded Fonts and the number format
 * through the workbook's Formats, then appends it to the load manager's Formats. Save packs the
 * resolved values of the format on the save manager's context stack into the same bit layout. It
 * uses the two alignment tables and the border and fill tables in both directions.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// An extended format of cells or of a style ([MS-XLS] XF): font and number format indexes, protection, the style
	/// it is based on, alignment, borders and fill. The formats are made when the formats are verified, in the order of
	/// the records, and the cells name them by index.
	/// </summary>
	internal class XFRecord : Biff8RecordBase
	{
		#region Static Variables

		// The horizontal alignment of each MS-XLS HorizAlign value.
		private static readonly HorizontalCellAlignment[] HorizontalAlignments = new HorizontalCellAlignment[]
		{
			HorizontalCellAlignment.General, HorizontalCellAlignment.Left, HorizontalCellAlignment.Center, HorizontalCellAlignment.Right,
			HorizontalCellAlignment.Fill, HorizontalCellAlignment.Justify, HorizontalCellAlignment.CenterAcrossSelection,
			HorizontalCellAlignment.Distributed,
		};

		// The vertical alignment of each MS-XLS VertAlign value.
		private static readonly VerticalCellAlignment[] VerticalAlignments = new VerticalCellAlignment[]
		{
			VerticalCellAlignment.Top, VerticalCellAlignment.Center, VerticalCellAlignment.Bottom, VerticalCellAlignment.Justify,
			VerticalCellAlignment.Distributed,
		};

		#endregion // Static Variables

		#region Load

		/// <summary>
		/// The bytes stay undecoded; the format is built only when LoadHelper is called with this
		/// info.
		/// </summary>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			XFRecordInfo info = new XFRecordInfo();
			info.Data = loadManager.CurrentRecordStream.ReadBytes( 20 );
			loadManager.DeferredXFRecords.Add( info );
		}

		/// <summary>
		/// Makes the format of the record the next of the formats of the load.
		/// </summary>
		public static void LoadHelper( WorkbookLoadManagerExcel2003 loadManager, XFRecordInfo info )
		{
			Workbook workbook = loadManager.Workbook;
			byte[] data = info.Data;

			// The byte offsets are: 0 font index, 2 number format index, 4 flags, 6 alignment, 7
			// rotation, 8 indent and shrink, 9 used-attribute bits, 10 and 14 border words, 18
			// fill colours.
			int fontIndex = BitConverter.ToUInt16( data, 0 );
			int numberFormatIndex = BitConverter.ToUInt16( data, 2 );
			ushort flags = BitConverter.ToUInt16( data, 4 );
			bool isStyle = ( flags & 0x0004 ) != 0;
			// The shift keeps bits 4 to 15. For example, flags 0x0011 give parent style 1 with the
			// locked bit set.
			int parentIndex = flags >> 4;
			byte alignment = data[ 6 ];
			byte rotation = data[ 7 ];
			byte indent = data[ 8 ];
			byte usedAttributes = data[ 9 ];
			uint borders1 = BitConverter.ToUInt32( data, 10 );
			uint borders2 = BitConverter.ToUInt32( data, 14 );
			ushort fillColors = BitConverter.ToUInt16( data, 18 );

			WorksheetCellFormatData format = workbook.CreateNewWorksheetCellFormatInternal(
				isStyle ? WorksheetCellFormatType.StyleFormat : WorksheetCellFormatType.CellFormat );

			// When GetFontListIndex gives an index outside the loaded fonts, the format keeps its
			// own font rather than failing.
			int fontListIndex = loadManager.GetFontListIndex( fontIndex );
			if ( 0 <= fontListIndex && fontListIndex < loadManager.Fonts.Count )
				format.FontInternal.SetFontFormatting( loadManager.Fonts[ fontListIndex ] );

			// When the lookup gives null, the format's string is left as it is.
			string formatString = workbook.Formats[ numberFormatIndex ];
			if ( formatString != null )
				format.FormatString = formatString;

			format.Locked = ( flags & 0x0001 ) != 0 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			// Three bits give 0 to 7, and the horizontal table has eight entries, so every value
			// maps. For example, 0x21 gives horizontal 1 (Left) and vertical 2 (Bottom).
			int horizontal = alignment & 0x07;
			format.Alignment = XFRecord.HorizontalAlignments[ horizontal ];
			format.WrapText = ( alignment & 0x08 ) != 0 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			int vertical = ( alignment >> 4 ) & 0x07;
			// The vertical table has five entries, so the values 5 to 7 leave the vertical
			// alignment unset.
			if ( vertical < XFRecord.VerticalAlignments.Length )
				format.VerticalAlignment = XFRecord.VerticalAlignments[ vertical ];

			format.Rotation = rotation;
			// The low four bits are the indent and bit 0x10 is shrink-to-fit; for example, 0x13
			// gives indent 3 with shrink on.
			format.Indent = indent & 0x0F;
			format.ShrinkToFit = ( indent & 0x10 ) != 0 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			// borders1 holds four 4-bit line styles in bits 0 to 15, then 7-bit left and right
			// colour indexes at bits 16 and 23. borders2 holds the top and bottom colour indexes
			// at bits 0 and 7 and the fill pattern in its top six bits.
			format.LeftBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( borders1 & 0x0F ) );
			format.RightBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 4 ) & 0x0F ) );
			format.TopBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 8 ) & 0x0F ) );
			format.BottomBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 12 ) & 0x0F ) );
			// GetColor gives null for indexes outside the palette range, so those borders get no
			// colour of their own.
			format.LeftBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders1 >> 16 ) & 0x7F ) );
			format.RightBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders1 >> 23 ) & 0x7F ) );
			format.TopBorderColorInfo = XFRecord.GetColor( workbook, (int)( borders2 & 0x7F ) );
			format.BottomBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders2 >> 7 ) & 0x7F ) );

			// Pattern 0, and any value past the end of the FillPatterns table, sets no fill. The
			// upper seven bits of fillColors are passed first, matching Save, which puts the
			// foreground colour in the low seven bits.
			int pattern = (int)( ( borders2 >> 26 ) & 0x3F );
			if ( 0 < pattern && pattern < Biff8RecordStream.FillPatterns.Length )
			{
				format.Fill = new CellFillPattern(
					XFRecord.GetColor( workbook, ( fillColors >> 7 ) & 0x7F ),
					XFRecord.GetColor( workbook, fillColors & 0x7F ),
					Biff8RecordStream.FillPatterns[ pattern ], format, true );
			}

			// Style formats skip the Apply options and are not grouped under a parent.
			if ( isStyle == false )
			{
				// The attributes a cell format sets itself rather than taking from its style.
				WorksheetCellFormatOptions options = WorksheetCellFormatOptions.None;
				// Each bit from 0x04 to 0x80 of byte 9 turns on one Apply option, and bits 0x01
				// and 0x02 are ignored. For example, 0x0C gives number and font formatting.
				if ( ( usedAttributes & 0x04 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyNumberFormatting;
				if ( ( usedAttributes & 0x08 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyFontFormatting;
				if ( ( usedAttributes & 0x10 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyAlignmentFormatting;
				if ( ( usedAttributes & 0x20 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyBorderFormatting;
				if ( ( usedAttributes & 0x40 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyFillFormatting;
				if ( ( usedAttributes & 0x80 ) != 0 ) options |= WorksheetCellFormatOptions.ApplyProtectionFormatting;
				format.FormatOptions = options;

				// ChildrenXfsByStyleId gathers cell formats under the parent style index read from
				// the flags, creating the list for the first format of each parent.
				List<WorksheetCellFormatData> children;
				if ( loadManager.ChildrenXfsByStyleId.TryGetValue( parentIndex, out children ) == false )
				{
					children = new List<WorksheetCellFormatData>();
					loadManager.ChildrenXfsByStyleId.Add( parentIndex, children );
				}

				children.Add( format );
			}

			// Style and cell formats both take the next slot. Cell records and XFEXT records name
			// a format by its position in this list and skip indexes past its end.
			loadManager.Formats.Add( format );
		}

		// A colour index of the palette: the system colours and the automatic index give no colour of their own.
		internal static WorkbookColorInfo GetColor( Workbook workbook, int index )
		{
			// Indexes below FirstPaletteIndex, and from SystemForegroundIndex upward, give null.
			if ( index < WorkbookColorPalette.FirstPaletteIndex || index >= WorkbookColorPalette.SystemForegroundIndex )
				return null;

			return new WorkbookColorInfo( WorkbookColorPalette.GetColorAtAbsoluteIndex( workbook, index ) );
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// With no format on the context stack the record body is left empty.
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorksheetCellFormatData format = saveManager.ContextStack.Get<WorksheetCellFormatData>();
			if ( format == null )
				return;

			Workbook workbook = saveManager.Workbook;
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			bool isStyle = format.Type == WorksheetCellFormatType.StyleFormat;

			stream.Write( (ushort)saveManager.GetFontIndex( format.FontInternal ) );
			// A negative resolved number format index is written as 0.
			stream.Write( (ushort)Math.Max( 0, format.FormatStringIndexResolved ) );

			ushort flags = 0;
			// The locked bit is set unless the value resolves to False, so both a default and True
			// write it.
			if ( format.LockedResolved != ExcelDefaultableBoolean.False )
				flags |= 0x0001;
			// A style writes 0xFFF0 into the parent bits, which Load shifts back to 0xFFF. A cell
			// format's parent style index is shifted into bits 4 to 15; for example, parent 2
			// gives 0x0020 plus the locked bit.
			if ( isStyle )
				flags |= 0x0004 | 0xFFF0;
			else
				flags |= (ushort)( saveManager.GetParentStyleIndex( format ) << 4 );

			stream.Write( flags );

			// An alignment missing from the tables falls back to horizontal 0 (General) or
			// vertical 2 (Bottom).
			int horizontal = Math.Max( 0, Array.IndexOf( XFRecord.HorizontalAlignments, format.AlignmentResolved ) );
			int vertical = Array.IndexOf( XFRecord.VerticalAlignments, format.VerticalAlignmentResolved );
			if ( vertical < 0 )
				vertical = 2;

			// For example, Center with Top and wrap text gives 2 | (0 << 4) | 0x08 = 0x0A.
			byte alignment = (byte)( horizontal | ( vertical << 4 ) );
			if ( format.WrapTextResolved == ExcelDefaultableBoolean.True )
				alignment |= 0x08;

			stream.Write( alignment );
			stream.Write( (byte)format.RotationResolved );

			// The indent is masked to four bits, so 17 becomes 1, and shrink-to-fit goes in bit
			// 0x10, the layout LoadHelper reads.
			byte indent = (byte)( format.IndentResolved & 0x0F );
			if ( format.ShrinkToFitResolved == ExcelDefaultableBoolean.True )
				indent |= 0x10;

			stream.Write( indent );

			// A cell format sets the attributes itself (the number format only when it has one of its own); a style format
			// has the flags clear.
			byte usedAttributes = 0;
			// 0xFC sets bits 0x04 through 0x80, which LoadHelper reads back as all six Apply
			// options; 0xF8 drops only 0x04.
			if ( isStyle == false )
				usedAttributes = (byte)( format.FormatString != null ? 0xFC : 0xF8 );

			stream.Write( usedAttributes );

			// These are the same bit positions LoadHelper unpacks. GetColorIndex masks each colour
			// to seven bits so it cannot spill into the next field.
			uint borders1 = (uint)XFRecord.GetBorderStyleValue( format.LeftBorderStyleResolved )
				| ( (uint)XFRecord.GetBorderStyleValue( format.RightBorderStyleResolved ) << 4 )
				| ( (uint)XFRecord.GetBorderStyleValue( format.TopBorderStyleResolved ) << 8 )
				| ( (uint)XFRecord.GetBorderStyleValue( format.BottomBorderStyleResolved ) << 12 )
				| ( (uint)XFRecord.GetColorIndex( workbook, format.LeftBorderColorInfoResolved, ColorableItem.CellBorder ) << 16 )
				| ( (uint)XFRecord.GetColorIndex( workbook, format.RightBorderColorInfoResolved, ColorableItem.CellBorder ) << 23 );

			uint borders2 = (uint)XFRecord.GetColorIndex( workbook, format.TopBorderColorInfoResolved, ColorableItem.CellBorder )
				| ( (uint)XFRecord.GetColorIndex( workbook, format.BottomBorderColorInfoResolved, ColorableItem.CellBorder ) << 7 );

			// Without a pattern fill, the system foreground index goes in the low seven bits and
			// the system background index in bits 7 to 13, and the pattern bits of borders2 stay
			// zero.
			ushort fillColors = WorkbookColorPalette.SystemForegroundIndex | ( WorkbookColorPalette.SystemBackgroundIndex << 7 );
			CellFillPattern fill = format.FillResolved as CellFillPattern;
			if ( fill != null && fill.PatternStyle != FillPatternStyle.None )
			{
				// The pattern's position in FillPatterns goes into the top six bits of borders2,
				// where LoadHelper reads it.
				int pattern = XFRecord.GetFillPatternValue( fill.PatternStyle );
				borders2 |= (uint)pattern << 26;
				fillColors = (ushort)( XFRecord.GetColorIndex( workbook, fill.GetFileFormatForegroundColorInfo( format ), ColorableItem.CellFill )
					| ( XFRecord.GetColorIndex( workbook, fill.GetFileFormatBackgroundColorInfo( format ), ColorableItem.CellFill ) << 7 ) );
			}

			stream.Write( borders1 );
			stream.Write( borders2 );
			stream.Write( fillColors );
		}

		/// <summary>
		/// This is the style's position in BorderStyles, or 0 when the style is not in the table.
		/// </summary>
		internal static int GetBorderStyleValue( CellBorderLineStyle style )
		{
			return Math.Max( 0, Array.IndexOf( Biff8RecordStream.BorderStyles, style ) );
		}

		/// <summary>
		/// This is the pattern's position in FillPatterns, or 0 when the pattern is not in the
		/// table.
		/// </summary>
		internal static int GetFillPatternValue( FillPatternStyle style )
		{
			return Math.Max( 0, Array.IndexOf( Biff8RecordStream.FillPatterns, style ) );
		}

		internal static int GetColorIndex( Workbook workbook, WorkbookColorInfo colorInfo, ColorableItem item )
		{
			// The palette index is masked to seven bits, the width of every colour field in the
			// record.
			return WorkbookColorPalette.FindIndex( workbook, colorInfo, item ) & 0x7F;
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.XF; }
		}
	}
}
