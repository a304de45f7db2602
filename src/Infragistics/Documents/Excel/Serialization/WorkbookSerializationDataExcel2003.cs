/*
 * Holds the shared state for reading an Excel 2003 (BIFF8) workbook: a buffered view of the input
 * stream, a context stack, the current record stream, lists of formats and images, and a cached
 * copy of the XF record bodies. GetBiffRecord hands out one reused instance each for the frequent
 * cell and row record types and sends every other type to the base record factory.
 * CacheXFRecordData is called once the stream has passed a block of XF records and copies their
 * bodies without moving the read position. The type is a struct, so a copy shares the lists and
 * streams, but a later assignment to CurrentRecordStream or XfRecordData on one copy is not seen
 * by the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization
{
    internal struct WorkbookSerializationDataExcel2003
    {
        #region Constants

        public const bool DebugWriteLoadedCellValues = false;
        public const bool DebugWriteRecords          = false;
        public const bool DebugWriteFullRecords      = false;

        public const int DefaultCellFormatXfId = 15;

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// One instance per cell or row record type, reused on every request, so a record returned
        /// by GetBiffRecord must be fully handled before the same type is requested again.
        /// </summary>
        private readonly BOOLERRRecord  _boolerrRecord;
        private readonly BLANKRecord    _blankRecord;
        private readonly LABELSSTRecord _labelsstRecord;
        private readonly FORMULARecord  _formulaRecord;
        private readonly NUMBERRecord   _numberRecord;
        private readonly RKRecord       _rkRecord;
        private readonly ROWRecord      _rowRecord;

        public readonly ContextStack                  ContextStack;
        public Biff8RecordStream                      CurrentRecordStream;
        public readonly List<WorksheetCellFormatData> Formats;
        public readonly List<ImageHolder>             Images;
        public readonly SeekableBufferedStream        WorkbookStream;
        public byte[]                                 XfRecordData;

        #endregion Member Variables

        #region Constructor

        public WorkbookSerializationDataExcel2003(Stream workbookStream)
        {
            this.ContextStack       = new ContextStack();
            this.CurrentRecordStream  = null;
            this.Formats            = new List<WorksheetCellFormatData>();
            this.Images             = new List<ImageHolder>();
            // CacheXFRecordData sets Position on this wrapper to jump back and then return.
            this.WorkbookStream     = new SeekableBufferedStream(workbookStream);
            // Stays null until CacheXFRecordData runs.
            this.XfRecordData       = null;

            _boolerrRecord  = new BOOLERRRecord();
            _blankRecord    = new BLANKRecord();
            _labelsstRecord = new LABELSSTRecord();
            _formulaRecord  = new FORMULARecord();
            _numberRecord   = new NUMBERRecord();
            _rkRecord       = new RKRecord();
            _rowRecord      = new ROWRecord();
        }

        #endregion Constructor

        #region Methods

        #region Public Methods

        /// <summary>
        /// Requires the stream to sit just past a run of XF records that each take 24 bytes, a
        /// 4-byte header and a 20-byte body, and that start at xfRecordsStart.
        /// </summary>
        public void CacheXFRecordData(long xfRecordsStart)
        {
            long end = this.WorkbookStream.Position;

            try
            {
                byte[] raw = new byte[(int)(this.WorkbookStream.Position - xfRecordsStart)];

                this.WorkbookStream.Position = xfRecordsStart;

                this.WorkbookStream.Read(raw, 0, raw.Length);

                // Bytes past the last whole 24 are dropped; for example, 72 bytes give 3 records
                // and a 60-byte buffer.
                int recordCount         = raw.Length / 24;
                this.XfRecordData       = new byte[recordCount * 20];

                for (int i = 0; i < recordCount; i++)
                {
                    // Skips each 4-byte header: record 1 is copied from raw[28..48) to output
                    // [20..40).
                    int inputIndex  = (i * 24) + 4;
                    int outputIndex = (i * 20);

                    Buffer.BlockCopy(raw, inputIndex, this.XfRecordData, outputIndex, 20);
                }
            }
            finally
            {
                // Restores the saved position even if the read throws, so the caller keeps reading
                // where it stopped.
                this.WorkbookStream.Position = end;
            }
        }

        public Biff8RecordBase GetBiffRecord(BIFF8RecordType type)
        {
            switch (type)
            {
                default:
                    // Types without a shared instance here are created by the base record factory.
                    return (Biff8RecordBase)BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003>.GetBiffRecord(type, Biff8RecordBase.CreateBiffRecordCallback);

                case BIFF8RecordType.BLANK:
                    return _blankRecord;

                case BIFF8RecordType.BOOLERR:
                    return _boolerrRecord;

                case BIFF8RecordType.FORMULA:
                    return _formulaRecord;

                case BIFF8RecordType.LABELSST:
                    return _labelsstRecord;

                case BIFF8RecordType.NUMBER:
                    return _numberRecord;

                case BIFF8RecordType.RK:
                    return _rkRecord;

                case BIFF8RecordType.ROW:
                    return _rowRecord;
            }
        }

        #endregion Public Methods

        #endregion // Methods

        /// <summary>
        /// Equality and hash come from the wrapped Image, so two holders for equal images match in
        /// list lookups; ReferenceCount starts at 1 unless another count is given.
        /// </summary>
        public class ImageHolder
        {
            public ImageHolder(Image image, uint referenceCount = 1)
            {
                this.Image = image;

                this.ReferenceCount = referenceCount;
            }
            public override bool Equals(object obj)
            {
                ImageHolder other = obj as ImageHolder;

                if (other != null)
                    return this.Image.Equals(other.Image);

                return false;
            }
            public override int GetHashCode()
            {
                return this.Image.GetHashCode();
            }

            public Image Image { get; private set; }
            public uint  ReferenceCount { get; set; }
        }
    }
}
