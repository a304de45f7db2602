using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents EXCEL9FILE record in Excel file.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// This record is simply fake. Contains only zeros.
	/// </para>
	/// </remarks>
	internal class EXCEL9FILERecord : Biff8RecordBase
	{
		#region Methods
			#region Public Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// we have nothing to do here 
		}

		/// <summary>
		/// Saves this record to BIFF8 format
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			// we have nothing to do here
		}

			#endregion // Public Methods
		#endregion // Methods

		#region Properties
			#region Public Props

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.EXCEL9FILE; }
		}

			#endregion // Public Props
		#endregion // Properties
	}
}
