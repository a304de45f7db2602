using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The project record is accepted so that reading it does not fail, but nothing is loaded and
	/// Save writes nothing.
	/// </summary>
	internal class OBPROJRecord : Biff8RecordBase
	{
		#region Public Methods

		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// We don't support this record, no need to load it
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// We don't write this record
		}

		#endregion // Save

		#endregion // Public Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OBPROJ; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
