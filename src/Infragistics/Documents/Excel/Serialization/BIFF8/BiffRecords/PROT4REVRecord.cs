using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/*
	 *	Required to be Set is no password is saved at all 
	 * */

	internal class PROT4REVRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		/// <summary>
		/// The value is read only to move past the field; it is discarded.
		/// </summary>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Unneeded by Excel, we believe
			loadManager.CurrentRecordStream.ReadUInt16( );
		}
		
		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Unneeded by Excel, we believe
			saveManager.CurrentRecordStream.Write( (ushort)0 );
		}

		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PROT4REV; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
