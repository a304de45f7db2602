/*
 * Reads and writes the right margin of the PrintOptions object on the context stack, as an 8-byte
 * double.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	class RIGHTMARGINRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods
		#region Load
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// The margin is found through a PrintOptions object on the context stack, not through
			// a worksheet. Without one, the record is left unread.
			PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>( );
			if ( null == printOptions )
				return;

			// The double is stored exactly as read, with no range check.
			printOptions.RightMargin = loadManager.CurrentRecordStream.ReadDouble( );
		}
		#endregion // Load
		#region Save
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>( );
			if ( null == printOptions )
				return;

			// Writes the margin as the same 8-byte double that Load reads.
			saveManager.CurrentRecordStream.Write( printOptions.RightMargin );
		}
		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RIGHTMARGIN; }
		}
		#endregion // Public Properties
		#endregion // Properties
	}
}
