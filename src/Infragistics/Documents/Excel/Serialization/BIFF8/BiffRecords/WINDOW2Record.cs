/*
 * Reads and writes the per-sheet window settings of the worksheet found on the context stack: a
 * flags word for display options, tab selection and page break preview, then the first visible row
 * and column, then gridline color and magnification data. On load, the first visible cell goes to
 * the frozen or the unfrozen pane settings depending on the frozen flag, so the flags must be
 * applied before the position is stored. Save always writes the longer form, and writes 0 for a
 * magnification that equals its default in a view that is not current.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region

	using System.Drawing;

	#endregion // Infragistics Source Cleanup Region

	#region WINDOW2Record

	internal class WINDOW2Record : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null ) { return; }
			
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// Flags
			//
			ushort flags = stream.ReadUInt16();

			worksheet.DisplayOptions.ShowFormulasInCells = ( flags & 0x0001 ) == 0x0001;
			worksheet.DisplayOptions.ShowGridlines = ( flags & 0x0002 ) == 0x0002;
			worksheet.DisplayOptions.ShowRowAndColumnHeaders = ( flags & 0x0004 ) == 0x0004;
			worksheet.DisplayOptions.PanesAreFrozen = ( flags & 0x0008 ) == 0x0008;
			worksheet.DisplayOptions.ShowZeroValues = ( flags & 0x0010 ) == 0x0010;
			worksheet.DisplayOptions.UseAutomaticGridlineColor = ( flags & 0x0020 ) == 0x0020;
			worksheet.DisplayOptions.OrderColumnsRightToLeft = ( flags & 0x0040 ) == 0x0040;
			worksheet.DisplayOptions.ShowOutlineSymbols = ( flags & 0x0080 ) == 0x0080;
			

			// A set bit 0x0100 means the split is not kept when the freeze is removed, which is
			// why KeepSplitIfRemoveFreeze is stored as its negation below.
			bool keepSplitIfUnfrozen = ( flags & 0x0100 ) == 0x0100;
			worksheet.IsTabSelected = ( flags & 0x0200 ) == 0x0200;
			bool isWorkbookActiveTab = ( flags & 0x0400 ) == 0x0400;
			bool showPageBreaks = ( flags & 0x0800 ) == 0x0800;

			// Only page break preview is picked up here; with the bit clear, the View property
			// keeps whatever value it already had.
			if ( showPageBreaks )
				worksheet.DisplayOptions.View = WorksheetView.PageBreakPreview;

			// FirstVisibleRow
			ushort firstVisibleRow = stream.ReadUInt16();

			// FirstVisibleColumn
			ushort firstVisibleColumn = stream.ReadUInt16();

			// Frozen sheets store the position as the first row and column after the frozen panes;
			// otherwise it becomes the first row and column of the bottom and right unfrozen
			// panes.
			if ( worksheet.DisplayOptions.PanesAreFrozen )
			{
				worksheet.DisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = !keepSplitIfUnfrozen;
				worksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = firstVisibleColumn;
				worksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = firstVisibleRow;
			}
			else
			{
				worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = firstVisibleColumn;
				worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = firstVisibleRow;
			}

			// In BIFF8 an additional 4 bytes with RGB color might stored here:
			if ( stream.Length == 10 )
			{
				// GridlineRGB
				int r = stream.ReadByte();
				int g = stream.ReadByte();
				int b = stream.ReadByte();

				// unknown
				stream.ReadByte();

				// A 10-byte record holds 2 bytes of flags, 2 of row, 2 of column and these 4 color
				// bytes. The fourth byte is skipped, and the color replaces the gridline color
				// only when automatic gridline color is off.
				Color gridlineRGB = Utilities.ColorFromArgb( ( byte ) r, ( byte ) g, ( byte ) b );

				if ( !worksheet.DisplayOptions.UseAutomaticGridlineColor )
					worksheet.DisplayOptions.GridlineColor = gridlineRGB;
			}
			else
			{
				// GridlineColorIndex
				worksheet.DisplayOptions.GridlineColorIndex = stream.ReadUInt16();

				// unknown
				ushort unknown = stream.ReadUInt16();

				// A stored zero means the default: 60 percent for page break preview here and 100
				// for normal view below. This matches the zeros Save writes for defaults.
				int mag = stream.ReadUInt16();
				if ( mag == 0 )
					mag = 60;

				// Passed by reference so the helper can adjust mag in place before it is stored.
				Utilities.EnsureMagnificationIsValid( ref mag );
				// MagnificationInPageBreakView
				worksheet.DisplayOptions.MagnificationInPageBreakView = mag;

				mag = stream.ReadUInt16();
				if ( mag == 0 )
					mag = 100;

				Utilities.EnsureMagnificationIsValid( ref mag );
				// MagnificationInNormalView
				worksheet.DisplayOptions.MagnificationInNormalView = mag;

				// Unused
				uint unused = stream.ReadUInt32();   
			}
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null ) { return; }

			// Flags
			ushort flags = 0x0000;

			// Each bit below uses the same mask that Load tests, so the display options survive a
			// round trip through this word.
			if ( worksheet.DisplayOptions.ShowFormulasInCells )
				flags = ( ushort )( flags | 0x0001 );

			if ( worksheet.DisplayOptions.ShowGridlines )
				flags = ( ushort )( flags | 0x0002 );

			if ( worksheet.DisplayOptions.ShowRowAndColumnHeaders )
				flags = ( ushort )( flags | 0x0004 );

			if ( worksheet.DisplayOptions.PanesAreFrozen )
				flags = ( ushort )( flags | 0x0008 );

			if ( worksheet.DisplayOptions.ShowZeroValues )
				flags = ( ushort )( flags | 0x0010 );

			if ( worksheet.DisplayOptions.UseAutomaticGridlineColor )
				flags = ( ushort )( flags | 0x0020 );

			if ( worksheet.DisplayOptions.OrderColumnsRightToLeft )
				flags = ( ushort )( flags | 0x0040 );

			if ( worksheet.DisplayOptions.ShowOutlineSymbols )
				flags = ( ushort )( flags | 0x0080 );

			if ( worksheet.DisplayOptions.PanesAreFrozen && !worksheet.DisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze  )
				flags = ( ushort )( flags | 0x0100 );

			if ( worksheet.IsTabSelected )
				flags = ( ushort )( flags | 0x0200 );

			// The workbook window's selected worksheet gets bit 0x0400, marking it as the active
			// tab, together with the tab selection bit.
			if ( worksheet == worksheet.Workbook.WindowOptions.SelectedWorksheet )
			{
				flags = ( ushort )( flags | 0x0200 ); // this is correct even though the constant is 0x0200
				flags = ( ushort )( flags | 0x0400 );
			}

			if ( worksheet.DisplayOptions.View == WorksheetView.PageBreakPreview )
				flags = ( ushort )( flags | 0x0800 );

			saveManager.CurrentRecordStream.Write( flags );

			// When frozen rows or columns exist, the unfrozen top or left pane start is written;
			// otherwise the first row or column after the frozen panes is written.
			if ( worksheet.DisplayOptions.PanesAreFrozen )
			{
				// When the worksheet is frozen, the top and left panes have 0 width.
				if ( worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows == 0 )
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane );
				else
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane );

				if ( worksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns == 0 )
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane );
				else
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane );
			}
			else
			{
				// When the worksheet is unfrozen, the top has 0 height, the left has zero width.
				if ( worksheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight == 0 )
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane );
				else
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane );

				// The same choice for columns: a zero-width left pane writes the first column of
				// the right pane, otherwise the first column of the left pane.
				if ( worksheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth == 0 )
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane );
				else
					saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane );
			}

			// GridlineColorIndex
			saveManager.CurrentRecordStream.Write( ( UInt16 )worksheet.DisplayOptions.GridlineColorIndex );

			// A 16-bit zero fills the slot that Load reads as unknown and discards.
			saveManager.CurrentRecordStream.Write( ( UInt16 )0 );

			// Example: a page break magnification of 60 in Normal view is written as 0 and read
			// back as 60. In page break preview, or at any other value such as 75, the number
			// itself is written.
			int mag = worksheet.DisplayOptions.MagnificationInPageBreakView;
			if ( mag == 60 && worksheet.DisplayOptions.View != WorksheetView.PageBreakPreview )
				mag = 0;

			// MagnificationInPageBreakView
			saveManager.CurrentRecordStream.Write( ( UInt16 )mag );

			mag = worksheet.DisplayOptions.MagnificationInNormalView;
			// Likewise, 100 is written as 0 only when the sheet is not in Normal view.
			if ( mag == 100 && worksheet.DisplayOptions.View != WorksheetView.Normal )
				mag = 0;

			// MagnificationInNormalView
			saveManager.CurrentRecordStream.Write( ( UInt16 )mag );

			// Unused
			saveManager.CurrentRecordStream.Write( ( UInt32 )0 );      
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.WINDOW2; }
		}

		#endregion // Type
	}

	#endregion // WINDOW2Record
}
