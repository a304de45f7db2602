/*
 * Loads a BIFF8 workbook from a structured-storage file into a Workbook. LoadBIFF8File is
 * installed as the workbook's BIFF8 hook by the static constructor. It opens the storage, reads
 * the two property-set streams, finds the workbook stream and runs a load manager over it. The
 * manager reads records one at a time through Biff8RecordStream and hands each one to the record
 * object that matches its type. When a record returns async work, loading resumes by re-entering
 * LoadAllRecords. Font, XF, style, DXF and SST data are deferred in lists and flushed by
 * VerifyFormatsLoaded. Name-token indexes are cached until all named references exist, then
 * resolved in OnAfterLoadGlobalSettings. Formula bytes are decoded by two per-thread token
 * visitors: one reads each token's own fields, the other reads data that follows the token array.
 */
using Infragistics.Documents.Core.StructuredStorage;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Constants;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;
using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;



namespace Infragistics.Documents.Excel.Serialization
{
    #region WorkbookLoadManagerExcel2003 Class

    internal class WorkbookLoadManagerExcel2003 : WorkbookLoadManager
    {

        /// <summary>
        /// Returns the UTF-16LE bytes of the workbook's open password when it has one. Otherwise it
        /// returns the UTF-16LE bytes of a fixed built-in string, so a password is still available
        /// for decryption when the workbook has none set.
        /// </summary>
        public byte[] GetOpenPasswordUnicode()
        {
            if ( this.Workbook.HasOpenPassword )
                return this.Workbook.GetOpenPasswordUnicode();
            else
                return Encoding.Unicode.GetBytes("VelvetSweatshop");            
        }


        #region Static Methods

        /// <summary>
        /// Runs once, the first time this type is touched, and points the workbook's BIFF8 loading
        /// hook at LoadBIFF8File. The hook is therefore only set after something has referenced
        /// this class.
        /// </summary>
        static WorkbookLoadManagerExcel2003()
        {
            Workbook._LoadBIFF8Func = LoadBIFF8File;
        }
        #endregion Static Methods

        #region Constructor

        /// <summary>
        /// Takes the package factory from the load options and creates the lookup tables that
        /// record loaders fill and read. It then wraps the given stream in the shared serialization
        /// data object. The binary reader is built last because it reads from that object's
        /// WorkbookStream rather than the raw argument. Dispose releases both.
        /// </summary>
        public WorkbookLoadManagerExcel2003(Workbook workbook, Stream workbookStream, string filePath, WorkbookLoadOptions loadOptions)
            : base(workbook, filePath)
        {
            this._packageFactory = loadOptions.PackageFactoryResolved;

            this._childBoundsInEmusByGroupShape = new Dictionary<WorksheetShapeGroup, Rectangle>();
            this._childrenXfsByStyleId          = new Dictionary<int, List<WorksheetCellFormatData>>();
            this._indexToNameRecordByNameToken  = new Dictionary<NameToken, int>();
            this._nameReferenceResolver         = new ResolveNamedReferenceVisitor(this);
            this._pendingSharedFormulaRoots     = new Dictionary<WorksheetCellAddress, ExcelCalcValue>();
            this._sharedFormulasInCurrentWorksheet = new Dictionary<WorksheetCellAddress, Formula>();
            this._worksheetIdsByIndex           = new Dictionary<int, ushort>();

            this._commonData           = new WorkbookSerializationDataExcel2003(workbookStream);
            this._workbookStreamReader = new BinaryReader(this._commonData.WorkbookStream);
        }
        #endregion //Constructor

        #region Methods

