using System;
using System.Drawing;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Handles the colour palette, which holds at most 56 entries.
	/// </summary>
	internal class PALETTERecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			WorkbookColorPalette palette = loadManager.Workbook.Palette;

			// Only the first 56 colours are read, so any entries beyond that stay unread in the
			// record.
			int colorsRead = loadManager.CurrentRecordStream.ReadUInt16( );

			// Way too many colors here, ceil it out
			// Note - this is current with Excel2007 spec
			colorsRead = Math.Min( colorsRead, 56 );
			
			for ( int i = 0; i < colorsRead; ++i )
			{
				int red = loadManager.CurrentRecordStream.ReadByte( );
				int green = loadManager.CurrentRecordStream.ReadByte( );
				int blue = loadManager.CurrentRecordStream.ReadByte( );
				// The fourth byte doesn't seem to hold the value for alpha, it would appear that it always
				// contains 0, we will have to assume that the alpha is always a 100% opacity.
				loadManager.CurrentRecordStream.ReadByte( );

				// The colour is built from red, green and blue only; the fourth byte is discarded.
				palette[ i ] = Utilities.ColorFromArgb( ( byte )red, ( byte )green, ( byte )blue );
			}
		}
		
		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorkbookColorPalette palette = saveManager.Workbook.Palette;

			// We always write 56 colors
			// Based on Excel2007 spec this stays constant for load and save purposes
			saveManager.CurrentRecordStream.Write( ( ushort )56 );

			for ( int i = 0; i < 56; ++i )
			{
				Color	color = palette[ i ];
				saveManager.CurrentRecordStream.Write( color.R );
				saveManager.CurrentRecordStream.Write( color.G );
				saveManager.CurrentRecordStream.Write( color.B );
				/* Bits 31-26 doesn't seem to hold the value for alpha, it would appear that it always
				 * contains 0, we will have to assume that the alpha is always a 100% opacity. */
				saveManager.CurrentRecordStream.Write( (byte)0 );
			}
		}
		
		#endregion // Save
		 #endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PALETTE; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
