/*
 * Turns FONT records into WorkbookFontData and back. Load only parses the fields into a
 * FONTRecordInfo and queues it on the load manager's deferred list. LoadHelper later builds a font
 * from one such info and appends it to the load manager's Fonts, mapping weight, flag bits, script
 * and underline codes to font settings. Save takes the WorkbookFontData on the save manager's
 * context stack and writes the same fields in the same order, filling in defaults for an unset
 * height or name.
 */
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A font of the workbook ([MS-XLS] Font): height in twips, flags, colour index, weight, script, underline, family,
	/// character set and name. The fonts are read when the formats are verified, in the order of the records (the
	/// font index 4 is not used).
	/// </summary>
	internal class FONTRecord : Biff8RecordBase
	{
		#region Load

		/// <summary>
		/// Nothing is built here; the font exists only once LoadHelper is called with the queued
		/// info. The reads must stay in this order because each one advances the record stream.
		/// </summary>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			FONTRecordInfo info = new FONTRecordInfo();

			info.Height = stream.ReadUInt16();
			info.Flags = stream.ReadUInt16();
			info.ColorIndex = stream.ReadUInt16();
			info.Weight = stream.ReadUInt16();
			info.Script = stream.ReadUInt16();
			info.Underline = stream.ReadByte();
			// The family, character set and unused bytes are read only to step past them; they are
			// not kept, so a save writes zeros in their place.
			stream.ReadByte(); // bFamily
			stream.ReadByte(); // bCharSet
			stream.ReadByte(); // unused
			// The name's length prefix is eight bits, the same width Save writes.
			info.Name = stream.ReadFormattedString( LengthType.EightBit ).UnformattedString;

			loadManager.DeferredFONTRecords.Add( info );
		}

		/// <summary>
		/// Adds the font of the record to the fonts of the load.
		/// </summary>
		public static void LoadHelper( WorkbookLoadManagerExcel2003 loadManager, FONTRecordInfo info )
		{
			WorkbookFontData font = new WorkbookFontData( loadManager.Workbook );
			font.Height = info.Height;
			font.Name = info.Name;
			// Weight is a number, not a flag: 700 or more loads as bold, so a weight of 600 loads
			// as not bold and is later saved as 400.
			font.Bold = info.Weight >= 700 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			font.Italic = ( info.Flags & 0x0002 ) != 0 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
			font.Strikeout = ( info.Flags & 0x0008 ) != 0 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			// Script values other than 1 and 2, for example 3, load as no superscript or
			// subscript.
			switch ( info.Script )
			{
				case 1: font.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Superscript; break;
				case 2: font.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Subscript; break;
				default: font.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None; break;
			}

			// An underline code not in this list, for example 0x03, loads as no underline.
			switch ( info.Underline )
			{
				case 0x01: font.UnderlineStyle = FontUnderlineStyle.Single; break;
				case 0x02: font.UnderlineStyle = FontUnderlineStyle.Double; break;
				case 0x21: font.UnderlineStyle = FontUnderlineStyle.SingleAccounting; break;
				case 0x22: font.UnderlineStyle = FontUnderlineStyle.DoubleAccounting; break;
				default: font.UnderlineStyle = FontUnderlineStyle.None; break;
			}

			// When the index is either the system foreground index or 0x7FFF, ColorInfo is not set
			// at all.
			if ( info.ColorIndex != WorkbookColorPalette.SystemForegroundIndex && info.ColorIndex != 0x7FFF )
				font.ColorInfo = new WorkbookColorInfo( WorkbookColorPalette.GetColorAtAbsoluteIndex( loadManager.Workbook, info.ColorIndex ) );

			// Fonts grow in the order LoadHelper is called; XFRecord.LoadHelper finds its font
			// through GetFontListIndex and this list.
			loadManager.Fonts.Add( font );
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// With no font on the context stack the record body is left empty.
			WorkbookFontData font = saveManager.ContextStack.Get<WorkbookFontData>();
			if ( font == null )
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			Workbook workbook = saveManager.Workbook;

			// The same bits that LoadHelper tests: 0x0002 for italic and 0x0008 for strikeout.
			ushort flags = 0;
			if ( font.Italic == ExcelDefaultableBoolean.True )
				flags |= 0x0002;
			if ( font.Strikeout == ExcelDefaultableBoolean.True )
				flags |= 0x0008;

			ushort script = 0;
			if ( font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Superscript )
				script = 1;
			else if ( font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Subscript )
				script = 2;

			byte underline = 0;
			switch ( font.UnderlineStyle )
			{
				case FontUnderlineStyle.Single: underline = 0x01; break;
				case FontUnderlineStyle.Double: underline = 0x02; break;
				case FontUnderlineStyle.SingleAccounting: underline = 0x21; break;
				case FontUnderlineStyle.DoubleAccounting: underline = 0x22; break;
			}

			// A height of zero or less is written as 200.
			stream.Write( (ushort)( font.Height > 0 ? font.Height : 200 ) );
			stream.Write( flags );
			stream.Write( (ushort)WorkbookColorPalette.FindIndex( workbook, font.ColorInfo, ColorableItem.CellFont ) );
			// Only True writes 700; False and a default value both write 400.
			stream.Write( (ushort)( font.Bold == ExcelDefaultableBoolean.True ? 700 : 400 ) );
			stream.Write( script );
			stream.Write( underline );
			stream.Write( (byte)0 ); // bFamily
			stream.Write( (byte)0 ); // bCharSet
			stream.Write( (byte)0 ); // unused
			// A null or empty name is written as Arial.
			stream.Write( string.IsNullOrEmpty( font.Name ) ? "Arial" : font.Name, LengthType.EightBit );
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FONT; }
		}
	}
}
