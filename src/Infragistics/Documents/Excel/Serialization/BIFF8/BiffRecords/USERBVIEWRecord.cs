/*
 * Carries one custom view of the workbook window. Load reads the selected tab, a Guid, the window
 * bounds, the tab bar ratio and a 16-bit flag word. It splits the flags into window options and
 * adds a CustomView named by the trailing string. Save takes the CustomView from the context stack
 * and writes the same layout, rebuilding the flag word from the view's options and writing a fixed
 * zoom of 100.
 */
using System;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class USERBVIEWRecord : Biff8RecordBase
    {
        #region Load

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            uint iTabID = loadManager.CurrentRecordStream.ReadUInt32();
            int iwSelTab = loadManager.CurrentRecordStream.ReadInt32();
            // The 16 bytes go to the Guid constructor, the reverse of the ToByteArray call in
            // Save, so the view's Id round-trips.
            Guid guid = new Guid( loadManager.CurrentRecordStream.ReadBytes( 16 ) );
            int winHPos = loadManager.CurrentRecordStream.ReadInt32();
            int winVPos = loadManager.CurrentRecordStream.ReadInt32();
            int winWidth = loadManager.CurrentRecordStream.ReadInt32();
            int winHeight = loadManager.CurrentRecordStream.ReadInt32();
            // iTabRatio goes straight into TabBarWidth, and Save writes TabBarWidth back as a
            // ushort.
            ushort iTabRatio = loadManager.CurrentRecordStream.ReadUInt16();
            ushort flags = loadManager.CurrentRecordStream.ReadUInt16();

            // The flag bits are 0x1 formula bar, 0x2 status bar, 0x10 and 0x20 the horizontal and
            // vertical scroll bars, 0x40 tab bar and 0x80 maximized. For example, 0xF3 turns on
            // all six.
            bool showFormulaBar = ( flags & 1 ) == 1;
            bool showStatusBar = ( flags & 2 ) == 2;
            bool showHScroll = ( flags & 16 ) == 16;
            bool showVScroll = ( flags & 32 ) == 32;
            bool showTabBar = ( flags & 64 ) == 64;
            bool isMaximized = ( flags & 128 ) == 128;
            // Mask 768 (0x300) keeps bits 8 and 9, and shifting right by 8 turns them into an
            // ObjectDisplayStyle value from 0 to 3.
            ObjectDisplayStyle objectDisplay = (ObjectDisplayStyle)( ( flags & 768 ) >> 8 );
            bool hasPrintSettings = ( flags & 1024 ) == 1024;
            bool hasHiddenRowsAndColumnsVisible = ( flags & 2048 ) == 2048;

            // The two scroll flags are combined into one ScrollBars value, which is None when both
            // are clear.
            ScrollBars scrollBars = ScrollBars.None;
            scrollBars |= showHScroll ? ScrollBars.Horizontal : 0;
            scrollBars |= showVScroll ? ScrollBars.Vertical : 0;

            // Three 16-bit fields are skipped to reach the name; in these places Save writes the
            // zoom, 0 and 0xFFFF.
            loadManager.CurrentRecordStream.ReadUInt16(); // unused
            loadManager.CurrentRecordStream.ReadUInt16(); // unused
            loadManager.CurrentRecordStream.ReadUInt16(); // unused
            string viewName = loadManager.CurrentRecordStream.ReadFormattedString( LengthType.SixteenBit ).UnformattedString;

            // The print-settings and hidden-rows flags are passed to Add as the view is created;
            // the other options are set on WindowOptions afterwards.
            CustomView customView = loadManager.Workbook.CustomViews.Add( viewName, hasPrintSettings, hasHiddenRowsAndColumnsVisible );
            customView.Id = guid;
            customView.WindowOptions.BoundsInPixels = Utilities.CreateRectangle( winHPos, winVPos, winWidth, winHeight );
            customView.WindowOptions.Maximized = isMaximized;
            customView.WindowOptions.ObjectDisplayStyle = objectDisplay;
            customView.WindowOptions.ScrollBars = scrollBars;
            customView.WindowOptions.SelectedWorksheetTabId = iwSelTab;
            customView.WindowOptions.ShowFormulaBar = showFormulaBar;
            customView.WindowOptions.ShowStatusBar = showStatusBar;
            customView.WindowOptions.TabBarVisible = showTabBar;
            customView.WindowOptions.TabBarWidth = iTabRatio;
        }

        #endregion //Load

        #region Save

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            CustomView customView = saveManager.ContextStack.Get<CustomView>();
            // No CustomView on the context stack means nothing is written.
            if ( customView == null )
                return;

            // Save the record header value
            saveManager.CurrentRecordStream.Write( (uint)0x88E );

            // Save the iTabID
            Sheet selectedTab = customView.WindowOptions.SelectedSheet;
            // With no selected sheet, 0 is written here and flag 0x1000 is set below; otherwise
            // the sheet's SheetId is written.
            if ( selectedTab == null )
            {
                saveManager.CurrentRecordStream.Write( (uint)0 ); // Handled properly as long as 0x1000 is set
            }
            else
            {
                saveManager.CurrentRecordStream.Write( (uint)selectedTab.SheetId );
            }

            // Save the Custom View Guid
            saveManager.CurrentRecordStream.Write( customView.Id.ToByteArray() );

            // Save the Custom Bounds
            saveManager.CurrentRecordStream.Write( (uint)customView.WindowOptions.BoundsInPixels.Left ); 
            saveManager.CurrentRecordStream.Write( (uint)customView.WindowOptions.BoundsInPixels.Top ); 
            saveManager.CurrentRecordStream.Write( (uint)customView.WindowOptions.BoundsInPixels.Width ); 
            saveManager.CurrentRecordStream.Write( (uint)customView.WindowOptions.BoundsInPixels.Height );

            // Save the tab bar width
            saveManager.CurrentRecordStream.Write( (ushort)customView.WindowOptions.TabBarWidth );

            // Save the view flags
            ushort viewFlags = 4;
            // Bit 0x4 is set in every saved view. The other bits mirror those Load decodes, and
            // 0x1000 marks that there is no selected sheet.
            viewFlags |= (customView.WindowOptions.ShowFormulaBar == true) ? (ushort)0x1 : (ushort)0;
            viewFlags |= (customView.WindowOptions.ShowStatusBar == true) ? (ushort)0x2 : (ushort)0;
            viewFlags |= ( customView.WindowOptions.ScrollBars & ScrollBars.Horizontal ) != 0 ? (ushort)0x10 : (ushort)0;
            viewFlags |= ( customView.WindowOptions.ScrollBars & ScrollBars.Vertical ) != 0 ? (ushort)0x20 : (ushort)0;
            viewFlags |= ( customView.WindowOptions.TabBarVisible == true ) ? (ushort)0x40 : (ushort)0;
            viewFlags |= ( customView.WindowOptions.Maximized == true ) ? (ushort)0x80 : (ushort)0;
            // ObjectDisplayStyle shifted left by 8 fills bits 8-9, the reverse of Load's mask and
            // shift.
            viewFlags |= (ushort)( (ushort)customView.WindowOptions.ObjectDisplayStyle << 8 );
            viewFlags |= ( customView.SavePrintOptions == true ) ? (ushort)0x400 : (ushort)0;
            viewFlags |= ( customView.SaveHiddenRowsAndColumns == true ) ? (ushort)0x800 : (ushort)0;
            viewFlags |= ( selectedTab == null ) ? (ushort)0x1000 : (ushort)0;

            saveManager.CurrentRecordStream.Write( viewFlags );

            // Default zoom
            ushort zoom = 100;
            // Zoom is always written as 100; Load skips this field, so no zoom is read back into
            // the view.
            saveManager.CurrentRecordStream.Write( zoom );

            // Unused
            saveManager.CurrentRecordStream.Write( System.Convert.ToUInt16( false ) );

            // Reserved
            saveManager.CurrentRecordStream.Write( (ushort)0xFFFF );

            // Save the view name
            saveManager.CurrentRecordStream.Write( customView.Name, LengthType.SixteenBit );
        }

        #endregion //Save

        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.USERBVIEW; }
        }

        #endregion
    }
}
