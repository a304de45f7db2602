/*
 * Moves the top print margin between the record and the PrintOptions found on the context stack,
 * as one double read on load and written on save. When no PrintOptions is on the stack, both
 * directions return at once, so nothing is read or written.
 */
using System;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class TOPMARGINRecord : Biff8RecordBase
    {
        #region Load

        public override void Load (WorkbookLoadManagerExcel2003 loadManager)
        {
            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;
            
            // The value is stored as read, with no range check or unit conversion here.
            printOptions.TopMargin = loadManager.CurrentRecordStream.ReadDouble();
        
        }
    
        #endregion //Load

        #region Save

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;
            
            saveManager.CurrentRecordStream.Write( printOptions.TopMargin);
        }

        #endregion Save

        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.TOPMARGIN; }
        }

        #endregion
    }
}
