/*
 * Reads and writes the record that lists a worksheet's horizontal page breaks. Load reads a 16-bit
 * count and then a row, first-column and last-column triple for each break, and adds each break to
 * the PrintOptions found on the context stack. Save writes the same layout back from that
 * collection. A column bound that spans to the sheet edge becomes null on load and is clamped to
 * the last column index on save.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class HORIZONTALPAGEBREAKSRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(Infragistics.Documents.Excel.Serialization.WorkbookLoadManagerExcel2003 loadManager)
        {
            // An empty record has no count field, so the method returns before trying to read one.
            if (loadManager.CurrentRecordStream.Length == 0)
                return;

            // The breaks are added to the PrintOptions on the context stack, so without one there
            // is nowhere to put them.
            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;

            ushort cbrk = loadManager.CurrentRecordStream.ReadUInt16();
            for (int i = 0; i < cbrk; i++)
            {
                ushort row = loadManager.CurrentRecordStream.ReadUInt16(); // row
                ushort columnStart = loadManager.CurrentRecordStream.ReadUInt16(); // colStart
                ushort columnEnd = loadManager.CurrentRecordStream.ReadUInt16(); // colEnd

                // A first column of 0 is stored as null, meaning no lower bound; a first column of
                // 5 stays 5.
                ushort? columnMin = columnStart != 0 ? columnStart : null;
                // A last column equal to the last valid index (MaxColumnCountInternal - 1) is
                // stored as null, meaning the break runs to the sheet's right edge.
                ushort? columnMax = columnEnd != loadManager.Workbook.MaxColumnCountInternal - 1 ? columnEnd : null;

                // Looks for a print area that matches this row and column span. The raw column
                // values are passed, not the nullable ones.
                WorksheetRegion printArea = printOptions.PrintAreas.GetPrintArea(row, columnStart, columnEnd, false);

                HorizontalPageBreak pageBreak;

                // When a print area matches, the break is tied to it; otherwise the break keeps
                // its own column bounds.
                if (printArea != null)
                    pageBreak = new HorizontalPageBreak(row, printArea);
                else
                {
                    pageBreak = new HorizontalPageBreak(row, columnMin, columnMax);
                    pageBreak.PrintArea = printArea;
                }

                printOptions.HorizontalPageBreaks.Add(pageBreak);
            }
        }

        public override void Save(Infragistics.Documents.Excel.Serialization.WorkbookSaveManagerExcel2003 saveManager)
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;

            saveManager.CurrentRecordStream.Write((ushort)printOptions.HorizontalPageBreaks.Count);
            for (int i = 0; i < printOptions.HorizontalPageBreaks.Count; i++)
            {
                PageBreak pageBreak = printOptions.HorizontalPageBreaks[i];
                // Id fills the row slot, which Load reads first.
                saveManager.CurrentRecordStream.Write((ushort)pageBreak.Id);
                saveManager.CurrentRecordStream.Write((ushort)pageBreak.MinResolved);
                // Clamping keeps the stored value within the workbook's column range. A value at
                // the edge then matches the test on load and comes back as null.
                ushort columnMax = (ushort)Math.Min(pageBreak.MaxResolved, saveManager.Workbook.MaxColumnCountInternal - 1);
                saveManager.CurrentRecordStream.Write(columnMax);
            }
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.HORIZONTALPAGEBREAKS; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
