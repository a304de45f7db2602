/*
 * Reads and writes the extra record that carries a defined name's description. Load reads the
 * fixed header, the name and description lengths and both strings, then sets the description as
 * the Comment of the most recently added named reference of the current workbook, so this record
 * must follow the record that added that name. Save takes the named reference from the context
 * stack and writes the same layout.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel;





using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class NAMEEXTRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The fixed header is two 16-bit fields and eight reserved bytes, and it comes before
            // the lengths.
            BIFF8RecordType recordTypeToAddDescription = (BIFF8RecordType)loadManager.CurrentRecordStream.ReadUInt16(); // recordTypeToAddDescription
            ushort recordIndexToAddDescription = loadManager.CurrentRecordStream.ReadUInt16(); // recordIndexToAddDescription
            uint reserved = loadManager.CurrentRecordStream.ReadUInt32(); // reserved
            uint reserved2 = loadManager.CurrentRecordStream.ReadUInt32(); // reserved

            ushort name_len = loadManager.CurrentRecordStream.ReadUInt16(); // name_len
            ushort desc_len = loadManager.CurrentRecordStream.ReadUInt16(); // desc_len

            // Both strings are read using the lengths read just above.
            string name = loadManager.CurrentRecordStream.ReadFormattedString(name_len).UnformattedString;
            string desc = loadManager.CurrentRecordStream.ReadFormattedString(desc_len).UnformattedString;

            IList<NamedReferenceBase> namedReferences = loadManager.Workbook.CurrentWorkbookReference.NamedReferences;

            // Uses the last named reference in the list, which must be a NamedReference for this
            // cast to succeed.
            NamedReference namedRef = (NamedReference)namedReferences[namedReferences.Count - 1];
            namedRef.Comment = desc;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            NamedReferenceBase namedReference = saveManager.ContextStack.Get<NamedReferenceBase>();
            if (namedReference == null)
                return;

            saveManager.CurrentRecordStream.Write((ushort)this.Type); // recordTypeToAddDescription
            saveManager.CurrentRecordStream.Write((ushort)0); // recordIndexToAddDescription
            // One 8-byte zero covers both 4-byte reserved fields that Load reads.
            saveManager.CurrentRecordStream.Write((ulong)0); // reserved
            saveManager.CurrentRecordStream.Write((ushort)namedReference.Name.Length); // name_len
            // Comment is read for its length, so it must not be null when this record is saved.
            saveManager.CurrentRecordStream.Write((ushort)namedReference.Comment.Length); // desc_len

            saveManager.CurrentRecordStream.Write(namedReference.Name);
            saveManager.CurrentRecordStream.Write(namedReference.Comment);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.NAMEEXT; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
