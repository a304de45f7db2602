/*
 * Reads and writes the workbook theme record. On load, a theme value other than the fixed
 * DefaultTheme value causes the rest of the record to be kept as raw custom theme bytes, together
 * with that value. If a custom-theme loader is also registered on Workbook, those bytes are passed
 * to it as asynchronous work. On save, the stored bytes and value are written back unchanged, or
 * only DefaultTheme is written when the workbook holds no custom theme data.
 */
using System;
using System.IO;
using Infragistics.Documents;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class THEMERecord : Biff8RecordBase
    {
        private const uint CustomTheme = 0;
        private const uint DefaultTheme = 124226;

        public override bool IsAsyncLoadingSupported
        {
            get { return true; }
        }
        

        #region Load

        /// <summary>
        /// This is empty because reading is done in LoadAsync, which this record declares as
        /// supported.
        /// </summary>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
        }

        public override Infragistics.Documents.Core.WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.CurrentRecordStream.ReadFrtHeader();
            uint luvTheme = loadManager.CurrentRecordStream.ReadUInt32();

            // A value equal to DefaultTheme means the built-in theme, so no bytes are kept and
            // null is returned.
            if (luvTheme != DefaultTheme)
            {
                // We are supposed to know the size of the data. Instead read while there are bytes available
                int themeByteLength = (int)(loadManager.CurrentRecordStream.Length - loadManager.CurrentRecordStream.Position);
                // Everything left in the record after the header and the 4-byte value, counted as
                // Length minus Position, becomes the theme bytes. These are paired with their
                // value so Save can write both back.
                loadManager.Workbook.CustomThemeData = loadManager.CurrentRecordStream.ReadBytes(themeByteLength);
                loadManager.Workbook.CustomThemeDataIndex = luvTheme;

                if (loadManager.Workbook.CustomThemeData != null && Workbook._LoadCustomThemeAction != null)
                {
                    // The bytes are wrapped in a MemoryStream and passed, with the package
                    // factory, to the registered action; the result of Async.Using is returned as
                    // this record's work item.
                    return Async.Using<MemoryStream>(
                                     new MemoryStream(loadManager.Workbook.CustomThemeData),
                                     ms => Workbook._LoadCustomThemeAction(loadManager.Workbook, ms, loadManager.PackageFactory));
                }
            }

            // Null means there is no asynchronous work, either because the default theme is in use
            // or because no loader is registered.
            return null;
        }

        #endregion //Load
        
        #region Save

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The records data value should match Theme FRT as described in Microsoft Excel™ Docs:
            //      http://msdn.microsoft.com/en-us/library/dd922796(v=office.12).aspx
            // The record consists of
            //      FRT header
            //      THEMEDATA

            // Save the FRT
            saveManager.CurrentRecordStream.WriteFrtHeader();

            // Custom theme data kept from loading is written back byte for byte after its original
            // value; otherwise only the default value follows the header.
            if (saveManager.Workbook.CustomThemeData != null)
            {
                saveManager.CurrentRecordStream.Write(saveManager.Workbook.CustomThemeDataIndex);    // luvTheme
                saveManager.CurrentRecordStream.Write(saveManager.Workbook.CustomThemeData);        // Theme data
                
                return;
            }

            saveManager.CurrentRecordStream.Write(DefaultTheme); // luvTheme
        }
        
        #endregion  //Save
        
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.THEME; }
        }

        #endregion  //Type
    }
}
