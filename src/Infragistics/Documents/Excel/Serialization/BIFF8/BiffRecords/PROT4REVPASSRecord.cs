/*
 * Reads and discards a 16-bit value on load, and always writes 0 on save.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/*
	 *	Password is Set 
	 * */

	internal class PROT4REVPASSRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		/// <summary>
		/// The value is read only to move past it; nothing in the workbook changes.
		/// </summary>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Unneeded by Excel, we believe
			loadManager.CurrentRecordStream.ReadUInt16( );
		}
		
		#endregion // Load

		#region Save
		/// <summary>
		/// 0 is written whatever the workbook's protection state is.
		/// </summary>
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
			get { return BIFF8RecordType.PROT4REVPASS; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
