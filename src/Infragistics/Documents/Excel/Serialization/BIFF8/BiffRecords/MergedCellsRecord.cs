/*
 * Reads and writes the list of merged cell regions for a worksheet. A record holds one or more
 * groups, each a 16-bit count followed by that many 8-byte entries (first row, last row, first
 * column, last column). Load reads every group and adds each distinct region to the worksheet.
 * Save fills groups only as far as the current block has room, reserving the count and patching it
 * once the group is full.
 */
#region Using directives

using System;
using System.Drawing;

using Infragistics.Documents.Excel;





using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MERGEDCELLSRecord : Biff8RecordBase
    {
        
        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet ws = loadManager.ContextStack.Get<Worksheet>();
            if (ws == null)
                return;

            // The set holds regions already added, so a rectangle repeated in the record is added
            // to the worksheet only once.
            System.Collections.Generic.HashSet<Rectangle> loadedMergedRegions = Utilities.CreateRectangleHashSet();

            // Keeps reading groups until the record is used up, since Save may emit several
            // count-prefixed groups.
            while (loadManager.CurrentRecordStream.Position < loadManager.CurrentRecordStream.Length)
            {
                ushort cmcs = loadManager.CurrentRecordStream.ReadUInt16();
                for (int j = 0; j < cmcs; j++)
                {
                    ushort rwFirst = loadManager.CurrentRecordStream.ReadUInt16();
                    ushort rwLast = loadManager.CurrentRecordStream.ReadUInt16();
                    ushort colFirst = loadManager.CurrentRecordStream.ReadUInt16();
                    ushort colLast = loadManager.CurrentRecordStream.ReadUInt16();
                    // Columns map to X and width, rows to Y and height. Rows 2–4 and columns 1–3
                    // give a rectangle at (1, 2) with width 2 and height 2.
                    Rectangle loadedMergedRegionRect = Utilities.CreateRectangle(colFirst, rwFirst, colLast - colFirst, rwLast - rwFirst);
                    if (loadedMergedRegions.Add(loadedMergedRegionRect))
                        ws.MergedCellsRegions.Add(rwFirst, colFirst, rwLast, colLast);
                }
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet ws = saveManager.ContextStack.Get<Worksheet>();
            if (ws == null)
                return;

            using (IEnumerator<WorksheetMergedCellsRegion> enumerator = saveManager.GetMergedCellRegions(ws).GetEnumerator())
            {
                // The do-while runs at least once, so a sheet with no regions still writes one
                // group with a count of 0.
                bool done = !enumerator.MoveNext();

                do
                {
                    long position = saveManager.CurrentRecordStream.Position;
                    int mergeRecordCount = 0;

                    // reserve space for the mergedRecordCount that we'll write after we know how many 
                    // will fit in the block
                    saveManager.CurrentRecordStream.Write((ushort)0);

                    // Each entry needs 8 bytes; the group ends when the block cannot hold another
                    // whole entry.
                    while (!done && saveManager.CurrentRecordStream.BytesAvailableInCurrentBlock >= 4 * sizeof(ushort)) 
                    {
                        WorksheetMergedCellsRegion region = enumerator.Current;
                        saveManager.CurrentRecordStream.Write((ushort)region.FirstRow);
                        saveManager.CurrentRecordStream.Write((ushort)region.LastRow);
                        saveManager.CurrentRecordStream.Write((ushort)region.FirstColumn);
                        saveManager.CurrentRecordStream.Write((ushort)region.LastColumn);
                        mergeRecordCount++;
                        done = !enumerator.MoveNext();
                    }

                    // update the number of records in the block
                    long localposition = saveManager.CurrentRecordStream.Position;
                    // Seeks back to the reserved count, writes the real number, then returns to
                    // the end of the group.
                    saveManager.CurrentRecordStream.Position = position;
      
                    saveManager.CurrentRecordStream.Write((ushort)mergeRecordCount);
                    saveManager.CurrentRecordStream.Position = localposition;
                    // Closes the block so the next group starts in a fresh one with its own space
                    // available.
                    saveManager.CurrentRecordStream.CapCurrentBlock();
                }
                while (!done);
            }
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MERGEDCELLS; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
