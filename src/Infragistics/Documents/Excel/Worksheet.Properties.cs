/*
 * Holds the worksheet's nested helper types and its property surface: child collections created on
 * first read, default column width and row height, background image, and internal flags used while
 * resizing or shifting cells. Public setters for sizing, hidden state and background image go
 * through entries of the static _ChangeInfos table with _changeInfoContext, while the Impl and
 * Core methods write the fields directly. Default column width and row height changes are
 * bracketed by a transactional begin/end pair and a WorksheetResizeInfo, and, when shapes or
 * comments need it, by a WorksheetElementResizeContext with per-item resize notifications turned
 * off. MeasuredRowHeight caches a row height derived from the column blocks' fonts and is
 * invalidated by the border flags and the workbook's default font version.
 */
namespace Infragistics.Documents.Excel
{
    using Infragistics;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.ConditionalFormatting;
    using Infragistics.Documents.Excel.Filtering;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Sorting;
    using Infragistics.Documents.Excel.Sparklines;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;

    public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
    {
        #region FontNameHeightPair Struct

        /// <summary>
        /// Key for the set of font name and height pairs already measured in MeasuredRowHeight, so
        /// each distinct font goes to the text metrics provider once even when many column blocks
        /// share it.
        /// </summary>
        private struct FontNameHeightPair
        {
            public readonly int Height;
            public readonly string Name;

            public FontNameHeightPair(string name, int height)
            {
                this.Name = name;
                this.Height = height;
            }

            public override bool Equals(object obj)
            {
                if (!(obj is FontNameHeightPair))
                    return false;

                FontNameHeightPair other = (FontNameHeightPair)obj;
                // Name is compared with string ==, which is ordinal and case-sensitive, so "Arial"
                // at 220 and "arial" at 220 are two different keys.
                return this.Name == other.Name && this.Height == other.Height;
            }

            public override int GetHashCode()
            {
                // Equal pairs give equal hashes, matching Equals; Name must not be null, because
                // its GetHashCode is called directly.
                return this.Name.GetHashCode() ^ this.Height.GetHashCode();
            }
        } 

        #endregion // FontNameHeightPair struct

        #region SetColumnWidthInfo Class

        /// <summary>
        /// Records the last default column width request with its unit and pixel alignment so
        /// OnScreenDpiChanged can apply the same request again.
        /// </summary>
        private class SetColumnWidthInfo
        {
            public readonly double Value;
            public readonly WorksheetColumnWidthUnit Units;
            public readonly bool AlignTo8Pixels;

            public SetColumnWidthInfo(double value, WorksheetColumnWidthUnit units, bool alignTo8Pixels)
            {
                this.Value = value;
                this.Units = units;
                this.AlignTo8Pixels = alignTo8Pixels;
            }
        } 

        #endregion // SetColumnWidthInfo class

        #region ShiftRegionHelper Class

        /// <summary>
        /// Adapts a single CellShiftOperation to a region callback with an out flag, so the same
        /// operation can be applied to every region a caller visits.
        /// </summary>
        private class ShiftRegionHelper
        {
            private CellShiftOperation _shiftOperation;

            public ShiftRegionHelper(CellShiftOperation shiftOperation)
            {
                _shiftOperation = shiftOperation;
            }

            public void RegionCallback(WorksheetRegion region, out bool modified)
            {
                ShiftAddressResult result = region.ShiftRegion(_shiftOperation, true);
                // modified reports whether this region's address actually moved, taken from the
                // shift result rather than assumed.
                modified = result.DidShift;
            }
        }
        #endregion // ShiftRegionHelper Class

        #region InsertRemoveOperationWrapper Class

        /// <summary>
        /// Acts as a shift operation override that moves nothing: Count is 0, Index is -1, it
        /// shifts neither rows nor columns, PerformsShift is false and PerformShift returns false.
        /// Its one effect is in OnBeforeShift, where it calls ChangeInfo.OnBeforeChange with the
        /// context's workbook and sheet and keeps the returned token, which BeginReturnValue then
        /// exposes. IsInsert and IsUndo are reported back through IsRemoveOperation and
        /// IsUndoOperation.
        /// </summary>
        private class InsertRemoveOperationWrapper : ICellShiftOperationOverride
        {
            #region Member variables
            internal readonly ChangeInfo ChangeInfo;
            internal readonly CellInsertDeleteChangeContext Context;

            /// <summary>
            /// Stays null until OnBeforeShift runs, so a read of BeginReturnValue before that point
            /// yields null.
            /// </summary>
            private object _beginReturnValue;
            internal readonly bool IsInsert;
            internal readonly bool IsUndo; 
            #endregion // Member variables

            #region Constructor
            internal InsertRemoveOperationWrapper(ChangeInfo changeInfo, CellInsertDeleteChangeContext context, bool isInsert, bool isUndo)
            {
                this.IsInsert = isInsert;
                this.IsUndo = isUndo;
                this.ChangeInfo = changeInfo;
                this.Context = context;
                _beginReturnValue = null;
            } 
            #endregion // Constructor

            #region Properties

            #region BeginReturnValue
            internal object BeginReturnValue
            {
                get { return _beginReturnValue; }
            }
            #endregion // BeginReturnValue


            #region ICellShiftOperationOverride Members

            int ICellShiftOperationOverride.Count
            {
                get { return 0; }
            }

            int ICellShiftOperationOverride.Index
            {
                get { return -1; }
            }

            bool ICellShiftOperationOverride.ShiftsColumns
            {
                get { return false; }
            }

            bool ICellShiftOperationOverride.ShiftsRows
            {
                get { return false; }
            }

			bool ICellShiftOperationOverride.IsRemoveOperation
			{
				// An insert reports false here and a delete reports true; the wrapper has no other
				// way to signal direction.
				get { return !this.IsInsert; }
			}

			bool ICellShiftOperationOverride.IsUndoOperation
			{
				get { return this.IsUndo; }
			}

            bool ICellShiftOperationOverride.PerformsShift
            {
                get { return false; }
            }

            #endregion // ICellShiftOperationOverride Members

            #region Worksheet

            /// <summary>
            /// Gets the <see cref="Worksheet"/> that the shift operation is being performed on.
            /// </summary>
            public Worksheet Worksheet
            {
				get
				{
					// The cast throws InvalidCastException if the context's sheet is not a
					// Worksheet.
					CellInsertDeleteChangeContext context = this.Context;
					return (Worksheet)context.Sheet;
				}
            }
            #endregion // Worksheet

            #endregion // Properties

            #region Methods

            #region ICellShiftOperationOverride Members

            void ICellShiftOperationOverride.OnBeforeShift(CellShiftOperation shiftOperation)
            {
				CellInsertDeleteChangeContext context = this.Context;
				// Each call overwrites the stored token, so if OnBeforeShift runs twice only the
				// second result is kept.
				this._beginReturnValue = this.ChangeInfo.OnBeforeChange(context.Workbook, context.Sheet, null);
            }

            bool ICellShiftOperationOverride.PerformShift(CellShiftOperation shiftOperation)
            {
                // Returning false tells the caller that no cells were moved by this override.
                return false; 
            }
            #endregion // ICellShiftOperationOverride Methods

            #endregion // Methods
        }
        #endregion // InsertRemoveOperationWrapper Class

        #region CellCommentDeleteChangeContext struct

        /// <summary>
        /// Change context that carries the worksheet and a snapshot of the comment entries that
        /// were deleted; Workbook, Sheet and Source are all derived from that worksheet, and Source
        /// is the worksheet itself.
        /// </summary>
        private struct CellCommentDeleteChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            internal readonly Worksheet _worksheet;
            internal readonly KeyValuePair<WorksheetCellAddress, WorksheetCellComment>[] _deletedComments;

            internal CellCommentDeleteChangeContext(Worksheet worksheet, List<KeyValuePair<WorksheetCellAddress, WorksheetCellComment>> deletedComments)
            {
                _worksheet = worksheet;
                // ToArray produces a separate array, so later additions or removals in the
                // caller's list do not change which entries the undo restores; the comment objects
                // themselves are the same instances.
                _deletedComments = deletedComments.ToArray();
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return _worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return _worksheet; }
            }