        #region Public

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Disposal order: first the current record stream (cleared so nothing reuses it), then
            // the reader, then the workbook stream. The base class is disposed whether or not
            // disposing is true.
            if (disposing)
            {
                if (this.CurrentRecordStream != null)
                {
                    this.CurrentRecordStream.Dispose();
                    this.CurrentRecordStream = null;
                }

                if (this._workbookStreamReader != null)
                {
                    this._workbookStreamReader.Close();
                }

                this.WorkbookStream.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region GetLoadedDefaultCellFormat

        /// <summary>
        /// Gets the loaded default cell format.
        /// </summary>
        /// <returns>The loaded default cell format.</returns>
        public override WorksheetCellFormatData GetLoadedDefaultCellFormat()
        {
            // The default format is taken from position 15 of the loaded formats, so at least 16
            // must exist. For example, with 16 formats this returns Formats[15], the last one;
            // with 15 or fewer it returns null.
            if (this.Formats.Count <= 15)
                return null;

            return this.Formats[15];
        }
        #endregion // GetLoadedDefaultCellFormat

        #region FinalizeNamedReference

        /// <summary>
        /// Finalizes a named reference.
        /// </summary>
        /// <param name="reference">The named reference to finalize.</param>
        /// <param name="formula">The formula to finalize with.</param>
        /// <param name="hidden">Whether to hide the reference from the user.</param>
        public void FinalizeNamedReference(NamedReference reference, SingleTargetFormula formula, bool hidden)
        {
            // Once all NAME records are loaded, the formula's cached name indexes are resolved
            // before the formula is attached, so its name tokens point at real references. Before
            // that point, the call is queued as a tuple and replayed by OnAfterLoadGlobalSettings.
            if (this._areAllNamedReferencesLoaded == true)
            {
                if (formula != null)
                {
                    this.ResolveCachedNamedRecordIndexes(formula);
                }

                reference.SetFormulaInternal(formula, false);
                this.AddInternalNamedReference(reference, hidden);
            }
            else
            {
                // The queue is created lazily, so it stays null for files whose named references
                // all finalize after global settings.
                if (this._pendingNamedReferencesToBeFinalized == null)
                {
                    this._pendingNamedReferencesToBeFinalized = new List<Tuple<NamedReference, SingleTargetFormula, bool>>();
                }

                this._pendingNamedReferencesToBeFinalized.Add(Tuple.Create(reference, formula, hidden));
            }
        }
        #endregion // FinalizeNamedReference

        #region LoadCore

        /// <summary>
        /// Overrides the LoadCore method to load records from the stream.
        /// </summary>
        protected override WorkItem LoadCore()
        {
            // -1 means no XF record has been seen yet. LoadAllRecords replaces it with the stream
            // position of the first XF record, which is later used to cache the raw XF data.
            this._xfRecordsStart = -1;

            // Shape ids and conditional formats are processed only after the whole record chain
            // finishes, because radio buttons and CF records can refer to shapes and sheets read
            // later in the stream.
            return this.LoadAllRecords().Then(() =>
            {
                this.ProcessLoadedShapeIds();
                this.ProcessLoadedConditionalFormats();
            });
        }
        #endregion // LoadCore

        #region OnAfterLoadGlobalSettings
        /// <summary>
        /// Overrides the OnAfterLoadGlobalSettings method to do early loading after
        /// all global settings have been loaded.
        /// </summary>
        public override void OnAfterLoadGlobalSettings()
        {
            // Base processing runs first, then loading-manager-specific resolution of
            // named-reference indexes.
            base.OnAfterLoadGlobalSettings();

            // The flag must be set before the pending queue is replayed below.
            // FinalizeNamedReference checks it, and with it still false each replayed call would
            // append to the list being enumerated, which throws.
            this._areAllNamedReferencesLoaded = true;

            // resolve all cached indices to NAME records in the current workbook's reference.
            foreach (NamedReferenceBase namedReference in this.Workbook.CurrentWorkbookReference.NamedReferences)
            {
                // Only named references that already carry a formula have name-token indexes to
                // resolve; the rest are skipped.
                if (namedReference.FormulaInternal != null)
                {
                    this.ResolveCachedNamedRecordIndexes(namedReference.FormulaInternal);
                }
            }

            // finalize any Named Reference creations we couldn't earlier.
            if (this._pendingNamedReferencesToBeFinalized != null)
            {
                foreach (Tuple<NamedReference, SingleTargetFormula, bool> data in this._pendingNamedReferencesToBeFinalized)
                {
                    // Each replay now takes the resolved branch of FinalizeNamedReference, because
                    // the flag is already true.
                    this.FinalizeNamedReference(data.Item1, data.Item2, data.Item3);
                }

                // Clearing the queue means later FinalizeNamedReference calls go straight through
                // and nothing is replayed twice.
                this._pendingNamedReferencesToBeFinalized = null;
            }

            // resolve all cached indices to NAME records in the external references' references.
            if (this.Workbook.ExternalWorkbooks != null)
            {
                // External workbooks' named references can hold NameX tokens whose indexes were
                // also cached, so they are resolved the same way.
                foreach (var externalRef in this.Workbook.ExternalWorkbooks.Values)
                {   
                    foreach (NamedReferenceBase externalNamedReference in externalRef.NamedReferences)
                    {   
                        if (externalNamedReference.FormulaInternal != null)
                        {
                            this.ResolveCachedNamedRecordIndexes(externalNamedReference.FormulaInternal);
                        }
                    }
                }
            }

            // After this point every name token loaded later resolves immediately, because
            // _areAllNamedReferencesLoaded is true. The cache is therefore emptied so it no longer
            // holds token instances.
            this._indexToNameRecordByNameToken.Clear();
        }
        #endregion // OnAfterLoadGlobalSettings

        #region GetGroupShapeChildBoundsInEmus

        /// <summary>
        /// Gets the BIFF8 bounds, in EMUs, of the group.
        /// </summary>
        /// <param name="group">The group.</param>
        public Rectangle GetGroupShapeChildBoundsInEmus(WorksheetShapeGroup group)
        {
            // TryGetValue leaves the out value as a default Rectangle when the group was never
            // registered through SetGroupShapeChildBoundsInEmus. An unknown group yields an empty
            // rectangle, not an exception.
            Rectangle childBounds;
            this._childBoundsInEmusByGroupShape.TryGetValue(group, out childBounds);
            return childBounds;
        }

        #endregion // GetGroupShapeChildBoundsInEmus

        #region GetFontListIndex

        /// <summary>
        /// Gets the place among the loaded fonts of the font of an index of the file (the index 4 is not used: fonts 5
        /// and on are the FONT records after the fourth).
        /// </summary>
        public int GetFontListIndex(int fontIndex)
        {
            // Indexes below 4 map to themselves, and higher indexes shift down by one. For
            // example, 3 gives 3, 5 gives 4 and 6 gives 5.
            return fontIndex < 4 ? fontIndex : fontIndex - 1;
        }

        #endregion // GetFontListIndex

        #region GetLoadedStyle
        public WorkbookStyle GetLoadedStyle(int styleIndex)
        {
            // -1 is the marker for "no style" and returns null without touching the list.
            if (styleIndex == -1) return null;

            // Any other index outside the loaded range also yields null instead of throwing. This
            // reads LoadedStyles, which creates the list on first use.
            if (0 <= styleIndex && styleIndex < this.LoadedStyles.Count)
                return this.LoadedStyles[styleIndex];
            else
                return null;
        }
        #endregion // GetLoadedStyle

        #region GetRow
        /// <summary>
        /// Finds the row object in three steps. First it checks the single cached row, matched by
        /// both index and worksheet. Next it checks the block of rows recorded by OnRowLoaded,
        /// indexed by distance from the block's first row. Last, it falls back to the worksheet's
        /// Rows indexer. Only the fallback result is cached as the current row, so rows found in
        /// the block do not replace that cache.
        /// </summary>
        public WorksheetRow GetRow(Worksheet worksheet, int rowIndex)
        {
            // For the BIFF8 modules, we use a row cache because we need to preserve certain
            // properties of rows as we load them.
            if ( this._currentRowForLoadingCellValues != null &&
                  this._currentRowForLoadingCellValues.Index == rowIndex &&
                  this._currentRowForLoadingCellValues.Worksheet == worksheet)
            {
                return this._currentRowForLoadingCellValues;
            }
            else
            {
                WorksheetRow currentRow = null;

                if ( this._rowsInLoadingBlock != null )
                {
                    // Slot 0 anchors the block. With no anchor there is no offset to compute, and
                    // the block is ignored.
                    WorksheetRow interpretationRow = this._rowsInLoadingBlock[0];
                    if ( interpretationRow != null )
                    {
                        // The offset from the anchor row picks the slot. For example, with the
                        // block starting at row 64 and rowIndex 70, idx is 6. A row before the
                        // anchor or 32 or more rows after it falls through to the worksheet
                        // lookup.
                        int idx = rowIndex - interpretationRow.Index;

                        if ( 0 <= idx && idx < this._rowsInLoadingBlock.Length )
                            currentRow = this._rowsInLoadingBlock[ idx ];
                    }
                }

                if (currentRow == null)
                {
                    // The worksheet's Rows indexer supplies the row when it isn't in the block,
                    // and it is remembered so repeated cell records for the same row skip both
                    // lookups.
                    currentRow = worksheet.Rows[ rowIndex ];
                    this._currentRowForLoadingCellValues = currentRow;
                }

                return currentRow;
            }
        }
        #endregion // GetRow

        #region Load

        /// <summary>
        /// Returns the work item for loading the record at CurrentRecordStream, or null when the
        /// record was handled synchronously or its type has no handler. LoadAllRecords treats null
        /// as "done, read the next record".
        /// </summary>
        public WorkItem LoadCurrentRecord()
        {
            Biff8RecordStream stream = this.CurrentRecordStream;

            // The drawing records of a sheet go on through the OBJ and TXO records of their shapes.
            if (this.CurrentDrawing != null &&
                stream.RecordType != BIFF8RecordType.MSODRAWING && stream.RecordType != BIFF8RecordType.OBJ && stream.RecordType != BIFF8RecordType.TXO)
            {
                // While a sheet's drawing is open, any record other than MSODRAWING, OBJ or TXO is
                // reported to it. The flag is true only for EOF, which lets the drawing react to
                // the end of the sheet differently from other records.
                this.CurrentDrawing.OnOtherRecordLoading(this, stream.RecordType == BIFF8RecordType.EOF);
            }

            // The handler is looked up by record type. A null result means the type is not
            // handled, and the record's bytes are skipped without any load call.
            Biff8RecordBase record = this._commonData.GetBiffRecord(stream.RecordType);

            if (record == null)
                return null;
            else
                return LoadRecordHelper(record);
        }
        #endregion //Load

        #region LoadRC4CryptoAPIEncryptionStream

        /// <summary>
        /// Decrypts the encrypted property-set storage that goes with RC4 CryptoAPI encryption, and
        /// loads the summary streams it contains. It runs after the main record load, because it
        /// relies on ReadRecordTransform already holding the matching transform.
        /// </summary>
        public void LoadRC4CryptoAPIEncryptionStream(Stream encryptionStream, DocumentSummaryInformation documentSummaryInformation, SummaryInformation summaryInformation)
        {
            this.LoadRC4CryptoAPIEncryptionStreamHelper(encryptionStream, documentSummaryInformation, summaryInformation);
        }

        private void LoadRC4CryptoAPIEncryptionStreamHelper(Stream encryptionStream, DocumentSummaryInformation documentSummaryInformation, SummaryInformation summaryInformation)
        {
            // A file without an encryption stream has nothing extra to decrypt, which is the
            // normal case for unencrypted files.
            if (encryptionStream == null) return;

            // Only the RC4 CryptoAPI transform can decrypt this stream. Any other transform, or
            // none, stops here without reading.
            InPlaceRC4CryptoAPIEncryptionTransform inPlaceTransform = this.ReadRecordTransform as InPlaceRC4CryptoAPIEncryptionTransform;

            if (inPlaceTransform == null)
            {
                Utilities.DebugFail("Why didn't we get a recrym transform if we have a recyprm stream?");
                return;
            }

            using (BinaryReader reader = new BinaryReader(encryptionStream))
            {
                // The first 8 bytes are decrypted with block 0. They hold two 32-bit values: the
                // offset at which the directory starts and a decoy password length.
                byte[] data = reader.ReadBytes(sizeof(uint) * 2);
                inPlaceTransform.Transform(data, 0);

                uint padding             = BitConverter.ToUInt32(data, 0);
                uint decoyPasswordLength = BitConverter.ToUInt32(data, 4);

                // Jumping to the offset skips the header area. Everything from there to the end of
                // the stream is read and decrypted in one pass, again as block 0, to get the
                // directory.
                encryptionStream.Position = padding;
                data = reader.ReadBytes((int)(encryptionStream.Length - encryptionStream.Position));
                inPlaceTransform.Transform(data, 0);

                int i = 0;
                // The directory starts with an entry count. Each entry holds a start offset, a
                // length, a block number, a reserved byte, a flag byte, 4 reserved bytes, and a
                // UTF-16 name ended by two zero bytes. The index i walks through all of them in
                // order.
                uint numberOfFiles = Utilities.GetUInt32(data, ref i);
                for (uint file = 0; file < numberOfFiles; file++)
                {
                    uint start = Utilities.GetUInt32(data, ref i);
                    uint length = Utilities.GetUInt32(data, ref i);
                    ushort blockNumber = Utilities.GetUInt16(data, ref i);
                    byte reserved1 = Utilities.GetByte(data, ref i);
                    byte miscData = Utilities.GetByte(data, ref i);
                    // Bit 0 of the flag byte marks a summary entry, the only kind loaded below.
                    // Bit 1 marks a thumbnail.
                    bool isSummary = ((miscData & 0x01) == 0x01);
                    bool isThumbnail = ((miscData & 0x02) == 0x02);
                    uint reserved3 = Utilities.GetUInt32(data, ref i);

                    int nameStart = i;
                    byte @byte;
                    byte byte2;
                    // Bytes are read in pairs so a terminator is found only on a 2-byte character
                    // boundary. For example, the name bytes 41 00 42 00 00 00 advance i by 6.
                    do
                    {
                        @byte = Utilities.GetByte(data, ref i);
                        byte2 = Utilities.GetByte(data, ref i);
                    } while (@byte != 0x00 || byte2 != 0x00); // We need to look for the double null terminator.

                    // For the example above, length2 is 6 - 2 = 4 bytes, which decodes as two
                    // UTF-16 characters.
                    int length2     = i - nameStart - 2; // Take off 2 bytes for the double null terminator at the end.
                    string documentName = Encoding.Unicode.GetString(data, nameStart, length2);

                    // Skip to the position of the string.
                    reader.BaseStream.Position = start;

                    // Now extract the right number of bytes from the stream.
                    byte[] nonCryptedData = reader.ReadBytes((int)length);

                    // Each embedded stream is decrypted with its own block number, not block 0.
                    // The key stream for each entry therefore depends on the directory entry, not
                    // on the stream position.
                    inPlaceTransform.Transform(nonCryptedData, blockNumber);

                    // Finally, load the SummaryInformation and DocumentSummaryInformation streams.
                    using (MemoryStream memStream = new MemoryStream(nonCryptedData))
                    {
                        // Entries without the summary bit are skipped; their bytes are read and
                        // decrypted but not used.
                        if (isSummary)
                        {
                            // The two well-known property-set names are loaded into the objects
                            // that LoadBIFF8File later passes to DocumentProperties.Load. Any
                            // other summary-flagged entry is cached on the workbook under its
                            // decoded name.
                            if (documentName == "\x0005SummaryInformation")
                                summaryInformation.Load(memStream);
                            else if (documentName == "\x0005DocumentSummaryInformation")
                                documentSummaryInformation.Load(memStream);
                            else
                                this.Workbook.CacheAdditionalStructuredStorageFile(documentName, memStream);
                        }
                    }
                }
            }
        }
        #endregion // LoadRC4CryptoAPIEncryptionStream

        #region LoadFormula

        /// <summary>
        /// Reads the 16-bit token-array size from the buffer, then decodes that many bytes of
        /// tokens. With a size of zero, it still returns a new formula, whose token list
        /// LoadFormulaData leaves unset.
        /// </summary>
        public Formula LoadFormula(FormulaType type, ref byte[] data, ref int dataIndex)
        {
            ushort rpnTokenArraySize = this.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);

            Formula formula = Formula.CreateFormula(this.Workbook.CellReferenceMode, type);
            this.LoadFormulaData(formula, rpnTokenArraySize, ref data, ref dataIndex);

            return formula;
        }

        /// <summary>
        /// Used when the caller has already read the size. A size of zero returns null instead of
        /// an empty formula, unlike the overload above.
        /// </summary>
        public Formula LoadFormula(FormulaType type, ushort rpnTokenArraySize, ref byte[] data, ref int dataIndex)
        {
            if (rpnTokenArraySize == 0)
                return null;

            Formula formula = Formula.CreateFormula(this.Workbook.CellReferenceMode, type);
            this.LoadFormulaData(formula, rpnTokenArraySize, ref data, ref dataIndex);

            return formula;
        }

