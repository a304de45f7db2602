/*
 * Reads and writes the page setup for the PrintOptions on the context stack. The fields are paper
 * size, scale, start page, fit-to-page counts, a 16-bit option word, horizontal and vertical
 * resolution, header and footer margins, and copy count. Load decodes the option word. When bit
 * 0x0004 is set, it replaces paper size, scale, orientation, resolutions and copies with fixed
 * defaults. Save writes the fields in the same order, rebuilding the option word from the print
 * options. It never sets 0x0004 or 0x0040.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SETUP"/>
	/// </summary>
	internal class SETUPRecord : Biff8RecordBase
	{
		#region TargetOffline.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SETUPRecord

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
			if ( printOptions == null )
				return;

			PaperSize paperSize = ( PaperSize )loadManager.CurrentRecordStream.ReadUInt16();
			ushort scalingFactor = loadManager.CurrentRecordStream.ReadUInt16();
			// The start page is read as signed. Save casts it to ushort, so -1 is written as
			// 0xFFFF and reads back as -1.
			printOptions.StartPageNumber = loadManager.CurrentRecordStream.ReadInt16();
			printOptions.MaxPagesHorizontally = loadManager.CurrentRecordStream.ReadUInt16();
			printOptions.MaxPagesVertically = loadManager.CurrentRecordStream.ReadUInt16();
			// Option word bits: 0x1 page order, 0x2 orientation, 0x4 undefined settings, 0x8 black
			// and white, 0x10 draft, 0x20 print notes, 0x40 notes at end, 0x80 page numbering,
			// 0x200 use first page number, 0x0C00 print errors. For example, 0x0402 gives
			// orientation 1 and print errors 1.
			ushort grBit = loadManager.CurrentRecordStream.ReadUInt16();
			ushort resolution = loadManager.CurrentRecordStream.ReadUInt16();
			ushort vResolution = loadManager.CurrentRecordStream.ReadUInt16();
			printOptions.HeaderMargin = loadManager.CurrentRecordStream.ReadDouble();
			printOptions.FooterMargin = loadManager.CurrentRecordStream.ReadDouble();
			ushort copies = loadManager.CurrentRecordStream.ReadUInt16();

			printOptions.PageOrder = ( PageOrder )( grBit & 0x0001 );
			Orientation orientation = ( Orientation )( ( grBit & 0x0002 ) >> 1 );
			bool undefinedByApplication = ( grBit & 0x0004 ) == 0x0004;
			printOptions.PrintInBlackAndWhite = ( grBit & 0x0008 ) == 0x0008;
			printOptions.DraftQuality = ( grBit & 0x0010 ) == 0x0010;
			bool printNotes = ( grBit & 0x0020 ) == 0x0020;
			bool notesAtEnd = ( grBit & 0x0040 ) == 0x0040;
			printOptions.PageNumbering = ( PageNumbering )( ( grBit & 0x0080 ) >> 7 );
			bool useFirstPageNumber = ( grBit & 0x0200 ) == 0x0200;
			printOptions.PrintErrors = ( PrintErrors )( ( grBit & 0x0C00 ) >> 10 );

			// The defaults are Letter paper, scale 100, portrait, 600 by 600 resolution and 1
			// copy.
			if ( undefinedByApplication )
			{
				paperSize = PaperSize.Letter;
				scalingFactor = 100;
				orientation = Orientation.Portrait;
				resolution = 600;
				vResolution = 600;
				copies = 1;
			}
			else if ( notesAtEnd )
				orientation = Orientation.Portrait;

			// A paper size with no matching PaperSize member falls back to Letter.
			if ( System.Enum.IsDefined( typeof( PaperSize ), paperSize ) == false )
				paperSize = PaperSize.Letter;

			printOptions.PaperSize = paperSize;

			printOptions.SetScalingFactor( scalingFactor, false );

			printOptions.Resolution = resolution;
			printOptions.VerticalResolution = vResolution;
			printOptions.NumberOfCopies = copies;
			printOptions.Orientation = orientation;

			// Without 0x20 notes are not printed. With 0x20 and 0x0200 they print at the end of
			// the sheet; with 0x20 alone they print as displayed. Save sets the same two bits for
			// these three cases.
			if ( printNotes )
			{
				if ( useFirstPageNumber )
					printOptions.PrintNotes = PrintNotes.PrintAtEndOfSheet;
				else
					printOptions.PrintNotes = PrintNotes.PrintAsDisplayed;
			}
			else
				printOptions.PrintNotes = PrintNotes.DontPrint;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
			if ( printOptions == null )
				return;

			#region Conversion

			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.PaperSize );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.ScalingFactor );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.StartPageNumber );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.MaxPagesHorizontally );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.MaxPagesVertically );
			ushort grBit = 0x0000;
			grBit |= ( ushort )printOptions.PageOrder;
			// The resolved orientation goes into bit 1, the bit Load reads it from.
			grBit |= ( ushort )( ( ushort )printOptions.OrientationResolved << 1 );

			if ( printOptions.PrintInBlackAndWhite )
				grBit |= 0x0008;

			if ( printOptions.DraftQuality )
				grBit |= 0x0010;

			if ( printOptions.PrintNotes != PrintNotes.DontPrint )
				grBit |= 0x0020;
			grBit |= ( ushort )( ( ushort )printOptions.PageNumbering << 7 );
			if ( printOptions.PrintNotes == PrintNotes.PrintAtEndOfSheet )
				grBit |= 0x0200;

			grBit |= ( ushort )( ( ushort )printOptions.PrintErrors << 10 );

			saveManager.CurrentRecordStream.Write( grBit );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.Resolution );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.VerticalResolution );
			// Margins are written as doubles, the same form ReadDouble reads.
			saveManager.CurrentRecordStream.Write( printOptions.HeaderMargin );
			saveManager.CurrentRecordStream.Write( printOptions.FooterMargin );
			saveManager.CurrentRecordStream.Write( ( ushort )printOptions.NumberOfCopies );
			#endregion // Conversion
		}
		
		public override BIFF8RecordType Type {
			get {
				return BIFF8RecordType.SETUP;
			}
		}

		#endregion
	}
}
