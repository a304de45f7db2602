#region Using directives

using System;

using Infragistics.Documents.Excel;





#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Two bytes of menu counts, always written as zero; on load they are read and ignored.
    /// </summary>
    internal class MMSRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // No data in the entries, must be 0
            byte ADD_MENU_N = loadManager.CurrentRecordStream.ReadByte();  // must be 0
            byte DEL_MENU_N = loadManager.CurrentRecordStream.ReadByte();  // must be 0
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // No data in the entries, must be 0
            saveManager.CurrentRecordStream.Write((byte)0);  // must be 0
            saveManager.CurrentRecordStream.Write((byte)0);  // must be 0
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.MMS; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
