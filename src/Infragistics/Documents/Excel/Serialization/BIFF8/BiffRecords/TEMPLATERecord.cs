/*
 * Marks a workbook as a template while it loads: reading this record sets the workbook's current
 * format to the Excel 97-2003 template format. Saving writes no body data, so the record carries
 * nothing beyond its type.
 */
using System;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class TEMPLATERecord : Biff8RecordBase
    {
        #region Load

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            loadManager.Workbook.SetCurrentFormatInternal( WorkbookFormat.Excel97To2003Template );
        }
        
        #endregion //Load
        
        #region Save

        /// <summary>
        /// Nothing is written here; Load reacts only to the record being present.
        /// </summary>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
        }
        
        #endregion  //Save
        
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.TEMPLATE; }
        }

        #endregion  //Type
    }
}
