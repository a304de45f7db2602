/*
 * Reads and writes extra per-table data for a worksheet table. Each record holds a frame header, a
 * 16-bit data type, the table id, then one block chosen by the type. Loading finds the table by id
 * among those already on the worksheet from the context stack and hands the stream to the matching
 * reader. Saving takes the table and data type from the save manager's context stack and writes
 * the same fields in the same order through the matching writer.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Table extension record; one record carries one of three kinds of data, chosen by its type
    /// field.
    /// </summary>
    internal class LIST12Record : Biff8RecordBase
    {
        /// <summary>
        /// Each value is written as the 16-bit type field and picks which block follows the table
        /// id.
        /// </summary>
        public enum LIST12DataType
        {
            BlockLevelFormatting = 0,
            StyleInfo = 1,
            DisplayName = 2,
        }

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet ws = loadManager.ContextStack.Get<Worksheet>();
            if (ws == null)
                return;

            // The header, type and id are read in the order Save writes them, and the block reader
            // starts right after the id.
            loadManager.CurrentRecordStream.ReadFrtHeader();
            LIST12DataType dataType = (LIST12DataType)loadManager.CurrentRecordStream.ReadUInt16();
            uint tableId = loadManager.CurrentRecordStream.ReadUInt32();

            // Data for a table id not already loaded on the worksheet is skipped.
            WorksheetTable table = ws.Tables.GetTableById(tableId);
            // Tables must already be on the worksheet before this record loads, since the match is
            // by id only.
            if (table == null)
                return;

            // Unknown data types are ignored after the header has been read.
            switch (dataType)
            {
                case LIST12DataType.BlockLevelFormatting:
                    loadManager.CurrentRecordStream.ReadList12BlockLevel(table);
                    break;

                case LIST12DataType.StyleInfo:
                    loadManager.CurrentRecordStream.ReadList12TableStyleClientInfo(table);
                    break;

                case LIST12DataType.DisplayName:
                    loadManager.CurrentRecordStream.ReadList12DisplayName(table);
                    break;
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The data type comes from the context; if none was pushed, it defaults to
            // BlockLevelFormatting (0).
            WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>();
            LIST12DataType listDataType = saveManager.ContextStack.Get<LIST12DataType>();

            if (table == null)
                return;

            saveManager.CurrentRecordStream.WriteFrtHeader();
            saveManager.CurrentRecordStream.Write((ushort)listDataType);
            saveManager.CurrentRecordStream.Write(table.Id);

            // A type outside the three values writes only the header, type and id, with no block.
            switch (listDataType)
            {
                case LIST12DataType.BlockLevelFormatting:
                    saveManager.CurrentRecordStream.WriteList12BlockLevel(table);
                    break;

                case LIST12DataType.StyleInfo:
                    saveManager.CurrentRecordStream.WriteList12TableStyleClientInfo(table);
                    break;

                case LIST12DataType.DisplayName:
                    saveManager.CurrentRecordStream.WriteList12DisplayName(table);
                    break;
            }
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.LIST12; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
