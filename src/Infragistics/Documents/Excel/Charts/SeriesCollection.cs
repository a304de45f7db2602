/*
 * Keeps an ordered list of chart series and a parallel list of legend entries in step, and records
 * each insertion and removal as an undoable change. Add, Insert, Remove, RemoveAt, Clear and Trim
 * all go through InternalInsert or RemoveAt. These change the list, make the same change in the
 * chart legend at the same index, and then report a ChangeInfo whose undo delegate calls back into
 * the opposite operation. Formula, region and shift queries are forwarded to every series in list
 * order. Helper methods apply one setting across the series, filter them by type and axis group,
 * and compute a cached plot order rank for each series.
 */
namespace Infragistics.Documents.Excel.Charts
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a collection of <see cref="Series"/> 
    /// </summary>
    public class SeriesCollection : ChartObject, IEnumerable<Series>
    {
        #region Member Variables

        /// <summary>
        /// Indexes into the static change info array, where Add and Remove each own one slot.
        /// </summary>
        private const int AddID = 0;
        private const int RemoveID = 1;
        private const int NextID = 2;

        /// <summary>
        /// Backing list. The legend's entries are expected to line up with it index for index,
        /// since insertion and removal touch the legend entry at the same position as the series.
        /// </summary>
        private List<Series> _series = new List<Series>();
        /// <summary>
        /// Shared by all instances and built once by the static constructor.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos;
        /// <summary>
        /// Maps each series to its zero-based rank after sorting by plot order. It stays null until
        /// GetResolvedPlotOrder or ResolvePlotOrder first builds it.
        /// </summary>
        private Dictionary<Series, uint> _resolvedPlotOrders;

        #endregion // Member Variables

        #region Static

        static SeriesCollection()
        {
            _ChangeInfos = CreateChangeInfos();
        }

        /// <summary>
        /// Wraps the generic ChangeInfo constructor so each entry defaults to undoable,
        /// transactional and requiring FormatCells permission. setterCore stays null unless one is
        /// passed.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType,
            Func<CollectionChangeContext, TValue> getter, Action<CollectionChangeContext, TValue> setter,
            Action<CollectionChangeContext, TValue> setterCore = null,
            bool isUndoable = true,
            bool isTransactional = true,
            WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {

            return new ChangeInfo<CollectionChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
        }

        /// <summary>
        /// Create the change infos of the collection
        /// </summary>
        private static ChangeInfo[] CreateChangeInfos()
        {
            // Both entries read the affected series from the context and undo by running the
            // opposite collection operation. Undoing an add removes the series, and undoing a
            // remove puts it back.
            ChangeInfo[] changeInfos = new ChangeInfo[2];
            ChangeInfo.PopulateArray(changeInfos, AddID, CreateChangeInfo<Series>("Add", ExcelChangeAction.ChartModify,
            delegate (CollectionChangeContext d) { return d._series; },
            delegate (CollectionChangeContext d, Series v) { UndoAdd(d, v); }));
            ChangeInfo.PopulateArray(changeInfos, RemoveID, CreateChangeInfo<Series>("Remove", ExcelChangeAction.ChartModify,
            delegate (CollectionChangeContext d) { return d._series; },
            delegate (CollectionChangeContext d, Series v) { UndoRemove(d, v); }));
            return changeInfos;
        }

        /// <summary>
        /// Undoes an add by looking the recorded series up again rather than trusting its old
        /// index, since later edits may have moved it. If the series is no longer present, nothing
        /// happens. The removal goes through RemoveAt, so it is itself recorded as a Remove change.
        /// </summary>
        private static void UndoAdd(CollectionChangeContext context, Series oldSeries)
        {
            var index = context._collection.IndexOf(context._series);
            if (index >= 0)
            {
                context._collection.RemoveAt(index);
            }
        }

        /// <summary>
        /// Undoes a remove by reinserting the same Series object at its recorded index together
        /// with the legend entry it had, so the legend gets back its earlier entry instead of a
        /// fresh one.
        /// </summary>
        private static void UndoRemove(CollectionChangeContext context, Series oldSeries)
        {
            Series newSeries = context._series;

            context._collection.InternalInsert(context._index, newSeries, notify: true, legendEntry: context._legendEntry);
        }

        #endregion // Static

        #region Constructor

        internal SeriesCollection(IChartObject owner)
            : base(owner)
        {
        }

        #endregion // Constructor

        #region Base class overrides

        /// <summary>
        /// Forwards the callback to each series in list order.
        /// </summary>
        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            for (int i = 0; i < _series.Count; i++)
            {
                _series[i].IterateFormulasImpl(callback);
            }
        }

        /// <summary>
        /// Stops and returns true at the first series that references anything in the region; an
        /// empty collection gives false.
        /// </summary>
        internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            for (int i = 0; i < _series.Count; i++)
            {
                Series series = _series[i];

                bool isReferencingSomething = series.IsReferencingAnythingInRegionImpl(ws, region);
                if (isReferencingSomething)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lets each series adjust its own references for the cell shift, in list order.
        /// </summary>
        internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            for (int i = 0; i < _series.Count; i++)
            {
                Series series = _series[i];
                series.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
            }
        }

        internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
        {
            for (int i = 0; i < _series.Count; i++)
            {
                Series series = _series[i];

                series.VerifyFormulasImpl(removedWorksheet);

                // A series is dropped only when its Values formula sits on the removed worksheet.
                // A series with no Values, or with a null formula, is kept.
                SingleTargetFormula formula = series.Values == null ? null : series.Values._formula;

                if (formula != null && formula.Sheet == removedWorksheet)
                {
                    _series.RemoveAt(i);
                    // Steps back so the element that slid into slot i is checked on the next pass.
                    // For example, removing index 1 of 4 moves the old index 2 into slot 1.
                    i--;
                }
            }
        }

        /// <summary>
        /// Makes the legend entry count equal the series count. Missing entries are inserted at the
        /// end and extras are removed from the end, so with 3 series and 5 entries the last two
        /// entries go. Returns at once when the chart has no legend.
        /// </summary>
        internal void SynchonizeLegendEntries()
        {
            Legend legend = this.Chart.Legend;
            if (legend == null)
            {
                return;
            }
            Infragistics.Documents.Excel.Charts.LegendEntries legendEntries = legend.LegendEntries;
            int count = this.Count;
            for (int i = 0; i < count; i++)
            {
                // Insert only runs once i reaches the current entry count, so each insert appends
                // and existing entries keep their positions.
                if (i >= legendEntries.Count)
                {
                    legendEntries.Insert(i);
                }
            }
            while (legendEntries.Count > count)
            {
                legendEntries.RemoveAt(legendEntries.Count - 1);
            }
        }
        #endregion // Base class overrides

        #region Indexer

        /// <summary>
        /// Gets the <see cref="Series"/> with the specified index.
        /// </summary>
        public Series this[int index]
        {
            // An index outside the list throws from the underlying List.
            get { return _series[index]; }
        }

        #endregion // Indexer
        #region Public Interface

        #region Collection Members

        /// <summary>
        /// Gets the number of <see cref="Series"/> in the <see cref="SeriesCollection"/>
        /// </summary>
        public int Count
        {
            get { return _series.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="SeriesCollection"/> is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            // True only when the collection belongs to a workbook that does not support charts.
            // With no workbook the collection is writable.
            get { return this.Workbook != null && !this.Workbook.AreChartsSupported; }
        }

        /// <summary>
        /// Appends a new <see cref="Series"/> to the end of the <see cref="SeriesCollection"/>
        /// </summary>
        /// <returns>The appended <see cref="Series"/></returns>
        public Series Add()
        {
            // Insert() will handle calling VerifyIsMutable() and doing the proper transactional change to ensure 
            // the legend is updated to match the series collection
            return this.Insert(_series.Count);
        }

        /// <summary>
        /// Removes all series from the <see cref="SeriesCollection"/>
        /// </summary>
        public void Clear()
        {
            this.VerifyIsMutable();

            // Wrap the multiple removal in a transaction if it has more than one series.
            object seriesTransaction = _series.Count > 1 ? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify) : null;

            // Removing from the last index down keeps the remaining indexes valid. Each removal is
            // recorded separately, inside the transaction when one was opened.
            for (int i = this._series.Count - 1; i >= 0; i--)
            {
                this.RemoveAt(i);
            }

            this.OnTransactionalChangeEnd(seriesTransaction);
        }

        /// <summary>
        /// Determines whether the <see cref="SeriesCollection"/> contains the specified <see cref="Series"/>
        /// </summary>
        /// <param name="item">The <see cref="Series"/> to locate</param>
        /// <returns>True if found, else false</returns>
        public bool Contains(Series item)
        {
            // Lookup uses the list's equality test on the Series object.
            return _series.Contains(item);
        }

        /// <summary>
        /// Gets an enumerator for iterating the <see cref="Series"/>s in the <see cref="SeriesCollection"/>
        /// </summary>
        /// <returns>An enumerator used to iterate through the <see cref="SeriesCollection"/></returns>
        public IEnumerator<Series> GetEnumerator()
        {
            return _series.GetEnumerator();
        }

        /// <summary>
        /// Searches for the specified <see cref="Series"/> and returns the zero-based index of the first occurance in the <see cref="SeriesCollection"/>
        /// </summary>
        /// <param name="item">The <see cref="Series"/> to locate</param>
        /// <returns>The index, else -1</returns>
        public int IndexOf(Series item)
        {
            return _series.IndexOf(item);
        }

        /// <summary>
        /// Inserts a new <see cref="Series"/> to the <see cref="SeriesCollection"/>
        /// </summary>
        /// <param name="index">The index at which to insert the <see cref="Series"/></param>
        /// <returns>The newly inserted <see cref="Series"/></returns>
        public Series Insert(int index)
        {
            this.VerifyIsMutable();

            // The new series is created with this collection as its owner before it enters the
            // list.
            Series newSeries = new Series(this);
            this.InternalInsert(insertAtIndex: index, series: newSeries);

            return newSeries;
        }

        /// <summary>
        /// Shared insertion path for Insert and for undoing a removal. It puts the series in the
        /// list, then mirrors it in the legend at the same index: it creates a fresh entry when
        /// none is supplied, or reinserts the supplied one. When there is no workbook, the workbook
        /// is loading, or this object is initializing, it returns before recording a change and
        /// before raising the property change notice.
        /// </summary>
        private void InternalInsert(int insertAtIndex, Series series, bool notify = true, LegendEntry legendEntry = null)
        {
            this._series.Insert(insertAtIndex, series);

            Legend parentLegend = this.Chart.Legend;

            if (legendEntry == null)
            {
                if (parentLegend != null)
                {
                    legendEntry = parentLegend.LegendEntries.Insert(insertAtIndex);
                }

            }
            else
            {
                if (parentLegend != null)
                {
                    parentLegend.LegendEntries.Insert(insertAtIndex, legendEntry);
                }
            }


            Workbook wb = ((IWorkbookProvider)this).Workbook;

            if (wb == null || wb.IsLoading || this.IsInitializing)
            {
                return;
            }

            ChangeInfo ci = _ChangeInfos[AddID];
            // The context carries the series, legend entry and index so that undoing the add can
            // find the series again.
            CollectionChangeContext context = new CollectionChangeContext(this, series, legendEntry, insertAtIndex);

            Sheet sheet = ((ISheetProvider)this).Sheet;
            // When the token comes back null, no after-change call is made, but the change is
            // still processed.
            object token = ci.OnBeforeChange(wb, sheet, ci.Name);

            ci.OnChangeProcessed(context, null, series);

            if (token != null)
            {
                ci.OnAfterChange(wb, token);
            }

            ((IChartObject)this).OnPropertyChanged();
        }

        /// <summary>
        /// Removes the first occurance of a specific <see cref="Series"/> from the <see cref="SeriesCollection"/>
        /// </summary>
        /// <param name="item">The <see cref="Series"/> to remove</param>
        /// <returns>True if <paramref name="item"/> was successfully removed</returns>
        public bool Remove(Series item)
        {
            // Only the first match is removed. When the series is absent, it returns false without
            // checking whether the collection can be changed.
            int index = this.IndexOf(item);
            if (index >= 0)
            {
                this.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the <see cref="Series"/> at a given index
        /// </summary>
        /// <param name="index">The index of the <see cref="Series"/> to remove</param>
        public void RemoveAt(int index)
        {
            this.VerifyIsMutable();

            // The series and its legend entry are captured before removal so that undo can
            // reinsert the same objects at the same index. The legend entry is read at the series
            // index, which relies on the two lists being aligned.
            Series series = this._series[index];
            LegendEntry legendEntry = null;
            Legend legend = this.Chart.Legend;
            if (legend != null)
            {
                legendEntry = legend.LegendEntries[index];
            }

            Workbook wb = ((IWorkbookProvider)this).Workbook;
            Sheet sheet = ((ISheetProvider)this).Sheet;

            ChangeInfo ci = _ChangeInfos[RemoveID];
            CollectionChangeContext context = new CollectionChangeContext(this, series, legendEntry, index);
            // The token is requested before the list changes, under the same checks for no
            // workbook, loading and initializing that guard the recording after the removal.
            object token = (wb != null && !wb.IsLoading && !IsInitializing) ? ci.OnBeforeChange(wb, sheet, ci.Name) : null;

            this._series.RemoveAt(index);
            if (legend != null)
            {
                legend.LegendEntries.RemoveAt(index);
            }

            if (wb != null && !wb.IsLoading && !this.IsInitializing)
            {
                ci.OnChangeProcessed(context, null, series);

                if (token != null)
                {
                    ci.OnAfterChange(wb, token);
                }
            }

            ((IChartObject)this).OnPropertyChanged();
        }

        #endregion // Collection Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _series.GetEnumerator();
        }

        #endregion // IEnumerable Members

        #endregion // Public Interface

        #region Internal Methods

        /// <summary>
        /// Shrinks the collection to count series by removing from the end, each removal going
        /// through RemoveAt. With 5 series and count 2, it removes indexes 4, 3 and 2. A count at
        /// or above the current size removes nothing.
        /// </summary>
        internal void Trim(int count)
        {
            if (count == this.Count)
            {
                // Already the right size, no need to trim
                return;
            }

            for (int i = this.Count - 1; i >= count; i--)
            {
                this.RemoveAt(i);
            }
        }

        /// <summary>
        /// Sets Explosion to 10 when exploded is true and to 0 otherwise. Without overwrite, only
        /// series whose exploded state differs are touched, so a series already at 25 stays at 25
        /// when exploded is true. With overwrite, every series is reset to 10 or 0.
        /// </summary>
        internal void SetPieExplosion(bool exploded, bool overwrite = false)
        {
            foreach (Series s in this)
            {
                bool currentExploded = s.Explosion > 0;

                if (overwrite || exploded != currentExploded)
                {
                    s.Explosion = exploded ? 10 : 0;
                }
            }
        }

        internal void SetMarkerStyle(MarkerStyle value)
        {
            foreach (Series s in this)
            {
                s.MarkerStyle = value;
            }
        }

        /// <summary>
        /// Only series whose type equals oldValue change; series of any other type keep theirs.
        /// </summary>
        internal void SetChartType(ChartType oldValue, ChartType newValue)
        {
            foreach (Series s in this)
            {
                if (s.ChartType == oldValue)
                {
                    s.ChartType = newValue;
                }
            }
        }

        /// <summary>
        /// Each series gets its own new ChartLine, but all of them share the single fill object
        /// passed in.
        /// </summary>
        internal void SetLineFill(ChartFillBase fill)
        {
            foreach (Series s in this)
            {
                s.Line = new ChartLine { Fill = fill };
            }
        }

        #endregion //Internal Methods

        /// <summary>
        /// Snapshot of one add or remove: the collection, the series, its legend entry and its
        /// index at the time of the change. The undo delegates use these to reverse the change, and
        /// Source reports the owning chart.
        /// </summary>
        private struct CollectionChangeContext : IChangeInfoContext
        {
            internal readonly int _index;
            internal readonly SeriesCollection _collection;
            internal readonly Series _series;
            internal readonly LegendEntry _legendEntry;

            #region Constructor

            internal CollectionChangeContext(SeriesCollection collection, Series series, LegendEntry legendEntry, int index)
            {
                _collection = collection;
                _series = series;
                _legendEntry = legendEntry;
                _index = index;
            }

            #endregion // Constructor

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return _collection.Workbook; }
            }

            public Sheet Sheet
            {
                get { return _collection.Sheet; }
            }

            public object Source
            {
                get { return _collection.Chart; }
            }

            #endregion
        }

        /// <summary>
        /// Sort record that pairs a series with its list position and its stored plot order.
        /// </summary>
        private class PlotOrderSortItem
        {
            public Series Series { get; set; }
            public int Index { get; set; }
            public int PlotOrder { get; set; }
        }

        /// <summary>
        /// Orders by an effective key: the stored plot order when it is positive, otherwise the
        /// list index. For index 0 with plot order 0, index 1 with plot order 5 and index 2 with
        /// plot order 0, the keys are 0, 5 and 2, giving the order 0, 2, 1. Equal keys compare as
        /// 0, and List.Sort is not stable, so tied series may come out in either order.
        /// </summary>
        private class PlotOrderSortComparer : System.Collections.Generic.IComparer<PlotOrderSortItem>
        {
            public int Compare(PlotOrderSortItem x, PlotOrderSortItem y)
            {
                if (x == null || y == null || x == y)
                {
                    return 0;
                }

                int xPlotOrder = x.PlotOrder > 0 ? x.PlotOrder : x.Index;
                int yPlotOrder = y.PlotOrder > 0 ? y.PlotOrder : y.Index;

                if (xPlotOrder < yPlotOrder)
                {
                    return -1;
                }

                if (xPlotOrder > yPlotOrder)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Rebuilds the rank map: series are sorted with PlotOrderSortComparer, and each gets its
        /// zero-based position in the sorted list. In the comparer's example, the series at index 2
        /// gets rank 1 and the one at index 1 gets rank 2. Dictionary.Add throws if the same Series
        /// instance appears twice in the list.
        /// </summary>
        internal void ResolvePlotOrder()
        {
            List<PlotOrderSortItem> items = new List<PlotOrderSortItem>();
            for (int i = 0; i < this.Count; i++)
            {
                Series series = this[i];
                items.Add(new PlotOrderSortItem
                {
                    Series = series,
                    Index = i,
                    PlotOrder = series.PlotOrder,
                });
            }

            items.Sort(new PlotOrderSortComparer());

            _resolvedPlotOrders = new Dictionary<Series, uint>();

            for (int i = 0; i < items.Count; i++)
            {
                PlotOrderSortItem resolvedPlotOrder = items[i];
                _resolvedPlotOrders.Add(resolvedPlotOrder.Series, (uint)i);
            }
        }

        /// <summary>
        /// Builds the rank map on first use and reuses it on later calls until ResolvePlotOrder
        /// runs again. Returns null for a series that was not in the collection when the map was
        /// built.
        /// </summary>
        internal uint? GetResolvedPlotOrder(Series series)
        {
            if (_resolvedPlotOrders == null)
            {
                this.ResolvePlotOrder();
            }

            uint result = 0;
            if (_resolvedPlotOrders.TryGetValue(series, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Scans until the first series of the given type; an empty collection gives false.
        /// </summary>
        internal bool HasSeriesOfType(SeriesType seriesType)
        {
            foreach (Series series in this)
            {
                if (series.Type == seriesType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as one series is on the primary axis group; false for an empty collection.
        /// </summary>
        internal bool HasSeriesOnPrimaryAxis
        {
            get
            {
                foreach (Series series in this)
                {
                    if (series.AxisGroup == AxisGroup.Primary)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True as soon as one series is on the secondary axis group; false for an empty
        /// collection.
        /// </summary>
        internal bool UsesSecondaryAxes
        {
            get
            {
                foreach (Series series in this)
                {
                    if (series.AxisGroup == AxisGroup.Secondary)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A null seriesType or axisGroup turns that test off, so Filter(null, null) returns every
        /// series except the one equal to excluded. Results keep collection order.
        /// </summary>
        internal List<Series> Filter(SeriesType? seriesType, AxisGroup? axisGroup, Series excluded = null)
        {
            List<Series> result = new List<Series>();
            foreach (Series series in this)
            {
                if (series == excluded)
                    continue;

                if (seriesType.HasValue)
                {
                    if (seriesType.Value != series.Type)
                        continue;
                }

                if (axisGroup.HasValue)
                {
                    if (axisGroup.Value != series.AxisGroup)
                        continue;
                }

                result.Add(series);
            }
            return result;
        }

        /// <summary>
        /// Sets primary or secondary when at least one series whose chart type has axes sits on
        /// that group. Series whose type has no axes are ignored, and both flags stay false for an
        /// empty collection.
        /// </summary>
        internal void GetReferencedAxes(out bool primary, out bool secondary)
        {
            primary = false;
            secondary = false;

            foreach (Series series in this)
            {
                if (WorksheetChart.HasAxes(series.ChartType))
                {
                    switch (series.AxisGroup)
                    {
                        case AxisGroup.Primary:
                            primary = true;
                            break;
                        case AxisGroup.Secondary:
                            secondary = true;
                            break;
                    }
                }
            }
        }
    }
}