            public object Source
            {
                get { return _worksheet; }
            }

            #endregion
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the last recorded default column width request again with its unit and
        /// alignment, passing false as the last argument, so the width is recomputed after the DPI
        /// change.
        /// </summary>
        internal void OnScreenDpiChanged()
        {
            // Null means no request has been recorded yet, so there is nothing to recompute.
            if (_lastSetDefaultColumnWidthInfo == null)
                // Nothing to do;
            {
                return;
            }

            this.SetDefaultColumnWidth(_lastSetDefaultColumnWidthInfo.Value, _lastSetDefaultColumnWidthInfo.Units, _lastSetDefaultColumnWidthInfo.AlignTo8Pixels, false);
        }

        /// <summary>
        /// Removes a column block after giving back its hold on the shared cell format. blockindex
        /// must be the position of block in columnBlocks, because only the index is used for
        /// removal.
        /// </summary>
        private void RemoveBlockHelper(int blockindex, WorksheetColumnBlock block)
        {
            WorksheetCellFormatData cellFormat = block.CellFormat;
            if (cellFormat != null)
            {
                // After the release, a ReferenceCount above zero means other owners still use the
                // element, so the block is given its own clone and no longer holds the shared
                // instance.
                GenericCacheElementEx.ReleaseEx(cellFormat);
                if (0 < cellFormat.ReferenceCount)
                {
                    block.CellFormat = cellFormat.CloneInternal();
                }
            }

            this.columnBlocks.RemoveAt(blockindex);
        }

        /// <summary>
        /// Undo for InsertCells
        /// </summary>
        private static void UndoCellInsert(CellInsertDeleteChangeContext context, string oldAddress)
        {
            // An insert is reversed by deleting the same region address with the same shift
            // direction, passing the original context along to DeleteCells.
            WorksheetRegionAddress address = context.Address;
            ((Worksheet)context.Sheet).DeleteCells(address, context.ShiftCellsHorizontally, context);
        }

        /// <summary>
        /// Restores deleted cell comments during undo. While a shift operation is in progress on
        /// the worksheet, the snapshot is only parked in _pendingCellComments for later processing,
        /// replacing any array parked there before; otherwise it is processed at once with true.
        /// </summary>
        private static void UndoCellCommentDelete(CellCommentDeleteChangeContext context, int count)
        {
            if (context._worksheet._isInShiftOperation)
            {
                context._worksheet._pendingCellComments = context._deletedComments;
            }
            else
            {
                context._worksheet.ProcessPendingUndoCellCommentDeletions(context._deletedComments, true);
            }
        }

        /// <summary>
        /// Undo for DeleteCells
        /// </summary>
        private static void UndoCellDelete(CellInsertDeleteChangeContext context, string oldAddress)
        {
            // A delete is reversed by inserting cells at the same region address with the same
            // shift direction, passing the original context along to InsertCells.
            WorksheetRegionAddress address = context.Address;
            ((Worksheet)context.Sheet).InsertCells(address, context.ShiftCellsHorizontally, context);
        }

        /// <summary>
        /// The hide undo handlers pass false to context.Undo and the unhide undo handlers pass
        /// true, each with its own _ChangeInfos entry.
        /// </summary>
        private static void UndoHideColumns(HideUnhideChangeContext context, string oldAddress)
        {
            context.Undo(_ChangeInfos[9], false);
        }

        private static void UndoHideRows(HideUnhideChangeContext context, string oldAddress)
        {
            // The row case names its table entry through the UnhideRowsID constant, while the
            // column case uses a literal index.
            context.Undo(_ChangeInfos[UnhideRowsID], false);
        }

        private static void UndoUnhideColumns(HideUnhideChangeContext context, string oldAddress)
        {
            context.Undo(_ChangeInfos[5], true);
        }

        private static void UndoUnhideRows(HideUnhideChangeContext context, string oldAddress)
        {
            context.Undo(_ChangeInfos[6], true);
        }

        /// <summary>
        /// Walks the shape tree depth first and detaches the text of every text-bearing shape from
        /// its sheet by passing null to SetSheet.
        /// </summary>
        private static void UnrootStringsInShapes(IWorksheetShapeOwner owner)
        {
            foreach (WorksheetShape shape in owner.Shapes)
            {
                WorksheetShapeWithText textShape = shape as WorksheetShapeWithText;
                if (textShape != null &&
                    textShape.Text != null)
                {
                    textShape.Text.SetSheet(null);
                }

                // A group is passed back in as an owner, so nested groups at any depth are
                // visited; a shape that is both a text shape and a group gets both treatments.
                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
                if (group != null)
                    UnrootStringsInShapes(group);
            }
        }

