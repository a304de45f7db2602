/*
 * Records how a worksheet's rows or columns looked before a resize or a hide/show, so that once
 * the worksheet has changed, callers can read the original hidden state and original extents next
 * to the current ones. Rows use twips and columns use 256ths of a character. A static factory
 * builds one of three nested contexts and at once calls OnBeforeResize, which notifies shapes and
 * cell-owned comments at or after FirstIndex. The worksheet is then changed, and Close runs
 * OnAfterResize, which hands this context to the same kinds of objects so they can compare
 * original and current values. The static builders read the current worksheet state to produce the
 * range and state lists the multi-element contexts use, so they must run before the change is
 * applied.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Base of the three contexts. Subclasses answer the original-value queries, and the base
    /// supplies current-value lookups, which work only between Initialize and the point where Close
    /// clears Worksheet.
    /// </summary>
    internal abstract class WorksheetElementResizeContext
    {
        /// <summary>
        /// Context for one row or column. Its index, hidden flag and visible extent are captured in
        /// Initialize, before the change, and every other index is answered from the worksheet's
        /// current values.
        /// </summary>
        private class SingleElementResizeOrVisibilityChange : WorksheetElementResizeContext
        {
            #region Member Variables

            /// <summary>
            /// Holds one spare instance per thread. Create takes it and clears the field, and Close
            /// puts a finished context back only when the slot is empty, so at most one pooled
            /// instance sits idle per thread.
            /// </summary>
            [System.ThreadStatic]
            internal static WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange _reusableContext;
            private int _index;
            private bool _originalHidden;
            /// <summary>
            /// Extent of the element as if it were visible, so the original size is kept even when
            /// the element was hidden.
            /// </summary>
            private int _originalExtentTreatedAsVisible;

            #endregion //Member Variables

            #region Constructor

            public SingleElementResizeOrVisibilityChange() { }

            #endregion //Constructor

            #region Base class overrides

            /// <summary>
            /// Skips the shape and comment notifications when neither the hidden flag nor the
            /// visible extent changed. The instance may go back into the pool and be handed out by
            /// the next Create on this thread, so it must not be used after Close.
            /// </summary>
            public override void Close()
            {
                if (_originalHidden != this.GetCurrentHiddenState(_index) ||
                    _originalExtentTreatedAsVisible != this.GetCurrentNativeExtent(_index, true))
                {
                    base.Close();
                }

                if (_reusableContext == null)
                    _reusableContext = this;

                // Clears the worksheet reference on the path where base.Close was skipped;
                // base.Close clears it too when it runs.
                this.Worksheet = null;
            }

            #endregion //Base class overrides

            #region Methods

            /// <summary>
            /// Must run before the worksheet is changed, because it reads the current values as the
            /// originals. The element's type sets the axis: a WorksheetRow means vertical, and
            /// anything else means horizontal.
            /// </summary>
            public void Initialize(RowColumnBase element)
            {
                base.Initialize(element.Worksheet, element is WorksheetRow);
                _index = element.Index;
                _originalHidden = element.Hidden;
                _originalExtentTreatedAsVisible = GetCurrentNativeExtent(_index, true);
            }

            #endregion //Methods

            #region Overridden Methods

            #region GetOriginalHiddenState

            public override bool GetOriginalHiddenState(int index)
            {
                if (_index == index)
                {
                    return _originalHidden;
                }
                else
                {
                    return this.GetCurrentHiddenState(index);
                }
            }

            #endregion //GetOriginalHiddenState

            #region GetOriginalNativeExtent

            /// <summary>
            /// Example: element 4 was hidden with a visible extent of 300. Index 4 gives 0, or 300
            /// when treatAllAsVisible is true, and other indices fall back to current values.
            /// </summary>
            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                if (_index == index)
                {
                    if (!treatAllAsVisible && _originalHidden)
                        return 0;
                    return _originalExtentTreatedAsVisible;
                }
                else
                {
                    return this.GetCurrentNativeExtent(index, treatAllAsVisible);
                }
            }

            #endregion //GetOriginalNativeExtent

            #region GetOriginalNativeExtentInRange

            /// <summary>
            /// Sums the original extents of the inclusive range, counting hidden elements as 0.
            /// Only the tracked element can differ from its current value, so its
            /// current-minus-original delta is removed from the current sum. Example: range 2..4
            /// sums to 900 now and element 3 grew from 200 to 300, so diff is 100 and the result is
            /// 800.
            /// </summary>
            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                if (firstIndex == _index && lastIndex == _index)
                    return this.GetOriginalNativeExtent(_index, false);

                // The tracked element lies outside the range, so the current sum is already the
                // original.
                if (_index < firstIndex || lastIndex < _index)
                    return this.GetCurrentNativeExtent(firstIndex, lastIndex, false);


                int current = this.GetCurrentNativeExtent(firstIndex, lastIndex, false);
                int diff = this.GetCurrentNativeExtent(_index, false) - this.GetOriginalNativeExtent(_index, false);

                return current - diff;
            }

            #endregion //GetOriginalNativeExtentInRange

            #endregion //Overridden Methods

            #region Properties

            #region ChangedRanges

            /// <summary>
            /// A new single-entry list is built on each read.
            /// </summary>
            public override List<IndexRange> ChangedRanges
            {
                get 
                {
                    var result = new List<IndexRange>();
                    result.Add(new IndexRange(_index, _index));
                    return result;
                }
            }

            #endregion //ChangedRanges

            #region FirstIndex

            public override int FirstIndex
            {
                get { return _index; }
            }

            #endregion //FirstIndex

            #region LastIndex

            public override int LastIndex
            {
                get { return _index; }
            }

            #endregion //LastIndex

            #endregion //Properties
        }

        /// <summary>
        /// Context for showing or hiding many elements without resizing them. The changed ranges
        /// list the indices whose hidden state flipped. Queries assume the worksheet already holds
        /// the new state, so inside those ranges the original hidden flag is the inverse of the
        /// current one.
        /// </summary>
        private class MultiElementVisibilityChange : WorksheetElementResizeContext
        {
            #region Member Variables

            /// <summary>
            /// Inclusive ranges that the early break in the range sum expects in ascending order.
            /// ChangedRanges returns this same list.
            /// </summary>
            private List<IndexRange> _changedRanges;
            /// <summary>
            /// Bounds of the requested operation, which may be wider than the changed ranges.
            /// </summary>
            private int _firstIndex;
            private int _lastIndex;

            #endregion //Member Variables

            #region Constructor

            public MultiElementVisibilityChange(Worksheet worksheet, bool isVertical, int firstIndex, int lastIndex, List<IndexRange> changedRanges)
            {
                base.Initialize(worksheet, isVertical);
                _changedRanges = changedRanges;
                _firstIndex = firstIndex;
                _lastIndex = lastIndex;
            }

            #endregion //Constructor

            #region Methods

            #region Overridden Methods

            #region GetOriginalHiddenState

            public override bool GetOriginalHiddenState(int index)
            {
                bool newHiddenState = this.GetCurrentHiddenState(index);

                for (int i = 0; i < _changedRanges.Count; i++)
                {
                    IndexRange indexRange = _changedRanges[i];
                    if (indexRange.FirstIndex <= index && index <= indexRange.LastIndex)
                        return !newHiddenState;
                }

                return newHiddenState;
            }

            #endregion //GetOriginalHiddenState

            #region GetOriginalNativeExtent

            /// <summary>
            /// A visibility change leaves sizes alone, so the current visible extent is the
            /// original one; only an element that was originally hidden reports 0.
            /// </summary>
            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                if (!treatAllAsVisible && this.GetOriginalHiddenState(index))
                    return 0;
                return this.GetCurrentNativeExtent(index, true);
            }

            #endregion //GetOriginalNativeExtent

            #region GetOriginalNativeExtentInRange

            /// <summary>
            /// Starts from the current sum, with hidden elements counted as 0, and corrects it by
            /// the visible sum of each changed range that overlaps the request. Example: range 0..9
            /// sums to 1000 now and 3..4 was just hidden with a visible sum of 400, so the original
            /// is 1400. Had 3..4 just been shown, 400 would be subtracted instead.
            /// </summary>
            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                int currentExtent = this.GetCurrentNativeExtent(firstIndex, lastIndex, false);
                int totalDiff = 0;

                for (int i = 0; i < _changedRanges.Count; i++)
                {
                    IndexRange changeRange = _changedRanges[i];

                    // Range didn't change.
                    if (changeRange.LastIndex < firstIndex)
                        continue;

                    // All done as we have exceeded the range.
                    if (lastIndex < changeRange.FirstIndex)
                        break;

                    int currentSumInRange = this.GetCurrentNativeExtent(
                        System.Math.Max(changeRange.FirstIndex, firstIndex),
                        System.Math.Min(changeRange.LastIndex, lastIndex), true);

                    // If the current hidden state is hidden, then that means that we are going from
                    // being showing those rows to being hidden. So the original extent should have
                    // been the change in the hidden state added to the current extent value.
                    if (this.GetCurrentHiddenState(changeRange.FirstIndex))
                        totalDiff += currentSumInRange;
                    else
                        totalDiff -= currentSumInRange;
                }

                return currentExtent + totalDiff;
            }

            #endregion //GetOriginalNativeExtentInRange

            #endregion //Overridden Methods

            #endregion //Methods

            #region Properties

            #region ChangedRanges

            public override List<IndexRange> ChangedRanges
            {
                get { return _changedRanges; }
            }

            #endregion //ChangedRanges

            #region FirstIndex

            public override int FirstIndex
            {
                get { return _firstIndex; }
            }

            #endregion //FirstIndex

            #region LastIndex

            public override int LastIndex
            {
                get { return _lastIndex; }
            }

            #endregion //LastIndex

            #endregion //Properties
        }

        /// <summary>
        /// Context for resizing many elements. Each list entry holds the original extent and hidden
        /// flag of an inclusive run, as the static builders captured them before the change.
        /// Indices outside every run are answered from current values.
        /// </summary>
        private class MultiElementResizeChange : WorksheetElementResizeContext
        {
            #region Member Variables

            /// <summary>
            /// Must be in index order and non-empty: FirstIndex and LastIndex read the first and
            /// last entries, and the range sum stops at the first run past the request.
            /// </summary>
            private List<WorksheetElementResizeState> _changes;
            /// <summary>
            /// Used in place of a run's stored Extent when that Extent is negative, which marks the
            /// default size.
            /// </summary>
            private int _defaultExtent;

            #endregion //Member Variables

            #region Constructor

            public MultiElementResizeChange(Worksheet worksheet, List<WorksheetElementResizeState> changes, bool isVertical, int defaultExtent)
            {
                base.Initialize(worksheet, isVertical);
                _changes = changes;
                _defaultExtent = defaultExtent;
            }

            #endregion //Constructor

            #region Methods

            #region Overridden Methods

            #region GetOriginalHiddenState

            /// <summary>
            /// The first run that contains the index decides the answer.
            /// </summary>
            public override bool GetOriginalHiddenState(int index)
            {
                for (int i = 0; i < _changes.Count; i++)
                {
                    WorksheetElementResizeState change = _changes[i];

                    if (change.FirstIndex <= index && index <= change.LastIndex)
                        return _changes[i].IsHidden;
                }

                return this.GetCurrentHiddenState(index);
            }

            #endregion //GetOriginalHiddenState

            #region GetOriginalExtent

            /// <summary>
            /// Example: a visible run with Extent -1 and a default extent of 255 answers 255 for
            /// any index in it.
            /// </summary>
            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                for (int i = 0; i < _changes.Count; i++)
                {
                    WorksheetElementResizeState change = _changes[i];

                    if (change.FirstIndex <= index && index <= change.LastIndex)
                    {
                        if (treatAllAsVisible == false && _changes[i].IsHidden)
                            return 0;

                        int extent = _changes[i].Extent;

                        return extent < 0 ? _defaultExtent : extent;
                    }
                }

                return this.GetCurrentNativeExtent(index, treatAllAsVisible);
            }

            #endregion //GetOriginalExtent

            #region GetOriginalExtentInRange

            /// <summary>
            /// For each run that overlaps the request, replaces the overlap's current sum with its
            /// original sum. The original sum is 0 for a hidden run, or else the run's extent times
            /// the number of overlapping elements. Example: range 0..9 sums to 2000 now, and run
            /// 2..5 was 300 each and visible but sums to 1000 now, so the result is 2000 - (1000 -
            /// 1200) = 2200.
            /// </summary>
            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                // Hidden elements count as 0 here, matching the zero contribution of hidden runs
                // below.
                int currentRangeSize = this.GetCurrentNativeExtent(firstIndex, lastIndex);
                int originalRangeSize = currentRangeSize;

                for (int i = 0; i < _changes.Count; i++)
                {
                    WorksheetElementResizeState change = _changes[i];

                    if (change.LastIndex < firstIndex)
                        continue;

                    if (change.FirstIndex > lastIndex)
                        break;

                    int intersectFirstIndex = firstIndex < change.FirstIndex ? change.FirstIndex : firstIndex;
                    int intersectLastIndex = lastIndex > change.LastIndex ? change.LastIndex : lastIndex;

                    // This is the overlap's current sum, read from the worksheet after the change.
                    int intersectOriginalSum = this.GetCurrentNativeExtent(intersectFirstIndex, intersectLastIndex);
                    int intersectChangeSum = _changes[i].IsHidden ? 0 : ((_changes[i].Extent < 0 ? _defaultExtent : _changes[i].Extent) * (intersectLastIndex - intersectFirstIndex + 1));

                    originalRangeSize -= (intersectOriginalSum - intersectChangeSum);
                }
                return originalRangeSize;
            }

            #endregion //GetOriginalExtentInRange

            #endregion //Overridden Methods

            #endregion //Methods

            #region Properties

            #region ChangedRanges

            /// <summary>
            /// Built anew from the run bounds on each read.
            /// </summary>
            public override List<IndexRange> ChangedRanges
            {
                get
                {
                    var result = new List<IndexRange>();
                    foreach (var change in _changes)
                    {
                        result.Add(new IndexRange(change.FirstIndex, change.LastIndex));
                    }
                    return result;
                }
            }

            #endregion //ChangedRanges

            #region FirstIndex

            public override int FirstIndex
            {
                get { return _changes[0].FirstIndex; }
            }

            #endregion //FirstIndex

            #region LastIndex

            public override int LastIndex
            {
                get { return _changes[_changes.Count - 1].LastIndex; }
            }

            #endregion //LastIndex

            #endregion //Properties
        }

        #region Constructor

        protected WorksheetElementResizeContext() { }

        #endregion //Constructor

        #region Methods

        #region Abstract Methods

        /// <summary>
        /// Hidden flag the element had before the change this context tracks.
        /// </summary>
        public abstract bool GetOriginalHiddenState(int index);
        /// <summary>
        /// Original extent of one element in native units; a hidden element gives 0 unless
        /// treatAllAsVisible is set.
        /// </summary>
        public abstract int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false);
        /// <summary>
        /// Original total extent of the inclusive range, with hidden elements counting as 0.
        /// </summary>
        public abstract int GetOriginalNativeExtent(int firstIndex, int lastIndex);

        #endregion //Abstract Methods

        #region Static Methods

        /// <summary>
        /// Reuses this thread's pooled single-element context if there is one, clearing the slot so
        /// two open contexts never share an instance. Must be called before the element changes,
        /// and Close must follow the change.
        /// </summary>
        public static WorksheetElementResizeContext Create(RowColumnBase element)
        {
            WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange context;
            if (WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange._reusableContext == null)
                context = new WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange();
            else
            {
                context = WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange._reusableContext;
                WorksheetElementResizeContext.SingleElementResizeOrVisibilityChange._reusableContext = null;
            }
            context.Initialize(element);
            context.OnBeforeResize();
            return context;
        }

        /// <summary>
        /// Builds one new state per range, all sharing the clamped extent and all marked not
        /// hidden. A negative extent other than -1 becomes -1, the default size, and the extent is
        /// then capped at maxExtent. Example: -5 becomes -1 with IsCustomExtent false, and 5000
        /// with maxExtent 4000 becomes 4000 with IsCustomExtent true.
        /// </summary>
        internal static List<WorksheetElementResizeState> CreateResizeChanges(List<IndexRange> ranges, int newExtent, int maxExtent)
        {
            if (newExtent < 0 && newExtent != -1)
                    newExtent = -1;

            if (maxExtent < newExtent)
                newExtent = maxExtent;

            var changeList = new List<WorksheetElementResizeState>(ranges.Count);
            foreach (IndexRange indexRange in ranges)
            {
                changeList.Add(new WorksheetElementResizeState(indexRange.FirstIndex, indexRange.LastIndex, newExtent, false, newExtent >= 0));
            }

            return changeList;
        }

        /// <summary>
        /// Columns are horizontal. When changedRanges is not supplied it is derived from the
        /// current column blocks, so this must be called before the hidden flags are changed.
        /// </summary>
        public static WorksheetElementResizeContext CreateForMultiColumnsVisibilityChange(Worksheet worksheet, int firstIndex, int lastIndex, bool newHiddenState, List<IndexRange> changedRanges = null)
        {
            changedRanges = changedRanges ?? WorksheetElementResizeContext.GetChangeRangesForMultiColumnsVisibilityChange(worksheet, firstIndex, lastIndex, newHiddenState);

            var context = new WorksheetElementResizeContext.MultiElementVisibilityChange(worksheet, false, firstIndex, lastIndex, changedRanges);
            context.OnBeforeResize();
            return context;
        }

        public static WorksheetElementResizeContext CreateForMultiItemExtentChange(Worksheet worksheet, List<WorksheetElementResizeState> changes, bool isVertical, int defaultExtent)
        {
            var context = new WorksheetElementResizeContext.MultiElementResizeChange(worksheet, changes, isVertical, defaultExtent);
            context.OnBeforeResize();
            return context;
        }

        /// <summary>
        /// Rows are vertical. As with columns, derived ranges read the current rows, so this must
        /// be called before the change; a null newHiddenState is handled by the range builder.
        /// </summary>
        public static WorksheetElementResizeContext CreateForMultiRowsVisibilityChange(Worksheet worksheet, int firstIndex, int lastIndex, bool? newHiddenState, bool wasDefaultHiddenStateChanged, List<IndexRange> changedRanges = null)
        {
            changedRanges = changedRanges ?? WorksheetElementResizeContext.GetChangeRangesForMultiRowsVisibilityChange(worksheet, firstIndex, lastIndex, newHiddenState, wasDefaultHiddenStateChanged);

            var context = new WorksheetElementResizeContext.MultiElementVisibilityChange(worksheet, true, firstIndex, lastIndex, changedRanges);
            context.OnBeforeResize();
            return context;
        }

        /// <summary>
        /// For each column block that overlaps the inclusive range and whose hidden flag differs
        /// from the new one, collects the part of the block inside the range. Adjacent blocks give
        /// separate entries. Example: with blocks 0..4 visible and 5..9 hidden, hiding 3..7 gives
        /// just 3..4. The skip-then-break walk depends on ColumnBlocks being in index order.
        /// </summary>
        public static List<IndexRange> GetChangeRangesForMultiColumnsVisibilityChange(Worksheet worksheet, int firstIndex, int lastIndex, bool newHiddenState)
        {
            var changedRangesList = new List<IndexRange>();

            foreach (var block in worksheet.ColumnBlocks)
            {
                if (block.LastColumnIndex < firstIndex)
                    continue;

                if (lastIndex < block.FirstColumnIndex)
                    break;

                if (block.Hidden != newHiddenState)
                {
                    changedRangesList.Add(new IndexRange(
                        System.Math.Max(block.FirstColumnIndex, firstIndex),
                        System.Math.Min(block.LastColumnIndex, lastIndex)));
                }
            }

            return changedRangesList;
        }

        /// <summary>
        /// Works in two modes. If the default hidden state changed, or the new state differs from
        /// the default, indices the row enumeration does not yield count as changing, along with
        /// yielded rows whose flag differs from the new one. Otherwise only yielded rows whose flag
        /// differs are collected, and a null new state yields an empty list.
        /// </summary>
        public static List<IndexRange> GetChangeRangesForMultiRowsVisibilityChange(Worksheet worksheet, int firstIndex, int lastIndex, bool? newHiddenState, bool wasDefaultHiddenStateChanged)
        {
            var changedRangesList = new List<IndexRange>();

            if (wasDefaultHiddenStateChanged || (newHiddenState.HasValue && newHiddenState != worksheet.DefaultRowHidden))
            {
                // Start of the current run of changing indices; it moves past every yielded row
                // left out of the change. Example: in range 0..9 with yielded rows 2 (already
                // hidden) and 6 (visible), hiding leaves out row 2 and keeps row 6 inside the run,
                // giving 0..1 and 3..9. With a null new state every yielded row is left out.
                var nextIndex1 = firstIndex;
                foreach (var row in worksheet.Rows.GetItemsInRange(firstIndex, lastIndex))
                {
                    if (newHiddenState.HasValue && row.Hidden != newHiddenState)
                        continue;

                    if (row.Index != nextIndex1)
                        changedRangesList.Add(new IndexRange(nextIndex1, row.Index - 1));

                    nextIndex1 = row.Index + 1;
                }

                // Adds the run after the last row left out, unless that row was lastIndex.
                if (nextIndex1 != lastIndex + 1)
                    changedRangesList.Add(new IndexRange(nextIndex1, lastIndex));

                return changedRangesList;
            }

            // Second mode: rows that are not yielded keep the default state, which already
            // matches, so only yielded rows that flip are recorded.
            int? chunkStart = null;
            int chunkEnd = 0;

            foreach (var row in worksheet.Rows.GetItemsInRange(firstIndex, lastIndex))
            {
                if (!newHiddenState.HasValue || row.Hidden == newHiddenState)
                    continue;

                if (chunkStart == null)
                {
                    chunkStart = row.Index;
                }
                else if (chunkStart != row.Index + 1)
                {
                    changedRangesList.Add(new IndexRange(chunkStart.Value, chunkEnd));
                    chunkStart = row.Index;
                }

                chunkEnd = row.Index;
            }

            // Adds the chunk still open after the loop.
            if (chunkStart != null)
                changedRangesList.Add(new IndexRange(chunkStart.Value, chunkEnd));

            return changedRangesList;
        }

        #region GetChangeRangesForMultiColumnsWidthChange

        /// <summary>
        /// Captures the current state of the columns in the inclusive range as runs, merging
        /// consecutive blocks that share width, custom-width flag and hidden flag. Each run starts
        /// right after the previous one, the first at firstIndex, and the walk stops once a run
        /// reaches lastIndex. Example: firstIndex 3 and lastIndex 8, with blocks 0..4 and 5..6 of
        /// width 2000 and 7..10 of width 3000, give 3..6 at 2000 and 7..8 at 3000.
        /// </summary>
        internal static List<WorksheetElementResizeState> GetChangeRangesForMultiColumnsWidthChange(Worksheet ws, int firstIndex, int lastIndex)
        {
            var changeRanges = new List<WorksheetElementResizeState>();

            foreach (var block in ws.ColumnBlocks)
            {
                var lastColumnIndexOfBlock = block.LastColumnIndex;

                if (lastColumnIndexOfBlock < firstIndex)
                    continue;

                var previousChange = changeRanges.Count != 0 ? changeRanges[changeRanges.Count - 1] : null;
                var width = block.Width;
                var isHidden = block.Hidden;
                var isCustomWidth = block.IsCustomWidth;

                if (previousChange == null || previousChange.Extent != width || previousChange.IsCustomExtent != isCustomWidth || previousChange.IsHidden != isHidden)
                {
                    var blockFirstIndex = previousChange != null ? previousChange.LastIndex + 1 : firstIndex;
                    var blockLastIndex = System.Math.Min(lastIndex, lastColumnIndexOfBlock);
                    previousChange = new WorksheetElementResizeState(blockFirstIndex, blockLastIndex, width, isHidden, isCustomWidth);
                    changeRanges.Add(previousChange);
                }
                else
                {
                    // The state matches the previous run, so that run is widened in place instead
                    // of adding an entry.
                    previousChange.LastIndex = System.Math.Min(lastIndex, lastColumnIndexOfBlock);
                }

                if (previousChange.LastIndex == lastIndex)
                    break;
            }

            return changeRanges;
        }

        #endregion //GetChangeRangesForMultiColumnsWidthChange

        #region GetChangeRangesForMultiRowsHeightChange

        /// <summary>
        /// Captures current row states as runs over the inclusive range. Gaps between yielded rows
        /// get the sheet's default height and hidden flag, and merge into a default run that ends
        /// just before them. Yielded rows that pass the filter, or all rows when it is null, merge
        /// into the previous run when they follow it directly with equal hidden flag and resolved
        /// height. Rows that fail the filter leave a hole but still advance nextIndex.
        /// </summary>
        internal static List<WorksheetElementResizeState> GetChangeRangesForMultiRowsHeightChange(Worksheet ws, int firstIndex, int lastIndex, System.Func<WorksheetRow, bool> filter = null)
        {
            var changeRanges = new List<WorksheetElementResizeState>();

            int nextIndex = firstIndex;
            bool defaultRowHidden = ws.DefaultRowHidden;
            int defaultRowHeight = ws.DefaultRowHeight;

            foreach (var row in ws.Rows.GetItemsInRange(firstIndex, lastIndex))
            {
                var rowIndex = row.Index;

                var previousChange = changeRanges.Count != 0 ? changeRanges[changeRanges.Count - 1] : null;

                // Indices nextIndex..rowIndex-1 were not yielded and take the default state.
                if (nextIndex < rowIndex)
                {
                    if (previousChange != null && previousChange.LastIndex == (nextIndex - 1) &&
                        previousChange.Extent == defaultRowHeight && previousChange.IsHidden == defaultRowHidden)
                    {
                        previousChange.LastIndex = rowIndex - 1;
                    }
                    else
                    {
                        previousChange = new WorksheetElementResizeState(nextIndex, rowIndex - 1, defaultRowHeight, defaultRowHidden, false);
                        changeRanges.Add(previousChange);
                    }
                }

                nextIndex = rowIndex + 1;

                if (filter == null || filter(row))
                {
                    // Example: visible rows 5 and 6 that both resolve to 300 become a single run
                    // 5..6.
                    if (previousChange != null && previousChange.LastIndex == (rowIndex - 1) &&
                        previousChange.IsHidden == row.Hidden && previousChange.Extent == row.GetResolvedHeight(false))
                    {
                        previousChange.LastIndex++;
                    }
                    else
                    {
                        previousChange = new WorksheetElementResizeState(rowIndex, rowIndex, row.GetResolvedHeight(false), row.Hidden, false);
                        changeRanges.Add(previousChange);
                    }
                }
            }

            // Rows after the last yielded one get the default state up to the sheet's last row,
            // Rows.MaxCount - 1, not just up to lastIndex.
            if (nextIndex < ws.Rows.MaxCount - 1)
            {
                var previousChange = changeRanges.Count != 0 ? changeRanges[changeRanges.Count - 1] : null;

                if (previousChange != null && previousChange.LastIndex == (nextIndex - 1) &&
                    previousChange.Extent == defaultRowHeight && previousChange.IsHidden == defaultRowHidden)
                {
                    previousChange.LastIndex = ws.Rows.MaxCount - 1;
                }
                else
                {
                    previousChange = new WorksheetElementResizeState(nextIndex, ws.Rows.MaxCount - 1, defaultRowHeight, defaultRowHidden, false);
                    changeRanges.Add(previousChange);
                }
            }

            return changeRanges;
        }

        #endregion //GetChangeRangesForMultiRowsHeightChange

        #region GetMultiColumnsWidthChanges

        /// <summary>
        /// Splits each requested column range into runs of equal width, hidden flag and
        /// custom-width flag, read from the current column blocks starting at the block that holds
        /// the range's first index. hasVisibilityChange becomes true if any run's hidden flag
        /// differs from the requested range's IsHidden; once it is set, later ranges skip the
        /// check. Example: range 2..9, not hidden, over blocks 0..3 and 4..5 (width 1000, visible)
        /// and 6..12 (width 2000, hidden) gives 2..5 and 6..9, with hasVisibilityChange true.
        /// </summary>
        internal static List<WorksheetElementResizeState> GetMultiColumnsWidthChanges(Worksheet worksheet, List<WorksheetElementResizeState> columnRanges, out bool hasVisibilityChange)
        {
            hasVisibilityChange = false;

            var changeList = new List<WorksheetElementResizeState>();
            for (int j = 0; j < columnRanges.Count; j++)
            {
                WorksheetElementResizeState columnRange = columnRanges[j];
                // The block lookup takes column indices as short.
                short itemIndex = (short)columnRange.FirstIndex;
                int blockIndex = worksheet.GetColumnBlockIndex(itemIndex);
                var block = worksheet.ColumnBlocks[blockIndex];

                int firstChangeIndex = changeList.Count;

                int colWidth;
                bool isColHidden;
                bool isColCustomWidth;

                while (true)
                {
                    colWidth = block.Width;
                    isColHidden = block.Hidden;
                    isColCustomWidth = block.IsCustomWidth;

                    // The current block covers the rest of the range, so the loop ends with the
                    // last run's state held in the locals.
                    if (block.LastColumnIndex >= columnRange.LastIndex)
                        break;

                    blockIndex++;
                    block = worksheet.ColumnBlocks[blockIndex];

                    if (block.Width == colWidth && block.Hidden == isColHidden && block.IsCustomWidth == isColCustomWidth)
                        continue;

                    // The state changes at this block, so the run ends just before it; this
                    // depends on blocks being contiguous.
                    changeList.Add(new WorksheetElementResizeState(itemIndex, block.FirstColumnIndex - 1, colWidth, isColHidden, isColCustomWidth));
                    itemIndex = block.FirstColumnIndex;
                }

                changeList.Add(new WorksheetElementResizeState(itemIndex, columnRange.LastIndex, colWidth, isColHidden, isColCustomWidth));

                if (!hasVisibilityChange)
                {
                    for (var k = firstChangeIndex; k < changeList.Count; k++)
                    {
                        if (columnRange.IsHidden != changeList[k].IsHidden)
                        {
                            hasVisibilityChange = true;
                            break;
                        }
                    }
                }
            }

            return changeList;
        }

        #endregion //GetMultiColumnsWidthChanges

        #region GetMultiRowsHeightChanges

        /// <summary>
        /// Row counterpart of GetMultiColumnsWidthChanges. Rows never created count as default:
        /// height -1, the sheet's default hidden flag, and no custom height. A multi-resize context
        /// resolves that -1 through its default extent. Runs are split wherever a yielded row, or a
        /// gap of uncreated rows, differs from the run in progress.
        /// </summary>
        internal static List<WorksheetElementResizeState> GetMultiRowsHeightChanges(Worksheet worksheet, List<WorksheetElementResizeState> rowRanges, out bool hasVisibilityChange)
        {
            hasVisibilityChange = false;

            var changeList = new List<WorksheetElementResizeState>();
            int defaultRowHeight = -1;
            bool defaultRowHidden = worksheet.DefaultRowHidden;
            bool defaultRowCustomHeight = false;

            for (int j = 0; j < rowRanges.Count; j++)
            {
                WorksheetElementResizeState rowRange = rowRanges[j];

                int itemIndex = rowRange.FirstIndex;
                // The range's first row is looked up directly, since the enumeration below starts
                // one past it.
                WorksheetRow row = worksheet.Rows.GetIfCreated(itemIndex);

                bool isRowCreated = row != null;
                int rowHeight = !isRowCreated ? defaultRowHeight : row.HeightInternal;
                bool isRowHidden = !isRowCreated ? defaultRowHidden : row.HiddenInternal;

                bool isRowCustomHeight = !isRowCreated ? defaultRowCustomHeight : row.HasCustomHeight;
                int nextIndex = itemIndex + 1;

                int firstChangeIndex = changeList.Count;

                foreach (var worksheetRow in worksheet.Rows.GetItemsInRange(rowRange.FirstIndex + 1, rowRange.LastIndex))
                {
                    // A gap before this row holds uncreated rows. The run ends before the gap only
                    // if it is not already a default run, and the gap then starts a default run.
                    if (worksheetRow.Index > nextIndex)
                    {
                        if (defaultRowHeight != rowHeight ||
                            defaultRowHidden != isRowHidden ||
                            defaultRowCustomHeight != isRowCustomHeight)
                        {
                            changeList.Add(new WorksheetElementResizeState(itemIndex, nextIndex - 1,
                                rowHeight, isRowHidden, isRowCustomHeight));
                            itemIndex = nextIndex;
                            rowHeight = defaultRowHeight;
                            isRowHidden = defaultRowHidden;
                            isRowCustomHeight = defaultRowCustomHeight;
                        }
                    }

                    if (worksheetRow.HeightInternal != rowHeight || worksheetRow.HiddenInternal != isRowHidden || worksheetRow.HasCustomHeight != isRowCustomHeight)
                    {
                        changeList.Add(new WorksheetElementResizeState(itemIndex, worksheetRow.Index - 1, rowHeight, isRowHidden, isRowCustomHeight));
                        itemIndex = worksheetRow.Index;
                        rowHeight = worksheetRow.HeightInternal;
                        isRowHidden = worksheetRow.HiddenInternal;
                        isRowCustomHeight = worksheetRow.HasCustomHeight;
                    }

                    nextIndex = worksheetRow.Index + 1;
                }

                // Uncreated rows after the last yielded row get the same default handling as a
                // gap.
                if (nextIndex <= rowRange.LastIndex)
                {
                    if (defaultRowHeight != rowHeight || defaultRowHidden != isRowHidden || defaultRowCustomHeight != isRowCustomHeight)
                    {
                        changeList.Add(new WorksheetElementResizeState(itemIndex, nextIndex - 1, rowHeight, isRowHidden, isRowCustomHeight));
                        itemIndex = nextIndex;
                        rowHeight = defaultRowHeight;
                        isRowHidden = defaultRowHidden;
                        isRowCustomHeight = defaultRowCustomHeight;
                    }
                }

                // Closes the last run at the end of the range, so the runs for each requested
                // range cover it without gaps.
                changeList.Add(new WorksheetElementResizeState(itemIndex, rowRange.LastIndex, rowHeight, isRowHidden, isRowCustomHeight));

                if (!hasVisibilityChange)
                {
                    for (var k = firstChangeIndex; k < changeList.Count; k++)
                    {
                        if (rowRange.IsHidden != changeList[k].IsHidden)
                        {
                            hasVisibilityChange = true;
                            break;
                        }
                    }
                }
            }

            return changeList;
        }

        #endregion //GetMultiRowsHeightChanges

        #endregion //Static Methods

        #region Instance Methods

        /// <summary>
        /// Must run before any current-value lookup or notification, since they all read Worksheet
        /// and IsVertical.
        /// </summary>
        protected void Initialize(Worksheet worksheet, bool isVertical)
        {
            this.Worksheet = worksheet;
            this.IsVertical = isVertical;
        }

        /// <summary>
        /// Notifies shapes and comments with this context, then drops the worksheet reference, so
        /// lookups no longer work afterwards.
        /// </summary>
        public virtual void Close()
        {
            this.OnAfterResize();
            this.Worksheet = null;
        }

        /// <summary>
        /// Row extents are already twips and pass through unchanged. Column extents in 256ths of a
        /// character are converted by the worksheet and rounded half away from zero. Zero returns 0
        /// without any conversion.
        /// </summary>
        public int ConvertNativeExtentToTwips(int extent)
        {
            if (extent == 0)
                return 0;
            else if (this.IsVertical)
                return extent;
            else
                return (int)MathUtilities.MidpointRoundingAwayFromZero(
                    this.Worksheet.ConvertFromCharacter256thsIntHorizontal(extent, WorksheetColumnWidthUnit.Twip, false));
        }

        public bool GetCurrentHiddenState(int index)
        {
            // Column indices are cast to short for the column lookup.
            return this.IsVertical ? this.Worksheet.IsRowHidden(index) : this.Worksheet.IsColumnHidden((short)index);
        }

        public int GetCurrentNativeExtent(int index, bool treatAllAsVisible = false)
        {
            if (this.IsVertical)
            {
                return this.Worksheet.GetRowHeightInTwips(index, treatAllAsVisible);
            }
            else
            {
                return this.Worksheet.GetColumnWidthIn256ths(index, treatAllAsVisible);
            }
        }

        /// <summary>
        /// Computes the inclusive sum as the distance to the start of lastIndex + 1 minus the
        /// distance to the start of firstIndex. Example: rows 2 and 5 starting at 600 and 1500 give
        /// 900 for rows 2..4. Row distances are long and are narrowed to int.
        /// </summary>
        public int GetCurrentNativeExtent(int firstIndex, int lastIndex, bool treatAllAsVisible = false)
        {
            if (this.IsVertical)
            {
                long top, distance;
                this.Worksheet.Rows.GetDistanceToTopOfRows(firstIndex, lastIndex + 1, out top, out distance, treatAllAsVisible);
                return (int)(distance - top);
            }
            else
            {
                int left, distance;
                this.Worksheet.Columns.GetDistanceToLeftOfColumnsIn256ths(firstIndex, lastIndex + 1, out left, out distance, treatAllAsVisible);
                return distance - left;
            }
        }

        /// <summary>
        /// Looks up shapes from FirstIndex to the sheet's last row or column and hands each this
        /// context so it can compare original and current extents. The lookup result is disposed
        /// once its list has been walked.
        /// </summary>
        internal void OnAfterResize()
        {
            int indexToStartChecking = this.FirstIndex;
            var result = this.IsVertical
                ? this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithRows(indexToStartChecking, this.Worksheet.Rows.MaxCount - 1)
                : this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithColumns(indexToStartChecking, this.Worksheet.Columns.MaxCount - 1);

            var shapes = result.Items;
            if (shapes != null)
            {
                for (int i = 0; i < shapes.Count; i++)
                    shapes[i].OnAfterWorksheetElementResize(this);
            }
            result.Dispose();

            // Cells that have comments that are owned by them but positioned on different cells
            // need to be taken care of.
            foreach (var comment in this.Worksheet.CellOwnedComments.Values)
            {
                var bottomRightCellAddr = comment.BottomRightCornerCellInternal;
                // Skips comments whose bottom-right corner cell lies before FirstIndex; each &&
                // pair binds before the ||.
                if (this.IsVertical && bottomRightCellAddr.RowIndex < this.FirstIndex ||
                    !this.IsVertical && bottomRightCellAddr.ColumnIndex < this.FirstIndex)
                {
                    continue;
                }

                comment.OnAfterWorksheetElementResize(this);
            }
        }

        /// <summary>
        /// Uses the same selection of shapes and cell-owned comments as OnAfterResize, tells each
        /// that a resize is coming, and stores the number notified in ShapeCount. The factories
        /// call it right after construction, before the worksheet changes.
        /// </summary>
        internal void OnBeforeResize()
        {
            int shapeCount = 0;
            int indexToStartChecking = this.FirstIndex;

            var result = this.IsVertical
                ? this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithRows(indexToStartChecking, this.Worksheet.Rows.MaxCount - 1)
                : this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithColumns(indexToStartChecking, this.Worksheet.Columns.MaxCount - 1);

            var shapes = result.Items;
            if (shapes != null)
            {
                shapeCount += shapes.Count;
                for (int i = 0; i < shapes.Count; i++)
                    shapes[i].OnBeforeWorksheetElementResize();
            }
            result.Dispose();

            // Cells that have comments that are owned by them but positioned on different cells
            // need to be taken care of.
            foreach (var comment in this.Worksheet.CellOwnedComments.Values)
            {
                var bottomRightCellAddr = comment.BottomRightCornerCellInternal;
                if (this.IsVertical && bottomRightCellAddr.RowIndex < this.FirstIndex ||
                    !this.IsVertical && bottomRightCellAddr.ColumnIndex < this.FirstIndex)
                {
                    continue;
                }

                shapeCount++;
                comment.OnBeforeWorksheetElementResize();
            }

            this.ShapeCount = shapeCount;
        }
        #endregion //Instance Methods

        #endregion //Methods

        #region Properties

        #region ChangedRanges

        /// <summary>
        /// Inclusive ranges of indices this context treats as changed.
        /// </summary>
        public abstract List<IndexRange> ChangedRanges { get; }

        #endregion //ChangedRanges

        #region FirstIndex Property

        public abstract int FirstIndex { get; }

        #endregion //FirstIndex

        #region IsVertical Property

        public bool IsVertical { get; private set; }

        #endregion //IsVertical

        #region LastIndex Property

        public abstract int LastIndex { get; }

        #endregion //LastIndex

        #region ShapeCount

        /// <summary>
        /// Number of shapes and comments notified by OnBeforeResize.
        /// </summary>
        internal int ShapeCount { get; private set; }

        #endregion //ShapeCount

        #region Worksheet Property

        /// <summary>
        /// Becomes null once Close has run.
        /// </summary>
        public Worksheet Worksheet
        {
            get;
            protected set;
        }

        #endregion //Worksheet

        #endregion //Properties
    }

    #region IndexRange Structure

    /// <summary>
    /// Inclusive pair of row or column indices.
    /// </summary>
    internal struct IndexRange
    {
        public readonly int FirstIndex;
        public readonly int LastIndex;

        public IndexRange(int firstIndex, int lastIndex)
        {
            this.FirstIndex = firstIndex;
            this.LastIndex = lastIndex;
        }
    }

    #endregion //IndexRange Structure
}
