using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel EXTERNSHEET record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Explicit list of Sheets referenced by formulas in this workbook.</para>
	/// </remarks>
	internal class EXTERNSHEETRecord : Biff8RecordBase
	{
		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			ushort cXTI = loadManager.CurrentRecordStream.ReadUInt16();

			List<WorkbookReferenceBase> books = loadManager.WorkbookReferences;
			List<WorksheetReference> worksheetReferences = loadManager.WorksheetReferences;

			for (int i = 0; i < cXTI; i++)
			{
				ushort iSUPBOOK = loadManager.CurrentRecordStream.ReadUInt16();
				short itabFirst = loadManager.CurrentRecordStream.ReadInt16();
				short itabLast = loadManager.CurrentRecordStream.ReadInt16();

				// iSUPBOOK indexes the workbook references loaded before this record, so those
				// must already be in place.
				WorkbookReferenceBase book = books[iSUPBOOK];
				WorksheetReference f = book.GetWorksheetReference(itabFirst) ?? new WorksheetReferenceNoWorksheet(book, itabFirst);
				WorksheetReference cr;
				// Equal first and last indexes give a single-sheet reference; otherwise a
				// multi-sheet range is built.
				if (itabLast == itabFirst)
				{
					cr = f;
				}
				else
				{
					WorksheetReference l = book.GetWorksheetReference(itabLast);
					cr = book.GetWorksheetReference(f.Name, l.Name);
				}

				// The order of this list fixes the index formulas use to refer to each entry, so
				// it must match the file order.
				worksheetReferences.Add(cr);
			}
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			List<WorksheetReference> worksheetReferences = saveManager.WorksheetReferences;
			List<WorkbookReferenceBase> workbookReferences = saveManager.WorkbookReferences;

			saveManager.CurrentRecordStream.Write((ushort)worksheetReferences.Count);

			foreach (WorksheetReference sheetRef in worksheetReferences)
			{
				// Each entry is written with the index of its workbook in the save list; Load
				// reads that index back to find the book.
				int csbIndex = workbookReferences.IndexOf(sheetRef.WorkbookReference);

				saveManager.CurrentRecordStream.Write((ushort)csbIndex);
				saveManager.CurrentRecordStream.Write((short)sheetRef.FirstWorksheetIndex);
				saveManager.CurrentRecordStream.Write((short)sheetRef.LastWorksheetIndex);
			}
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.EXTERNSHEET; }
		}

		#endregion // Properties

	} //	EXTERNSHEETRecord
}
