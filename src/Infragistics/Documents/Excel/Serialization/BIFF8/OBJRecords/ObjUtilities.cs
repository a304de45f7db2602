namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
    /// <summary>
    /// Helpers for reading the typed sub-structures inside OBJ records.
    /// </summary>
    internal static class ObjUtilities
    {
        /// <summary>
        /// Overload that treats the structure as required.
        /// </summary>
        public static bool ReadAndVerifyFt( WorkbookLoadManagerExcel2003 loadManager, OBJRecordType expectedFt )
        {
            return ReadAndVerifyFt( loadManager, expectedFt, true );
        }

        /// <summary>
        /// Returns true when the next 16-bit type matches expectedFt. isRequired does not change
        /// the result.
        /// </summary>
        public static bool ReadAndVerifyFt( WorkbookLoadManagerExcel2003 loadManager, OBJRecordType expectedFt, bool isRequired )
        {
            OBJRecordType ft = ( OBJRecordType )loadManager.CurrentRecordStream.ReadUInt16( );
            // if the next record isn't the expected one, move back to not mess up the following reads on non-required optional 
            // structures since the fields within the structure don't appear to be guarded by size fields.
            if ( ft != expectedFt )
            {
                // Seeking back two bytes rewinds over the type just read, so the next read starts
                // at the same place.
                loadManager.CurrentRecordStream.Seek( -2, System.IO.SeekOrigin.Current );
                return false;
            }

            return true;
        }
    }
}