        public ArrayFormula LoadArrayFormula(ref byte[] data, ref int dataIndex)
        {
            // The cast through object relies on CreateFormula returning an ArrayFormula for
            // FormulaType.ArrayFormula. Any other result throws InvalidCastException.
            return (ArrayFormula)(object)this.LoadFormula(FormulaType.ArrayFormula, ref data, ref dataIndex);
        }

        #endregion // LoadFormula

        #region OnDBCellRecordLoaded

        public void OnDBCellRecordLoaded()
        {
            // A DBCELL record closes a block of rows. Dropping the array makes the next
            // OnRowLoaded start a new block anchored at its own row, so GetRow stops matching rows
            // from the previous block.
            this._rowsInLoadingBlock = null;
        }
        #endregion // OnDBCellRecordLoaded

        #region OnRecordLoaded

        public void OnRecordLoaded(Biff8RecordStream stream)
        {
            // OnRecordLoading and OnRecordLoaded must be paired. The stream being finished has to
            // be the current one, or the parent restored below would be wrong.
            Debug.Assert(this.CurrentRecordStream == stream);

            Biff8RecordStream originalStream = stream.ParentStream;
            // Returning to the parent stream restores the record that was being read before this
            // one was nested inside it. For a top-level record, the parent is set to null.
            this.CurrentRecordStream = originalStream;
        }
        #endregion // OnRecordLoaded

        #region OnRecordLoading

        public void OnRecordLoading(Biff8RecordStream stream)
        {
            // A record that starts while another is current is added to that stream as a
            // sub-stream, and OnRecordLoaded later returns to it through ParentStream.
            if (this.CurrentRecordStream != null)
                this.CurrentRecordStream.AddSubStream(stream);

            this.CurrentRecordStream = stream;
        }
        #endregion // OnRecordLoading

        #region OnRowLoaded

        /// <summary>
        /// Records a loaded row in a 32-slot block keyed by offset from the block's first row. For
        /// example, with the block anchored at row 100, row 131 goes to slot 31, while row 132, or
        /// row 99, is not stored and GetRow will fall back to the worksheet for it.
        /// </summary>
        public void OnRowLoaded(WorksheetRow row)
        {
            if (this._rowsInLoadingBlock == null)
                this._rowsInLoadingBlock = new WorksheetRow[32];

            WorksheetRow refRow = this._rowsInLoadingBlock[0];
            if (refRow == null)
            {
                // The first row after a DBCELL, or after creation, becomes the anchor in slot 0.
                // All later offsets are measured from it.
                this._rowsInLoadingBlock[0] = row;
            }
            else
            {
                int idx = row.Index - refRow.Index;
                if (0 <= idx && idx < this._rowsInLoadingBlock.Length)
                    this._rowsInLoadingBlock[idx] = row;
            }
        }
        #endregion // OnRowLoaded

        #region PrepareForDataFromExternalWorkbook
        
        /// <summary>
        /// Notifies that information in subsequent records pertain to an external workbook.
        /// </summary>
        /// <param name="workbookReference">The reference to the external workbook.</param>
        public void PrepareForDataFromExternalWorkbook(WorkbookReferenceBase workbookReference)
        {
            // The worksheet part is cleared along with each new external workbook, so a sheet
            // chosen for the previous workbook cannot carry over to this one.
            this._currentExternalWorkbookReference = workbookReference;
            this._currentExternalWorksheetReference = null;
        }
        #endregion // PrepareForDataFromExternalWorkbook

        #region PrepareForDataFromExternalWorksheetIndex

        /// <summary>
        /// Looks up the worksheet reference at the given index in the current external workbook.
        /// With no external workbook set, the current worksheet reference is cleared instead.
        /// </summary>
        public void PrepareForDataFromExternalWorksheetIndex(int index)
        {
            if (this._currentExternalWorkbookReference != null)
            {
                this._currentExternalWorksheetReference = this._currentExternalWorkbookReference.GetWorksheetReference(index);
                Utilities.DebugFail("We need to dump information about external references in a more lookup-able manner.");
            }
            else
            {
                this._currentExternalWorksheetReference = null;
                Utilities.DebugFail("We might need to figure out how to load this worksheet at a later point.");
            }
        }
        #endregion // PrepareForDataFromExternalWorksheetIndex

        #region SetGroupShapeChildBoundsInEmus

        /// <summary>
        /// Sets the BIFF8 bounds, in EMUs, of the group.
        /// </summary>
        /// <param name="group">The group.</param>
        public void SetGroupShapeChildBoundsInEmus(WorksheetShapeGroup group, Rectangle childBounds)
        {
            // The indexer assignment overwrites any bounds already stored for the same group; it
            // never throws on duplicates.
            this._childBoundsInEmusByGroupShape[group] = childBounds;
        }
        #endregion // SetGroupShapeChildBoundsInEmus

        #region UpdateWorksheetReferenceInCurrentWorkbook

        /// <summary>
        /// Updates the CurrentWorkbookReference's WorksheetReference, if present, with the specified worksheet.
        /// </summary>
        /// <param name="worksheet">The worksheet to search for and update.</param>
        public void UpdateWorksheetReferenceInCurrentWorkbook(Worksheet worksheet)
            {
                // Only entries that are CurrentWorkbookReference instances are updated; references
                // to external workbooks are passed over.
                foreach (WorkbookReferenceBase workbookReference in this.WorkbookReferences)
                {
                    CurrentWorkbookReference currentWorkbookReference = workbookReference as CurrentWorkbookReference;

                    if (currentWorkbookReference != null)
                        currentWorkbookReference.UpdateWorksheetReference(worksheet);
                }
            }
        #endregion // UpdateWorksheetReferenceInCurrentWorkbook

        #region VerifyFormatsLoaded

        /// <summary>
        /// Flushes every deferred list in a fixed order: fonts, XFs, XF extensions, DXFs, styles,
        /// style extensions. It then loads the SST and EXTSST records by seeking to their saved
        /// positions. Each list is nulled after its loop, so a later call replays nothing. The flag
        /// makes a nested call return null while a flush is in progress.
        /// </summary>
        public WorkItem VerifyFormatsLoaded()
        {
            // Loading a deferred record can lead back here. The guard returns null (no work)
            // instead of starting a second flush over lists that are being walked.
            if (this._isVerifyingFormatsLoaded) return null;

            this._isVerifyingFormatsLoaded = true;

            #region Load All the X?Records Now

            // Start this to check if any FONT records were loaded before the actual FONT record.
            if (this._deferredFONTRecords != null)
            {
                // Each deferred entry is passed to its record type's LoadHelper in the order it
                // was added.
                for (int i = 0; i < this._deferredFONTRecords.Count; i++)
                    FONTRecord.LoadHelper(this, this._deferredFONTRecords[i]);

                this._deferredFONTRecords = null;
            }

            // Start loading any XFs that were deferred.
            if (this._deferredXFRecords != null)
            {
                for (int i = 0; i < this._deferredXFRecords.Count; i++)
                    XFRecord.LoadHelper(this, this._deferredXFRecords[i]);

                this._deferredXFRecords = null;
            }

            // Start loading any XFEXTs that were deferred.
            if (this._deferredXFEXTRecords != null)
            {
                for (int i = 0; i < this._deferredXFEXTRecords.Count; i++)
                    XFEXTRecord.LoadHelper(this, this._deferredXFEXTRecords[i]);

                this._deferredXFEXTRecords = null;
            }

            // Start loading any DXFs that were deferred.
            if (this._deferredDXFRecords != null)
            {
                for (int i = 0; i < this._deferredDXFRecords.Count; i++)
                    DXFRecord.LoadHelper(this, this._deferredDXFRecords[i]);

                this._deferredDXFRecords = null;
            }

            // Start loading any STYLEs that were deferred.
            if (this._deferredSTYLERecords != null)
            {
                for (int i = 0; i < this._deferredSTYLERecords.Count; i++)
                    STYLERecord.LoadHelper(this, this._deferredSTYLERecords[i]);

                this._deferredSTYLERecords = null;
            }

            // Start loading any STYLEEXTs that were deferred.
            if (this._deferredSTYLEEXTRecords != null)
            {
                for (int i = 0; i < this._deferredSTYLEEXTRecords.Count; i++)
                    STYLEEXTRecord.LoadHelper(this, this._deferredSTYLEEXTRecords[i]);

                this._deferredSTYLEEXTRecords = null;
            }


            #endregion //Load All the X?Records Now

            // The SST is loaded first and then the EXTSST, each only if a position was saved.
            // LoadRecordDataAt restores the stream position afterwards, so the main record loop
            // resumes where it left off. Each position is cleared once loaded so it is not loaded
            // twice.
            return Async
                .If(this._deferredSstRecordPosition.HasValue, () =>
                        this.LoadRecordDataAt(this._deferredSstRecordPosition.Value)
                            .Then(() => this._deferredSstRecordPosition = null))
                .Then(() =>
                    Async.If(this._deferredExtSstRecordPosition.HasValue, () =>
                        this.LoadRecordDataAt(this._deferredExtSstRecordPosition.Value)
                            .Then(() => this._deferredExtSstRecordPosition = null)))
                            .Then(() =>
                            {
                                // The guard is released only at the end of the async chain, after
                                // both records have loaded.
                                this._isVerifyingFormatsLoaded = false;
                            });
        }
        #endregion //VerifyFormatsLoaded

        #endregion //Public

        #region Private/Internal

