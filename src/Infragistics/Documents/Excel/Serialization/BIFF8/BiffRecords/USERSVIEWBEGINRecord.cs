using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;
using System.Drawing;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region USERSVIEWBEGINRecord

	/// <summary>
	/// Reads and writes one custom view's per-sheet settings. Load pushes state onto the context
	/// stack that the matching USERSVIEWENDRecord pops again.
	/// </summary>
	internal class USERSVIEWBEGINRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			Workbook w = loadManager.Workbook;

			// Guid
			//
			Guid viewGuid = new Guid( stream.ReadBytes( 16 ) );
			// A view that the workbook does not know is skipped before anything else is read or
			// pushed, so the end record finds no CustomView to pop.
			CustomView customView = w.CustomViews[ viewGuid ];
			if ( customView == null )
				return;

			// sheetIndex
			//
			int sheetID = stream.ReadInt32();

			// The sheet ID read above is not used; the worksheet comes from the context stack
			// instead.
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

			// Magnification
			//
			int magnification = stream.ReadInt32(); 

			// Gridline color index
			int gridlineColorIndex = stream.ReadInt32();

			// activePane
			PaneLocation activePane = (PaneLocation)stream.ReadUInt32();

			// Flags
			uint flags = stream.ReadUInt32();
			bool showFormulas				= ( flags & 0x0002 ) == 0x0002;
			bool showGridlines				= ( flags & 0x0004 ) == 0x0004;
			bool showRowAndColumnHeadings	= ( flags & 0x0008 ) == 0x0008;
			bool showOutlineSymbols			= ( flags & 0x0010 ) == 0x0010;
			bool showZeroValues				= ( flags & 0x0020 ) == 0x0020;

			// center horizontaly
			bool centerHorizontally			= ( flags & 0x0040 ) == 0x0040;
			// center vertically
			bool centerVertically			= ( flags & 0x0080 ) == 0x0080;

			bool printRowAndColumnHeadings	= ( flags & 0x0100 ) == 0x0100;
			bool printGridlines				= ( flags & 0x0200 ) == 0x0200;

			bool scaleToFitPages			= ( flags & 0x0400 ) == 0x0400;

			bool panesFrozen				= ( flags & 0x8000 ) == 0x8000;
			bool keepSplitIfUnfrozen		= ( flags & 0x10000 ) == 0x10000;
			
			bool frozenByColumns			= ( flags & 0x20000 ) == 0x20000;
			bool frozenByRows				= ( flags & 0x40000 ) == 0x40000;

			// Visibility takes two bits, 22 and 23. For example, flags 0x00800000 shifts down to
			// 2.
			WorksheetVisibility visibility = (WorksheetVisibility)( ( flags & 0xC00000 ) >> 22 );

			bool pageBreakPreview			= ( flags & 0x4000000 ) == 0x4000000;
			bool pageLayout					= ( flags & 0x8000000 ) == 0x8000000;

			bool showWhiteSpace				= ( flags & 0x20000000 ) == 0x20000000;

			// row pane top visible
			ushort rowPaneTopVisible		= stream.ReadUInt16();

			// unknown
			stream.ReadUInt16();

			// column pane leftmost visible
			ushort columnPaneLeftmostVisible = stream.ReadUInt16();

			// unknown
			stream.ReadUInt16();

			double frozenPaneWidth = stream.ReadDouble();
			double frozenPaneHeight = stream.ReadDouble();

			// column pane rightmost visible
			ushort columnPaneRightmostVisible = stream.ReadUInt16();

			// row pane bottom visible
			ushort rowPaneBottomVisible = stream.ReadUInt16();

			// The true argument lets the call create the display options when the view has none
			// yet.
			CustomViewDisplayOptions customDisplayOptions = customView.GetDisplayOptions( worksheet, true );

			if ( customDisplayOptions != null )
			{
				customDisplayOptions.PanesAreFrozen = panesFrozen;
				if ( panesFrozen )
				{
					// The file flag means the opposite of the model property, so the value is
					// inverted here and again when saving.
					customDisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = !keepSplitIfUnfrozen;
					
					if ( frozenByRows )
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = rowPaneTopVisible;
						// The frozen height in the file is a row count stored as a double. A value
						// of 2.5 rounds to 3 rows.
						customDisplayOptions.FrozenPaneSettings.FrozenRows = ( int )MathUtilities.MidpointRoundingAwayFromZero( frozenPaneHeight );
						customDisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = rowPaneBottomVisible;
					}
					else
					{
						// With no frozen rows, the top-visible row field holds the first row of
						// the bottom pane.
						customDisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = rowPaneTopVisible;
					}
	
					if ( frozenByColumns )
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = columnPaneLeftmostVisible;
						customDisplayOptions.FrozenPaneSettings.FrozenColumns = ( int )MathUtilities.MidpointRoundingAwayFromZero( frozenPaneWidth );
						customDisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = columnPaneRightmostVisible;
					}
					else
					{
						customDisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = columnPaneLeftmostVisible;
					}
				}
				else
				{
					if ( frozenByRows )
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = rowPaneTopVisible;
						customDisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = rowPaneBottomVisible;

						// Hide the top pane.
						customDisplayOptions.UnfrozenPaneSettings.TopPaneHeight = 0;

						// Accumulate the heights in twips of the visible rows up to the first row.
						int row = rowPaneTopVisible;

						// Converts a fractional row count into a top pane height in twips. With
						// 1.5 rows of 300 twips each, the height is 300 + 150 = 450. The loop
						// stops at MaxRowCount.
						while ( frozenPaneHeight > 0 && row < w.MaxRowCount )
						{
							int rowHeight = worksheet.GetRowHeightInTwips( row, false );

							double rowFraction = System.Math.Min( 1.00, frozenPaneHeight );

							customDisplayOptions.UnfrozenPaneSettings.TopPaneHeight += ( int )( rowFraction * rowHeight );
							
							frozenPaneHeight -= 1.00;

							row += 1;
						}
					}
					else
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = rowPaneTopVisible;
					}
	
					if ( frozenByColumns )
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = columnPaneLeftmostVisible;
						customDisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = columnPaneRightmostVisible;
			
						// Hide the left pane.
						customDisplayOptions.UnfrozenPaneSettings.LeftPaneWidth = 0;

						// Accumulate the widths in twips of the visible columns up to the first column.
						int column = columnPaneLeftmostVisible;
					
						// Columns are capped at ushort.MaxValue, not at a workbook column limit.
						while ( frozenPaneWidth > 0 && column <= ushort.MaxValue )
						{
							int columnWidth = worksheet.GetColumnWidthInTwips( column, false );
						
							double columnFraction = System.Math.Min( 1.00, frozenPaneWidth );

							customDisplayOptions.UnfrozenPaneSettings.LeftPaneWidth += ( int )( columnFraction * columnWidth );

							frozenPaneWidth -= 1.00;

							column += 1;
						}
					}
					else
					{
						customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = columnPaneLeftmostVisible;
					}
				}
	
				// 0x40 is treated as the automatic gridline colour; any other index turns the
				// automatic colour off.
				if ( gridlineColorIndex != 0x0040 )
					customDisplayOptions.UseAutomaticGridlineColor = false;

				customDisplayOptions.GridlineColorIndex = gridlineColorIndex;

				customDisplayOptions.ActivePane = activePane;

				// Page break preview wins over page layout when both bits are set.
				if ( pageBreakPreview )
					customDisplayOptions.View = WorksheetView.PageBreakPreview;
				else if ( pageLayout )
					customDisplayOptions.View = WorksheetView.PageLayout;
				else
					customDisplayOptions.View = WorksheetView.Normal;

				customDisplayOptions.MagnificationInCurrentView = magnification;

				customDisplayOptions.ShowFormulasInCells = showFormulas;
				customDisplayOptions.ShowGridlines = showGridlines;
				customDisplayOptions.ShowOutlineSymbols = showOutlineSymbols;
				customDisplayOptions.ShowRowAndColumnHeaders = showRowAndColumnHeadings;
				customDisplayOptions.ShowRulerInPageLayoutView = showWhiteSpace;
				customDisplayOptions.ShowZeroValues = showZeroValues;
				customDisplayOptions.Visibility = visibility;
			}

			if ( customView.SavePrintOptions )
			{
				PrintOptions po = customView.GetPrintOptions( worksheet, true );
				// PrintOptions is pushed only when SavePrintOptions is set. USERSVIEWENDRecord
				// pops it under the same test, so both places must agree.
				loadManager.ContextStack.Push( po );

				if ( po != null )
				{
					po.CenterHorizontally = centerHorizontally;
					po.CenterVertically = centerVertically;
					po.PrintGridlines = printGridlines;
					po.PrintRowAndColumnHeaders = printRowAndColumnHeadings;
		
					if ( scaleToFitPages )
						po.ScalingType = ScalingType.FitToPages;
					else
						po.ScalingType = ScalingType.UseScalingFactor;
				}
			}

			// Push the newly loaded information up the stack
			loadManager.ContextStack.Push( customDisplayOptions );
			// The order of the pushes matters: PrintOptions, then display options, then the view.
			// The end record pops the top two first and PrintOptions last.
			loadManager.ContextStack.Push( customView );
		}
		
		#endregion // Load

		#region Save

		/// <summary>
		/// Writes nothing when the context stack has no CustomView or no Worksheet.
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			CustomView customView = saveManager.ContextStack.Get<CustomView>();
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();

			if ( customView == null )
				return;

			if ( worksheet == null )
				return;

			// Default values
			int magnification					= 100;
			// Despite its name, this value is written into the gridline colour index field, which
			// Load reads back as gridlineColorIndex.
			int zoomMagnification				= 64;
			PaneLocation activePane				= PaneLocation.TopLeft;
			bool showFormulas					= false;
			bool showGridlines					= true;
			bool showRowAndColumnHeadings		= true;
			bool showOutlineSymbols				= true;
			bool showZeroValues					= true;
			bool centerHorizontally				= false;
			bool centerVertically				= false;
			bool printRowAndColumnHeadings		= false;
			bool printGridlines					= false;
			bool scaleToFitPages				= false;
			bool pageBreaksAlternateExpressionEvaluation = false;
			bool pageBreaksAlternateFormulaEntry = false;
			bool panesFrozen					= false;
			bool keepSplitIfUnfrozen			= false;
			bool frozenByColumns				= false;
			bool frozenByRows					= false;
			WorksheetVisibility visibility		= WorksheetVisibility.Visible;
			bool labelsWereAppliedManually		= false;
			bool isMerged						= false;
			bool pageBreakPreview				= false;
			bool pageLayout						= false;
			bool showWhiteSpace					= true;
			int rowPaneTopVisible				= 0;
			int columnPaneLeftmostVisible		= 0;
			double frozenPaneWidth				= 0.00;
			double frozenPaneHeight				= 0.00;
			// 0xFFFF marks the absence of a split in this direction.
			int columnPaneRightmostVisible		= 0xFFFF;
			int rowPaneBottomVisible			= 0xFFFF;

			CustomViewDisplayOptions customDisplayOptions = customView.GetDisplayOptions( worksheet, false );
			if ( customDisplayOptions != null )
			{
				// Runs before the pane values below are read from the display options.
				customDisplayOptions.VerifySelectionInfo();

				activePane = customDisplayOptions.ActivePane;

				panesFrozen = customDisplayOptions.PanesAreFrozen;
				if ( customDisplayOptions.PanesAreFrozen )
				{
					// Inverted again, to match the inversion in Load.
					keepSplitIfUnfrozen = !customDisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze;

					if ( customDisplayOptions.FrozenPaneSettings.FrozenRows > 0 )
					{
						frozenByRows = true;
						rowPaneTopVisible = customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
						frozenPaneHeight = customDisplayOptions.FrozenPaneSettings.FrozenRows;
						rowPaneBottomVisible = customDisplayOptions.FrozenPaneSettings.FirstRowInBottomPane;
					}
					else
					{
						frozenByRows = false;
						rowPaneTopVisible = customDisplayOptions.FrozenPaneSettings.FirstRowInBottomPane;
						frozenPaneHeight = 0.00;
						rowPaneBottomVisible = 0xFFFF;
					}

					if ( customDisplayOptions.FrozenPaneSettings.FrozenColumns > 0 )
					{
						frozenByColumns = true;
						columnPaneLeftmostVisible = customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
						frozenPaneWidth = customDisplayOptions.FrozenPaneSettings.FrozenColumns;
						columnPaneRightmostVisible = customDisplayOptions.FrozenPaneSettings.FirstColumnInRightPane;
					}
					else
					{
						frozenByColumns = false;
						columnPaneLeftmostVisible = customDisplayOptions.FrozenPaneSettings.FirstColumnInRightPane;
						frozenPaneWidth = 0.00;
						columnPaneRightmostVisible = 0xFFFF;
					}
				}
				else
				{
					// An unfrozen split is stored as a fractional row count, so the twips height
					// is converted back to rows. With 450 twips over 300-twip rows, the count is 1
					// + 150/300 = 1.5.
					if ( customDisplayOptions.UnfrozenPaneSettings.TopPaneHeight > 0 )
					{
						frozenByRows = true;

						rowPaneTopVisible = customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
						rowPaneBottomVisible = customDisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane;

						// Accumulate the visible row heights to figure out how many visible rows
						// span the value of in TopPaneHeight.
						int pixelsLeft = customDisplayOptions.UnfrozenPaneSettings.TopPaneHeight;

						frozenPaneHeight = 0.00;

						int row = rowPaneTopVisible;

						// The loop ends only when a row height reaches the remaining twips. A
						// sheet of zero-height rows would keep it running.
						while ( true )
						{
							int rowHeight = worksheet.GetRowHeightInTwips( row, false );

							if ( rowHeight < pixelsLeft )
							{
								frozenPaneHeight += 1.00;
								pixelsLeft -= rowHeight;
							}
							else
							{
								frozenPaneHeight += ( pixelsLeft / ( double )rowHeight );
								break;
							}

							row += 1;
						}
					}
					else
					{
						frozenByRows = false;
						rowPaneTopVisible = customDisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
						frozenPaneHeight = 0.00;
						rowPaneBottomVisible = 0xFFFF;
					}

					if ( customDisplayOptions.UnfrozenPaneSettings.LeftPaneWidth > 0 )
					{
						frozenByColumns = true;

						columnPaneLeftmostVisible = customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
						columnPaneRightmostVisible = customDisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane;

						// Accumulate the visible column widths to figure out how many visible columns 
						// span the value of in LeftPaneWidth.
						int pixelsLeft = customDisplayOptions.UnfrozenPaneSettings.LeftPaneWidth;

						frozenPaneWidth = 0.00;

						int column = columnPaneLeftmostVisible;

						// Same conversion as the row loop, applied to LeftPaneWidth and column
						// widths.
						while ( true )
						{
							int columnWidth = worksheet.GetColumnWidthInTwips( column, false );

							if ( columnWidth < pixelsLeft )
							{
								frozenPaneWidth += 1.00;
								pixelsLeft -= columnWidth;
							}
							else
							{
								frozenPaneWidth += ( pixelsLeft / ( double )columnWidth );
								break;
							}

							column += 1;
						}
					}
					else
					{
						frozenByColumns = false;
						columnPaneLeftmostVisible = customDisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
						frozenPaneWidth = 0.00;
						columnPaneRightmostVisible = 0xFFFF;
					}
				}

				// This matches Load, which reads the same field into GridlineColorIndex.
				zoomMagnification = customDisplayOptions.GridlineColorIndex;

				switch ( customDisplayOptions.View )
				{
					case WorksheetView.Normal:

						pageBreakPreview = false;
						pageLayout = false;

						break;

					case WorksheetView.PageBreakPreview:

						pageBreakPreview = true;
						pageLayout = false;

						break;

					case WorksheetView.PageLayout:

						pageBreakPreview = false;
						pageLayout = true;

						break;
				}

				magnification = customDisplayOptions.MagnificationInCurrentView;

				showFormulas = customDisplayOptions.ShowFormulasInCells;
				showGridlines = customDisplayOptions.ShowGridlines;
				showOutlineSymbols = customDisplayOptions.ShowOutlineSymbols;
				showRowAndColumnHeadings = customDisplayOptions.ShowRowAndColumnHeaders;
				showWhiteSpace = customDisplayOptions.ShowRulerInPageLayoutView;
				showZeroValues = customDisplayOptions.ShowZeroValues;
				visibility = customDisplayOptions.Visibility;
			}

			PrintOptions po = customView.GetPrintOptions( worksheet, false );

			if ( po != null )
			{
				centerHorizontally = po.CenterHorizontally;
				centerVertically = po.CenterVertically;
				printGridlines = po.PrintGridlines;
				printRowAndColumnHeadings = po.PrintRowAndColumnHeaders;
				scaleToFitPages = po.ScalingType == ScalingType.FitToPages;
			}

			HiddenColumnCollection hiddenColumns = customView.GetHiddenColumns( worksheet, false );

			// This flag doesn't appear to be used but we are setting it properly just in case
			bool hiddenColumnsHasManual = false;
			if ( hiddenColumns != null && hiddenColumns.Count > 0 )
				hiddenColumnsHasManual = true;

			HiddenRowCollection hiddenRows = customView.GetHiddenRows( worksheet, false );

			// This flag doesn't appear to be used but we are setting it properly just in case
			bool hiddenRowsHasManual = false;
			if ( hiddenRows != null && hiddenRows.Count > 0 )
				hiddenRowsHasManual = true;

			// Bit positions must match the ones decoded in Load.
			uint flags = 0;
			if ( showFormulas )
				flags = flags | 0x0002;

			if ( showGridlines )
				flags = flags | 0x0004;

			if ( showRowAndColumnHeadings )
				flags = flags | 0x0008;

			if ( showOutlineSymbols )
				flags = flags | 0x0010;

			if ( showZeroValues )
				flags = flags | 0x0020;

			if ( centerHorizontally )
				flags = flags | 0x0040;

			if ( centerVertically )
				flags = flags | 0x0080;

			if ( printRowAndColumnHeadings )
				flags = flags | 0x0100;

			if ( printGridlines )
				flags = flags | 0x0200;

			if ( scaleToFitPages )
				flags = flags | 0x0400;

			if ( pageBreaksAlternateExpressionEvaluation )
				flags = flags | 0x0800;

			if ( pageBreaksAlternateFormulaEntry )
				flags = flags | 0x1000;

			if ( panesFrozen )
				flags = flags | 0x8000;

			if ( keepSplitIfUnfrozen )
				flags = flags | 0x10000;

			if ( frozenByColumns )
				flags = flags | 0x20000;

			if ( frozenByRows )
				flags = flags | 0x40000;

			if ( hiddenRowsHasManual )
				flags = flags | 0x80000;

			if ( hiddenColumnsHasManual )
				flags = flags | 0x200000;

			if ( pageBreakPreview )
				flags = flags | 0x4000000; 

			if ( pageLayout )
				flags = flags | 0x8000000;

			if ( showWhiteSpace )
				flags = flags | 0x20000000;

			// Visibility Mask
			flags = flags | ( uint )( ( int )visibility << 22 );

			if ( isMerged )
				flags = flags | 0x02000000;

			if ( labelsWereAppliedManually )
				flags = flags | 0x01000000;

			// GUID
			saveManager.CurrentRecordStream.Write( customView.Id.ToByteArray() );

			// SheetID
			saveManager.CurrentRecordStream.Write( ( Int32 )worksheet.SheetId );

			// Magnification
			saveManager.CurrentRecordStream.Write( magnification );

			// ZoomMagnification
			saveManager.CurrentRecordStream.Write( zoomMagnification );

			// Active Pane
			saveManager.CurrentRecordStream.Write( ( UInt32 )activePane );

			// Flags
			saveManager.CurrentRecordStream.Write( flags );

			// Row, Column pane positions

			#region NumericColumnsPaneLocation
			// These values define the 'structure' of the worksheet when the worksheet is not split.
			// If there is a row split, then NumericColumnsPaneLocation is the number of worksheet rows in the top pane. 
			// If there is a column split, then NumericColumnsPaneLocation is the number of worksheet columns in the left pane.
			// If there are a row split and a column split, then NumericColumnsPaneLocation is the location 
			// of the column split.
			// If there is no row split or column split, then NumericColumnsPaneLocation is undefined and ignored 
			// by an application reading the file.
			// It is a useful value to specify when saving a file, however.You can save a file in two different ways:
			// 1) Save the file with either the row split (horizontal split is the same thing) or the split region 
			// above the selection. With this type of save, row split is zero, and there are no scroll bars.
			// 2) Save the file with selection below the split. With this type, the row split corresponds to the 
			// top pane of the split, and these bars appear between the panes:
			// This mechanism uses NumericColumnsPaneLocation to store the location of the split, so the application 
			// that reads the file can  recreate the appropriate selection below the split. 
			// The column split bar (or vertical split) is analogous: When saving a file with the selection to the 
			// right of the split  (right panes are active), NumericColumnsPaneLocation is
			// the column split.When saving a file with the selection to the left of the split(left panes are active), 
			// NumericColumnsPaneLocation records the total number of worksheet columns. 
			// In general, PnnLoc saves the position of the pane that is active.
			#endregion // NumericColumnsPaneLocation

			#region NumericRowsPaneLocation

			// These values define the 'structure' of the worksheet when the worksheet is not split.
			// If there is a column split, then NumericRowsPaneLocation is the number of worksheet columns in 
			// the left pane.
			// If there is a row split, then NumericRowsPaneLocation is the number of worksheet rows in the top pane. 
			// If there are a row split and a column split, then NumericRowsPaneLocation is the location of the 
			// row split.
			// If there is no row split or column split, then NumericRowsPaneLocation is undefined and ignored by 
			// an application reading the file.
			// It is a useful value to specify when saving a file, however.When saving a file, you can save
			// a file in two different ways:
			// 1) Save the file with either the column split (vertical split is the same thing) or the split region 
			// to the left of the selection. With this type of save, column split is zero, and there are no scroll bars.
			// 2) Save the file with selection to the right of the split. With this type, the column split corresponds 
			// to the left pane of the split, and these bars appear between the panes:
			// This mechanism uses NumericRowsPaneLocation to store the location of the split, so the application 
			// that reads the file can recreate the appropriate selection to the right of the split. 
			// The row split bar (or horizontal split) is analogous: When saving a file with the selection below the 
			// split (bottom panes are active), NumericRowsPaneLocation is the row split. When saving a file with the 
			// selection above the split (top panes are active), NumericRowsPaneLocation records the total number of 
			// worksheet rows.
			// In general, PnnLoc saves the position of the pane that is active.
			#endregion // NumericRowsPaneLocation

			// row pane top visible
			saveManager.CurrentRecordStream.Write( ( ushort )rowPaneTopVisible ); // NumericColumnsPaneLocation
			// The second field of each pair is written as the first field plus one. Load reads and
			// ignores it.
			saveManager.CurrentRecordStream.Write( ( ushort )( rowPaneTopVisible + 1 ) ); // NumericRowsPaneLocation

			// column pane leftmost visible
			saveManager.CurrentRecordStream.Write( ( ushort )columnPaneLeftmostVisible ); // NumericColumnsPaneLocation
			saveManager.CurrentRecordStream.Write( ( ushort )( columnPaneLeftmostVisible + 1 ) ); // NumericRowsPaneLocation

			// Frozen Panes Size
			saveManager.CurrentRecordStream.Write( frozenPaneWidth );
			saveManager.CurrentRecordStream.Write( frozenPaneHeight );

			saveManager.CurrentRecordStream.Write( ( UInt16 )columnPaneRightmostVisible );
			saveManager.CurrentRecordStream.Write( ( UInt16 )rowPaneBottomVisible );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.USERSVIEWBEGIN; }
		}

		#endregion // Type
	}

	#endregion // USERSVIEWBEGINRecord
}
