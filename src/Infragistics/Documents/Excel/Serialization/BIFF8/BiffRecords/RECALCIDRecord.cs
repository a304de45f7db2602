/*
 * Reads the RECALCID record's repeated type, its byte count and a 32-bit reserved value, and
 * discards all three. Save writes nothing.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class RECALCIDRecord : Biff8RecordBase
	{
        #region Methods
        #region Public Methods

        #region Load
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The three fields are read only to move past them; none of the values is checked or
			// stored.
			BIFF8RecordType recordIdentifier = ( BIFF8RecordType )loadManager.CurrentRecordStream.ReadUInt16( );
			ushort cb = loadManager.CurrentRecordStream.ReadUInt16( );
			uint reserved = loadManager.CurrentRecordStream.ReadUInt32( );
		}
		#endregion // Load

		#region Save
		/// <summary>
		/// The method is empty, so this handler adds no bytes on save.
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
		}
		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RECALCID; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
