#region Using directives

using System;
using System.Diagnostics;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    // MsoDrawingGroupRecord works with data across all worksheets in a workbook
    // is always contained in the WorkbookGlobals and located after the last BoundsheetRecord and 
    // before the first ExtSSTRecord

    internal class MSODRAWINGGROUPRecord : Biff8RecordBase
    {
        #region Overrides of Biff8RecordBase

        /// <summary>
        /// The nested drawing records are parsed by the Escher loader; the result is checked only
        /// in debug builds.
        /// </summary>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            EscherRecordBase escherRecord = EscherRecordBase.LoadRecord(loadManager, null);
            Debug.Assert(escherRecord is DrawingGroupContainer);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The container builds its content from the save manager's state.
            DrawingGroupContainer dgc = new DrawingGroupContainer(saveManager);
            dgc.Save(saveManager);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MSODRAWINGGROUP; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    // MsoDrawingRecord only exists at the global layer and is always preceeded by a MsoDrawingGroupRecord in the
    // WorkbookGlobals.  When present, MsoDrawingRecord also works with data across the complete set of worksheets a
    // workbook, but this Record does not exist if no drawings exist in the workbook.
    internal class MSODRAWINGRecord : Biff8RecordBase
    {
        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            EscherRecordBase escherRecord = EscherRecordBase.LoadRecord(loadManager, null);
            Debug.Assert(escherRecord is DrawingContainer);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            DrawingContainer dc = new DrawingContainer(saveManager);
            dc.Save(saveManager);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MSODRAWING; }
        }

        #endregion Overrides of Biff8RecordBase
    }

    // MsoDrawingSelectionRecord occurs in a Worksheet Substream and specifies which MsoDrawingRecords contained in that 
    // Worksheet Substream consitute the selection in the drawing layer of the workbook.  Specifically, MsoDrawingRecords contain 
    // "drawing objects", and select is defined as follows:  "a drawing object is selected if the object is defined by a member of 
    // rgidSpContainer within a ShENdRecord that has not been superceded by an SpContainer within a ClNodayRecord or by an 
    // OpENdRecord
    internal class MSODRAWINGSELECTIONRecord : Biff8RecordBase
    {
        #region Overrides of Biff8RecordBase

        /// <summary>
        /// Selection data is read to consume the record, but nothing is written on save.
        /// </summary>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            EscherRecordBase escherRecord = EscherRecordBase.LoadRecord(loadManager, null);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MSODRAWINGSELECTION; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
