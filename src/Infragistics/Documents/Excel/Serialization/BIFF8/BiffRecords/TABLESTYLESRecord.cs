using System;
using System.Linq;
using System.Text;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Handles the record holding the workbook's default table style name and default pivot table
    /// style name, each stored as a character count followed by UTF-16 text.
    /// </summary>
    internal class TABLESTYLESRecord : Biff8RecordBase
    {
        #region Load

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The records data value should match Table Style FRT as described in Microsoft Excel™ Docs:
            //      http://msdn.microsoft.com/en-us/library/dd920525(v=office.12).aspx
            // The record consists of
            //      FRT header
            //      Columns for rows
            //      String lengths
            //      Default table style
            //      Default pivot table style

            // Read the FRT header and advance through it
            loadManager.CurrentRecordStream.ReadFrtHeader();


            // Read the record data
            uint columnsForRows          = loadManager.CurrentRecordStream.ReadUInt32();    // Not Used
            // Both lengths come before either string, so they are counted in characters, not
            // bytes.
            ushort tableStyleNameLength  = loadManager.CurrentRecordStream.ReadUInt16();
            ushort pivotStyleNameLength  = loadManager.CurrentRecordStream.ReadUInt16();
            // Each character takes two bytes in UTF-16, so a length of 17 reads 34 bytes. A length
            // of zero reads no bytes and yields an empty name.
            string tableStyleName        = Encoding.Unicode.GetString (loadManager.CurrentRecordStream.ReadBytes (tableStyleNameLength * 2));
            // The pivot name still has to be read so that the stream ends up past the whole
            // record.
            string pivotStyleName        = Encoding.Unicode.GetString(loadManager.CurrentRecordStream.ReadBytes (pivotStyleNameLength * 2));   // Not Used

            // Get the default table style from the workbook
            loadManager.Workbook.DefaultTableStyle = loadManager.Workbook.GetTableStyle(tableStyleName);
        }
        
        #endregion //Load
        
        #region Save

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The records data value should match Table Style FRT as described in Microsoft Excel™ Docs:
            //      http://msdn.microsoft.com/en-us/library/dd920525(v=office.12).aspx
            // The record consists of
            //      FRT header
            //      Columns for rows
            //      String lengths
            //      Default table style
            //      Default pivot table style

            // Save the FRT
            saveManager.CurrentRecordStream.WriteFrtHeader();


            // Save the Columns for Rows
            uint  columnsForRows = (uint)(144 + saveManager.Workbook.CustomTableStyles.Count); 
            // The count written here is 144 plus the number of custom table styles. With 3 custom
            // styles it writes 147.
            saveManager.CurrentRecordStream.Write(columnsForRows);


            // Default table style name
            string tableStyleName = saveManager.Workbook.DefaultTableStyle.Name;

            // Default pivot table style name
            string pivotStyleName = "PivotStyleMedium9";


            // Save the number of characters found in each string, followed by the strings
            saveManager.CurrentRecordStream.Write((ushort)tableStyleName.Length);
            // Both counts must be written before either string, matching the order Load reads them
            // in. The counts are characters, not bytes.
            saveManager.CurrentRecordStream.Write((ushort)pivotStyleName.Length);
            saveManager.CurrentRecordStream.Write(Encoding.Unicode.GetBytes(tableStyleName));
            saveManager.CurrentRecordStream.Write(Encoding.Unicode.GetBytes(pivotStyleName));
        }
        
        #endregion  //Save
        
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.TABLESTYLES; }
        }

        #endregion  //Type
    }
}
