/*
 * Copies the workbook's Precision setting to and from a single 16-bit value.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PRECISIONRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// The raw value is cast to Precision with no range check, so a value the enum does not
			// define is stored as is.
			loadManager.Workbook.Precision = ( Precision )loadManager.CurrentRecordStream.ReadUInt16( );
		}
		#endregion // Load

		#region Save
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Writes the enum's numeric value, which is the same value Load casts back.
			saveManager.CurrentRecordStream.Write( (ushort)saveManager.Workbook.Precision );
		}
		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PRECISION; }
		}
		#endregion // Public Properties
		#endregion // Properties
	}
}
