/*
 * Maps the workbook window record onto Workbook.WindowOptions. Load reads the window bounds in
 * twips, a flags word, the selected and first visible sheet tabs, a selected sheet count and the
 * tab bar width. Save writes those fields back in the same order. The flags word packs the
 * minimized state, the two scroll bars and tab bar visibility into single bits, and both methods
 * must use the same masks.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;



#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region WINDOW1Record

	internal class WINDOW1Record : Biff8RecordBase
	{
		#region Load
		//
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// LeftEdgeOfWindow
			//
			short leftEdgeOfWindow = stream.ReadInt16(); 

			// TopEdgeOfWindow
			//
			short topEdgeOfWindow = stream.ReadInt16();

			// WindowWidth
			//
			ushort windowWidth = stream.ReadUInt16(); 

			// WindowHeight
			//
			ushort windowHeight = stream.ReadUInt16(); 

			// Left and top are read as signed 16-bit values, so a window can start at a negative
			// position, while width and height are unsigned.
			loadManager.Workbook.WindowOptions.BoundsInTwips = Utilities.CreateRectangle( leftEdgeOfWindow, topEdgeOfWindow, windowWidth, windowHeight );

			// Flags
			//
			ushort flags = stream.ReadUInt16();
			loadManager.Workbook.WindowOptions.Minimized = ( flags & 0x0002 ) == 0x0002;


			// Bit 0x0008 is the horizontal scroll bar and 0x0010 the vertical one; below they are
			// combined into one ScrollBars value, so both bits set gives Horizontal | Vertical and
			// neither gives None.
			bool horizontalScrollbarVisible	= ( flags & 0x0008 ) == 0x0008;
			bool verticalScrollbarVisible	= ( flags & 0x0010 ) == 0x0010;

			loadManager.Workbook.WindowOptions.TabBarVisible = ( flags & 0x0020 ) == 0x0020;
			
			ScrollBars scrollBars = ScrollBars.None;
			scrollBars |= ( horizontalScrollbarVisible ? ScrollBars.Horizontal : ScrollBars.None );
			scrollBars |= ( verticalScrollbarVisible ? ScrollBars.Vertical : ScrollBars.None );
			loadManager.Workbook.WindowOptions.ScrollBars = scrollBars;

			// ActiveChildWindow
			loadManager.Workbook.WindowOptions.SelectedSheetIndex = stream.ReadUInt16();

			// FirstVisibleSheetTab
			loadManager.Workbook.WindowOptions.FirstVisibleTabIndex = stream.ReadUInt16(); 

			// SelectedWorksheets
			//
			stream.ReadUInt16();

			// TabPixelWidthBetweenScrollbars
			loadManager.Workbook.WindowOptions.TabBarWidth = stream.ReadUInt16();
		}


		#endregion // Load

		#region Save

		//
		// http://support.microsoft.com/kb/q137344/ -- File not displaying properly in Excel 2000/97
		//
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Each field is written in the same order and width that Load reads it, with the
			// bounds passed through the Constrain helpers before they go into the signed and
			// unsigned 16-bit slots.
			WorkbookWindowOptions windowOptions = saveManager.Workbook.WindowOptions;

			// LeftEdgeOfWindow
			//
			saveManager.CurrentRecordStream.Write( Utilities.ConstrainShort( windowOptions.BoundsInTwips.Left ) );

			// TopEdgeOfWindow
			//
			saveManager.CurrentRecordStream.Write( Utilities.ConstrainShort( windowOptions.BoundsInTwips.Top ) );

			// WindowWidth
			//
			saveManager.CurrentRecordStream.Write( Utilities.ConstrainUShort( windowOptions.BoundsInTwips.Width ) );

			// WindowHeight
			//
			saveManager.CurrentRecordStream.Write( Utilities.ConstrainUShort( windowOptions.BoundsInTwips.Height ) );


			// Flags
			ushort flags = 0x0000;

			// Each flag bit mirrors a mask tested in Load. For example, a minimized window with
			// only a vertical scroll bar and a visible tab bar gives 0x0002 | 0x0010 | 0x0020 =
			// 0x0032.
			if ( windowOptions.Minimized )
				flags = ( ushort )( flags | 0x0002 );

			// Masking with ScrollBars.Horizontal sets the bit whether ScrollBars is Horizontal
			// alone or combined with Vertical.
			if ( ( windowOptions.ScrollBars & ScrollBars.Horizontal ) != ScrollBars.None )
				flags = ( ushort )( flags | 0x0008 );

			if ( ( windowOptions.ScrollBars & ScrollBars.Vertical ) != ScrollBars.None )
				flags = ( ushort )( flags | 0x0010 );

			if ( windowOptions.TabBarVisible )
				flags = ( ushort )( flags | 0x0020 );

			saveManager.CurrentRecordStream.Write( flags );


			// ActiveChildWindow
			int activeIndex = saveManager.Sheets.IndexOf( windowOptions.SelectedSheet );
			// The index comes from the save manager's sheet list, the same list whose count bounds
			// the first visible tab below.
			saveManager.CurrentRecordStream.Write( ( UInt16 )activeIndex );

			// FirstVisibleSheetTab
			//
			// Limit first visible tab index during save to total sheet count.
			//
			int firstVisibleTabIndex = System.Math.Min( windowOptions.FirstVisibleTabIndex, saveManager.Sheets.Count - 1 );
			// For example, a FirstVisibleTabIndex of 5 in a workbook saved with 3 sheets is
			// written as 2, the last tab.
			saveManager.CurrentRecordStream.Write( ( UInt16 )firstVisibleTabIndex );

			// SelectedWorksheets
			// We always (only supports) one select 

			saveManager.CurrentRecordStream.Write( ( UInt16 )1 );
			//
			// the tab width; calculated by Excel only when the horizontal scrollbar is visible. 
			// When the horizontal scrollbar is not visible, this value is not used by Excel.
			saveManager.CurrentRecordStream.Write( ( UInt16 )windowOptions.TabBarWidth );

		}
		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.WINDOW1; }
		}

		#endregion // Type
	}

	#endregion // WINDOW1Record
	
}
