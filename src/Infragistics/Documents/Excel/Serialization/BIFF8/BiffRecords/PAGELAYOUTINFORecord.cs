/*
 * Loads and saves a worksheet's page layout view settings: the magnification, and a flag word for
 * layout mode, ruler and whitespace. Both directions begin with a frame header that repeats this
 * record's own type and a byte count, followed by eight reserved bytes, so Save writes the exact
 * layout that Load reads.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Represents for version 12 (2007) section 2.4.172
    /// </summary>
    internal class PAGELAYOUTINFORecord : Biff8RecordBase
    {
        #region Methods
        #region Public Methods

        #region Load
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet sheet = loadManager.ContextStack.Get<Worksheet>();
            if (sheet == null)
                return;

            // The repeated record type and the count are checked only by Debug.Assert. Release
            // builds read on whatever the values are.
            BIFF8RecordType recordIdentifier = (BIFF8RecordType)loadManager.CurrentRecordStream.ReadUInt16();
            
            System.Diagnostics.Debug.Assert( recordIdentifier == Type );
            ushort cb = loadManager.CurrentRecordStream.ReadUInt16();
            System.Diagnostics.Debug.Assert( cb == 0 );

            // must be 0
            loadManager.CurrentRecordStream.ReadBytes( 8 );

            // A stored zoom of 0 is treated as 100. EnsureMagnificationIsValid then adjusts the
            // value by its own rules before it is stored.
            int zoom = loadManager.CurrentRecordStream.ReadUInt16();
            if( zoom == 0 )
                zoom = 100;
            Utilities.EnsureMagnificationIsValid(ref zoom);
            sheet.DisplayOptions.MagnificationInPageLayoutView = zoom;
            
            ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
            // Bit 0x0001 selects page layout mode, bit 0x0002 shows the ruler, and bit 0x0004 is
            // inverted: when it is set, whitespace is hidden.
            bool mode = ( flags & 0x0001 ) == 0x0001;
            sheet.DisplayOptions.ShowRulerInPageLayoutView = (flags & 0x0002 ) == 0x0002;
            sheet.DisplayOptions.ShowWhitespaceInPageLayoutView = (flags & 0x0004) != 0x0004;

            // A clear mode bit leaves View as it was; it does not reset the view to another value.
            if (mode)
                sheet.DisplayOptions.View = WorksheetView.PageLayout;
        }
        #endregion // Load

        #region Save
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet sheet = saveManager.ContextStack.Get<Worksheet>();
            if (sheet == null)
                return;

            // Writes the frame header that Load checks: this record's type, then a zero count.
            saveManager.CurrentRecordStream.Write((ushort)this.Type);
            saveManager.CurrentRecordStream.Write((ushort)0);

            // These must be 0 according to the spec
            byte[] unUsed = new byte[8];
            saveManager.CurrentRecordStream.Write(unUsed);

            // The magnification is written as is, with no check of its range on this side.
            saveManager.CurrentRecordStream.Write((ushort)sheet.DisplayOptions.MagnificationInPageLayoutView);
            // 0x0001
            ushort mode = 0;
            if (sheet.DisplayOptions.View == WorksheetView.PageLayout)
                mode = (ushort)(mode | 0x0001);

            if (sheet.DisplayOptions.ShowRulerInPageLayoutView)
                mode = (ushort)(mode | 0x0002);

            // This spec documents the bit as whether or not the WS should show whitespace but proves not to work that way
            if (sheet.DisplayOptions.ShowWhitespaceInPageLayoutView == false)
                mode = (ushort)(mode | 0x0004);

            // For example, page layout view with the ruler shown and whitespace hidden gives
            // 0x0001 | 0x0002 | 0x0004 = 0x0007.
            saveManager.CurrentRecordStream.Write(mode);
        }
        #endregion // Save

        #endregion // Public Methods
        #endregion // Methods

        #region Properties
        #region Public Properties

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.PAGELAYOUTINFO; }
        }

        #endregion // Public Properties
        #endregion // Properties
    }
}