        #endregion // Methods

        #region Public Properties

        #region Columns

        /// <summary>
        /// The <see cref="WorksheetColumnCollection"/> that defines the column attributes.
        /// </summary>
        /// <value>Returns the collection that defines the column attributes.</value>
        /// <seealso cref="Rows"/>
        public WorksheetColumnCollection Columns
        {
            get
            {
                // The collection is built on first read, so reading Columns allocates it;
                // HasX-style checks elsewhere read the field instead to avoid that.
                if (this.columns == null)
                    this.columns = new WorksheetColumnCollection(this);

                return this.columns;
            }
        }

        #endregion Columns

        #region ConditionalFormats

        /// <summary>
        /// Collection containing all <see cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormat"/> instances defined in the worksheet.
        /// </summary>
        /// <value>Returns the collection that contains all the ConditionalFormat instances defined in the worksheet.</value>
        public Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatCollection ConditionalFormats
        {
            get
            {
                if (this._conditionalFormats == null)
                    this._conditionalFormats = new ConditionalFormatting.ConditionalFormatCollection(this);

                return this._conditionalFormats;
            }
        }

        #endregion ConditionalFormats

        #region DataTables

        /// <summary>
        /// Gets the collection of multiple operation ranges (aka data tables) for the worksheet.
        /// </summary>
        /// <value>Returns the collection of multiple operation ranges (aka data tables) for the worksheet.</value>
        public WorksheetDataTableCollection DataTables
        {
            get
            {
                if (this.dataTables == null)
                    this.dataTables = new WorksheetDataTableCollection(this);

                return this.dataTables;
            }
        }

        internal bool HasDataTables
        {
            // Reads the field directly so that testing for data tables does not create the
            // collection the way DataTables would; both null and empty give false.
            get { return this.dataTables != null && 0 < this.dataTables.Count; }
        } 
        #endregion // DataTables

        #region DataValidationRules

        /// <summary>
        /// Returns a collection of <see cref="DataValidationRule"/> defined in the worksheet.
        /// </summary>
        /// <value>Returns the collection of <see cref="DataValidationRule"/> defined in the worksheet.</value>
        public DataValidationRuleCollection DataValidationRules
        {
            get
            {
                if (this.dataValidationRules == null)
                    this.dataValidationRules = new DataValidationRuleCollection(this);

                return this.dataValidationRules;
            }
        }

        internal bool HasDataValidationRules
        {
            get { return this.dataValidationRules != null && 0 < this.dataValidationRules.Count; }
        } 
        #endregion // DataValidationRules

        #region DefaultColumnWidth

        /// <summary>
        /// The size of the column width expressed in 256ths of a character.
        /// </summary>
        /// <value>The default width of the columns for this worksheet in units of 1/256th of the width of a zero character using the default font.</value>
        /// <remarks>Values below 0 are set to 0 and values above 65535 are set to 65535.</remarks>
        public int DefaultColumnWidth
        {
            get
            {
                return this.defaultColumnWidth;
            }
            set
            {
                // The public setter always records the change with undo; internal callers can use
                // the helper with false to skip it.
                this.SetDefaultColumnWidthHelper(value, true);
            }
        }

        /// <summary>
        /// Clamps the width into 0 to 65535, for example -5 becomes 0 and 70000 becomes 65535, and
        /// does nothing when the clamped value equals the current width.
        /// </summary>
        private void SetDefaultColumnWidthHelper(int value, bool createUndo)
        {
            if (value < 0)
                value = 0;
            if (65535 < value)
                value = 65535;

            if (this.DefaultColumnWidth != value)
            {
                WorksheetElementResizeContext resizeContext = null;
                if (this.DoesNeedElementResizeNotification(false))
                { 
                    // Resize states for every column from 0 to MaxCount - 1 are captured before
                    // the width changes, and the old defaultColumnWidth is handed to the context
                    // so it has the before value.
                    List<WorksheetElementResizeState> oldStates = WorksheetElementResizeContext.GetChangeRangesForMultiColumnsWidthChange(this, 0, this.Columns.MaxCount - 1);

                    resizeContext = WorksheetElementResizeContext.CreateForMultiItemExtentChange(this, oldStates, false, this.defaultColumnWidth);
                }

				object beginReturnValue = null;

				// With undo, the change runs inside a transaction named after the property, and a
				// fresh WorksheetResizeInfo is installed through the undo path for the duration.
				if (createUndo)
                {
                    beginReturnValue = this.OnTransactionalChangeBegin(ExcelChangeAction.Worksheet, "DefaultColumnWidth");
                    this.SetResizeInfo(new WorksheetResizeInfo(), true);
                }

				// Column resize notifications are turned off while the width changes, so
				// DoesNeedElementResizeNotification returns false for columns until the resize
				// context has been closed.
				if (resizeContext != null)
					this.SetDisableColumnResizeNotifications(true, createUndo);

				this.SetDefaultColumnWidthImpl(value, createUndo);

				if (resizeContext != null)
				{
					// The context is closed before notifications are turned back on.
					resizeContext.Close();
					this.SetDisableColumnResizeNotifications(false, createUndo);
				}

                // The undo path removes the resize info and ends the transaction; the non-undo
                // path raises PropertyChanged for DefaultColumnWidth itself instead.
                if (createUndo)
                {
                    this.SetResizeInfo(null, true);

					this.OnTransactionalChangeEnd(beginReturnValue);
                }
                else
					this.RaisePropertyChanged("DefaultColumnWidth");
            }
        }

        /// <summary>
        /// With undo, the value is written through the _ChangeInfos[0] entry; without it, the field
        /// is set directly and the request is recorded as 256ths of a character with no 8 pixel
        /// alignment, so OnScreenDpiChanged can apply it again.
        /// </summary>
        private void SetDefaultColumnWidthImpl(int value, bool useUndo)
        {
            if (useUndo)
                _ChangeInfos[0].UpdateProperty(_changeInfoContext, value);
            else
            {
                this.defaultColumnWidth = value;
                _lastSetDefaultColumnWidthInfo = new SetColumnWidthInfo(value, WorksheetColumnWidthUnit.Character256th, false);
            }
        }

