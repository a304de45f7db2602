using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel DXF record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Format for conditional formatting.</para>
	/// </remarks>
	internal class DXFRecord : Biff8RecordBase
	{
		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// Load only captures flags and properties; turning them into formats is deferred to
			// LoadHelper, which runs after loading so the workbook is ready to build them.
			loadManager.CurrentRecordStream.ReadFrtHeader();

			DXFRecordInfo info = new DXFRecordInfo();

			ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
			info.fUIFill = Utilities.TestBit(flags, 0);
			bool dxfChunk = Utilities.TestBit(flags, 1);
			// Bit 1 and the sheet index in bits 3 to 15 are read but not used.
			int sheetIndex = Utilities.GetBits(flags, 3, 15);

			info.props = loadManager.CurrentRecordStream.ReadXFProps();

			loadManager.DeferredDXFRecords.Add(info);
		}
		/// <summary>
		/// Creates a differential format from the deferred info and appends it to Dxfs, so the
		/// order of calls fixes each format's index.
		/// </summary>
		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, DXFRecordInfo info)
		{
			WorksheetCellFormatData wcInfo = loadManager.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
			Biff8RecordStream.ApplyXFProps(loadManager.Workbook, wcInfo, info.fUIFill, info.props);

			loadManager.Dxfs.Add(wcInfo);
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetCellFormatData cellFormat = saveManager.ContextStack.Get<WorksheetCellFormatData>();

			if (cellFormat == null)
				return;

			saveManager.CurrentRecordStream.WriteFrtHeader();

			// The user fill bit and bit 1 are always set on save.
			bool fUsesUserFill = true; // WriteUserFill = true
			ushort flags = 0;

			Utilities.SetBit(ref flags, fUsesUserFill, 0);
			Utilities.SetBit(ref flags, true, 1);

			saveManager.CurrentRecordStream.Write(flags);
			saveManager.CurrentRecordStream.WriteXFProps(cellFormat);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.DXF; }
		}

		#endregion // Properties
	}
}
