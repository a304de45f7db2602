using System;

using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel DVAL record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Data Validation Settings</para>
	/// </remarks>
	internal class DVALRecord : Biff8RecordBase
	{
		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			// All five fields are read only to keep the stream position right; none is applied to
			// the worksheet.
			ushort options = loadManager.CurrentRecordStream.ReadUInt16();
			int xfrcX = loadManager.CurrentRecordStream.ReadInt32();
			int xfrcY = loadManager.CurrentRecordStream.ReadInt32();
			int dvCount = loadManager.CurrentRecordStream.ReadInt32();
			int obid = loadManager.CurrentRecordStream.ReadInt32();

			// DVAL record is not important.
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			// Nothing is written when the sheet has no rules, so no record body is emitted for it.
			if (worksheet.HasDataValidationRules == false)
				return;

			saveManager.CurrentRecordStream.Write((ushort)0);
			saveManager.CurrentRecordStream.Write(0);
			saveManager.CurrentRecordStream.Write(0);
			// Minus one in the object id field, followed by the rule count that the DV records
			// after it must match.
			saveManager.CurrentRecordStream.Write(-1);
			saveManager.CurrentRecordStream.Write(worksheet.DataValidationRules.Count);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type { get { return BIFF8RecordType.DVAL; } }

		#endregion // Properties
	}
}
