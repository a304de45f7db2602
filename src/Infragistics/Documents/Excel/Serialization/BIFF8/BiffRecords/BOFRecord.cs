using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The start of a substream of the workbook stream ([MS-XLS] BOF): the BIFF version, the type of the substream
	/// (0x0005 the workbook globals, 0x0010 a worksheet or dialog sheet, 0x0020 a chart, 0x0040 a macro sheet), the
	/// build and year of the application and its file history flags. The records up to the substream's EOF record
	/// work in what the BOF record puts on the context stack; a substream of another type is skipped.
	/// </summary>
	internal class BOFRecord : Biff8RecordBase
	{
		#region Constants

		public const ushort BIFF8Version = 0x0600;
		public const ushort WorkbookGlobals = 0x0005;
		public const ushort Worksheet = 0x0010;

		#endregion // Constants

		public override bool CanBeEncrypted
		{
			get { return false; }
		}

		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			ushort version = stream.ReadUInt16();
			ushort substreamType = stream.ReadUInt16();

			if ( version != BIFF8Version )
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_InvalidExcelFile" ) );

			Workbook workbook = loadManager.Workbook;
			switch ( substreamType )
			{
				case WorkbookGlobals:
					loadManager.ContextStack.Push( workbook );
					break;

				case Worksheet:
					if ( loadManager.NextWorksheetIndex < workbook.Worksheets.Count )
					{
						Worksheet worksheet = workbook.Worksheets[ loadManager.NextWorksheetIndex ];
						loadManager.ContextStack.Push( worksheet.PrintOptions );
						loadManager.ContextStack.Push( worksheet.DisplayOptions );
						loadManager.ContextStack.Push( worksheet );
						break;
					}

					BOFRecord.SkipSubstream( loadManager.WorkbookStream );
					break;

				default:
					BOFRecord.SkipSubstream( loadManager.WorkbookStream );
					break;
			}
		}

		// Moves the workbook stream after the EOF record of the substream, with the substreams inside it.
		private static void SkipSubstream( Stream workbookStream )
		{
			byte[] header = new byte[ 4 ];
			int depth = 1;
			while ( depth > 0 && workbookStream.Read( header, 0, 4 ) == 4 )
			{
				BIFF8RecordType type = (BIFF8RecordType)BitConverter.ToUInt16( header, 0 );
				workbookStream.Position += BitConverter.ToUInt16( header, 2 );

				if ( type == BIFF8RecordType.BOF )
					depth++;
				else if ( type == BIFF8RecordType.EOF )
					depth--;
			}
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			bool isGlobals = saveManager.ContextStack.Current is Workbook;

			stream.Write( BIFF8Version );
			stream.Write( isGlobals ? WorkbookGlobals : Worksheet );
			stream.Write( (ushort)0x0DBB ); // rupBuild
			stream.Write( (ushort)0x07CC ); // rupYear
			stream.Write( 0x000100C1u ); // file history flags: the application last saved the file in BIFF8
			stream.Write( 0x00000406u ); // the lowest BIFF version to read all records
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BOF; }
		}
	}
}