        /// <summary>
        /// Entry point for reading a BIFF8 structured-storage file into a workbook. It prepares the
        /// workbook's styles, opens the storage, loads the property sets, runs the load manager
        /// over the workbook stream and caches the remaining storage files. parameterName is used
        /// only for the exception when no workbook stream exists.
        /// </summary>
        internal static WorkItem LoadBIFF8File(Workbook workbook, Stream stream, string parameterName, WorkbookLoadOptions loadOptions)
        {
            // remove all styles that are not automatic
            for (int i = workbook.Styles.Count - 1; i >= 0; i--)
            {
                if (!workbook.Styles[i].IsAutomatic)
                    workbook.Styles.RemoveAt(i);
            }

            // The storage manager is disposed only after the whole async chain completes, because
            // stream lookups and the final caching step all use it.
            return Async.Using(new StructuredStorageManager(stream, true), (structuredStorageManager) =>
            {
                DocumentSummaryInformation documentSummaryInformation = new DocumentSummaryInformation();
                SummaryInformation         summaryInformation         = new SummaryInformation();

                using (Stream summaryInformationStream = structuredStorageManager.GetFileStream("\x0005SummaryInformation"))
                {
                    // A missing or zero-length property stream is skipped, and the property object
                    // stays empty.
                    if (summaryInformationStream != null && summaryInformationStream.Length != 0)
                    {
                        summaryInformation.Load(summaryInformationStream);
                    }
                }

                using ( Stream documentSummaryInformationStream = structuredStorageManager.GetFileStream( "\x0005DocumentSummaryInformation" ) )
                {
                    if ( documentSummaryInformationStream != null && documentSummaryInformationStream.Length != 0 )
                    {
						documentSummaryInformation.Load( documentSummaryInformationStream );
                    }
                }

                // The main record stream is looked up as "Workbook" and then as "Book". If neither
                // exists, an ArgumentException naming parameterName is thrown before any record is
                // read.
                Stream workbookStream = structuredStorageManager.GetFileStream("Workbook");
                
                if (workbookStream == null)
                {
                    // Workbook stream can also be called Book, per the BIFF8 spec.
                    workbookStream = structuredStorageManager.GetFileStream("Book");
                    if (workbookStream == null)
                        throw new ArgumentException(Utilities.GetString("LE_ArgumentException_FileDoesntContainsWorkbookStream"), parameterName);
                }

                // The encryption stream is optional. When it is null,
                // LoadRC4CryptoAPIEncryptionStream returns at once.
                Stream encryptionStream = structuredStorageManager.GetFileStream("encryption");

                return Async.Try(() =>
                {
                    // The file name comes from the outer stream and is passed to the load
                    // manager's base class.
                    string fileName = Utilities.GetFileName(stream);
                    return Async.Using(new WorkbookLoadManagerExcel2003(workbook, workbookStream, fileName, loadOptions),
                        (loadManager) => loadManager.Load().Then(() =>
                        {
                            // This runs only after Load, because decrypting it needs the record
                            // transform that the load manager holds by then.
                            loadManager.LoadRC4CryptoAPIEncryptionStream(encryptionStream, documentSummaryInformation, summaryInformation);
                        }))
                        .Then(() =>
                        {
                            // All remaining storage files are cached on the workbook, starting at
                            // the root directory with an empty path prefix.
                            workbook.CacheAdditionalStructuredStorageFiles(structuredStorageManager,
                                structuredStorageManager.RootDirectory, string.Empty);
                        });
                },
                    () =>
                    {
                        // This cleanup closes the workbook stream and, when present, the
                        // encryption stream, whether the load succeeded or not.
                        workbookStream.Close();
                        if (encryptionStream != null)
                            encryptionStream.Close();
                    })
                .Then(() =>
                {
                    // We can always at least load the property sets.
                    workbook.DocumentProperties.Load(summaryInformation, documentSummaryInformation);
                });
            });
        }
        #endregion // LoadBIFF8File

        /// <summary>
        /// Second pass over a formula's tokens. It reads data that is stored after the token array
        /// instead of inside it: constant values of array tokens and cell ranges of mem-area
        /// operators. Each thread reuses one instance, set by Initialize and cleared by Reset.
        /// </summary>
        private class LoadAdditionalDataTokenVisitor : FormulaTokenVisitor
        {
            #region Private Members

            /// <summary>
            /// Because the field is ThreadStatic, each thread sees its own copy. The field starts
            /// as null on every thread, so Initialize creates an instance the first time it runs on
            /// each thread.
            /// </summary>
            [ThreadStatic]
            private static LoadAdditionalDataTokenVisitor _instance = null;    

            #endregion // Private Members

            #region Public Properties

            /// <summary>
            /// Data and DataIndex are public fields so they can be passed by ref to the stream's
            /// read helpers. Those helpers take the buffer by ref and may replace it and move the
            /// index.
            /// </summary>
            public byte[] Data;
            public int DataIndex;

            #endregion // Public Properties

            #region Private Variables

            private WorkbookLoadManagerExcel2003 _loadManager;

            #endregion // Private Variables

            #region Constructor
            private LoadAdditionalDataTokenVisitor()
            { }
            #endregion // Constructor

            #region Methods

            #region Reset

            public override void Reset()
            {
                this.Data = null;
                this.DataIndex = 0;
                this._loadManager = null;
                
                base.Reset();
            }

            #endregion // Reset

            #region VisitArrayToken

            public override void VisitArrayToken(ArrayToken token)
            {
                Biff8RecordStream stream = this._loadManager.CurrentRecordStream;
                // Column and row counts are stored minus one: columns in a byte, rows in 16 bits.
                // For example, stored values 2 and 1 give 3 columns and 2 rows.
                int numberOfColumns = stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex) + 1;
                int numberOfRows = stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex) + 1;

                token.Values = new Constant[numberOfColumns][];
                for (int i = 0; i < numberOfColumns; i++)
                    token.Values[i] = new Constant[numberOfRows];

                // Append the values in column-row order (THIS IS IMPORTANT!)
                for (int row = 0; row < numberOfRows; row++)
                {
                    for (int column = 0; column < numberOfColumns; column++)
                    {
                        // GetNextConstant selects the constant type from the buffer, and Load then
                        // reads that constant's own value. Both advance DataIndex.
                        Constant constant = Constant.GetNextConstant(stream, ref this.Data, ref this.DataIndex);
                        constant.Load(stream, ref this.Data, ref this.DataIndex);
                        token.Values[column][row] = constant;
                    }
                }
            }
            #endregion // VisitArrayToken

            #region VisitMemAreaOperator

            public override void VisitMemAreaOperator(MemAreaOperator token)
            {
                Biff8RecordStream stream = this._loadManager.CurrentRecordStream;

                // A 16-bit count is followed by that many cell ranges. A count of zero leaves an
                // empty Ranges array.
                ushort rangeCount = stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                token.Ranges = new CellAddressRange[rangeCount];

                for (int i = 0; i < rangeCount; i++)
                    token.Ranges[i] = stream.ReadFormulaCellAddressRangeFromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion //VisitMemAreaOperator

            #region Initialize

            /// <summary>
            /// Sets up the shared instance for one formula: the context, the manager whose
            /// CurrentRecordStream supplies read helpers, and the buffer position where trailing
            /// data starts.
            /// </summary>
            public static LoadAdditionalDataTokenVisitor Initialize(FormulaContext context, WorkbookLoadManagerExcel2003 loadManager, byte[] data, int dataIndex)
            {
                if (LoadAdditionalDataTokenVisitor._instance == null)
                    LoadAdditionalDataTokenVisitor._instance = new LoadAdditionalDataTokenVisitor();

                LoadAdditionalDataTokenVisitor._instance.Context = context;
                LoadAdditionalDataTokenVisitor._instance.Data = data;
                LoadAdditionalDataTokenVisitor._instance.DataIndex = dataIndex;
                LoadAdditionalDataTokenVisitor._instance._loadManager = loadManager;

                return LoadAdditionalDataTokenVisitor._instance;
            }

            #endregion // Initialize

            #endregion // Methods
        }

        /// <summary>
        /// Provides method overrides for processing deserialized BIFF8 formula tokens and populating them with data.
        /// </summary>
        private class LoadTokenVisitor : FormulaTokenVisitor
        {
            #region Private Members

            /// <summary>
            /// Thread-local, like the other visitor. Initialize creates an instance on first use on
            /// each thread and reuses it afterwards.
            /// </summary>
            [ThreadStatic]
            private static LoadTokenVisitor _instance = null;    

            #endregion // Private Members

            #region Public Properties

            public byte[] Data;
            public int DataIndex;

            #endregion // Public Properties

            #region Private Variables

            /// <summary>
            /// Set when the formula belongs to an external named reference. Load3DData then
            /// resolves sheets by index within the last workbook reference instead of through the
            /// manager's sheet references.
            /// </summary>
            private bool _isForExternalNamedReference;
            private WorkbookLoadManagerExcel2003 _loadManager;
            /// <summary>
            /// Captured from the manager's CurrentRecordStream in Initialize. It stays fixed for
            /// one formula even if the manager's current stream changes.
            /// </summary>
            private BiffRecordStream _stream;

            #endregion // Private Variables

            #region Constructor
            private LoadTokenVisitor()
            { }
            #endregion // Constructor

            #region Methods

            #region DefaultVisit

            /// <summary>
            /// Tokens without an override carry no data after their type byte, so nothing is read
            /// and DataIndex stays where it is.
            /// </summary>
            public override void DefaultVisit(FormulaToken token)
            { }
            #endregion DefaultVisit

            #region Reset

            /// <summary>
            /// Clears the buffer, manager and stream so the per-thread instance does not keep them
            /// alive between formulas.
            /// </summary>
            public override void Reset()
            {
                this.Data                        = null;
                this.DataIndex                   = 0;
                this._isForExternalNamedReference = false;
                this._loadManager                 = null;
                this._stream                      = null;

                base.Reset();
            }

            #endregion // Reset

            #region VisitArea3DToken

            public override void VisitArea3DToken(Area3DToken token)
            {
                // The sheet reference comes before the area coordinates in the bytes. It must be
                // read first, before the shared area reader consumes the next 8 bytes.
                token.WorksheetReference = this.Load3DData();
                this.VisitAreaToken(token);
            }
            #endregion // VisitArea3DToken

            #region VisitAreaErrToken

