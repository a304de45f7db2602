using System;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel DIMENSIONS record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Specifies the used area of a worksheet.</para>
	/// </remarks>
	internal class DIMENSIONSRecord : Biff8RecordBase
	{

		#region Methods

			#region Public Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// The two 32-bit reads are the first row and the row after the last used row, and the
			// two 16-bit reads that follow are the first and past-the-end columns; the values are
			// only consumed so the stream stays aligned.
			loadManager.CurrentRecordStream.ReadUInt32();
			loadManager.CurrentRecordStream.ReadUInt32();

			loadManager.CurrentRecordStream.ReadUInt16();
			loadManager.CurrentRecordStream.ReadUInt16();

			// Trailing reserved 16-bit field, read and discarded.
			loadManager.CurrentRecordStream.ReadUInt16();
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

			WorksheetSerializationCache serializationCache = saveManager.GetSerializationCache(worksheet);

			// Rows are written before columns, and each pair is first value then past-the-end
			// value, matching the order Load consumes them.
			saveManager.CurrentRecordStream.Write(serializationCache.FirstRow);
			saveManager.CurrentRecordStream.Write(serializationCache.FirstRowInUndefinedTail);
			saveManager.CurrentRecordStream.Write(serializationCache.FirstColumn);
			saveManager.CurrentRecordStream.Write(serializationCache.FirstColumnInUndefinedTail);
			// Reserved trailing field, always zero.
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
			get { return BIFF8RecordType.DIMENSIONS; }
		}

			#endregion // Public Props
		#endregion // Properties
	}
}
