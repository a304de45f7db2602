/*
 * Reads and writes a worksheet's split or frozen pane layout: two sizes, the first row of the
 * bottom pane, the first column of the right pane, and the active pane. Which settings object
 * receives these values depends on PanesAreFrozen, so that flag must already be set when this
 * record loads. For frozen panes, the sizes are counts of frozen columns and rows. For unfrozen
 * panes, they go into LeftPaneWidth and TopPaneHeight. Save writes the same five 16-bit fields in
 * the same order.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	// See mso spec section 2.4.178 and Record 2.4.179

	internal class PANERecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			// The first field is the horizontal split (columns or width) and the second is the
			// vertical split (rows or height); Save writes them in that order.
			ushort x = loadManager.CurrentRecordStream.ReadUInt16( );
			ushort y = loadManager.CurrentRecordStream.ReadUInt16( );
			ushort topPaneFirstRow = loadManager.CurrentRecordStream.ReadUInt16( );
			ushort leftPaneFirstColumn = loadManager.CurrentRecordStream.ReadUInt16( );
			PaneLocation pane = ( PaneLocation )loadManager.CurrentRecordStream.ReadUInt16( );

			// The active pane is set for both frozen and unfrozen sheets.
			sheet.DisplayOptions.ActivePane = pane;

			// Home positions are kept in the pane settings.
			if ( sheet.DisplayOptions.PanesAreFrozen )
			{
				if ( x > 0 )
				{
					// The previous first column of the right pane is kept as the unfrozen left
					// pane's first column before the record's value replaces it.
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = sheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane;

					// Store as home position
					sheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = leftPaneFirstColumn;
				}

				if ( y > 0 )
				{
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = sheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane;

					// Store as home position
					sheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = topPaneFirstRow;
				}

				// The sizes are stored even when they are 0, which leaves no frozen columns or
				// rows in that direction.
				sheet.DisplayOptions.FrozenPaneSettings.FrozenColumns = x;
				sheet.DisplayOptions.FrozenPaneSettings.FrozenRows = y;

			}
			else
			{
				if ( x > 0 )
				{
					// As in the frozen branch, the old right-pane column is moved into the left
					// pane before the new one is stored, but here both stay within
					// UnfrozenPaneSettings.
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = sheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane;

					// Store as home position
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = leftPaneFirstColumn;
				}

				if ( y > 0 )
				{
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = sheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane;

					// Store as home position
					sheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = topPaneFirstRow;
				}

				// For unfrozen panes, x and y are stored directly as the left pane width and the
				// top pane height.
				sheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth = x;
				sheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight = y;
			}
		}
		
		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			// VerifySelectionInfo runs before any value is read, so the pane settings are adjusted
			// first.
			sheet.DisplayOptions.VerifySelectionInfo( );

			if ( sheet.DisplayOptions.PanesAreFrozen )
			{
				ushort RW = (ushort)sheet.DisplayOptions.FrozenPaneSettings.FrozenRows;
				ushort COL = (ushort)sheet.DisplayOptions.FrozenPaneSettings.FrozenColumns;

				saveManager.CurrentRecordStream.Write( COL );
				saveManager.CurrentRecordStream.Write( RW );
	
				if ( sheet.DisplayOptions.FrozenPaneSettings.FrozenRows > 0 )
				{
					// The bottom pane cannot start above the frozen rows. For example, 3 frozen
					// rows with FirstRowInBottomPane 1 writes 3.
					ushort FirstRow = System.Math.Max( RW, (ushort)sheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane );

					saveManager.CurrentRecordStream.Write( FirstRow );
				}
				else
				{
					// With no frozen rows, 0 is written in place of a first row.
					saveManager.CurrentRecordStream.Write( (ushort)0 );
				}

				if ( sheet.DisplayOptions.FrozenPaneSettings.FrozenColumns > 0 )
				{
					// Likewise, with 2 frozen columns and FirstColumnInRightPane 0, the value
					// written is 2.
					ushort COL2 = System.Math.Max( COL, (ushort)sheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane );

					saveManager.CurrentRecordStream.Write( COL2 );
				}
				else
				{
					saveManager.CurrentRecordStream.Write( (ushort)0 );
				}
			}
			else
			{
				ushort width = (ushort)sheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth;
				ushort height = (ushort)sheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight;

				saveManager.CurrentRecordStream.Write( width );
				saveManager.CurrentRecordStream.Write( height );

				// A first row or first column is written only when the matching split size is
				// nonzero; otherwise 0 is written.
				if ( height > 0 )
					saveManager.CurrentRecordStream.Write( (ushort)sheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane );
				else
					saveManager.CurrentRecordStream.Write( (ushort)0 );

				if ( width > 0 )
					saveManager.CurrentRecordStream.Write( (ushort)sheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane );
				else
					saveManager.CurrentRecordStream.Write( (ushort)0 );
			}

			// The active pane is always the last field, matching the fifth value read in Load.
			saveManager.CurrentRecordStream.Write( (ushort)sheet.DisplayOptions.ActivePane );
		}
		
		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PANE; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