            public override void VisitAreaErrToken(AreaErrToken token)
            {
                // The 8 bytes of an area error token are skipped; the token keeps no range.
                this._stream.ReadBytesFromBuffer(8, ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAreaErrToken

            #region VisitAreaToken

            public override void VisitAreaToken(AreaToken token)
            {
                // The serialized format contains four 16-bit values, which are read into a single CellAddressRange.
                token.CellAddressRange = this._stream.ReadFormulaCellAddressRangeFromBuffer(ref this.Data, ref this.DataIndex);

            }
            #endregion // VisitAreaToken

            #region VisitArrayToken

            public override void VisitArrayToken(ArrayToken token)
            {
                // The 7 bytes here are skipped. The array's values sit after the whole token array
                // and are read by LoadAdditionalDataTokenVisitor.
                this._stream.ReadBytesFromBuffer(7, ref this.Data, ref this.DataIndex);
            }
            #endregion //VisitArrayToken

            #region VisitAttrChooseToken

            public override void VisitAttrChooseToken(AttrChooseToken token)
            {
                // CHOOSE data is a 16-bit count, then that many 16-bit offsets, then a 16-bit
                // size. For example, a count of 3 consumes 2 + 6 + 2 = 10 bytes. The offsets are
                // read only to move past them.
                int count = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                for (int i = 0; i < count; i++)
                {
                    // Read the offset of ith sub-expression to reach to the next argument
                    ushort offset = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                }

                // Read the size of this attribute    	   
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAttrChooseToken

            #region VisitAttrIfToken

            public override void VisitAttrIfToken(AttrIfToken token)
            {
                // Read the offset to the formula's last subexpression
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAttrIfToken

            #region VisitAttrSkipToken

            public override void VisitAttrSkipToken(AttrSkipToken token)
            {
                // Read the offset to the formula's last subexpression
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAttrSkipToken

            #region VisitAttrSpaceToken

            public override void VisitAttrSpaceToken(AttrSpaceToken token)
            {
                // Two bytes: the whitespace kind and how many whitespace characters to show.
                token.WhitespaceType           = (WhitespaceType)this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
                token.NumberOfWhitespaceChars = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAttrSpaceToken

            #region VisitAttrSumToken

            public override void VisitAttrSumToken(AttrSumToken token)
            {
                // Read the size of this attribute    	   
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitAttrSumToken

            #region VisitAttrVolatileToken

            public override void VisitAttrVolatileToken(AttrVolatileToken token)
            {
                // Read the size of this attribute    	   
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion //VisitAttrVolatile

            #region VisitBinaryOperatorToken

            public override void VisitBinaryOperatorToken(BinaryOperatorToken token)
            { }
            #endregion // VisitBinaryOperatorToken

            #region VisitBoolToken

            public override void VisitBoolToken(BoolToken token)
            {
                byte val    = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
                // Any nonzero byte is read as true.
                token.Value = (val != 0);
            }
            #endregion //VisitBoolToken

            #region VisitErrToken

            public override void VisitErrToken(ErrToken token)
            {
                // One byte holds the error code, which ErrorValue.FromValue maps to its error
                // value.
                token.Value = ErrorValue.FromValue(this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex));
            }
            #endregion // VisitErrToken

            #region VisitExpToken

            public override void VisitExpToken(ExpToken token)
            {
                // The row is unsigned and the column signed. Both are marked absolute (false),
                // since this address names the cell where shared or array formula data is found.
                int   row       = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                short column = this._stream.ReadInt16FromBuffer(ref this.Data, ref this.DataIndex);

                token.CellAddress = new CellAddress(row, false, column, false);
            }
            #endregion //VisitExpToken

            #region VisitFunctionOperator

            public override void VisitFunctionOperator(FunctionOperator token)
            {
                // Fixed-argument functions store only the function index, so the argument count is
                // taken from the function's minimum parameter count.
                token.Function = Function.GetFunction(this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex));
                token.ArgumentCount = token.Function.MinParams;
            }
            #endregion // VisitFunctionOperator

            #region VisitFunctionVOperator

            public override void VisitFunctionVOperator(FunctionVOperator token)
            {
                // The top bit of the count byte and the top bit of the function index are masked
                // off. For example, a stored count of 0x83 gives 3 arguments.
                byte   argCount = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
                    argCount = (byte)(argCount & ~(1 << 7));

                ushort funcTableIndex = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    funcTableIndex = (ushort)(funcTableIndex & 0x7FFF);

                token.ArgumentCount = argCount;
                token.Function = Function.GetFunction(funcTableIndex);

                // For an add-in call the function name is pushed as an extra argument, so the
                // visible argument count is one less. For example, 3 stored becomes 2.
                if (token.Function.IsAddIn) // The add-in function name is passed as an extra argument.
                    --token.ArgumentCount;
            }
            #endregion // VisitFunctionVOperator

            #region VisitIntToken

            public override void VisitIntToken(IntToken token)
            {
                token.Value = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitIntToken

            #region VisitMemAreaOperator

            public override void VisitMemAreaOperator(MemAreaOperator token)
            {
                // 4 unused bytes are skipped. The 16-bit size that follows tells how many bytes of
                // reference sub-expression come next.
                this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
                token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);

            }
            #endregion //VisitMemAreaOperator

            #region VisitMemErrOperator

            public override void VisitMemErrOperator(MemErrOperator token)
            {
                this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
                token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitMemErrOperator

            #region VisitMemFuncOperator

            public override void VisitMemFuncOperator(MemFuncOperator token)
            {
                // Unlike the other mem operators, this one has no 4-byte prefix before its size.
                token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitMemFuncOperator

            #region VisitMemNoMemOperator

            public override void VisitMemNoMemOperator(MemNoMemOperator token)
            {
                this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
                token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitMemNoMemOperator

            #region VisitMissArgToken
            
            public override void VisitMissArgToken(MissArgToken token)
            { }
            #endregion // VisitMissArgToken

            #region VisitNameToken

            public override void VisitNameToken(NameToken token)
            {
                // The name index is stored 1-based and converted to a position in the
                // named-reference list. For example, a stored 1 becomes 0. The second 16-bit value
                // is read only to move past it.
                int indexToNameRecord = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex) - 1;
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);

                this.ResolveNamedReference(token, indexToNameRecord);
            }

            #endregion // VisitNameToken

            #region VisitNameXToken

            public override void VisitNameXToken(NameXToken token)

            {
                // The sheet reference must be set before ResolveNamedReference.
                // ResolveNamedReferenceVisitor finds a NameX's named reference through
                // token.WorksheetReference.WorkbookReference.
                token.WorksheetReference = this.Load3DData();

                int indexToExternalCell = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex) - 1;
                this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex); // reserved

                this.ResolveNamedReference(token, indexToExternalCell);

                // The fixup applies only when all three hold: the formula is not an external name,
                // the sheet reference has FirstWorksheetIndex -2, and the resolved name is scoped
                // to a worksheet. It looks for an internal sheet reference of this workbook with
                // the same scope. The first match replaces the reference; with no match, the one
                // from Load3DData stays.
                if (!this._isForExternalNamedReference &&
                    token.WorksheetReference.FirstWorksheetIndex == -2 &&
					token.NamedReference.Scope is Worksheet)
                {
                    // add-ins can have this basic workbook-less indexing style.  However, we need
                    // to figure out to which workbook the name belongs.  We know from custom data
                    // on this file that it's scoped to one of the worksheets in this workbook.  Attempt
                    // to find the same here.

                    List<WorksheetReference> currentWorkbook = this._loadManager.WorksheetReferences;

                    for (int i = 0, count = currentWorkbook.Count; i < count; i++)
                    {
                        WorksheetReference wsr = currentWorkbook[i];

                        if (wsr.IsExternal == false &&
							// this allows external references. However, the containing Workbook contains the
							// desired 'match', so we need to exclude those.
							wsr.FirstWorksheetIndex >= 0 &&
							wsr.NamedReferenceScope == token.NamedReference.Scope)
                        {
                            token.WorksheetReference = wsr;
                            break;
                        }
                    }
                }
            }
            #endregion // VisitNameXToken

            #region VisitNumberToken

            public override void VisitNumberToken(NumberToken token)
            {
                // Reads an 8-byte double.
                token.Value = this._stream.ReadDoubleFromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitNumberToken

            #region VisitParenToken

            public override void VisitParenToken(ParenToken token)
            { }
            #endregion // VisitParenToken

            #region VisitRef3DToken

            public override void VisitRef3DToken(Ref3DToken token)
            {
                // As with 3D areas, the sheet reference comes before the cell address in the
                // bytes.
                token.WorksheetReference = this.Load3DData();
                this.VisitRefToken(token);
            }
            #endregion // VisitRef3DToken

            #region VisitRefErrToken

            public override void VisitRefErrToken(RefErrToken token)
            {
                // The 4 bytes of a reference-error token are skipped; the token keeps no address.
                this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitRefErrToken

            #region VisitRefToken

            public override void VisitRefToken(RefToken token)
            {
                // Relative and absolute flags come from the stored address through the stream's
                // formula-address reader.
                token.CellAddress = this._stream.ReadFormulaCellAddressFromBuffer(ref this.Data, ref this.DataIndex);
            }
            #endregion // VisitRefToken

            #region VisitStrToken

            public override void VisitStrToken(StrToken token)
            {
                // The string's length prefix is 8 bits. Any run formatting is dropped, and only
                // the plain text is kept.
                token.Value = this._stream.ReadFormattedStringFromBuffer(LengthType.EightBit, ref this.Data, ref this.DataIndex).UnformattedString;
            }
            #endregion // VisitStrToken

            #region VisitStructuredTableReference

            public override void VisitStructuredTableReference(StructuredTableReference token)
            { }
            #endregion // VisitStructuredTableReference

            #region VisitTblToken

            public override void VisitTblToken(TblToken token)
            {
                // According to MS-XLS Section 2.5.161 PtgTbl  Ptg, we're to read a row then a column as a ushort and a ushort
                // (respectively).  This is slightly different from our handling of RefTokens (which we load as a ushort and a
                // short).  However, this is actually in line with the spec for the data type (MS-XLS Section 2.5.19 CellAddress).
                int   row    = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                short column = this._stream.ReadInt16FromBuffer(ref this.Data, ref this.DataIndex);

                token.CellAddress = new CellAddress(row, false, column, false);
            }
            #endregion //VisitTblToken

            #region VisitUnaryOperatorToken

            public override void VisitUnaryOperatorToken(UnaryOperatorToken token)
            { }
            #endregion // VisitUnaryOperatorToken

            #region Initialize

            /// <summary>
            /// Sets up the shared instance for one formula. It is positioned at dataIndex and reads
            /// through the manager's current record stream, which must be the stream the buffer
            /// came from. It must be followed by Reset when the caller is done.
            /// </summary>
            public static LoadTokenVisitor Initialize(FormulaContext context, WorkbookLoadManagerExcel2003 loadManager, bool isForExternalNamedReference, byte[] data, int dataIndex)
            {
                if (LoadTokenVisitor._instance == null)
                    LoadTokenVisitor._instance = new LoadTokenVisitor();

                LoadTokenVisitor._instance.Context = context;
                LoadTokenVisitor._instance.Data = data;
                LoadTokenVisitor._instance.DataIndex = dataIndex;
                LoadTokenVisitor._instance._loadManager = loadManager;
                LoadTokenVisitor._instance._stream = loadManager.CurrentRecordStream;
                LoadTokenVisitor._instance._isForExternalNamedReference = isForExternalNamedReference;

                return LoadTokenVisitor._instance;
            }

            #endregion // Initialize

            #endregion // Methods

            #region Protected

            #region Load3DData

            /// <summary>
            /// For external-name formulas it reads two 16-bit sheet indexes and resolves them by
            /// name in the most recently added workbook reference. The last-sheet name is looked up
            /// only when the two indexes differ, so a single-sheet reference passes null. Otherwise
            /// it reads one 16-bit index into the manager's sheet references.
            /// </summary>
            protected WorksheetReference Load3DData()
            {
                if (this._isForExternalNamedReference)
                {
                    // WorksheetReferences will have been populated already, because we
                    // have to combine the worseheet ref with the SUPBOOK/EXTERNALBOOK

                    int indexToExternalSheet           = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    int indexToLastExternalSheet       = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    List<WorkbookReferenceBase> references = this._loadManager.WorkbookReferences;
                    // This takes the last entry in WorkbookReferences, so it assumes the external
                    // workbook this name belongs to is the latest one added. An empty list would
                    // throw here.
                    WorkbookReferenceBase workbookReference = references[references.Count - 1];

                    string worksheetName     = workbookReference.GetWorksheetName(indexToExternalSheet);
                    string lastWorksheetName = null;
                    if (indexToExternalSheet != indexToLastExternalSheet)
                        lastWorksheetName = workbookReference.GetWorksheetName(indexToLastExternalSheet);

                    return workbookReference.GetWorksheetReference(worksheetName, lastWorksheetName);
                }
                else
                {
                    int indexToExternalWorkbook = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);

                    // this will get us a WorksheetReference that scopes us in the current
                    // workbook -- the only place an external worksheet reference isn't allowed
                    // is a NameX, which has to use an EXTERNREF
                    return this._loadManager.GetWorksheetReference(indexToExternalWorkbook);
                }
            }
            #endregion // Load3DData

            #region ResolveNamedReference

            /// <summary>
            /// Resolves at once when every NAME record is loaded. Before that, it records the index
            /// keyed by the token instance, because a formula may name a NAME record that comes
            /// later in the file. A second call for the same token overwrites its earlier index.
            /// </summary>
            public void ResolveNamedReference(NameToken nameToken, int indexToNameRecord)
            {
                if(this._loadManager._areAllNamedReferencesLoaded == true)
                {
                    nameToken.Accept(this._loadManager._nameReferenceResolver, indexToNameRecord);
                }
                else
                {
                    // defer until we load them all... we can have references forward and backwards
                    this._loadManager._indexToNameRecordByNameToken[nameToken] = indexToNameRecord;
                }
            }

            #endregion // ResolveNamedReference

            #endregion // Protected
        }
        #endregion // LoadTokenVisitor Class

        #region ResolveNamedReferenceVisitor Class

        /// <summary>
        /// Sets a name token's NamedReference from an index. Returns true for Name and NameX tokens
        /// and false for any other token, which is left alone. The manager calls it directly when
        /// names are loaded, and from the cached indexes otherwise.
        /// </summary>
        private class ResolveNamedReferenceVisitor : FormulaTokenVisitor<int, bool>
        {
			#region Private Members

			private readonly WorkbookLoadManagerExcel2003 _loadManager;

			#endregion // Private Members
			
			#region Constructor
            public ResolveNamedReferenceVisitor(WorkbookLoadManagerExcel2003 loadManager)
            {
                this._loadManager = loadManager;
            }
            #endregion Constructor

            #region Methods

            #region DefaultVisitMethod
            public override bool DefaultVisit(FormulaToken token, int indexToNameRecord)
            {
                return false;
            }

            #endregion // DefaultVisitMethod

            #region VisitNameToken
            public override bool VisitNameToken(NameToken token, int indexToNameRecord)
            {
                // Plain Name tokens always index the current workbook's named references.
                token.NamedReference = this._loadManager.Workbook.CurrentWorkbookReference.NamedReferences[indexToNameRecord];
                return true;
            }
            #endregion // VisitNameToken

            #region VisitNameXToken
            public override bool VisitNameXToken(NameXToken token, int indexToNameRecord)
            {
                // NameX tokens index the named references of the workbook behind their sheet
                // reference. That is why Load3DData must run first for these tokens.
                token.NamedReference = token.WorksheetReference.WorkbookReference.NamedReferences[indexToNameRecord];
                return true;
            }
            #endregion //VisitNameXToken

            #endregion // Methods
        }
        #endregion // ResolveNamedReferenceVisitor Class

        #region Private Members

        /// <summary>
        /// False until OnAfterLoadGlobalSettings. While false, name tokens and
        /// FinalizeNamedReference calls are deferred instead of resolved.
        /// </summary>
        private bool _areAllNamedReferencesLoaded;
        /// <summary>
        /// Filled by SetGroupShapeChildBoundsInEmus and read by GetGroupShapeChildBoundsInEmus,
        /// keyed by group instance.
        /// </summary>
        private readonly Dictionary<WorksheetShapeGroup, Rectangle> _childBoundsInEmusByGroupShape;
        private readonly Dictionary<int, List<WorksheetCellFormatData>> _childrenXfsByStyleId;
        private WorkbookSerializationDataExcel2003 _commonData;
        private WorkbookReferenceBase _currentExternalWorkbookReference;
        private WorksheetReference _currentExternalWorksheetReference;
        private WorksheetRow _currentRowForLoadingCellValues;
        private List<DXFRecordInfo> _deferredDXFRecords;
        private long? _deferredExtSstRecordPosition;
        private List<FONTRecordInfo> _deferredFONTRecords;
        private long? _deferredSstRecordPosition;
        private List<STYLEEXTRecordInfo> _deferredSTYLEEXTRecords;
        private List<STYLERecordInfo> _deferredSTYLERecords;
        private List<XFEXTRecordInfo> _deferredXFEXTRecords;
        private List<XFRecordInfo> _deferredXFRecords;
        /// <summary>
        /// Name tokens read before all NAME records exist, mapped to their 0-based index. It is
        /// emptied at the end of OnAfterLoadGlobalSettings.
        /// </summary>
        private readonly Dictionary<NameToken, int> _indexToNameRecordByNameToken;
        /// <summary>
        /// Reentrancy guard for VerifyFormatsLoaded; it is true only while one of its flushes is
        /// running.
        /// </summary>
        private bool _isVerifyingFormatsLoaded;
        private List<WorksheetCellComment> _loadedComments;
        private List<WorkbookStyle> _loadedStyles;
        private readonly ResolveNamedReferenceVisitor _nameReferenceResolver;
        private readonly IPackageFactory _packageFactory;
        /// <summary>
        /// FinalizeNamedReference calls made before names were loaded, replayed in the order they
        /// were queued.
        /// </summary>
        private List<Tuple<NamedReference, SingleTargetFormula, bool>> _pendingNamedReferencesToBeFinalized;
        private readonly Dictionary<WorksheetCellAddress, ExcelCalcValue> _pendingSharedFormulaRoots;

        /// <summary>
        /// Up to 32 rows of the current row block, slot 0 being the first row loaded since the last
        /// DBCELL. It is null between blocks.
        /// </summary>
        private WorksheetRow[] _rowsInLoadingBlock;

        private readonly Dictionary<WorksheetCellAddress, Formula> _sharedFormulasInCurrentWorksheet;
        private readonly BinaryReader _workbookStreamReader;
        private readonly Dictionary<int, ushort> _worksheetIdsByIndex;
        /// <summary>
        /// Stream position of the first XF record, or -1 before one is seen.
        /// </summary>
        private long _xfRecordsStart;

        #endregion //Private Members

        #region Properties

        #region Internal

        /// <summary>
        /// Created on the first GetCFInfo call. While it stays null,
        /// ProcessLoadedConditionalFormats does nothing.
        /// </summary>
        private WorkbookCFInfo _cfInfo;

        /// <summary>
        /// True when XF records are deferred but no XF extension is deferred yet, or when styles
        /// are deferred but no style extension is. For example, 5 deferred XFs with an empty or
        /// null extension list gives true. Both lists are checked for count, so an empty list
        /// created by the lazy getters counts as nothing deferred.
        /// </summary>
        public bool AreRecordsWaitingForAssociatedExtRecords
        {
            get
            {
                if (this._deferredXFRecords   != null && this._deferredXFRecords.Count   > 0 && 
                   (this._deferredXFEXTRecords == null || this._deferredXFEXTRecords.Count == 0)) return true;

                if (this._deferredSTYLERecords != null && this._deferredSTYLERecords.Count > 0 && 
                   (this._deferredSTYLEEXTRecords == null || this._deferredSTYLEEXTRecords.Count == 0)) return true;

                return false;
            }
        }

        public Dictionary<int, List<WorksheetCellFormatData>> ChildrenXfsByStyleId
        {
            get { return this._childrenXfsByStyleId; }
        }

        public ContextStack ContextStack
        {
            get { return this._commonData.ContextStack;}
        }

        public WorkbookReferenceBase CurrentExternalWorkbookReference
        {
            get { return this._currentExternalWorkbookReference; }
        }

        public WorksheetReference CurrentExternalWorksheetReference
        {
            get { return this._currentExternalWorksheetReference; }
        }

        /// <summary>
        /// The drawing of the sheet being read, from its first drawing record until its last shape is complete.
        /// </summary>
        public DrawingContainer CurrentDrawing { get; set; }

        /// <summary>
        /// Stored in the shared serialization data so record objects see the same current stream.
        /// The setter is private, so only OnRecordLoading, OnRecordLoaded and Dispose change it.
        /// </summary>
        public Biff8RecordStream CurrentRecordStream
        {
            get { return this._commonData.CurrentRecordStream; }
            private set
            {
                this._commonData.CurrentRecordStream = value;
            }
        }

        public WorksheetTableStyle CurrentTableStyle { get; set; }

        /// <summary>
        /// This and the other deferred lists are created on first get. Reading one of them makes
        /// VerifyFormatsLoaded see a non-null, possibly empty, list, which it then flushes and
        /// nulls.
        /// </summary>
        public List<DXFRecordInfo> DeferredDXFRecords
        {
            get
            {
                if (this._deferredDXFRecords == null)
                    this._deferredDXFRecords = new List<DXFRecordInfo>();

                return this._deferredDXFRecords;
            }
        }

        public long? DeferredExtSstRecordPosition
        {
            get { return this._deferredExtSstRecordPosition; }
            set { this._deferredExtSstRecordPosition = value; }
        }

        public List<FONTRecordInfo> DeferredFONTRecords
        {
            get
            {
                if (this._deferredFONTRecords == null)
                    this._deferredFONTRecords = new List<FONTRecordInfo>();

                return this._deferredFONTRecords;
            }
        }

        public long? DeferredSstRecordPosition
        {
            get { return this._deferredSstRecordPosition; }
            set { this._deferredSstRecordPosition = value; }
        }

        public List<STYLEEXTRecordInfo> DeferredSTYLEEXTRecords
        {
            get
            {
                if (this._deferredSTYLEEXTRecords == null)
                    this._deferredSTYLEEXTRecords = new List<STYLEEXTRecordInfo>();

                return this._deferredSTYLEEXTRecords;
            }
        }

        public List<STYLERecordInfo> DeferredSTYLERecords
        {
            get
            {
                if (this._deferredSTYLERecords == null)
                    this._deferredSTYLERecords = new List<STYLERecordInfo>();

                return this._deferredSTYLERecords;
            }
        }

        public List<XFEXTRecordInfo> DeferredXFEXTRecords
        {
            get
            {
                if (this._deferredXFEXTRecords == null)
                    this._deferredXFEXTRecords = new List<XFEXTRecordInfo>();

                return this._deferredXFEXTRecords;
            }
        }

        public List<XFRecordInfo> DeferredXFRecords
        {
            get
            {
                if (this._deferredXFRecords == null)
                    this._deferredXFRecords = new List<XFRecordInfo>();

                return this._deferredXFRecords;
            }
        }

        public List<WorksheetCellFormatData> Formats
        {
            get { return this._commonData.Formats; }
        }

        public bool IgnoreXfExtData { get; set; }

        public List<WorkbookSerializationDataExcel2003.ImageHolder> Images
        {
            get { return this._commonData.Images; }
        }

        public bool IsWriteProtected { get; set; }

        /// <summary>
        /// Created on first access, so it is never null for callers.
        /// </summary>
        public List<WorksheetCellComment> LoadedComments
        {
            get
            {
                if (this._loadedComments == null)
                    this._loadedComments = new List<WorksheetCellComment>();

                return this._loadedComments;
            }
        }

        public List<WorkbookStyle> LoadedStyles
        {
            get
            {
                if (this._loadedStyles == null)
                    this._loadedStyles = new List<WorkbookStyle>();

                return this._loadedStyles;
            }
        }

        public int NextWorksheetIndex { get; set; }

        public IPackageFactory PackageFactory
        {
            get { return this._packageFactory; }
        }

        public Dictionary<WorksheetCellAddress, ExcelCalcValue> PendingSharedFormulaRoots
        {
            get { return this._pendingSharedFormulaRoots; }
        }

        public InPlaceTransform ReadRecordTransform { get; set; }

        public Dictionary<WorksheetCellAddress, Formula> SharedFormulasInCurrentWorksheet
        {
            get { return this._sharedFormulasInCurrentWorksheet; }
        }

        public Stream WorkbookStream
        {
            get { return this._commonData.WorkbookStream; }
        }

        public BinaryReader WorkbookStreamReader
        {
            get { return this._workbookStreamReader; }
        }

        public Dictionary<int, ushort> WorksheetIdsByIndex
        {
            get { return this._worksheetIdsByIndex; }
        }

        public byte[] XfRecordData
        {
            get { return this._commonData.XfRecordData; }
        }
        #endregion Internal
        #endregion //Properties

        #region ProcessLoadedShapeIds

        /// <summary>
        /// Builds a map from OBJ id to shape across every sheet, including shapes nested in groups.
        /// OLE unknown shapes' ids are reserved on the workbook so later id generation avoids them.
        /// Each radio button's next-button id is then linked to its shape. This has to wait until
        /// every sheet is loaded, because a radio button can point to a shape read later.
        /// </summary>
        private void ProcessLoadedShapeIds()
        {
            Dictionary<ushort, WorksheetShape> shapeByObjIds = new Dictionary<ushort, WorksheetShape>();
            List<FtRboData> radioButtons = new List<FtRboData>();

            foreach (Sheet sheet in this.Workbook.Sheets)
                this.GetShapeIdsAndRadioButtons(sheet.ShapesInternal, shapeByObjIds, radioButtons);

            // Make sure that added shape ids don't match up with the shape ids generated by the
            // OLE impl. We don't know which ones are which, so save those of the unknown shapes
            // so that when shape ids are generated, they do not use the ones reserved, if possible.

            foreach (KeyValuePair<ushort, WorksheetShape> item in shapeByObjIds)
            {
                // If we find unknown shapes w/o an OBJ, they are the OLE viewer shapes.
                UnknownShape unknown = item.Value as UnknownShape;
                // Only unknown shapes flagged as OLE have their ids reserved; other unknown shapes
                // keep their ids without a reservation.
                if (unknown != null && unknown.IsOleShape)
                {
                   this.Workbook.ReservedObjIds.Add(item.Key);
                }
            }

            // Now fixup spid references that are dependent upon this load.
            // we do this because shapes can be out of order and forward
            // references may exist.
            for (int i = 0; i < radioButtons.Count; i++)
            {
                FtRboData data = radioButtons[i];

                WorksheetShape targetShape;
                // A next-button id that matches no loaded shape leaves IdRadNextShape as it was.
                if (shapeByObjIds.TryGetValue(data.IdRadNext, out targetShape))
                {
                    data.IdRadNextShape = targetShape;
                }
            }
        }

        #endregion //ProcessLoadedShapeIds

		#region GetCFInfo

		/// <summary>
		/// Creates the workbook-level CF store on first call, so any record that asks for a sheet's
		/// info also turns on the processing in ProcessLoadedConditionalFormats.
		/// </summary>
		internal WorksheetCFInfo GetCFInfo(Worksheet ws)
		{
			if (this._cfInfo == null)
				this._cfInfo = new WorkbookCFInfo();

			return this._cfInfo.GetWorksheetInfo(ws);
		}

		#endregion // GetCFInfo

		#region ProcessLoadedConditionalFormats		

		private void ProcessLoadedConditionalFormats()
		{
			// With no CF data recorded during loading, every worksheet keeps its conditional
			// formats untouched.
			if (this._cfInfo == null) 
				return;

			foreach (Worksheet ws in this.Workbook.Worksheets)
			{
				// After the null check above, GetCFInfo only looks up the sheet; it does not
				// create a new store.
				WorksheetCFInfo ci = this.GetCFInfo(ws);

				if (ci != null)
				{
					var condFmts = ci.GetAllCondFmts();

					// Unlike OPEN, we go through all the CF records and hang any CFs we find into the appropriate spot.

					List<Infragistics.Documents.Excel.Serialization.BIFF8.ConditionPriority> condPriorities = 
						new List<Infragistics.Documents.Excel.Serialization.BIFF8.ConditionPriority>();

					foreach (CondFmtWrapper condFmt in condFmts)
					{
						foreach (CfWrapper cf in condFmt.Cfs)
						{
							// The condition type is derived from the record's raw type together
							// with its template. The factory builds the condition from that type,
							// the owning CF record, the rule and the sheet.
							FormatConditionType ct = 
								ConditionFactory_BIFF8.GetFormatConditionType(cf.Type, cf.CommonProps.Template);

							ConditionBase cb = ConditionFactory_BIFF8.Create(ct, condFmt, cf, ws);

							// If you create a CF of type CFRULE12, the extensions are allocated separately
							// from the base wrapper CommonProps().
							int priority = 
								cf.CommonProps == null ? 
								(cf.NonCf12 == null ? 0 : cf.NonCf12.CommonProps.Priority) : 
								cf.CommonProps.Priority;

							// Rules the factory could not turn into a condition (null) are left
							// out of the sorted list.
							if (cb != null)
							{
								condPriorities.Add(new Infragistics.Documents.Excel.Serialization.BIFF8.ConditionPriority
								{
									Condition = cb, 
									Priority = priority
								});
							}
						}
					}

					// We have to sort the list

					Infragistics.Documents.Core.Utilities.SortMergeGeneric(condPriorities, new ConditionPrioritySortComparer());

					// After sorting by priority, only the conditions are kept, in that order, and
					// the sheet's collection is rebuilt from them in one call.
					List<ConditionBase> conditionList = new List<ConditionBase>(condPriorities.Count);

					for(int i = 0; i < condPriorities.Count; ++i)
					{
						conditionList.Add(condPriorities[i].Condition);
					}

					ws.ConditionalFormats.InitializeFrom(conditionList);
				}
			}
		}

		#endregion

		#region GetShapeIdsAndRadioButtons

		/// <summary>
		/// Walks shapes depth-first, going into a group's children before recording the group
		/// itself. If two shapes share an OBJ id, the later one in the walk replaces the earlier in
		/// the map.
		/// </summary>
		private void GetShapeIdsAndRadioButtons(WorksheetShapeCollection shapes, Dictionary<ushort, WorksheetShape> shapeByObjIds, List<FtRboData> radioButtons)
		{
			foreach (WorksheetShape shape in shapes)
			{
				WorksheetShapeGroup grp = shape as WorksheetShapeGroup;
				if (grp != null)
				{
					this.GetShapeIdsAndRadioButtons(grp.Shapes, shapeByObjIds, radioButtons);
				}

				// Shapes without an OBJ or without its common data have no id and are neither
				// mapped nor checked for a radio button.
				if (shape.Obj != null && shape.Obj.Cmo != null)
				{
					shapeByObjIds[shape.Obj.Cmo.Id] = shape;
				
					if (shape.Obj.RadioButton != null)
					{
						radioButtons.Add(shape.Obj.RadioButton);
					}
				}
			}
		}
		#endregion // GetShapeIdsAndRadioButtons

        #region LoadAllRecords

        /// <summary>
        /// Loads all the records in the workbook stream.
        /// </summary>
        private WorkItem LoadAllRecords()
        {
            // The workbook stream is not necessarily 2-byte aligned.
            long endSearchPosition = this.WorkbookStream.Length - 2;

            // The loop needs at least 2 bytes left to read a record header. For example, with a
            // stream length of 100, it continues while the position is at most 98.
            while (this.WorkbookStream.Position <= endSearchPosition)
            {
                long originalPostion = this.WorkbookStream.Position;
                Biff8RecordStream localRecordStream = null;

                try
                {
                    // This will get disposed in the continuation or if an exception leaks.
                    localRecordStream = new Biff8RecordStream(this);

                    // A record type of 0 ends the whole load. The finally block still disposes the
                    // record stream created for it.
                    if (this.CurrentRecordStream.RecordType == 0)
                    {
                        return null;
                    }
                    else
                    {
                        // Record the XF position before the record is loaded, since the loading records
                        // will move the stream position.
                        if (this._xfRecordsStart < 0)
                        {
                            // Check to see if this BIFF8RecordType is a XF record.
                            if (this.CurrentRecordStream.RecordType == BIFF8RecordType.XF)
                                this._xfRecordsStart = originalPostion;
                        }
                        else if (this.XfRecordData == null && this.CurrentRecordStream.RecordType != BIFF8RecordType.XF)
                        {
                            // The XF bytes are cached once, at the first non-XF record after the
                            // XF run. From then on XfRecordData is non-null, so this runs no more
                            // than once.
                            this._commonData.CacheXFRecordData(this._xfRecordsStart);
                        }

                        WorkItem loadWorkItem = this.LoadCurrentRecord();

                        // A null work item means the record finished synchronously. continue still
                        // passes through finally, which disposes the stream before the next header
                        // is read.
                        if (null == loadWorkItem)
                        {
                            continue;
                        }

                        // This transfers ownership of the stream to the continuation. Don't dispose here.
                        Biff8RecordStream ownedRecordStream = localRecordStream;
                        // Nulling the local hands the stream to the continuation, so the finally
                        // block below does not dispose a stream that async loading still uses.
                        localRecordStream = null;

                        Action<WorkItem> tempAssignment =
                            t =>
                            {
                                // The stream is disposed after the record's work completes, and
                                // any failure of that work is then rethrown so the chain stops.
                                if (ownedRecordStream != null)
                                {
                                    ownedRecordStream.Dispose();
                                }

                                t.RethrowIfExceptional();
                            };

                        // After an async record, loading continues by calling LoadAllRecords
                        // again. It resumes from the current stream position instead of keeping
                        // this loop running.
                        return
                            loadWorkItem
                            .Then(() => tempAssignment(loadWorkItem))
                            .Then(() => LoadAllRecords());
                    }
                }
                finally
                {
                    if (localRecordStream != null)
                        localRecordStream.Dispose();
                }
            }

            return null;
        }
        #endregion //LoadAllRecords

        #region LoadFormulaData

        private void LoadFormulaData(Formula formula, ushort rpnTokenArraySize, ref byte[] data, ref int dataIndex)
        {
            if (rpnTokenArraySize == 0)
                return;

            // Tokens are read until DataIndex reaches this bound. For example, starting at 10 with
            // a size of 7, tokens are decoded until index 17.
            int maxDataIndex = dataIndex + rpnTokenArraySize;

            // Check to see if we need to re-evaluate token data as add-in functions is being used.
            bool hasAddInFunctions = false;

            FormulaContext parseContext =
                new FormulaContext(this.Workbook, formula);

            // Load the built-in functions and references
            LoadTokenVisitor loadTokenVisitor =
                LoadTokenVisitor.Initialize(parseContext, this, formula.Type == FormulaType.ExternalNamedReferenceFormula, data, dataIndex);

            // Tokens are collected in the order they are read, which is the postfix order stored
            // on the formula.
            List<FormulaToken> loadedFormulaTokenList = new List<FormulaToken>();
            Biff8RecordStream stream = this.CurrentRecordStream;

            while (loadTokenVisitor.DataIndex < maxDataIndex)
            {
                int tokenDataIndex = loadTokenVisitor.DataIndex;

                // Get the token type byte for the formula token record.
                byte tokenType = stream.ReadByteFromBuffer(ref loadTokenVisitor.Data, ref loadTokenVisitor.DataIndex);


                // Create a new token and then do the common initialization.
                FormulaToken loadedToken =
                    (tokenType != 25
                    ? FormulaToken.CreateSimpleToken(stream, tokenType)
                    : FormulaToken.CreateComplexToken(stream, tokenType, ref loadTokenVisitor.Data, ref loadTokenVisitor.DataIndex));

                // An unrecognized token type ends decoding early. The leftover bytes are skipped
                // below.
                if (loadedToken == null)
                    break;

                // Load the data for this token
                loadedToken.Accept(loadTokenVisitor);

                AttrTokenBase attrToken = loadedToken as AttrTokenBase;

                // A volatile attribute token marks the whole formula to recalculate every time.
                if (attrToken != null && attrToken.Volatile)
                    formula.RecalculateAlways = true;

                FunctionVOperator funcVOprand = loadedToken as FunctionVOperator;
                if (funcVOprand != null)
                {
                    // The function ID picks what is flagged: 255 marks an add-in call, which needs
                    // resolving later, 359 sets HasHyperlink, and any other function that may use
                    // dynamic references sets MayUseDynamicReferences.
                    if (funcVOprand.Function.ID == 255)
                        hasAddInFunctions = true;
                    else if (funcVOprand.Function.ID == 359)
                        formula.HasHyperlink = true;
                    else if (funcVOprand.Function.MayUseDynamicReferences)
                        formula.MayUseDynamicReferences = true;
                }

                // Add this token to our token array
                loadedFormulaTokenList.Add(loadedToken);
            }

            formula.PostfixTokenList = loadedFormulaTokenList.ToArray();
            // The buffer and index are copied back before Reset clears them, since the read
            // helpers may have replaced the buffer while decoding.
            data = loadTokenVisitor.Data;
            dataIndex = loadTokenVisitor.DataIndex;
            loadTokenVisitor.Reset();

            // Skip any data left over in the token array.
            if (dataIndex != maxDataIndex)
            {
                Debug.Assert(false, "Error loading array formula data; data remaining. Ignoring.");
                // Any mismatch, short or past the end, snaps the index to the bound. The
                // trailing-data pass therefore always starts at the end of the token array.
                dataIndex = maxDataIndex;
            }

            // The second pass starts right after the token array and reads each array token's
            // constants and each mem-area operator's ranges from there.
            LoadAdditionalDataTokenVisitor loadTokenVisitorAdditional =
                LoadAdditionalDataTokenVisitor.Initialize(parseContext, this, data, dataIndex);

            loadTokenVisitorAdditional.VisitAll();

            // Add-in names are resolved only for formulas that are not reference formulas, and
            // only when an ID 255 function call was seen.
            if (formula.IsReferenceFormula == false && hasAddInFunctions)
            {
                AddInFunctionResolver addInResolver =
                 AddInFunctionResolver.Initialize(parseContext);

                EvaluationResult<FormulaToken> evalResult = addInResolver.Evaluate();
            }
        }

        #endregion //LoadFormulaData

        #region LoadRecordDataAt

        /// <summary>
        /// Loads a single record found at an absolute position, then puts the stream position back.
        /// Deferred SST and EXTSST records are loaded this way without disturbing the main record
        /// loop.
        /// </summary>
        private WorkItem LoadRecordDataAt(long recordPosition)
        {
            long originalPosition = this.WorkbookStream.Position;
            this.WorkbookStream.Position = recordPosition;

            return
                Async.Using<Biff8RecordStream>(new Biff8RecordStream(this), (record) =>
                {
                    return this.LoadRecordHelper(this._commonData.GetBiffRecord(record.RecordType));
                }).Then(() => { this.WorkbookStream.Position = originalPosition; });
        }

        #endregion //LoadRecordDataAt

        #region LoadRecordHelper

        private WorkItem LoadRecordHelper(Biff8RecordBase record)
        {
            // Records that are never encrypted are read with the decryption transform suspended.
            // It is resumed after loading, so the records that follow are decrypted again.
            if (record.CanBeEncrypted == false)
                this.CurrentRecordStream.Transform.SuspendTransformations();

            // Records that support async loading return their own work item. Others load
            // synchronously and yield null, which the chain treats as already complete.
            return Async.If(record.IsAsyncLoadingSupported, 
                          () => 
                          { 
                              return record.LoadAsync(this);  
                          },
                          () => 
                          { 
                              record.Load(this);
                              return null;
                          }
                  )
                .Then(() =>
                {
                    if (record.CanBeEncrypted == false)
                        this.CurrentRecordStream.Transform.ResumeTransformations();
                });
        }

        #endregion //LoadRecordHelper

        #region ResolveCachedNamedRecordIndexes

        /// <summary>
        /// Resolves each name token in the formula that has a cached index and leaves other name
        /// tokens unchanged. Add-in calls are resolved only when a function call with ID 255 is
        /// also the shared add-in function.
        /// </summary>
        private void ResolveCachedNamedRecordIndexes(Formula formula)
        {
            bool hasAddInFunctions = false;

            FormulaToken[] postfixTokenList = formula.PostfixTokenList;
            for (int i = 0; i < postfixTokenList.Length; i++)
            {
                FormulaToken currentToken = postfixTokenList[i];
                NameToken currentNameToken = currentToken as NameToken;

                if (currentNameToken != null)
                {
                    int index;
                    if (this._indexToNameRecordByNameToken.TryGetValue(currentNameToken, out index))
                        currentNameToken.Accept(this._nameReferenceResolver, index);
                }
                else
                {
                    FunctionVOperator funcVOprand = currentToken as FunctionVOperator;
                    if (funcVOprand != null && funcVOprand.Function.ID == 255 && funcVOprand.Function == Function.AddInFunction)
                        hasAddInFunctions = true;
                }
            }

            if (hasAddInFunctions)
            {
                FormulaContext parseContext =
                    new FormulaContext(this.Workbook, formula);

                AddInFunctionResolver addInResolver =
                    AddInFunctionResolver.Initialize(parseContext);

                EvaluationResult<FormulaToken> evalResult = addInResolver.Evaluate();
            }
        }
        #endregion //ResolveCachedNamedRecordIndexes
    }


    #endregion // WorkbookLoadManagerExcel2003 Class
}
