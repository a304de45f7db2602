/*
 * Copies the workbook's CellReferenceMode to and from a single 16-bit value.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class REFMODERecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// The value is cast to CellReferenceMode with no range check, so an undefined value is
			// kept as is.
			loadManager.Workbook.CellReferenceMode = ( CellReferenceMode )loadManager.CurrentRecordStream.ReadUInt16( );
		}
		
		#endregion // Load

		#region Save
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Writes the enum's numeric value, which Load reads back unchanged.
			saveManager.CurrentRecordStream.Write( (ushort)saveManager.Workbook.CellReferenceMode );
		}
		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.REFMODE; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
