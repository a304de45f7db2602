#region Using directives

using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities;







#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Row index record: the row range plus one placeholder offset per row block, which is patched
    /// later.
    /// </summary>
    internal class INDEXRecord : Biff8RecordBase
    {
        /// <summary>
        /// Byte offsets into this record's data where other records' addresses are later written.
        /// </summary>
        public const long PositionOfDefColWidthAddress = 0x0c; // see section 5.44
        public const long PositionOfDBCellAddresses = 0x10; // see section 5.44

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            uint unused = loadManager.CurrentRecordStream.ReadUInt32();
            uint numRow = loadManager.CurrentRecordStream.ReadUInt32();
            uint numRowInGrbit = loadManager.CurrentRecordStream.ReadUInt32();
            uint unused2 = loadManager.CurrentRecordStream.ReadUInt32();

            // Offsets are present only when the two row counts differ; they are read to advance
            // the stream and then ignored.
            if (numRow != numRowInGrbit)
            {
                // The number of offsets is taken from the bytes left in the record, four bytes
                // each.
                int numDBCell = (int)(loadManager.CurrentRecordStream.Length - loadManager.CurrentRecordStream.Position) / 4;
                for (int i = 0; i < numDBCell; i++)
                {
                    uint offset = loadManager.CurrentRecordStream.ReadUInt32();
                }
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet ws = saveManager.ContextStack.Get<Worksheet>();
            if (ws == null)
                return;

            WorksheetSerializationCache cache = saveManager.GetSerializationCache(ws);

            saveManager.CurrentRecordStream.Write((uint)0x00000000); // this field must be equal to 0x00000000 (see Section 5.44: INDEX and page 1723: The Index Class)

            saveManager.CurrentRecordStream.Write(cache.FirstRow);  // rwMic: the minimum row in worksheet
            saveManager.CurrentRecordStream.Write(cache.FirstRowInUndefinedTail);  // rwMac: the maximum row + 1, if there are no rows outside of the defined rows, this is also equal to the count of all the rows in the sheet
            saveManager.CurrentRecordStream.Write((uint)0x00000000); // reserved ( see Section 5.44: INDEX and page 1723: The Index Class)

            // cbIMDBCELL only exists if there are defined rows outside of the DefRowHeight and DefColWidth tail rows
            // If outside of the defined rows, omitted otherwise
            if (cache.FirstRow != cache.FirstRowInUndefinedTail)
            {
                // each address in rgIMDBCELL points to the first DBCELL record for each range of rows specified by the
                // rowBlocks in the INDEX record (rowBlocks also starts at Position 0x14)  see Section 5.44: INDEX
                int blockCount = cache.RowBlockCount;
                for (int i = 0; i < blockCount; i++)
                {   // since we dont actually know where the DBCELL record will be written yet,
                    // the actual write for this is done in the DBCELLRecord.Save
                    saveManager.CurrentRecordStream.Write((uint)0x00000000);
                }
            }
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.INDEX; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    /// <summary>
    /// Marker record with no payload.
    /// </summary>
    internal class INTERFACEENDRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // no data to read, just checking a flag
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // no data to write, just writing a flag
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.INTERFACEEND; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    /// <summary>
    /// Header record whose only payload is a code page; it must never be written encrypted.
    /// </summary>
    internal class INTERFACEHDRRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // An empty record is accepted, and the code page is ignored on load.
            if (loadManager.CurrentRecordStream.Length > 0)
            {
                ushort numberPresent = loadManager.CurrentRecordStream.ReadUInt16();
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The code page written is always the one for UTF-16.
            saveManager.CurrentRecordStream.Write((ushort)Utilities.EncodingGetCodePage(System.Text.Encoding.Unicode));
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override bool CanBeEncrypted
        {
            get { return false; }
        }

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.INTERFACEHDR; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    /// <summary>
    /// Stores the workbook's iterative-calculation flag as a 16-bit value, 0 or 1; on load, any
    /// nonzero value enables it.
    /// </summary>
    internal class ITERATIONRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.Workbook.IterativeCalculationsEnabled = Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.Write(Convert.ToUInt16(saveManager.Workbook.IterativeCalculationsEnabled));
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.ITERATION; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
