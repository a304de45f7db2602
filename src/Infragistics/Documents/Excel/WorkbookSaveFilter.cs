/*
 * Lets a save operation ask which sheets, rows and merged regions to write. A single shared
 * default passes the workbook's own collections through unchanged. Subclasses must supply row
 * counts, rows and sheets, while merged cells default to the worksheet's regions.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    internal abstract class WorkbookSaveFilter
    {
        public abstract int GetAllocatedRowCount(Worksheet worksheet);
        public abstract int GetMaxRowCount(Worksheet worksheet);
        public abstract IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation);
        public abstract IList<Sheet> GetSheets(Workbook workbook);

        public virtual IEnumerable<WorksheetMergedCellsRegion> GetMergedCells(Worksheet worksheet)
        {
            return worksheet.MergedCellsRegions;
        }
    }

    internal class DefaultWorkbookSaveFilter : WorkbookSaveFilter
    {
        internal static readonly WorkbookSaveFilter Instance = new DefaultWorkbookSaveFilter();

        /// <summary>
        /// The private constructor keeps Instance as the only default filter.
        /// </summary>
        private DefaultWorkbookSaveFilter() { }

        public override int GetAllocatedRowCount(Worksheet worksheet)
        {
            return worksheet.Rows.Count;
        }

        public override int GetMaxRowCount(Worksheet worksheet)
        {
            return worksheet.Rows.MaxCount;
        }

        public override IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation)
        {
            // Forcing allocation enumerates through GetAllItemsEnumerator rather than the Rows
            // collection directly.
            if (forceRowAllocation)
                return worksheet.Rows.GetAllItemsEnumerator();

            return worksheet.Rows;
        }

        public override IList<Sheet> GetSheets(Workbook workbook)
        {
            return workbook.Sheets;
        }
    }
}