        #endregion // DefaultColumnWidth

        #region DefaultRowHeight



        /// <summary>
        /// The height of the worksheet in twips
        /// </summary>
        /// <value>Gets/sets the default height, expressed in twips for the row.</value>
        public int DefaultRowHeight
        {
            get
            {
                // if its unset, then we'll return the default row height
                if (this.defaultRowHeight < 0)
                    return this.MeasuredRowHeight;

                return this.defaultRowHeight;
            }
            set
            {
                // The comparison uses the raw field, so assigning -1 while the height is already
                // unset does nothing.
                if (this.defaultRowHeight != value)
                {
                    const int MinValue = -1;
                    const int MaxValue = 8192;
                    // Valid values run from -1, which returns the row height to the measured
                    // value, up to 8192; for example 9000 throws ArgumentOutOfRangeException.
                    if (value < MinValue || MaxValue < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_DefaultRowHeight"));

                    WorksheetElementResizeContext resizeContext = null;
                    if (this.DoesNeedElementResizeNotification(true))
                    {
                        // Resize states for every row are captured before the default changes, and
                        // the old raw field value is handed to the context.
                        List<WorksheetElementResizeState> states = WorksheetElementResizeContext.GetChangeRangesForMultiRowsHeightChange(this, 0, this.Rows.MaxCount - 1, null);

                        resizeContext = WorksheetElementResizeContext.CreateForMultiItemExtentChange(this, states, true, this.defaultRowHeight);
                    }

					// Unlike the column width helper, this setter always opens a transaction and
					// installs a WorksheetResizeInfo.
					object beginReturnValue = this.OnTransactionalChangeBegin(ExcelChangeAction.Worksheet, "DefaultRowHeight");
                    this.SetResizeInfo(new WorksheetResizeInfo(), true);

                    if (resizeContext != null)
                        this.SetDisableRowResizeNotifications(true, true);

                    // The old raw value must be read before SetDefaultRowHeightImpl runs, because
                    // the loop below needs it to find rows that followed the default.
                    int oldDefaultRowHeight = this.defaultRowHeight;
                    this.SetDefaultRowHeightImpl(value, true);

                    // Rows whose explicit height equals the old default move to the new value, and
                    // every other row only drops its cached resolved height. For example, with an
                    // old default of 300 and a new one of 360, a row at 300 becomes 360 and a row
                    // at 450 keeps 450; when the old default was -1, no row passes the 0 <= check,
                    // so every row is only reset.
                    foreach ( WorksheetRow row in this.Rows )
                    {
                        if (0 <= row.Height && row.Height == oldDefaultRowHeight)
                        {
                            row.Height = value;
                        }
                        else
                        {
                            row.ResetResolvedRowHeight(false);
                        }
                    }

                    // The context is closed before row resize notifications are turned back on,
                    // and the resize info is cleared before the transaction ends.
                    if (resizeContext != null)
                    {
                        resizeContext.Close();
						this.SetDisableRowResizeNotifications(false, true);
                    }

                    this.SetResizeInfo(null, true);

					this.OnTransactionalChangeEnd(beginReturnValue);
                }
            }
        }

        /// <summary>
        /// With undo, the value goes through _ChangeInfos[1]; otherwise the field is written and
        /// the row collection is told about the new default so it can react.
        /// </summary>
        private void SetDefaultRowHeightImpl(int value, bool useUndo)
        {
            if (useUndo)
                _ChangeInfos[1].UpdateProperty(_changeInfoContext, value);
            else
            {
                this.defaultRowHeight = value;
                this.Rows.OnDefaultRowHeightChanged();
            }
        }  
        #endregion // DefaultRowHeight

        #region HasCustomDefaultRowHeight

        internal bool HasCustomDefaultRowHeight
        {
            // True only for an explicitly set height of 0 or more; -1 means the measured height is
            // in use.
            get { return 0 <= this.defaultRowHeight; }
        }

        #endregion // HasCustomDefaultRowHeight

        #region DisplayOptions
        /// <summary>
        /// Returns the <see cref="WorksheetDisplayOptions"/> object for this worksheet. Display options control how the worksheet is shown. 
        /// </summary>
        /// <value>Returns the <see cref="WorksheetDisplayOptions"/> object for this worksheet</value>
        public WorksheetDisplayOptions DisplayOptions
        {
            get
            {
                if (this.displayOptions == null)
                    this.displayOptions = new WorksheetDisplayOptions(this, true);

                return this.displayOptions;
            }
        } 
        #endregion //DisplayOptions

        #region FilterSettings

        /// <summary>
        /// Returns a <see cref="WorksheetFilterSettings"/> providing access to the filters that can be applied to ranges in the worksheet.
        /// </summary>
        /// <value>Returns the settings for the filters that can be applied to a ranges of records/rows.</value>
        public WorksheetFilterSettings FilterSettings
        {
            get
            {
                // Returns the stored settings object; unlike the collections above, it is not
                // created here on first read.
                return _filterSettings;
            }
        }
        #endregion //FilterSettings

        #region Hyperlinks

        /// <summary>
        /// Returns the collection containing <see cref="WorksheetHyperlink"/> instances for the worksheet.
        /// </summary>
        /// <value>Returns the collection of hyperlink instances.</value>
        public WorksheetHyperlinkCollection Hyperlinks
        {
            get
            {
                if (this._hyperlinks == null)
                    this._hyperlinks = new WorksheetHyperlinkCollection(this);

                return this._hyperlinks;
            }
        }

        internal bool HasHyperlinks
        {
            get { return this._hyperlinks != null && this._hyperlinks.Count != 0; }
        } 
        #endregion Hyperlinks

        #region ImageBackground

        /// <summary>
        /// The background image of the worksheet
        /// </summary>
        /// <value>A bitmap representing the background image of the worksheet.</value>
        /// <remarks>
        /// <p class="body">
        /// Setting the ImageBackground clears the preferred format in which the image is saved.
        /// </p>
        /// </remarks>
        /// <seealso cref="PreferredImageBackgroundFormat"/>
        public Bitmap ImageBackground
        {
            get
            {
                return this.imageBackground;
            }
            set
            {
                // The comparison is by reference, so only a different Bitmap instance, or null,
                // starts a recorded change.
                if (value != this.imageBackground)
                {
                    _ChangeInfos[7].UpdateProperty(this._changeInfoContext, value);
                }
            }
        }

        /// <summary>
        /// Clearing PreferredImageBackgroundFormat ensures a format preference stored for an
        /// earlier image does not carry over to the new one.
        /// </summary>
        private void SetImageBackgroundImpl(Bitmap value)
        {
            this.imageBackground = value;
            this.PreferredImageBackgroundFormat = null;
        }

        #endregion // ImageBackground

        #region Index

        /// <summary>
        /// Returns the ordinal index of the worksheet in the Workbook
        /// </summary>
        /// <value>Returns the index of this worksheet.</value>
        /// <remarks>
        /// <p class="body">
        /// If the worksheet has not been added to a <see cref="Workbook"/>, the Index property will return -1. 
        /// </p>
        /// </remarks>
        public int Index
        {
            get
            {
                // A worksheet not in a workbook reports -1; otherwise the position is looked up in
                // the Worksheets collection on every read rather than stored.
                if (this.Workbook == null)
                    return -1;

                return this.Workbook.Worksheets.IndexOf(this);
            }
        }

        #endregion // Index

        #region MergedCellsRegions

        /// <summary>
        /// Gets the collection of <see cref="WorksheetMergedCellsRegion"/> instances for regions of cells with their render/display merged into a single cell.
        /// </summary>
        /// <value>Returns the <see cref="WorksheetMergedCellsRegionCollection"/>.</value>
        public WorksheetMergedCellsRegionCollection MergedCellsRegions
        {
            get
            {
                if (this.mergedCells == null)
                    this.mergedCells = new WorksheetMergedCellsRegionCollection(this);

                return this.mergedCells;
            }
        }

        internal bool HasMergedCellRegions
        {
            get { return this.mergedCells != null && 0 < this.mergedCells.Count; }
        }  
        #endregion //MergedCellsRegions

        #region PrintOptions

        /// <summary>
        /// Gets the print options of the worksheet.
        /// </summary>
        /// <value>Returns the <see cref="PrintOptions"/> for this worksheet.</value>
        public PrintOptions PrintOptions
        {
            get
            {
                if (this.printOptions == null)
                    this.printOptions = new PrintOptions(this, false);

                return this.printOptions;
            }
        }

        #endregion //PrintOptions

        #region Protected

        /// <summary>
        /// Returns true if the worksheet is protected. Setting a value of <c>true</c> protects the sheet with default options; setting <c>false</c> unprotects it.
        /// </summary>
        [Obsolete("The Protected property has been deprecated. The IsProtected property will return the current protected state. The Protect and Unprotect methods are used to change the protection state.")]
        public bool Protected
        {
            get { return this.IsProtected; }
            set
            {
                // true calls Protect with no arguments and false calls Unprotect, so this setter
                // cannot pass protection options.
                if (value)
                    this.Protect();
                else
                    this.Unprotect();
            }
        }

        #endregion //Protected

        #region Protection

        /// <summary>
        /// Defines the protection features of the sheet.
        /// </summary>
        /// <value>Returns an object to query and control the protection state of the worksheet.</value>
        /// <seealso cref="WorksheetProtection"/>
        public WorksheetProtection Protection
        {
            get
            {
                return this._protection;
            }
        }

        #endregion //Protection

        #region Rows

        /// <summary>
        /// Defines rows for the worksheet
        /// </summary>
        /// <value>The collection defining the rows of the worksheet.</value>
        /// <seealso cref="Columns"/>
        public WorksheetRowCollection Rows
        {
            get
            {
                // Returns the field as is; unlike Columns, the row collection is not created on
                // first read here.
                return this.rows;
            }
        }

        #endregion // Rows

        #region SortSettings

        /// <summary>
        /// Provides access to settings for sorting a range of records/rows.
        /// </summary>
        /// <value>Returns a <see cref="WorksheetSortSettings"/> instance providing access to the settings for sorting a range of records/rows.</value>
        /// <seealso cref="WorksheetSortSettings"/>
        public WorksheetSortSettings SortSettings
        {
            get
            {
                return this._sortSettings;
            }
        }

        #endregion SortSettings

        #region Shapes

        /// <summary>
        /// Collection containing Shape instances defined in the worksheet.
        /// </summary>
        /// <value>Returns the existing shape objects in a worksheet.</value>
        public WorksheetShapeCollection Shapes
        {
            get
            {
                if (this.shapes == null)
                    this.shapes = new WorksheetShapeCollection(this);

                return this.shapes;
            }
        } 

        /// <summary>
        /// The interface member forwards to Shapes, so reading it through IWorksheetShapeOwner also
        /// creates the collection on first use.
        /// </summary>
        WorksheetShapeCollection IWorksheetShapeOwner.Shapes
        {
            get { return this.Shapes; }
        }
        #endregion Shapes

        #region SparklineGroups

        /// <summary>
        /// Returns information about the sparkline groups defined in the worksheet.
        /// </summary>
        /// <value>Returns the SparklineGroupCollection for this worksheet.</value>
        public Infragistics.Documents.Excel.Sparklines.SparklineGroupCollection SparklineGroups
        {
            get
            {
                return this._sparklineGroups;
            }
        }
        #endregion SparklineGroups

        #region Tables
        /// <summary>
        /// Returns a collection of the tabular ranges of data defined in the worksheet.
        /// </summary>
        /// <value>Returns the collection of the structured lists (aka tables) defined in the worksheet.</value>
        public WorksheetTableCollection Tables
        {
            get
            {
                if (this.tables == null)
                    this.tables = new WorksheetTableCollection(this);
                return this.tables;
            }
        }
        #endregion Tables

        #region Type
        /// <summary>
        /// Returns the sheet type.
        /// </summary>
        /// <value>Always returns <see cref="SheetType.Worksheet"/>.</value>
        public override SheetType Type
        {
            get
            {
                return SheetType.Worksheet;
            }
        }
        #endregion //Type
        #endregion // Public Properties

        #region Private/Internal/Protected Properties
        internal bool BypassFormulaVerification
        {
            get { return this._bypassFormulaVerification; }
            set { this._bypassFormulaVerification = value; }
        }

        /// <summary>
        /// The dictionary between top or left anchor and the associated MergedCellRegion.
        /// </summary>
        internal Dictionary<WorksheetCellAddress, WorksheetMergedCellsRegion> CellOwnedAssociatedMergedCellsRegions
        {
            get
            {
                if (this.cellOwnedAssociatedMergedCellsRegions == null)
                    this.cellOwnedAssociatedMergedCellsRegions = new Dictionary<WorksheetCellAddress, WorksheetMergedCellsRegion>();

                return this.cellOwnedAssociatedMergedCellsRegions;
            }
        }

        /// <summary>
        /// Reads the field directly so the check does not allocate the dictionary; null and empty
        /// both give false.
        /// </summary>
        internal bool HasCellOwnedAssociatedMergedCellsRegions
        {
            get { return this.cellOwnedAssociatedMergedCellsRegions != null && 0 < this.cellOwnedAssociatedMergedCellsRegions.Count; }
        }

        internal List<CellShiftOperation> CellShiftHistory
        {
            get
            {
                if (this.cellShiftHistory == null)
                    this.cellShiftHistory = new List<CellShiftOperation>();

                return this.cellShiftHistory;
            }
        }

        /// <summary>
        /// Uses the number of recorded shift operations as a version number. It reads the field, so
        /// a worksheet with no history reports 0 without creating the list; two readings differ
        /// when operations were added in between, provided entries are only appended.
        /// </summary>
        internal int CellShiftHistoryVersion
        {
            get { return this.cellShiftHistory == null ? 0 : this.cellShiftHistory.Count; }
        }

        /// <summary>
        /// The dictionary between top left address and the associated cell comment.
        /// </summary>
        internal Dictionary<WorksheetCellAddress, WorksheetCellComment> CellOwnedComments
        {
            get
            {
                if (this.cellOwnedComments == null)
                    this.cellOwnedComments = new Dictionary<WorksheetCellAddress, WorksheetCellComment>();

                return this.cellOwnedComments;
            }
        }

        /// <summary>
        /// Reads the field directly so the check does not allocate the dictionary that
        /// CellOwnedComments would create.
        /// </summary>
        internal bool HasCellOwnedComments
        {
            get { return this.cellOwnedComments != null && 0 < this.cellOwnedComments.Count; }
        }

        /// <summary>
        /// Values are keyed by a row and a short value; the dictionary is created on first read.
        /// </summary>
        internal Dictionary<ValueTuple<WorksheetRow, short>, object> CellValues
        {
            get
            {
                if (this.cellValues == null)
                    this.cellValues = new Dictionary<ValueTuple<WorksheetRow, short>, object>();

                return this.cellValues;
            }
        }

        /// <summary>
        /// Null and empty both report false, without creating the dictionary.
        /// </summary>
        internal bool HasCellValues
        {
            get { return this.cellValues != null && 0 < this.cellValues.Count; }
        }

        internal List<WorksheetCell> CellsWithInvalidValueCircles
        {
            get
            {
                if (this._cellsWithInvalidValueCircles == null)
                    this._cellsWithInvalidValueCircles = new List<WorksheetCell>();

                return this._cellsWithInvalidValueCircles;
            }
        }

        /// <summary>
        /// Gets the internal list of column blocks
        /// </summary>
        internal List<WorksheetColumnBlock> ColumnBlocks
        {
            get { return this.columnBlocks; }
        }

        internal WorksheetCellFormatData DefaultColumnFormat
        {
            get { return this.defaultColumnFormat; }
            set { this.defaultColumnFormat = value; }
        }

        /// <summary>
        /// Picks the format of the column block covering the most columns, falling back to the
        /// workbook's default cell format when that format is empty, or to null when the worksheet
        /// is not in a workbook.
        /// </summary>
        internal WorksheetCellFormatData DefaultColumnFormatResolved
        {
            get
            {
                // find the format with the greatest column count
                // so that we can determine the font of the widest column
                int maxColumns = 0;
                // ColumnBlocks must not be empty, because element 0 is read before the loop as the
                // starting candidate.
                WorksheetCellFormatData resolvedFormat = this.ColumnBlocks[0].CellFormat;
                for (int i = 0; i < this.ColumnBlocks.Count; i++)
                {
                    WorksheetColumnBlock block = this.ColumnBlocks[i];
                    // Because the test is <=, ties go to the later block; for example, with blocks
                    // of 10, 16000 and 16000 columns, the third block's format is chosen.
                    if (maxColumns <= block.CountOfColumns)
                    {
                        maxColumns = block.CountOfColumns;
                        resolvedFormat = block.CellFormat;
                    }
                }

                if (resolvedFormat.IsEmpty)
                    resolvedFormat = this.Workbook == null ? null : this.Workbook.CellFormats.DefaultElement;

                return resolvedFormat;
            }
        }

        internal override DisplayOptionsBase DisplayOptionsInternal
        {
            get
            {
                return this.DisplayOptions;
            }
        }

        /// <summary>
        /// Computes the height used when no default row height is set and caches it. The cache is
        /// rebuilt when it is 0 or when the workbook's default font version differs from the one
        /// stored at the last measurement. The worksheet must belong to a workbook, because
        /// Workbook.DefaultFontVersion is read before any null check.
        /// </summary>
        internal int MeasuredRowHeight
        {
            get
            {
                if (this.measuredRowHeight == 0 ||
                    this.measuredRowHeight_DefaultFontVersion != this.Workbook.DefaultFontVersion)
                {
                    this.measuredRowHeight_DefaultFontVersion = this.Workbook.DefaultFontVersion;
                    WorksheetCellFormatData resolvedFormat = this.Workbook.Styles.NormalStyle.StyleFormatInternal;

                    string defaultFamily = resolvedFormat.FontNameResolved;
                    int defaultHeight = resolvedFormat.FontHeightResolved;

                    double maxRowHeight = 0;
                    Dictionary<FontNameHeightPair, bool> calculatedFonts = new Dictionary<Worksheet.FontNameHeightPair, bool>();
                    Workbook workbook = this.Workbook;
                    // A metrics provider cached on the workbook is used when present; otherwise a
                    // default one is created for this measurement only.
                    TextMetricsProviderBase cachedMetricsProvider = workbook == null ? null : workbook.CachedMetricsProvider;
                    TextMetricsProviderBase textMetricsProvider = cachedMetricsProvider ?? Workbook.CreateDefaultTextMetricsProvider(workbook);
                    try
                    {
                        foreach (WorksheetColumnBlock block in this.ColumnBlocks)
                        {
                            WorksheetCellFormatData style = block.CellFormat;
                            string fontName = style.FontNameResolved;
                            int fontHeight = style.FontHeightResolved;
                            FontNameHeightPair fontInfo = new FontNameHeightPair(fontName, fontHeight);
                            // The dictionary serves as a set, so each distinct font is measured
                            // once; for example, three blocks all using the same font name at
                            // height 220 cost one call to GetDefaultRowHeight.
                            if (!calculatedFonts.ContainsKey(fontInfo))
                            {
                                calculatedFonts.Add(fontInfo, true);
                                maxRowHeight = Math.Max(maxRowHeight, textMetricsProvider.GetDefaultRowHeight(style));
                            }
                        }
                    }
                    finally
                    {
                        // Only a provider created here is disposed; a cached provider belongs to
                        // the workbook and must stay usable.
                        if (cachedMetricsProvider == null)
                            textMetricsProvider.Dispose();
                    }

                    // Each thick border adds one pixel before conversion, so a measured 20 pixels
                    // with both borders thick becomes 22.
                    if (this.DefaultRowHasThickTop)
                        maxRowHeight += 1d;
                    if (this.DefaultRowHasThickBottom)
                        maxRowHeight += 1d;

                    // The default row height can only be specifed up to 8192 twips
                    this.measuredRowHeight = Math.Min((int)Workbook.ConvertPixelsToTwips(this.Workbook, maxRowHeight, true), 8192);
                }

                return this.measuredRowHeight;
            }
        }

        internal void ResetMeasuredRowHeight()
        {
            // Zero is the marker that the height has not been measured, so the next read of
            // MeasuredRowHeight recomputes it.
            this.measuredRowHeight = 0;
        }

        /// <summary>
        /// Indicates whether the default row has a thick bottom border.
        /// </summary>
        internal bool DefaultRowHasThickBottom
        {
            get { return this._defaultRowHasThickBottom; }
            set
            {
                // Only an actual change of the border flag invalidates the cached measured height.
                if (this._defaultRowHasThickBottom == value)
                    return;

                this._defaultRowHasThickBottom = value;

                this.ResetMeasuredRowHeight();
            }
        }

        internal bool DefaultRowHasThickTop
        {
            get { return this._defaultRowHasThickTop; }
            set
            {
                if (this._defaultRowHasThickTop == value)
                    return;

                this._defaultRowHasThickTop = value;

                this.ResetMeasuredRowHeight();
            }
        }

        /// <summary>
        /// Indicates whether the default row was collapsed.
        /// </summary>
        internal bool DefaultRowHidden
        {
            get
            {
                return this.defaultRowHidden;
            }
            set
            {
                // The public path records the change through _ChangeInfos[2]; SetDefaultRowHidden
                // is the direct write path.
                if (this.DefaultRowHidden == value)
                    return;

                _ChangeInfos[2].UpdateProperty(this._changeInfoContext, value);
            }
        }

        /// <summary>
        /// notifyShapes lets a caller skip the resize context entirely; without it, and with
        /// notifications needed, the context is built before the field changes so it sees all rows'
        /// old visibility.
        /// </summary>
        private void SetDefaultRowHidden(bool value, bool notifyShapes = true)
        {
            if (this.DefaultRowHidden == value)
                return;

            WorksheetElementResizeContext resizeContext = null;
            if (notifyShapes && this.DoesNeedElementResizeNotification(true))
                resizeContext = WorksheetElementResizeContext.CreateForMultiRowsVisibilityChange(this, 0, this.rows.MaxCount - 1, null, true, null);

            this.defaultRowHidden = value;

            // The row height cache is reset after the flag changes, so rows that follow the
            // default resolve their heights again with the new hidden state.
            this.Rows.ResetHeightCache(true);

            if ( resizeContext != null )
                resizeContext.Close();
        }

        /// <summary>
        /// Indicates whether we're in the middle of setting column widths.
        /// </summary>
        internal bool DisableColumnResizeNotifications
        {
            get { return this._disableColumnResizeNotifications; }
            // The property setter always goes through the undo path; callers that must not record
            // the change use SetDisableColumnResizeNotifications with false.
            set { this.SetDisableColumnResizeNotifications(value, true); }
        }

        internal void SetDisableColumnResizeNotifications(bool value, bool useUndo)
        {
            // With useUndo the flag is written through its change info entry, otherwise directly
            // by the Core method.
            if (useUndo)
                _ChangeInfos[DisableColumnResizeNotificationsID].UpdateProperty(_changeInfoContext, value);
            else
                this.SetDisableColumnResizeNotificationsCore(value);
        }

        private void SetDisableColumnResizeNotificationsCore(bool value)
        {
            _disableColumnResizeNotifications = value;
        }

        /// <summary>
        /// Indicates whether we're in the middle of setting row heights.
        /// </summary>
        internal bool DisableRowResizeNotifications
        {
            get { return this._disableRowResizeNotifications; }
            // As with columns, the property setter always records the change; pass false to the
            // method to write the field directly.
            set { this.SetDisableRowResizeNotifications(value, true); }
        }

        internal void SetDisableRowResizeNotifications(bool value, bool useUndo)
        {
            if (useUndo)
                _ChangeInfos[DisableRowResizeNotificationsID].UpdateProperty(_changeInfoContext, value);
            else
                this.SetDisableRowResizeNotificationsCore(value);
        }

        private void SetDisableRowResizeNotificationsCore(bool value)
        {
            _disableRowResizeNotifications = value;
        }

        /// <summary>
        /// Returns true only when notifications are needed at all and the temporary flag for the
        /// item's kind is off; any item that is not a WorksheetRow is treated as a column.
        /// </summary>
        internal bool DoesNeedElementResizeNotification(RowColumnBase item)
        {
            if (!this.DoesNeedElementResizeNotificationCore)
                return false;

            bool tempDisable = item is WorksheetRow
                ? _disableRowResizeNotifications
                : _disableColumnResizeNotifications;

            if (tempDisable)
                return false;

            return true;
        }

        /// <summary>
        /// Same decision as the item overload, with the row or column choice given directly as a
        /// flag.
        /// </summary>
        internal bool DoesNeedElementResizeNotification(bool isRowResize)
        {
            if (!this.DoesNeedElementResizeNotificationCore)
                return false;

            bool tempDisable = isRowResize
                ? _disableRowResizeNotifications
                : _disableColumnResizeNotifications;

            if (tempDisable)
                return false;

            return true;
        }

        /// <summary>
        /// Notifications are never needed while loading. With no shapes they are needed only if
        /// there are cell-owned comments; one or more shapes always makes them needed.
        /// </summary>
        private bool DoesNeedElementResizeNotificationCore
        {
            get
            {
                if (this.IsLoading)
                    return false;

                if (this.shapes == null || this.shapes.Count == 0)
                    return this.cellOwnedComments != null && this.cellOwnedComments.Count > 0;

                return true;
            }
        }

        internal bool HasSharedFormulaRegions
        {
            // Reads the dictionary without a null check, so it expects the field to exist whenever
            // this is queried.
            get { return 0 < this._sharedFormulaRegionsBySharedGroupKey.Count; }
        }

        internal bool HasSlicers
        {
            get { return this._slicers != null && 0 < this._slicers.Count; }
        }

        internal int IndentWidth
        {
            get { return 9; }
        }

        internal bool IsInShiftOperation
        {
            get { return this._isInShiftOperation; }
        }

        internal object LegacyDrawingHFInfo
        {
            get { return this._legacyDrawingHFInfo; }
            set { this._legacyDrawingHFInfo = value; }
        }

        internal override PrintOptionsBase PrintOptionsBase
        {
            get
            {
                return this.PrintOptions;
            }
        }

        internal ImageFormat PreferredImageBackgroundFormat { get; set; }

        internal bool PreventImplicitSetCellValueChanges { get; set; }

        internal WorksheetResizeInfo ResizeInfo
        {
            get
            {
                return _resizeInfo;
            }
        }

        /// <summary>
        /// With useUndo the new info is written through its change info entry, otherwise directly
        /// by SetResizeInfoCore.
        /// </summary>
        private void SetResizeInfo(WorksheetResizeInfo resizeInfo, bool useUndo)
        {
            if (useUndo)
                _ChangeInfos[ResizeInfoID].UpdateProperty(_changeInfoContext, resizeInfo);
            else
                this.SetResizeInfoCore(resizeInfo);
        }

        /// <summary>
        /// Any current resize info is ended before it is replaced and the new one started after, so
        /// installing a fresh info and later setting null, as the default width and height setters
        /// do, produces one OnStarting followed by one OnEnded.
        /// </summary>
        private void SetResizeInfoCore(WorksheetResizeInfo value)
        {
            if (_resizeInfo != null)
                _resizeInfo.OnEnded();

            _resizeInfo = value;

            if (_resizeInfo != null)
                _resizeInfo.OnStarting();
        }

        internal override WorksheetShapeCollection ShapesInternal
        {
            get
            {
                return this.Shapes;
            }
        }

        internal override SheetProtection SheetProtection
        {
            get
            {
                return this.Protection;
            }
        }

        /// <summary>
        /// Gets/Sets whether the ColumnWidth values that were originally read in were in 256ths of a character.
        /// </summary>
        internal bool ShouldSaveDefaultColumnWidths256th
        {
            get
            {
                return this.shouldSaveDefaultColumnWidths256th;
            }
            set
            {
                this.shouldSaveDefaultColumnWidths256th = value;
            }
        }

        internal bool ShowExpansionIndicatorBelowGroup
        {
            get
            {
                return this.showExpansionIndicatorBelowGroup;
            }
            set
            {
                this.showExpansionIndicatorBelowGroup = value;
            }
        }

        /// <summary>
        /// The list is static, so every worksheet instance shares the same one; it is created on
        /// first read.
        /// </summary>
        internal static List<Tuple<Worksheet, WorksheetRegionAddress, string>> TempRegionAddressWorkList
        {
            get
            {
                if (_tempRegionAddressWorkList == null)
                    _tempRegionAddressWorkList = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();

                return _tempRegionAddressWorkList;
            }
        }

        internal BiffSheetType BiffType
        {
            get
            {
                return this.biffType;
            }
            set
            {
                this.biffType = value;
            }
        }

        internal override int WorksheetIndex
        {
            get { return this.Index; }
        }
        internal PointF? ValidationInputMessagePosition
        {
            get
            {
                return this._validationInputMessagePosition;
            }
            set
            {
                // The setter returns early when the value is unchanged: null to null and (1, 2) to
                // (1, 2) both stop here, while null to (0, 0) goes on to record the change.
                PointF? oldValue = this.ValidationInputMessagePosition;
                PointF? newValue = value;
                if (oldValue.HasValue == newValue.HasValue &&
                    (!oldValue.HasValue || oldValue.GetValueOrDefault() == newValue.GetValueOrDefault()))
                    return;

                // UpdateField receives the backing field by ref together with the new value and
                // false, rather than writing the field here.
                _ChangeInfos[ValidationInputMessagePositionID].UpdateField<SheetChangeInfoContext, PointF?>(this._changeInfoContext, ref this._validationInputMessagePosition, value, false);
            }
        }

        internal List<WorksheetCell> VisitedHyperlinkCells
        {
            get
            {
                // Created on first read, like the other lazy lists in this class.
                if (this._visitedHyperlinkCells == null)
                    this._visitedHyperlinkCells = new List<WorksheetCell>();

                return this._visitedHyperlinkCells;
            }
        }

        internal int ZeroCharacterWidth
        {
            get
            {
                // A worksheet not in a workbook uses the fixed value 7; otherwise the workbook's
                // value is returned.
                return this.Workbook == null ? 7 : this.Workbook.ZeroCharacterWidth;
            }
        }

        #endregion Private/Internal/Protected Properties

        #region Private Methods

        /// <summary>
        /// Checks the relative index against the region and sort type held by the worksheet's sort
        /// settings; the checking itself happens in ValidateInRegion.
        /// </summary>
        private void ValidateSortIndex(RelativeIndex item)
        {
            item.ValidateInRegion( this._sortSettings.Region, this._sortSettings.SortType );
        }

        #endregion Private Methods
    }
}
