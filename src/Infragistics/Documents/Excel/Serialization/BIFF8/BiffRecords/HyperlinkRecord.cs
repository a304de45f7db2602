/*
 * Serializes worksheet hyperlinks as two records. HLINK holds a hyperlink's source region, a class
 * id, a version, option flags and the optional strings those flags announce; Load builds a
 * WorksheetHyperlink from these and appends it to the worksheet. HLINKTOOLTIP attaches a tooltip
 * to a hyperlink that has already been loaded, so it must come after that hyperlink's HLINK
 * record. Both Save methods take the WorksheetHyperlink from the context stack and write nothing
 * if none is there.
 */
#region Using directives

using System;
using System.Diagnostics;

using Infragistics.Documents.Excel;






#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class HLINKRecord : Biff8RecordBase
    {
        /// <summary>
        /// Written after the source region in every saved HLINK record; Load reads this slot but
        /// does not compare it.
        /// </summary>
        private static readonly Guid HLinkClsId = new Guid(0x79EAC9D0, 0xbaf9, 0x11ce, 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b);

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet ws = loadManager.ContextStack.Get<Worksheet>();
            if (ws == null)
                return;

            WorksheetRegion sourceRegion = loadManager.CurrentRecordStream.ReadRef8U(ws);
            Guid classId = new Guid(loadManager.CurrentRecordStream.ReadBytes(16));

            uint streamVersion = loadManager.CurrentRecordStream.ReadUInt32();
            // The version is checked only in debug builds; release builds carry on with any value.
            Debug.Assert(streamVersion == 0x00000002, "HLINK Record's StreamVersion = " + streamVersion.ToString());
            uint options = loadManager.CurrentRecordStream.ReadUInt32();

            // Bit 0 marks a target, bit 8 says the target is stored as a plain string rather than
            // a moniker, bit 3 marks a location, and bit 4 marks a display name.
            bool hasMoniker = Utilities.TestBit(options, 0);
            bool isAbsolute = Utilities.TestBit(options, 1);
            bool siteGaveDisplayName = Utilities.TestBit(options, 2);
            bool hasLocation = Utilities.TestBit(options, 3);
            bool hasDisplayName = Utilities.TestBit(options, 4);
            bool hasGuid = Utilities.TestBit(options, 5);
            bool hasCreationTime = Utilities.TestBit(options, 6);
            bool hasFrameName = Utilities.TestBit(options, 7);
            bool monikerSavedAsString = Utilities.TestBit(options, 8);
            bool absoluteFromRelative = Utilities.TestBit(options, 9);

            // The optional fields must be read in this fixed order: display name, frame, target
            // (string or moniker), location, GUID, time. Each is present only when its bit is set,
            // and reading one out of turn would shift every field after it.
            string friendlyName = hasDisplayName ? loadManager.CurrentRecordStream.ReadHyperlinkString() : null;

            string targetFrame = hasFrameName ? loadManager.CurrentRecordStream.ReadHyperlinkString() : null;

            string targetString = (hasMoniker & monikerSavedAsString) ? loadManager.CurrentRecordStream.ReadHyperlinkString() : null;

            string target = null;
            if (hasMoniker && !monikerSavedAsString)
            {
                target = loadManager.CurrentRecordStream.ReadHyperlinkMoniker();
                // A moniker that cannot be read drops the whole hyperlink instead of adding one
                // with no target.
                if (target == null)
                    return;  // Invalid hyperlink target data.
            }

            string textLocation = hasLocation ? loadManager.CurrentRecordStream.ReadHyperlinkString() : null;

            // These are read when flagged so the stream stays in step with the record layout.
            Guid standardMoniker = hasGuid ? new Guid(loadManager.CurrentRecordStream.ReadBytes(16)) : new Guid();
            DateTime fileTime = hasCreationTime ? loadManager.CurrentRecordStream.ReadFileTime() : new DateTime();

            // The string form of the target is preferred; the moniker form is used only when no
            // string was read.
            object targetLocation = WorkbookLoadManager.CombineHyperlinkTargetAndLocation(loadManager.Workbook, targetString != null ? targetString : target, textLocation);

            WorksheetHyperlink hyperlink = new WorksheetHyperlink(sourceRegion, targetLocation, friendlyName, null);
            // Marks the link invalid when combining produced only the location string back, that
            // is, when the result is a string equal to textLocation.
            hyperlink.IsInvalidTargetLocation = textLocation != null && targetLocation is string && textLocation == (string)targetLocation;

            // Appending keeps the newest hyperlink last, which the tooltip loader checks first.
            ws.Hyperlinks.Add(hyperlink);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetHyperlink hyperlink = saveManager.ContextStack.Get<WorksheetHyperlink>();
            if (hyperlink == null)
                return;

            String target, textMark, friendlyString;
            // Splits the hyperlink into a target, a text mark and a friendly string; the target
            // and the text mark may each be null.
            WorkbookSaveManager.SeparateHyperlinkInfo(hyperlink, out target, out textMark, out friendlyString);
            
            saveManager.CurrentRecordStream.WriteRef8U(hyperlink.SourceRegion);
            saveManager.CurrentRecordStream.Write(HLinkClsId.ToByteArray());

            // Sets the flags to match what follows: bit 0 only with a target, bit 3 only with a
            // text mark, and bit 4 always, because a friendly string is always written. Bit 8
            // stays clear, so Load reads the target back through ReadHyperlinkMoniker.
            uint options = 0;
            if (target != null)
                Utilities.SetBit(ref options, true, 0);
            if (textMark != null)
                Utilities.SetBit(ref options, true, 3);

            Utilities.SetBit(ref options, true, 4);
            
            // Writes the same version value that Load asserts.
            saveManager.CurrentRecordStream.Write((uint)0x00000002);
            saveManager.CurrentRecordStream.Write(options);
            // The write order (display name, moniker, location) matches Load's read order for
            // these bits. Frame, GUID and time are never written, since their bits stay clear.
            saveManager.CurrentRecordStream.WriteHyperlinkString(friendlyString);

            if (target != null)
                saveManager.CurrentRecordStream.WriteHyperlinkMoniker(target);
            if (textMark != null)
                saveManager.CurrentRecordStream.WriteHyperlinkString(textMark);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.HLINK; }
        }

        #endregion Overrides of Biff8RecordBase
    }


    /// <summary>
    /// Attaches a tooltip to an existing hyperlink, matched by source region.
    /// </summary>
    internal class HLINKTOOLTIPRecord : Biff8RecordBase
    {

        #region Overrides of Biff8RecordBase

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet ws = loadManager.ContextStack.Get<Worksheet>();
            // At least one hyperlink must already be loaded; otherwise the record is skipped
            // without being read.
            if (ws == null || ws.Hyperlinks.Count == 0)
                return;

            WorksheetRegion sourceRegion = loadManager.CurrentRecordStream.ReadFrtRefHeaderNoGrbit(ws);
            String toolTip = loadManager.CurrentRecordStream.ReadNullTerminatedUnicodeString();

            // Checks the most recently added hyperlink first. If its region does not match, a
            // linear search takes the first hyperlink whose SourceRegion is equal.
            WorksheetHyperlink hyperlink = ws.Hyperlinks[ws.Hyperlinks.Count - 1];

            if (hyperlink.SourceRegion != sourceRegion)
            {
                hyperlink = null;

                for (int i = 0; i < ws.Hyperlinks.Count; i++)
                {
                    if (ws.Hyperlinks[i].SourceRegion == sourceRegion)
                    {
                        hyperlink = ws.Hyperlinks[i];
                        break;
                    }
                }
            }

            // A tooltip with no matching hyperlink is dropped.
            if (hyperlink == null)
                return;

            hyperlink.ToolTip = toolTip;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetHyperlink hyperlink = saveManager.ContextStack.Get<WorksheetHyperlink>();
            if (hyperlink == null)
                return;

            saveManager.CurrentRecordStream.WriteFrtRefHeaderNoGrbit(hyperlink.SourceRegion);
            saveManager.CurrentRecordStream.WriteNullTerminatedUnicodeString(hyperlink.ToolTip);
        }

        #endregion Overrides of Biff8RecordBase

        #region Overrides of Biff8RecordBase

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.HLINKTOOLTIP; }
        }

        #endregion Overrides of Biff8RecordBase
    }
}
