/*
 * Copies the left print margin in both directions, as one double, between the PrintOptions on the
 * load or save manager's context stack and the record stream.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Left print margin, stored as an 8-byte double.
    /// </summary>
    internal class LEFTMARGINRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
            // With no PrintOptions in context, the record's bytes are left unread.
            if (printOptions == null)
                return;

            printOptions.LeftMargin = loadManager.CurrentRecordStream.ReadDouble();
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
            // With no PrintOptions in context, nothing is written to the record stream.
            if (printOptions == null)
                return;

            // The value is written unconverted, in the same units Load stores it.
            saveManager.CurrentRecordStream.Write(printOptions.LeftMargin);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.LEFTMARGIN; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
