using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents DSF record in Excel file.
	/// </summary>
	/// <remarks>
	/// <para class="body">Marks file as Double Stream File (if present). Always invisible in contrast to compatibility requirements of stream names.</para>
	/// </remarks>
	internal class DSFRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// The flag is read only to advance the stream; the result is not stored.
			bool fDSF = loadManager.CurrentRecordStream.ReadUInt16() == 1;
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			// Always writes zero, so saved files are never marked as double stream.
			saveManager.CurrentRecordStream.Write((ushort)0);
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
			get { return BIFF8RecordType.DSF; }
		}

		#endregion // Public Props
		#endregion // Properties
	}
}
