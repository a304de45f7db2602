using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel FEAT11 record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Specifies the Table part.</para>
	/// </remarks>
	internal class FEAT11Record : Biff8RecordBase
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

			WorksheetRegion wholeTableRegion = loadManager.CurrentRecordStream.ReadFrtHeaderU(worksheet);

			SharedFeatureType sharedFeatureType = (SharedFeatureType)loadManager.CurrentRecordStream.ReadUInt16();
			loadManager.CurrentRecordStream.ReadByte();
			loadManager.CurrentRecordStream.ReadUInt32();
			ushort refCount = loadManager.CurrentRecordStream.ReadUInt16();
			uint cbFeatData = loadManager.CurrentRecordStream.ReadUInt32();
			// A zero size means variable length, so it is worked out from the stream length minus
			// 8 bytes per reference and 27 fixed bytes.
			if (cbFeatData == 0)
				cbFeatData = (uint)(loadManager.CurrentRecordStream.Length - (8 * refCount) - 27);

			loadManager.CurrentRecordStream.ReadUInt16();

			// Read the remainder of the feature data. In the case of a table, this may be the extended info for the tablecolumn
			WorksheetRegion[] refList = new WorksheetRegion[refCount];
			for (int i = 0; i < refCount; i++)
			{
				refList[i] = loadManager.CurrentRecordStream.ReadRef8U(worksheet);
			}

			WorksheetRegion tableRegion = wholeTableRegion;
			// A single reference range takes precedence over the header range as the table area.
			if (refList.Length == 1)
			{
				tableRegion = refList[0];
			}
			WorksheetTable table = loadManager.CurrentRecordStream.ReadTableFeatureType(worksheet, tableRegion);
			if (table != null)
			{
				worksheet.Tables.InternalAdd(table);
			}
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>();
			System.Collections.Generic.SortedList<int, TableColumnFilterData> filters = saveManager.ContextStack.Get<System.Collections.Generic.SortedList<int, TableColumnFilterData>>();
			if (table == null || filters == null)
				return;

			WorksheetRegion wholeTableRegion = table.WholeTableRegion;

			saveManager.CurrentRecordStream.WriteFrtHeaderU(wholeTableRegion);
			// The values written here follow the order Load reads: feature type, reserved byte,
			// reserved 32-bit field, a reference count of one, a variable length size and a
			// reserved 16-bit field.
			saveManager.CurrentRecordStream.Write((ushort)0x05);
			saveManager.CurrentRecordStream.WriteByte(0x00); // Reserved
			saveManager.CurrentRecordStream.Write((uint)0); // lt1 timestamp, can't be important.
			saveManager.CurrentRecordStream.Write((ushort)0x01);
			saveManager.CurrentRecordStream.Write((uint)0); // 0 is variable length
			saveManager.CurrentRecordStream.Write((ushort)0x0); // lt2

			// The single reference is the whole table region, matching the count of one written
			// above.
			saveManager.CurrentRecordStream.WriteRef8U(wholeTableRegion);
			saveManager.CurrentRecordStream.WriteTableFeatureType(table, filters);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FEAT11; }
		}

		#endregion // Properties
	}
}
