/*
 * Loads and saves cells that hold text. LABEL keeps the string inline, while LABELSST keeps a
 * 32-bit index into the shared string table. On load, both turn a string element that has
 * formatting runs into a FormattedString bound to the workbook and use any other element as the
 * value directly. Save receives initialData from the caller and writes it to the record stream.
 */
#region Using directives

using System;
using System.IO;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal sealed class LABELRecord : CellValueRecordBase
    {
        #region Overrides of CellValueRecordBase

        protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
        {
            // Reads a string with a 16-bit length prefix from the buffered record data, moving
            // dataIndex past it.
            StringElement stringElement = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref data, ref dataIndex);

            FormattedStringElement formattedStringElement = stringElement as FormattedStringElement;
            // Only an element that actually has formatting is wrapped; plain text stays a
            // StringElement.
            if (formattedStringElement != null && formattedStringElement.HasFormatting)
                cellValue = new FormattedString(loadManager.Workbook, formattedStringElement);
            else
                cellValue = stringElement;

            // A text cell is not a formula, so its last calculated value is the same object as its
            // value.
            lastCalculatedCellValue = cellValue;
        }

        protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
        {
            // LABEL appends nothing here and writes initialData unchanged.
            saveManager.CurrentRecordStream.Write(initialData);
        }

        #endregion Overrides of CellValueRecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.LABEL; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    internal sealed class LABELSSTRecord : CellValueRecordBase
    {
        #region Overrides of CellValueRecordBase

        protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
        {
            // The 4-byte index selects the element from the shared string table that was built
            // while loading.
            int indexInSharedStringTable = loadManager.CurrentRecordStream.ReadInt32FromBuffer(ref data, ref dataIndex);
            StringElement sharedStringElement = loadManager.SharedStringTable[indexInSharedStringTable];

            FormattedStringElement formattedStringElement = sharedStringElement as FormattedStringElement;
            if (formattedStringElement != null && formattedStringElement.HasFormatting)
                cellValue = new FormattedString(loadManager.Workbook, formattedStringElement);
            else
                cellValue = sharedStringElement;

            lastCalculatedCellValue = cellValue;
        }

        protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
        {
            // The current cell value is expected to be a StringElementIndex; any other value
            // writes index 0.
            StringElementIndex stringElement = saveManager.CurrentCellContext.Value as StringElementIndex;
            if (stringElement != null)
                initialData.Write(BitConverter.GetBytes(stringElement.IndexInSharedStringTable), 0, 4);
            else
                initialData.Write(BitConverter.GetBytes(0), 0, 4);

            saveManager.CurrentRecordStream.Write(initialData);
        }

        #endregion Overrides of CellValueRecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.LABELSST; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
