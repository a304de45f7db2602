#define DATA_VALIDATION_UI

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Security;

using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A class that represents a worksheet.
	/// </summary>
	public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, Infragistics.Documents.Excel.Sorting.ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
	{
		#region Constant variables

		#region ChangeInfos
			private const int DefaultColumnWidthID = 0;
			private const int DefaultRowHeightID = 1;
			private const int DefaultRowHiddenID = 2;
			private const int DeleteCellCommentsID = 3;
			private const int DeleteCellsID = 4;
			private const int HideColumnsID = 5;
			private const int HideRowsID = 6;
			private const int ImageBackgroundID = 7;
			private const int InsertCellsID = 8;
			private const int UnhideColumnsID = 9;
			private const int UnhideRowsID = 10;
			private const int ValidationInputMessagePositionID = 11;
			private const int SharedFormulaGroupRemovedID = 12;
			private const int SharedFormulasShiftID = 13;
			private const int ResizeColumnsID = 14;
			private const int ResizeRowsID = 15;
			private const int ResizeInfoID = 16;
			private const int DisableRowResizeNotificationsID = 17;
			private const int DisableColumnResizeNotificationsID = 18;
			/// <summary>
			/// One past the highest ID; it must be kept in step when IDs are added.
			/// </summary>
			private const int NextID = 19;

			/// <summary>
			/// Built once in the static constructor and indexed by the ID constants above, so each
			/// ID must stay below NextID.
			/// </summary>
			private static readonly ChangeInfo[] _ChangeInfos;

		#endregion // ChangeInfos
		#endregion // Constant variables

		#region Variables

			private Dictionary<WorksheetCellAddress, WorksheetMergedCellsRegion> cellOwnedAssociatedMergedCellsRegions;
			private Dictionary<WorksheetCellAddress, WorksheetCellComment> cellOwnedComments;

			private Dictionary<System.ValueTuple<WorksheetRow, Int16>, object> cellValues;

			internal bool hasExplicitlyLoadedDefaultColumnWidth;

			private WorksheetColumnCollection columns;
			private WorksheetDataTableCollection dataTables;
			/// <summary>
			/// Stored in units of 1/256 of a character width; 8 characters is 2048.
			/// </summary>
			private int defaultColumnWidth;         // as 1/256th character
			private int measuredRowHeight;
			private int measuredRowHeight_DefaultFontVersion;
			private int defaultRowHeight;
			private bool defaultRowHidden;
			private WorksheetDisplayOptions displayOptions;
			private Bitmap imageBackground;
			private WorksheetMergedCellsRegionCollection mergedCells;
			private PrintOptions printOptions;
			private readonly WorksheetRowCollection rows;
			private WorksheetShapeCollection shapes;
			private BiffSheetType biffType;
			private bool showExpansionIndicatorBelowGroup;
			private DataValidationRuleCollection dataValidationRules;
			private WorksheetTableCollection tables;
			private List<CellShiftOperation> cellShiftHistory;
			private WorksheetCellFormatData defaultColumnFormat;

			private SetColumnWidthInfo _lastSetDefaultColumnWidthInfo;

			private object _legacyDrawingHFInfo;

			private List<PivotTableInfo> _pivotTables;

			private List<BinaryData> _slicers;

			private bool _defaultRowHasThickBottom;
			private bool _defaultRowHasThickTop;
			private KeyValuePair<WorksheetCellAddress, WorksheetCellComment>[] _pendingCellComments;
			private KeyValuePair<WorksheetCellAddress, WorksheetCellComment>[] _undoneCommentsDeletions;		// for undoing deletions of cells with associated comments

			private bool _isInShiftOperation;

			internal WorksheetRegionAddress? _pendingZoomToSelectionRegion;

			// Store the list of hyperlinks on this sheet
			private WorksheetHyperlinkCollection _hyperlinks;

			// Store list of hyperlink cells that have been visited
			private List<WorksheetCell> _visitedHyperlinkCells;

			// Protection related infos
			private readonly WorksheetProtection _protection;

			private PointF? _validationInputMessagePosition;

			// List of cells that should show up in workbook indicating the value did not match the data validation rule
			private List<WorksheetCell> _cellsWithInvalidValueCircles;

			private readonly Dictionary<object, WorksheetRegionAddress> _sharedFormulaRegionsBySharedGroupKey;

			// Filter and Sort related infos
			//
			private WorksheetFilterSettings _filterSettings;
			private WorksheetSortSettings _sortSettings;
		
			private bool _bypassFormulaVerification;

			internal readonly RegionLookupTable<WorksheetShape> ShapesRegionLookupTable;

			private ConditionalFormatCollection _conditionalFormats;

			private Sparklines.SparklineGroupCollection _sparklineGroups;        

			/// <summary>
			/// Per-thread so that concurrent calls on different threads never share the reused
			/// condition list.
			/// </summary>
			[ThreadStatic]
			private static List<ConditionBase> _tempSharedConditions;

			private bool _disableColumnResizeNotifications;
			private bool _disableRowResizeNotifications;
			private WorksheetResizeInfo _resizeInfo;

			[ThreadStatic]
			private static List<Tuple<Worksheet, WorksheetRegionAddress, string>> _tempRegionAddressWorkList;

			private List<WeakReference> cachedRegions = new List<WeakReference>();
			private List<WorksheetColumnBlock> columnBlocks = new List<WorksheetColumnBlock>();
			private bool shouldSaveDefaultColumnWidths256th = true;
		#endregion // Variables

		#region Constructors

			static Worksheet()
			{
				_ChangeInfos = CreateChangeInfos();
			}

			internal Worksheet( string name, Workbook workbook, ushort sheetId )
				: base( name, workbook, sheetId )
			{
				_filterSettings = new WorksheetFilterSettings( this );
				_sortSettings = new WorksheetSortSettings( this, new Action<RelativeIndex>( this.ValidateSortIndex ) );
				// A row height of -1 marks the default row height as not yet set.
				this.defaultRowHeight = -1;
				// A default column block starting at column 0 must exist before the default width
				// is set.
				this.AddDefaultColumnBlock( 0 );
				// The initial default width of 8 characters is aligned to 8 pixels and recorded
				// without undo, since no undo should exist for a new sheet.
				this.SetDefaultColumnWidth( 8, WorksheetColumnWidthUnit.CharacterPaddingExcluded, true, false );
				_protection = new WorksheetProtection( this );
				_sharedFormulaRegionsBySharedGroupKey = new Dictionary<object, WorksheetRegionAddress>();
				this.ShapesRegionLookupTable = new RegionLookupTable<WorksheetShape>( this );
				this.rows = new WorksheetRowCollection( this );
				_sparklineGroups = new Sparklines.SparklineGroupCollection( this );
			}

		#endregion // Constructors

		#region Interfaces

			void Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.OnSortSettingsModified()
			{
				_sortSettings.ReapplySortConditions();
			}

			CultureInfo Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.Culture
			{
				get { return this.Culture; }
			}

			WorksheetRegion Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.SortRegion
			{
				get { return _sortSettings.Region; }
			}

			Worksheet IWorksheetProvider.Worksheet
			{
				get { return this; }
			}

			bool IWorksheetShapeOwner.AreChildrenTopMost
			{
				get { return true; }
			}

			void IWorksheetShapeOwner.OnChildShapeBoundsChanged( WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly )
			{
				WorksheetCellAddress topLeftCell = childShape.TopLeftCornerCellInternal;
				WorksheetCellAddress bottomRightCell = childShape.BottomRightCornerCellInternal;

				// The lookup table is updated only when a corner cell actually changed, since
				// removal uses the old corners and insertion the new ones.
				if ( oldTopLeftCell != topLeftCell || bottomRightCell != oldBottomRightCell )
				{
					this.ShapesRegionLookupTable.Remove( oldTopLeftCell.ColumnIndex, oldTopLeftCell.RowIndex, oldBottomRightCell.ColumnIndex, oldBottomRightCell.RowIndex, childShape );
					this.ShapesRegionLookupTable.Add( topLeftCell.ColumnIndex, topLeftCell.RowIndex, bottomRightCell.ColumnIndex, bottomRightCell.RowIndex, childShape );
				}
			}

			void IWorksheetShapeOwner.OnShapeAdded( WorksheetShape shape )
			{
				WorksheetCellAddress topLeftCell = shape.TopLeftCornerCellInternal;
				WorksheetCellAddress bottomRightCell = shape.BottomRightCornerCellInternal;
				this.ShapesRegionLookupTable.Add( topLeftCell.ColumnIndex, topLeftCell.RowIndex, bottomRightCell.ColumnIndex, bottomRightCell.RowIndex, shape );
			}

			void IWorksheetShapeOwner.OnShapeRemoved( WorksheetShape shape )
			{
				WorksheetCellAddress topLeftCell = shape.TopLeftCornerCellInternal;
				WorksheetCellAddress bottomRightCell = shape.BottomRightCornerCellInternal;
				this.ShapesRegionLookupTable.Remove( topLeftCell.ColumnIndex, topLeftCell.RowIndex, bottomRightCell.ColumnIndex, bottomRightCell.RowIndex, shape );
			}

			Sheet ISheetProvider.Sheet
			{
				get { return this; }
			}

		#endregion // Interfaces

		#region Methods

			#region Public Methods

			/// <summary>
			/// Clears all conditional format formatting information applied to this worksheet.
			/// </summary>
			[Obsolete( "Obsolete - Use the Worksheet.ConditionalFormats.Clear() method instead" )]
			[EditorBrowsable( EditorBrowsableState.Never )]
			public void ClearConditionalFormattingData()
			{
				this.ConditionalFormats.Clear();
			}

			/// <summary>
			/// Deletes a region of cells from the worksheet, shifting either left or up.
			/// </summary>
			/// <param name="region">Indicates the cell or cells from the worksheet that need to be deleted</param>
			/// <param name="shiftCellsLeft">True to shift the cells left when deleting, false to shift the cells up</param>
			/// <remarks>
			/// If any part of the argument <paramref name="region"/> overlaps a merged cell region or a table, the entire
			/// merged cell region or table must be within the indicated region.
			/// </remarks>
			public void DeleteCells( WorksheetRegion region, bool shiftCellsLeft )
			{
				if ( region == null )
					throw new ArgumentNullException( "region" );

				this.DeleteCells( region.Address, shiftCellsLeft );
			}

			/// <summary>
			/// Deletes a region of cells from the worksheet, shifting either left or up.
			/// </summary>
			/// <param name="address">Indicates the cell or cells from the worksheet that need to be deleted</param>
			/// <param name="shiftCellsLeft">True to shift the cells left when deleting, false to shift the cells up</param>
			/// <remarks>
			/// <para class="body">
			/// The address parameter can be a cell address (i.e. &quot;A1&quot;), a region of cells (i.e. &quot;A1:B10&quot; or &quot;1:4&quot; 
			/// to specify entire rows, or &quot;A:B&quot; to specify entire columns), or the name of a table defined in the worksheet, defined
			/// by <see cref="Tables"/> collection.
			/// </para>
			/// <para class="body">
			/// If any part of the argument <paramref name="address"/> overlaps a merged cell region or a table, the entire
			/// merged cell region or table must be within the indicated region.
			/// </para>
			/// </remarks>
			public void DeleteCells( string address, bool shiftCellsLeft )
			{
				// A null or empty address and an address that resolves to no region both raise the
				// same ArgumentException.
				WorksheetRegion region = !string.IsNullOrEmpty( address ) ? this.GetRegion( address ) : null;
				if ( region == null )
					throw new ArgumentException( "address" );

				DeleteCells( region.Address, shiftCellsLeft );
			}

			internal void DeleteCells( WorksheetRegionAddress address, bool shiftCellsLeft )
			{
				this.DeleteCells( address, shiftCellsLeft, undoContext: null );
			}

			private void DeleteCells( WorksheetRegionAddress address, bool shiftCellsLeft, CellInsertDeleteChangeContext? undoContext )
			{
				ChangeInfo change = _ChangeInfos[ DeleteCellsID ];
				CellInsertDeleteChangeContext insDelContext = new CellInsertDeleteChangeContext( this, address, shiftCellsLeft );
				// The false flag marks this as a removal; the last flag is true only when an undo
				// context is supplied.
				InsertRemoveOperationWrapper insDelWrapper
					= new InsertRemoveOperationWrapper( change, insDelContext, false, undoContext != null );


				// The conditional-format snapshot brackets the whole shift and cleanup so that
				// region changes from the delete are captured as one unit.
				this.ConditionalFormats.SnapshotRegionBegin();

				CellShiftOperation shiftOperation;
				// Deleting shifts the cells to the right of the region left by its width, over the
				// region's rows only; for example deleting columns C:D (width 2) moves columns
				// from E onward by -2.
				if ( shiftCellsLeft )
					shiftOperation = new CellShiftOperation( this, CellShiftType.Horizontal, null, address.FirstRowIndex, address.LastRowIndex, (short)( address.LastColumnIndex + 1 ), (short)( Workbook.GetMaxColumnCount( this.CurrentFormat ) - 1 ), -address.Width, false );
				else
					shiftOperation = new CellShiftOperation( this, CellShiftType.Vertical, null, address.LastRowIndex + 1, Workbook.GetMaxRowCount( this.CurrentFormat ) - 1, address.FirstColumnIndex, address.LastColumnIndex, -address.Height, false );

				// Begin and end must pair around the shift and the row processing; the final
				// cleanup runs only after the end call.
				this.OnOperationWithShiftBegin( true );
				WorksheetCellShiftResult result = this.ShiftCells( shiftOperation, CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion, insDelWrapper, true );
				this.Rows.ProcessCellShiftResult( result.Result );
				this.OnOperationWithShiftEnd();

				// ok, clean up after the shift now
				this.ProcessShiftOperationFinalCleanup();

				this.ConditionalFormats.SnapshotRegionEnd();

				// The change is reported only after cleanup and the snapshot end, so listeners see
				// the completed state.
				change.OnChangeProcessed( insDelContext, null, address.ToString() );

				// The after-change notification is raised only when the wrapper's begin step
				// produced a value.
				if ( null != insDelWrapper.BeginReturnValue )
					change.OnAfterChange( this.Workbook, insDelWrapper.BeginReturnValue );

				// Invalid-value circles and visited hyperlinks that point at deleted cells are
				// dropped after the change is reported.
				this.RemoveDisconnectedCellsWithInvalidCircles();
				this.RemoveDisconnectedVisitedHyperlinks();
			}

			/// <summary>
			/// Returns a <see cref="WorksheetCell"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the cell to get (i.e. &quot;A1&quot; or &quot;R1C1&quot;).</param>
			/// <returns>The corresponding <see cref="WorksheetCell"/> object.</returns>
			public WorksheetCell GetCell( string address )
			{
				return this.GetCell( address, this.CellReferenceMode, null );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetCell"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the cell to get (i.e. &quot;A1&quot; or &quot;R1C1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <returns>The corresponding <see cref="WorksheetCell"/> object.</returns>
			public WorksheetCell GetCell( string address, CellReferenceMode cellReferenceMode )
			{
				return this.GetCell( address, cellReferenceMode, null );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetCell"/> object associated with the specified address.
			/// </summary>
            /// <param name="address">A string specifing the address of the cell to get (i.e. &quot;A1&quot; or &quot;R1C1&quot;)</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetCell"/> object.</returns>
			public WorksheetCell GetCell( string address, WorksheetCell originCell )
			{
				return this.GetCell( address, this.CellReferenceMode, originCell );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetCell"/> object associated with the specified address.
			/// </summary>
            /// <param name="address">A string specifing the address of the cell to get (i.e. &quot;A1&quot; or &quot;R1C1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetCell"/> object.</returns>
			public WorksheetCell GetCell( string address, CellReferenceMode cellReferenceMode, WorksheetCell originCell )
			{
				WorksheetCell cell;
				WorksheetRegion[] regions;
				bool isNotCellRegion;
				this.GetCellOrRegionHelper( address, cellReferenceMode, originCell, out cell, out regions, out isNotCellRegion );

				// A cell result takes precedence; otherwise the top-left cell of the first region
				// is returned.
				if ( null != cell )
					return cell;

				if ( null != regions && 0 != regions.Length )
				{
					WorksheetRegion region = regions[ 0 ];
					return region.TopRow.Cells[ region.FirstColumnInternal ];
				}

				// Null is returned when the address was not usable but is not flagged as an
				// invalid cell or region; only the flagged case throws.
				if ( !isNotCellRegion )
					return null;

				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidCellAddress" ), "address" );
			}

			/// <summary>
			/// Gets the <see cref="CellConditionalFormat"/> instance that specifies the conditional formatting for cells in the worksheet.
			/// </summary>
			/// <param name="rowIndex">The row index of the cell.</param>
			/// <param name="columnIndex">The column index of the cell.</param>
			/// <returns>The <see cref="CellConditionalFormat"/> instance that specifies the conditional formatting for cells in the worksheet or <b>null</b> (<b>Nothing</b> in VB.Net) if there
			/// are no applicable conditional formats.</returns>
			public CellConditionalFormat GetCellConditionalFormat( int rowIndex, int columnIndex )
			{
				// The column index is narrowed to short before validation, so values outside the
				// short range wrap before they are checked.
				return this.GetCellConditionalFormat( rowIndex, (short)columnIndex, false );
			}

			internal CellConditionalFormat GetCellConditionalFormat( int rowIndex, short columnIndex, bool formatStringOnly )
			{
				Utilities.VerifyRowIndex( this, rowIndex, "rowIndex" );
				Utilities.VerifyColumnIndex( this, columnIndex, "columnIndex" );

				// With formatStringOnly, a cell with no formats carrying format strings returns
				// null before any condition is gathered or evaluated.
				if ( formatStringOnly && !this.ConditionalFormats.HasFormatsWithFormatStrings( rowIndex, columnIndex ) )
					return null;

				// The condition list is borrowed from a per-thread cache and cleared and returned
				// in the finally block, so nested or repeated calls on the same thread reuse one
				// list instead of allocating; the cache is nulled while in use so a reentrant call
				// allocates its own list.
				List<ConditionBase> conditions = _tempSharedConditions;
				// Setting the shared slot to null while the list is borrowed ensures a reentrant
				// call on the same thread cannot pick up and clear this list mid-iteration.
				_tempSharedConditions = null;

				if ( null == conditions )
					conditions = new List<ConditionBase>();

				this.ConditionalFormats.GetFormatsForCell( conditions, rowIndex, columnIndex );

				try
				{
					if ( null == conditions || 0 == conditions.Count )
						return null;

					int count = conditions.Count;

					WorksheetRow row = this.Rows.GetItem( rowIndex, false );

					object cellValue = row != null 
						? row.GetCellValueInternal( columnIndex ) 
						: null;

					WorksheetCellFormatData effectiveCellFormat = null;
					CellDataBarInfo dataBarInfo = null;
					CellIconInfo iconInfo = null;
					FormulaUtilities.CalcEngine.RefBase relativeReference = null;
					bool matchedAtLeastOneCondition = false;

					for ( int i = 0; i < count; i++ )
					{
						ConditionBase condition = conditions[ i ];

						// The cell reference is built at most once and only when some condition
						// needs it; conditions that need neither a reference nor the row are
						// evaluated with a null reference.
						if ( null == relativeReference
							&& ( condition.RequiresCellReference || condition.RequiresWorksheetRow ) )
						{
							// There could be blank cells and a blank cell can't match any
							// criteria if it's not a "is blank" condition or if it doesn't evaluate
							// to a boolean criteria that returns true for blank cells.
							if ( null == row && !condition.CanMatchOnBlanks )
								continue;

							if ( condition.RequiresCellReference )
							{
								relativeReference = new TempCellCalcReference( true, this, new WorksheetCellAddress( rowIndex, columnIndex ) );
							}
						}

						ConditionMatchResult matchResult = condition.MeetsCriteria( cellValue, rowIndex, columnIndex, relativeReference );

						if ( matchResult.Matches )
						{
							// Only the first matching data bar and the first matching icon are
							// kept; later matches never replace them.
							if ( null == dataBarInfo && null != matchResult.DatabarInfo ) 
								dataBarInfo = matchResult.DatabarInfo;

							if ( null == iconInfo && null != matchResult.IconInfo )
								iconInfo = matchResult.IconInfo;
								
							if ( null != matchResult.Color )
							{			
								if ( null == effectiveCellFormat )
									effectiveCellFormat = this.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat );

								// A matched color always overwrites the fill, so with several
								// matching color results the last one evaluated wins.
								effectiveCellFormat.Fill = CellFill.CreateSolidFill( matchResult.Color );
							}

							matchedAtLeastOneCondition = true;

							// If the condition is a formatting condition, then apply the format settings as well.
							ConditionalFormatBase conditionalFormat = condition as ConditionalFormatBase;
							if ( null != conditionalFormat )
							{
								// This records whether an earlier match already produced a format,
								// which decides below whether values are only filled in or copied
								// in full.
								bool hadEffectiveCellFormatBeforehand = null != effectiveCellFormat;
								
								if ( null == effectiveCellFormat )
									effectiveCellFormat = this.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat );

								WorksheetCellFormatData inpuCellFormat = conditionalFormat.CellFormatData;
								
								// Copy specified values from the condition's format onto the effective cell format
								// First, if we already had an effective cell format, let's just copy over what's
								// not set, second, if we had to create an effective format, copy over all the specified
								// values from the input cell format instance.
								//
								for ( CellFormatValue formatValue = CellFormatValue.Alignment; formatValue != CellFormatValue._EndValue; formatValue = (CellFormatValue)( (int)formatValue << 1 ) )
								{
									// When an earlier condition already set a value it is kept, so
									// earlier conditions take precedence over later ones for each
									// format value.
									if ( hadEffectiveCellFormatBeforehand && !WorksheetCellFormatData.IsValueDefault( formatValue, effectiveCellFormat.GetValue( formatValue ) ) )
										continue;

									object value = inpuCellFormat.GetValue( formatValue );
									if ( !WorksheetCellFormatData.IsValueDefault( formatValue, value ) )
										effectiveCellFormat.SetValue( formatValue, value );
								}
							}

							// A matching condition marked stop-if-true ends evaluation, so
							// lower-priority conditions are never applied.
							if ( condition.StopIfTrue )
								break;
						}
					}

					// No match yields the shared no-formatting instance rather than null; null is
					// returned only when no conditions apply or formatStringOnly finds no format
					// strings.
					return matchedAtLeastOneCondition
						? new CellConditionalFormat( effectiveCellFormat, dataBarInfo, iconInfo )
						: CellConditionalFormat.NoConditonalFormatting;
				}
				finally
				{
					// The list is cleared before it is returned to the cache so the next caller
					// starts empty and the conditions are not kept alive by the thread-static
					// field.
					conditions.Clear();
					_tempSharedConditions = conditions;
				}
			}

			/// <summary>
			/// Gets the default width for columns in the worksheet.
			/// </summary>
			/// <param name="units">Measurement units of the result</param>
			/// <returns>The width of the column</returns>
			public double GetDefaultColumnWidth( WorksheetColumnWidthUnit units )
			{
				// The width is stored in 1/256ths of a character and converted to the requested
				// unit here.
				double retVal = this.ConvertFromCharacter256thsIntHorizontal( this.DefaultColumnWidth, units, true );

				// A conversion that yields NaN is reported as zero width.
				return double.IsNaN( retVal ) ? 0 : retVal;
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion GetRegion( string address )
			{
				return this.GetRegion( address, this.CellReferenceMode, null );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion GetRegion( string address, CellReferenceMode cellReferenceMode )
			{
				return this.GetRegion( address, cellReferenceMode, null );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion GetRegion( string address, WorksheetCell originCell )
			{
				return this.GetRegion( address, this.CellReferenceMode, originCell );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion GetRegion( string address, CellReferenceMode cellReferenceMode, WorksheetCell originCell )
			{
				WorksheetCell cell;
				WorksheetRegion[] regions;
				bool isNotCellRegion;
				this.GetCellOrRegionHelper( address, cellReferenceMode, originCell, out cell, out regions, out isNotCellRegion );

				// Only the first region is returned even when the address resolves to several.
				if ( null != regions && regions.Length > 0 )
					return regions[ 0 ];

				// A single-cell result is turned into a one-cell cached region.
				if ( null != cell )
					return this.GetCachedRegion( cell.RowIndex, cell.ColumnIndexInternal, cell.RowIndex, cell.ColumnIndexInternal );

				if ( !isNotCellRegion )
					return null;

				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidRegionAddress" ), "address" );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address. This overload
			/// returns multiple regions, because some address types (like structured table references) can return
			/// more than one region due to how that range is defined. For example for a table, the data rows might
			/// span more than one part of the worksheet (they might be separated by blank rows), and so this one
			/// method could return more than one region.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion[] GetRegions( string address )
			{
				return this.GetRegions( address, this.CellReferenceMode );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address. This overload
			/// returns multiple regions, because some address types (like structured table references) can return
			/// more than one region due to how that range is defined. For example for a table, the data rows might
			/// span more than one part of the worksheet (they might be separated by blank rows), and so this one
			/// method could return more than one region.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns> 
			public WorksheetRegion[] GetRegions( string address, CellReferenceMode cellReferenceMode )
			{
				return this.GetRegions( address, cellReferenceMode, null );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address. This overload
			/// returns multiple regions, because some address types (like structured table references) can return
			/// more than one region due to how that range is defined. For example for a table, the data rows might
			/// span more than one part of the worksheet (they might be separated by blank rows), and so this one
			/// method could return more than one region.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion[] GetRegions( string address, WorksheetCell originCell )
			{
				return this.GetRegions( address, this.CellReferenceMode, originCell );
			}

			/// <summary>
			/// Returns a <see cref="WorksheetRegion"/> object associated with the specified address. This overload
			/// returns multiple regions, because some address types (like structured table references) can return
			/// more than one region due to how that range is defined. For example for a table, the data rows might
			/// span more than one part of the worksheet (they might be separated by blank rows), and so this one
			/// method could return more than one region.
			/// </summary>
			/// <param name="address">A string specifing the address of the region to get (i.e. &quot;A1&quot;)</param>
			/// <param name="cellReferenceMode">Determines how the address parameter should be interpreted</param>
			/// <param name="originCell">Determines the origin of reference for relative row and column values</param>
			/// <returns>The corresponding <see cref="WorksheetRegion"/> object(s).</returns>
			public WorksheetRegion[] GetRegions( string address, CellReferenceMode cellReferenceMode, WorksheetCell originCell )
			{
				WorksheetCell cell;
				WorksheetRegion[] regions;
				bool isNotCellRegion;
				this.GetCellOrRegionHelper( address, cellReferenceMode, originCell, out cell, out regions, out isNotCellRegion );

				// An empty region array is returned as is here, whereas GetRegion falls through to
				// the cell check when the array is empty.
				if ( null != regions )
					return regions;

				if ( null != cell )
					return new WorksheetRegion[] { this.GetCachedRegion( cell.RowIndex, cell.ColumnIndexInternal, cell.RowIndex, cell.ColumnIndexInternal ) };

				if ( !isNotCellRegion )
					return null;

				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidRegionAddress" ), "address" );
			}

			/// <summary>
			/// Inserts a blank region of cells into the worksheet.
			/// </summary>
			/// <param name="region">An object specifying the region into which to insert the blank cells</param>
			/// <param name="shiftCellsRight">True to shift the cells right when inserting, false to shift the cells down</param>
			/// <remarks>
			/// If any part of the argument <paramref name="region"/> overlaps a merged cell region or a table, the entire
			/// merged cell region or table must be within the indicated region.
			/// </remarks>
			public void InsertCells( WorksheetRegion region, bool shiftCellsRight )
			{
				if ( region == null )
					throw new ArgumentNullException( "region" );

				this.InsertCells( region.Address, shiftCellsRight );
			}

			/// <summary>
			/// Inserts a blank region of cells into the worksheet.
			/// </summary>
			/// <param name="address">A string specifying the region into which to insert the blank cells.</param>
			/// <param name="shiftCellsRight">True to shift the cells right when inserting, false to shift the cells down</param>
			/// <remarks>
			/// <para class="body">
			/// The address parameter can be a cell address (i.e. &quot;A1&quot;), a region of cells (i.e. &quot;A1:B10&quot; or &quot;1:4&quot; 
			/// to specify entire rows, or &quot;A:B&quot; to specify entire columns), or the name of a table defined in the worksheet, defined
			/// by <see cref="Tables"/> collection.
			/// </para>
			/// <para class="body">
			/// If any part of the argument <paramref name="address"/> overlaps a merged cell region or a table, the entire
			/// merged cell region or table must be within the indicated region.
			/// </para>
			/// </remarks>
			public void InsertCells(string address, bool shiftCellsRight)
			{
				// A null or empty address and an address that resolves to no region both raise the
				// same ArgumentException.
				WorksheetRegion region = !string.IsNullOrEmpty(address) ? this.GetRegion(address) : null;
				if (region == null)
					throw new ArgumentException("address");

				InsertCells(region.Address, shiftCellsRight);
			}

			internal void InsertCells( WorksheetRegionAddress address, bool shiftCellsRight )
			{
				this.InsertCells( address, shiftCellsRight, undoContext: null );
			}

			private void InsertCells( WorksheetRegionAddress address, bool shiftCellsRight, CellInsertDeleteChangeContext? undoContext )
			{
				ChangeInfo change = _ChangeInfos[ InsertCellsID ];
				CellInsertDeleteChangeContext insDelContext = new CellInsertDeleteChangeContext( this, address, shiftCellsRight );
				InsertRemoveOperationWrapper insDelWrapper
					= new InsertRemoveOperationWrapper( change, insDelContext, true, undoContext != null );


				this.ConditionalFormats.SnapshotRegionBegin();

				CellShiftOperation shiftOperation;
				// Inserting to the right moves cells from the region's first column onward right
				// by its width; the source range ends width columns before the last column so
				// shifted cells stay inside the format's limit, e.g. with 16384 columns and width
				// 2 the last moved column index is 16381.
				if ( shiftCellsRight )
					shiftOperation = new CellShiftOperation( this, CellShiftType.Horizontal, null, address.FirstRowIndex, address.LastRowIndex, address.FirstColumnIndex, (Int16)( Workbook.GetMaxColumnCount(this.CurrentFormat) - ( 1 + address.Width ) ), address.Width, false );
				else
					shiftOperation = new CellShiftOperation( this, CellShiftType.Vertical, null, address.FirstRowIndex, Workbook.GetMaxRowCount( this.CurrentFormat ) - ( 1 + address.Height ), address.FirstColumnIndex, address.LastColumnIndex, address.Height, false );

				this.OnOperationWithShiftBegin( true );
				WorksheetCellShiftResult result = this.ShiftCells( shiftOperation, CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion, insDelWrapper, true );
				this.Rows.ProcessCellShiftResult( result.Result );
				this.OnOperationWithShiftEnd();

				// ok, clean up after the shift now
				this.ProcessShiftOperationFinalCleanup();

				this.ConditionalFormats.SnapshotRegionEnd();

				change.OnChangeProcessed( insDelContext, null, address.ToString() );

				if ( null != insDelWrapper.BeginReturnValue )
					change.OnAfterChange( this.Workbook, insDelWrapper.BeginReturnValue );
			}

			/// <summary>
			/// Hides the specified number of columns, starting at the specified start index (inclusive).
			/// </summary>
			/// <param name="startIndex">An optional parameter that specifies the start index (inclusive) for which to hide columns; if omitted,
			/// hides all columns from <see cref="WorksheetColumnCollection.FirstItemIndex">first item index</see> to
			/// <see cref="WorksheetColumnCollection.ItemIndexMax">item index max</see>.</param>
			/// <param name="count">An optional parameter that specifies how many columns to hide; if omitted,
			/// hides all columns starting (inclusive) with specified startIndex.</param>
			public void HideColumns( int? startIndex = default, int? count = default )
			{
				// Rows or columns are chosen by the third argument and hiding or unhiding by the
				// fourth.
				this.HideUnhideItemsCore( startIndex, count, false, true );
			}

			/// <summary>
			/// Hides the specified number of rows, starting at the specified start index (inclusive).
			/// </summary>
			/// <param name="startIndex">An optional parameter that specifies the start index (inclusive) for which to hide rows; if omitted,
			/// hides all rows from <see cref="WorksheetRowCollection.FirstItemIndex">first item index</see> to
			/// <see cref="WorksheetRowCollection.ItemIndexMax">item index max</see>.</param>
			/// <param name="count">An optional parameter that specifies how many rows to hide; if omitted,
			/// hides all rows starting (inclusive) with specified startIndex.</param>
			public void HideRows( int? startIndex = default, int? count = default )
			{
				this.HideUnhideItemsCore( startIndex, count, true, true );
			}

			/// <summary>
			/// Moves a single worksheet in a workbook to make the specified zero based index is its new position.
			/// </summary>
			/// <param name="index">The new index to move this worksheet.</param>
			public void MoveToIndex( int index )
			{
				// A worksheet with no workbook cannot be moved and raises
				// InvalidOperationException.
				if ( null == this.Workbook )
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CannotMoveDisconnectedWorksheet" ) );

				// The index must name an existing slot in the worksheet collection, from 0 to
				// Count - 1.
				if ( index < 0 || this.Workbook.Worksheets.Count <= index )
					throw new ArgumentOutOfRangeException( "index" );

				this.Workbook.Worksheets.MoveWorksheet( this.Index, index );
			}

			/// <summary>
			/// Enables worksheet password protection. Protection is used to mitigate accidental modifications and is not a security measure.
			/// </summary>
			/// <param name="allowDeletingColumns">If specified, will set <see cref="WorksheetProtection.AllowDeletingColumns"/> setting.</param>
			/// <param name="allowDeletingRows">If specified, will set <see cref="WorksheetProtection.AllowDeletingRows"/> setting.</param>
			/// <param name="allowEditObjects">If specified, will set <see cref="WorksheetProtection.AllowEditingObjects"/> setting.</param>
			/// <param name="allowEditScenarios">If specified, will set <see cref="WorksheetProtection.AllowEditingScenarios"/> setting.</param>
			/// <param name="allowFiltering">If specified, will set <see cref="WorksheetProtection.AllowFiltering"/> setting.</param>
			/// <param name="allowFormattingCells">If specified, will set <see cref="WorksheetProtection.AllowFormattingCells"/> setting.</param>
			/// <param name="allowFormattingColumns">If specified, will set <see cref="WorksheetProtection.AllowFormattingColumns"/> setting.</param>
			/// <param name="allowFormattingRows">If specified, will set <see cref="WorksheetProtection.AllowFormattingRows"/> setting.</param>
			/// <param name="allowInsertingColumns">If specified, will set <see cref="WorksheetProtection.AllowInsertingColumns"/> setting.</param>
			/// <param name="allowInsertingHyperlinks">If specified, will set <see cref="WorksheetProtection.AllowInsertingHyperlinks"/> setting.</param>
			/// <param name="allowInsertingRows">If specified, will set <see cref="WorksheetProtection.AllowInsertingRows"/> setting.</param>
			/// <param name="allowSorting">If specified, will set <see cref="WorksheetProtection.AllowSorting"/> setting.</param>
			/// <param name="allowUsingPivotTables">If specified, will set <see cref="WorksheetProtection.AllowUsingPivotTables"/> setting.</param>
			public void Protect( string password, bool? allowDeletingColumns = default, bool? allowDeletingRows = default,
				bool? allowEditObjects = default, bool? allowEditScenarios = default, bool? allowFiltering = default,
				bool? allowFormattingCells = default, bool? allowFormattingColumns = default, bool? allowFormattingRows = default,
				bool? allowInsertingColumns = default, bool? allowInsertingHyperlinks = default, bool? allowInsertingRows = default,
				bool? allowSorting = default, bool? allowUsingPivotTables = default )
			{
				this.Protection.Protect( password, allowDeletingColumns, allowDeletingRows, allowEditObjects, allowEditScenarios, 
					allowFiltering, allowFormattingCells, allowFormattingColumns, allowFormattingRows, allowInsertingColumns, 
					allowInsertingHyperlinks, allowInsertingRows, allowSorting, allowUsingPivotTables );
			}

			/// <summary>
			/// Enables worksheet password protection. Protection is used to mitigate accidental modifications and is not a security measure.
			/// </summary>
			/// <param name="password">The secure string representing the password to allow edit operations.</param>
			/// <param name="allowDeletingColumns">If specified, will set <see cref="WorksheetProtection.AllowDeletingColumns"/> setting.</param>
			/// <param name="allowDeletingRows">If specified, will set <see cref="WorksheetProtection.AllowDeletingRows"/> setting.</param>
			/// <param name="allowEditObjects">If specified, will set <see cref="WorksheetProtection.AllowEditingObjects"/> setting.</param>
			/// <param name="allowEditScenarios">If specified, will set <see cref="WorksheetProtection.AllowEditingScenarios"/> setting.</param>
			/// <param name="allowFiltering">If specified, will set <see cref="WorksheetProtection.AllowFiltering"/> setting.</param>
			/// <param name="allowFormattingCells">If specified, will set <see cref="WorksheetProtection.AllowFormattingCells"/> setting.</param>
			/// <param name="allowFormattingColumns">If specified, will set <see cref="WorksheetProtection.AllowFormattingColumns"/> setting.</param>
			/// <param name="allowFormattingRows">If specified, will set <see cref="WorksheetProtection.AllowFormattingRows"/> setting.</param>
			/// <param name="allowInsertingColumns">If specified, will set <see cref="WorksheetProtection.AllowInsertingColumns"/> setting.</param>
			/// <param name="allowInsertingHyperlinks">If specified, will set <see cref="WorksheetProtection.AllowInsertingHyperlinks"/> setting.</param>
			/// <param name="allowInsertingRows">If specified, will set <see cref="WorksheetProtection.AllowInsertingRows"/> setting.</param>
			/// <param name="allowSorting">If specified, will set <see cref="WorksheetProtection.AllowSorting"/> setting.</param>
			/// <param name="allowUsingPivotTables">If specified, will set <see cref="WorksheetProtection.AllowUsingPivotTables"/> setting.</param>
			public void Protect( SecureString password, bool? allowDeletingColumns = default, bool? allowDeletingRows = default,
				bool? allowEditObjects = default, bool? allowEditScenarios = default, bool? allowFiltering = default,
				bool? allowFormattingCells = default, bool? allowFormattingColumns = default, bool? allowFormattingRows = default,
				bool? allowInsertingColumns = default, bool? allowInsertingHyperlinks = default, bool? allowInsertingRows = default,
				bool? allowSorting = default, bool? allowUsingPivotTables = default )
			{
				this.Protection.Protect( password, allowDeletingColumns, allowDeletingRows, allowEditObjects, allowEditScenarios,
					allowFiltering, allowFormattingCells, allowFormattingColumns, allowFormattingRows, allowInsertingColumns,
					allowInsertingHyperlinks, allowInsertingRows, allowSorting, allowUsingPivotTables );
			}

			/// <summary>
			/// Enables worksheet protection without a password. Protection is used to mitigate accidental modifications and is not a security measure.
			/// </summary>
			/// <param name="allowDeletingColumns">If specified, will set <see cref="WorksheetProtection.AllowDeletingColumns"/> setting.</param>
			/// <param name="allowDeletingRows">If specified, will set <see cref="WorksheetProtection.AllowDeletingRows"/> setting.</param>
			/// <param name="allowEditObjects">If specified, will set <see cref="WorksheetProtection.AllowEditingObjects"/> setting.</param>
			/// <param name="allowEditScenarios">If specified, will set <see cref="WorksheetProtection.AllowEditingScenarios"/> setting.</param>
			/// <param name="allowFiltering">If specified, will set <see cref="WorksheetProtection.AllowFiltering"/> setting.</param>
			/// <param name="allowFormattingCells">If specified, will set <see cref="WorksheetProtection.AllowFormattingCells"/> setting.</param>
			/// <param name="allowFormattingColumns">If specified, will set <see cref="WorksheetProtection.AllowFormattingColumns"/> setting.</param>
			/// <param name="allowFormattingRows">If specified, will set <see cref="WorksheetProtection.AllowFormattingRows"/> setting.</param>
			/// <param name="allowInsertingColumns">If specified, will set <see cref="WorksheetProtection.AllowInsertingColumns"/> setting.</param>
			/// <param name="allowInsertingHyperlinks">If specified, will set <see cref="WorksheetProtection.AllowInsertingHyperlinks"/> setting.</param>
			/// <param name="allowInsertingRows">If specified, will set <see cref="WorksheetProtection.AllowInsertingRows"/> setting.</param>
			/// <param name="allowSorting">If specified, will set <see cref="WorksheetProtection.AllowSorting"/> setting.</param>
			/// <param name="allowUsingPivotTables">If specified, will set <see cref="WorksheetProtection.AllowUsingPivotTables"/> setting.</param>
			public void Protect( bool? allowDeletingColumns = default, bool? allowDeletingRows = default,
				bool? allowEditObjects = default, bool? allowEditScenarios = default, bool? allowFiltering = default,
				bool? allowFormattingCells = default, bool? allowFormattingColumns = default, bool? allowFormattingRows = default,
				bool? allowInsertingColumns = default, bool? allowInsertingHyperlinks = default, bool? allowInsertingRows = default,
				bool? allowSorting = default, bool? allowUsingPivotTables = default )
			{
				// Passing a null password enables protection without a password.
				this.Protection.Protect( null, allowDeletingColumns, allowDeletingRows, allowEditObjects, allowEditScenarios,
					allowFiltering, allowFormattingCells, allowFormattingColumns, allowFormattingRows, allowInsertingColumns,
					allowInsertingHyperlinks, allowInsertingRows, allowSorting, allowUsingPivotTables );
			}

			/// <summary>
			/// Sets the new default column width for the worksheet.
			/// </summary>
			/// <param name="value">The new default column width</param>
			/// <param name="units">Measurement units of the <paramref name="value"/> parameter</param>
			public void SetDefaultColumnWidth( double value, WorksheetColumnWidthUnit units )
			{
				this.SetDefaultColumnWidth( value, units, false, true );
			}

			internal void SetDefaultColumnWidth( double value, WorksheetColumnWidthUnit units, bool alignTo8Pixels, bool createUndo )
			{
				// NaN is rejected before any undo record is opened, so a failed call leaves no
				// open transaction.
				if ( double.IsNaN( value ) )
					throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_NaNDefaultColumnWidth" ), "value" );

				object transactionalChangeRecord = null;
				// An undo record is opened only when requested and the worksheet belongs to a
				// workbook.
				if ( createUndo && null != this.Workbook )
					transactionalChangeRecord = this.Workbook.OnTransactionalChangeBegin( this, ExcelChangeAction.Worksheet, "ColumnWidth" );

				this.SetDefaultColumnWidthHelper( this.ConvertToCharacter256thsIntHorizontal( value, units, true ), createUndo );

				// Widths set while the workbook is loading do not change the save flag, so loaded
				// values keep their own setting.
				if ( null != this.Workbook && !this.Workbook.IsLoading )
					this.ShouldSaveDefaultColumnWidths256th = true;

				// Rounding up to a multiple of 8 pixels, e.g. 61 pixels becomes 64, then storing
				// that width again; it runs after the first store because the pixel width is read
				// back from it.
				if ( alignTo8Pixels )
				{
					double width = this.GetDefaultColumnWidth( WorksheetColumnWidthUnit.Pixel );
					width = Math.Ceiling( width / 8 ) * 8;
					this.SetDefaultColumnWidthHelper( this.ConvertToCharacter256thsIntHorizontal( width, WorksheetColumnWidthUnit.Pixel, true ), createUndo );
				}
				
				// Remember the last requested default column width.
				this._lastSetDefaultColumnWidthInfo = new SetColumnWidthInfo( value, units, alignTo8Pixels );

				// The transaction is closed only if one was opened above.
				if ( null != transactionalChangeRecord )
					this.Workbook.OnTransactionalChangeEnd( transactionalChangeRecord );
			}

			/// <summary>
			/// Unhides the specified number of columns, starting at the specified start index (inclusive).
			/// </summary>
			/// <param name="startIndex">An optional parameter that specifies the start index (inclusive) for which to unhide columns; if omitted,
			/// unhides all columns from <see cref="WorksheetColumnCollection.FirstItemIndex">first item index</see> to
			/// <see cref="WorksheetColumnCollection.ItemIndexMax">item index max</see>.</param>
			/// <param name="count">An optional parameter that specifies how many columns to unhide; if omitted,
			/// unhides all columns starting (inclusive) with specified startIndex.</param>
			public void UnhideColumns( int? startIndex = default, int? count = default )
			{
				this.HideUnhideItemsCore( startIndex, count, false, false );
			}
			
			/// <summary>
			/// Unhides the specified number of rows, starting at the specified start index (inclusive).
			/// </summary>
			/// <param name="startIndex">An optional parameter that specifies the start index (inclusive) for which to unhide rows; if omitted,
			/// unhides all rows from <see cref="WorksheetRowCollection.FirstItemIndex">first item index</see> to
			/// <see cref="WorksheetRowCollection.ItemIndexMax">item index max</see>.</param>
			/// <param name="count">An optional parameter that specifies how many rows to unhide; if omitted,
			/// unhides all rows starting (inclusive) with specified startIndex.</param>
			public void UnhideRows( int? startIndex = default, int? count = default )
			{
				this.HideUnhideItemsCore( startIndex, count, true, false );
			}

			#endregion // Public Methods

			#region Internal Methods
		
			/// <summary>
			/// Cached regions are kept sorted horizontally and held by weak references; a region is
			/// inserted only when the search does not find a match, and foundRegion reports the
			/// match if there is one.
			/// </summary>
			internal void AddCachedRegion( WorksheetRegion region, out WorksheetRegion foundRegion, bool allowDuplicates = false )
			{
				int index = Utilities.BinarySearch( this.cachedRegions, region, WorksheetRegion.HorizontalSorter.Instance, allowDuplicates, out foundRegion );

				// A negative index is the bitwise complement of the insertion point, which keeps
				// the list in sorted order.
				if ( 0 > index )
					this.cachedRegions.Insert( ~index, new WeakReference( region ) );
			}

			/// <summary>
			/// Checks a single row by passing it as both the first and last row.
			/// </summary>
			internal bool AreCellsNonTrivial( int rowIndex, Int16 firstColumnIndex, Int16 lastColumnIndex )
			{
				return this.AreCellsNonTrivial( rowIndex, rowIndex, firstColumnIndex, lastColumnIndex, false );
			}

			#endregion // Internal Methods
		#endregion // Methods
	}
}
