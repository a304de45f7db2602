/*
 * Handles records that define a run of adjacent cells in one row. CellDefinition pairs a format
 * index with a value. MULBLANK stores only format indexes, and MULRK stores a format index plus an
 * RK-encoded number for each cell. The base Load reads the row and first column, takes the last
 * column from the record's final two bytes, checks the range, has the subclass read one definition
 * per column, and applies each format and value to the row. Save writes the row, the first column,
 * the subclass's per-cell data and then the last column, the same layout Load expects.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal struct CellDefinition
    {
        #region Private Members

        /// <summary>
        /// Null for blank cells; for RK cells, the decoded number on load.
        /// </summary>
        public readonly object Value;
        public readonly ushort FormatIndex;

        #endregion // Private Members

        #region Constructor

        public CellDefinition(ushort formatIndex, object value)
        {
            this.Value = value;
            this.FormatIndex = formatIndex;
        }

        #endregion // Constructor
    }

    internal class MULBLANKRecord : MultipleCellValueRecordBase
    {
        #region Overrides of MultipleCellValueRecordBase

        protected override CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex)
        {
            // One definition per column; each blank cell is only a 2-byte format index with no
            // value.
            CellDefinition[] cellDefinitions = new CellDefinition[numberOfCells];

            for (int i = 0; i < numberOfCells; i++)
                cellDefinitions[i] = new CellDefinition(loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex), null);

            return cellDefinitions;
        }

        protected override void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value)
        {
            for (int i = 0; i < value.Length; i++)
                saveManager.CurrentRecordStream.Write(value[i].FormatIndex);
        }

        #endregion Overrides of MultipleCellValueRecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MULBLANK; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    internal class MULRKRecord : MultipleCellValueRecordBase
    {
        #region Overrides of MultipleCellValueRecordBase

        protected override CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex)
        {
            CellDefinition[] cellDefinitions = new CellDefinition[numberOfCells];

            // Each cell takes 6 bytes: a 2-byte format index, then a 4-byte RK value decoded with
            // Utilities.DecodeRKValue.
            for (int i = 0; i < numberOfCells; i++)
                cellDefinitions[i] = new CellDefinition(loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex),
                                                    Utilities.DecodeRKValue(loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex)));

            return cellDefinitions;
        }

        protected override void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                saveManager.CurrentRecordStream.Write(value[i].FormatIndex);
                // Value must hold a boxed uint here, since an unboxing cast accepts no other type.
                saveManager.CurrentRecordStream.Write((uint)value[i].Value);
            }
        }

        #endregion Overrides of MultipleCellValueRecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MULRK; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    /// <summary>
    /// Shared load and save logic for the multiple-cell records; subclasses supply only the
    /// per-cell encoding.
    /// </summary>
    internal abstract class MultipleCellValueRecordBase : Biff8RecordBase
    {
        protected abstract CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex);
        protected abstract void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value);


        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet ws = loadManager.ContextStack.Get<Worksheet>();

            if (ws == null)
                return;

            // There's plenty of supurious 0 bytes at the end of these records for 
            // some reason.
            // rowindex byte 0
            // first cell byte 2
            byte[] data = new byte[0];
            int dataIndex = 0;
            // Row and first column sit at offsets 0 and 2, ahead of the per-cell data.
            ushort rowIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);
            short firstColumnIndex = loadManager.CurrentRecordStream.ReadInt16FromBuffer(ref data, ref dataIndex);
            ushort lastColumnIndex;
            // When the buffer holds the whole record, the last column is taken from its last two
            // bytes. Otherwise the stream is positioned at its last two bytes and read from there.
            if (data.Length == loadManager.CurrentRecordStream.Length)
            {
                lastColumnIndex = BitConverter.ToUInt16(data, data.Length - 2);
            }
            else
            {
                loadManager.CurrentRecordStream.Position = loadManager.CurrentRecordStream.Length - 2;
                lastColumnIndex = loadManager.CurrentRecordStream.ReadUInt16();
            }

            // A negative first column, a reversed range or a last column past the workbook's
            // column count causes the record to be ignored.
            if (firstColumnIndex < 0 ||
                lastColumnIndex < firstColumnIndex ||
                lastColumnIndex >= loadManager.Workbook.MaxColumnCountInternal)
                return;

            // The range is inclusive: a first column of 2 and a last column of 5 give 4 cells.
            int numberOfCells = lastColumnIndex - firstColumnIndex + 1;
            CellDefinition[] cellDefinitions = this.LoadCellValues(loadManager, numberOfCells, ref data, ref dataIndex);
            WorksheetRow row = loadManager.GetRow(ws, rowIndex);

            short cellDefinitionIndex = 0;
            for (short i = firstColumnIndex; i <= lastColumnIndex; ++i)
            {
                // The stored index is resolved through the load manager's format list before the
                // format is applied to the cell.
                WorksheetCellFormatData formatData = loadManager.Formats[cellDefinitions[cellDefinitionIndex].FormatIndex];
                row.SetCellFormatWhileLoading(i, formatData);
                row.SetCellValueRaw(i, cellDefinitions[cellDefinitionIndex].Value, true);
                cellDefinitionIndex++;
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            MultipleCellValueInfo multipleCellValueInfo = saveManager.ContextStack.Get<MultipleCellValueInfo>();

            if (multipleCellValueInfo == null)
                return;

            saveManager.CurrentRecordStream.Write((ushort)multipleCellValueInfo.RowIndex); // rw
            saveManager.CurrentRecordStream.Write((ushort)multipleCellValueInfo.FirstColumnIndex); // colFirst
            // One definition per cell, pairing the save manager's index for the cell's format with
            // its value.
            CellDefinition[] cellDefinitions = new CellDefinition[multipleCellValueInfo.NumberOfCells];

            for (int i = 0; i < multipleCellValueInfo.NumberOfCells; i++)
                cellDefinitions[i] = new CellDefinition(saveManager.GetCellFormatIndex(multipleCellValueInfo.GetCellFormat(i)), multipleCellValueInfo.GetValue(i));

            this.SaveCellValues(saveManager, cellDefinitions);

            // The last column goes after the cell data, which is why Load reads it from the end of
            // the record.
            saveManager.CurrentRecordStream.Write((ushort)multipleCellValueInfo.LastColumnIndex); // colLast
        }

        #endregion Overrides of Biff8RecordBase
    }
}
