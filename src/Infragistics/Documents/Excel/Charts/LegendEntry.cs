/*
 * Defines the legend's stored entry collection, the entries themselves, and a proxy that gathers
 * the names, font and fills for one legend item. LegendEntries is owned by a Legend, and an
 * entry's position in it is the index of the series it stands for in the owning chart. A
 * LegendEntry stores only its own font, font fill and deleted flag, and its resolved members fall
 * back to the legend's defaults and then to chart or theme values. LegendEntryProxy.Create reads
 * those resolved values, either from a stored entry and its series or from one data point, and
 * exposes them through ILegendEntry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Documents.Excel.Charts
{
    #region LegendEntryProxy
    internal class LegendEntryProxy : ILegendEntry
    {
        string[] _names;
        IWorkbookFont _font;
        ChartFillBase _fill;
        ChartFillBase _fontFill;
        ChartFillBase _borderFill;

        private LegendEntryProxy() {}

        /// <summary>
        /// Returns null when the entry has no matching series, for example when the legend has no
        /// chart or the entry's index is past the last series.
        /// </summary>
        public static LegendEntryProxy Create(LegendEntry legendEntry)
        {
            int seriesIndex;
            Series series = legendEntry.GetSeries(out seriesIndex);
            if (series == null)
                return null;

            // When the series has no name the label becomes the one-based series position, so the
            // first series is labelled "1".
            LegendEntryProxy proxy = new LegendEntryProxy();

            // get resolved series name
            if ( series.Name != null )
                proxy._names = series.Name.GetNames();
            else
                proxy._names = new string[1] { (seriesIndex+1).ToString() };
            
            // get font/colors
            proxy._font = legendEntry.FontResolved;
            // The font fill resolves from the entry, then the legend default, then a Dark1 solid
            // fill.
            proxy._fontFill = legendEntry.FontFillResolved;
            // A series without a border leaves the border fill null, whereas the data-point
            // overload falls back to the chart's empty fill.
            proxy._borderFill = series.Border == null ? null : series.Border.FillResolved;

            // Line-type series take their line fill and other series their area fill, both looked
            // up by series index.
            bool isLine =WorksheetChart.IsLineChart(series.ChartType, ChartTypeContext.Series);
            proxy._fill = !isLine ? series.GetResolvedFill(seriesIndex)
                                  : series.GetResolvedLineFill(seriesIndex);

            return proxy;
        }

        /// <summary>
        /// index is the point's position in its series and selects both the X value used as its
        /// label and its resolved fill.
        /// </summary>
        public static LegendEntryProxy Create(DataPoint dataPoint, int index)
        {
            Series series = dataPoint.Series;
            if (series == null)
                return null;

            WorksheetChart worksheetChart = series.Chart;
            LegendEntryProxy proxy = new LegendEntryProxy();

            // name
            object[] xValues = series.XValues == null ? null : series.XValues.GetValues();
            // An index past the end of the X values, or a null X value, falls back to the
            // one-based index: with three X values, index 4 is labelled "5".
            object xValue = xValues != null && index < xValues.Length ? xValues[index] : null;
            string name = xValue == null ? (index + 1).ToString() : xValue.ToString();

            proxy._names = new string[] { name };
            // Per-point entries use the legend's default font and font fill directly; reading
            // DefaultFont creates that font if it does not exist yet.
            proxy._font = worksheetChart.Legend.DefaultFont;
            proxy._fontFill = worksheetChart.Legend.DefaultFontFill;

            // border
            ChartBorder border = dataPoint.BorderResolved;
            // With no resolved border the chart's empty fill is used instead of null.
            proxy._borderFill = border == null ? worksheetChart.EmptyFill : border.FillResolved;
            
            // fill
            proxy._fill = dataPoint.GetResolvedFill(index);
            
            return proxy;
        }

        ChartFillBase ILegendEntry.BorderFill
        {
            get { return _borderFill; }
        }

        ChartFillBase ILegendEntry.Fill
        {
            get { return _fill; }
        }

        ChartFillBase ILegendEntry.FontFill
        {
            get { return _fontFill; }
        }

        IWorkbookFont ILegendEntry.Font
        {
            get { return _font; }
        }

        string[] ILegendEntry.Names
        {
            get { return _names; }
        }
    } 
    #endregion //LegendEntryProxy

    #region LegendEntries Class
    /// <summary>
    /// A container of <see cref="LegendEntry"/> objects for a <see cref="Legend"/> contained within a <see cref="P:Infragistics.Documents.Excel.Charts.WorksheetChart.Legend" />.
    /// </summary>
    public class LegendEntries : ChartObject, System.Collections.Generic.IEnumerable<LegendEntry>
    {
        private System.Collections.Generic.List<LegendEntry> _entries = new System.Collections.Generic.List<LegendEntry>();

        /// <summary>
        /// LegendEntry.Legend casts this owner to Legend and returns null for any other owner type.
        /// </summary>
        internal LegendEntries(IChartObject owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public LegendEntry this[int index]
        {
            get
            {
                return _entries[index];
            }
        }

        internal void Clear()
        {
            _entries.Clear();
        }

        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        public int Count
        {
            get { return _entries.Count; }
        }

        /// <summary>
        /// Checks to see if the specified <see cref="LegendEntry"/> is in the collection.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(LegendEntry item)
        {
            return _entries.Contains(item);
        }

        /// <summary>
        /// Returns an enumerator.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerator<LegendEntry> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the specifed entry within the collection or -1 if it is not in the collection.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(LegendEntry item)
        {
            return _entries.IndexOf(item);
        }

        /// <summary>
        /// Creates an entry owned by this collection; inserting shifts every later entry to the
        /// next series index.
        /// </summary>
        internal LegendEntry Insert(int index)
        {
            LegendEntry item = new LegendEntry(this);
            _entries.Insert(index, item);
            return item;
        }

        /// <summary>
        /// The given entry is re-parented to this collection before it is inserted.
        /// </summary>
        internal void Insert(int index, LegendEntry entry)
        {
            entry.Initialize(this);
            _entries.Insert(index, entry);
        }

        /// <summary>
        /// Every entry after index moves down one position and so maps to the previous series.
        /// </summary>
        internal void RemoveAt(int index)
        {
            _entries.RemoveAt(index);
        }

        /// <summary>
        /// Clears first, so passing null empties the collection; each new entry is re-parented to
        /// this collection and kept in array order.
        /// </summary>
        internal void ReplaceEntries(LegendEntry[] newEntries)
        {
            _entries.Clear();
            if (newEntries != null)
            {
                for (int i = 0; i < newEntries.Length; i++)
                {
                    LegendEntry entry = newEntries[i];
                    entry.Initialize(this);
                    _entries.Add(entry);
                }
            }
        }

        /// <summary>
        /// Returns a new array, so later inserts or removals do not change it.
        /// </summary>
        internal LegendEntry[] ToArray()
        {
            return _entries.ToArray();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _entries.GetEnumerator();
        }
    }
    #endregion //LegendEntries Class

    #region LegendEntry Class

    /// <summary>
    /// Used to access data associated with an entry within a <see cref="Legend"/>.
    /// </summary>
	public class LegendEntry : ChartObject
	{
        internal LegendEntry(IChartObject owner)
            : base(owner)
        {
        }

        #region Constants
        private const int FontFillID = 0;
        private const int IsDeletedID = 1;
        private const int NextID = 2;
        #endregion

        #region Fields

        /// <summary>
        /// Null until Font is read or CreateFont is called with a reachable workbook.
        /// </summary>
        private WorkbookFontProxy _font;
        private ChartFillBase _fontFill;
        private bool _isDeleted;
        #endregion // Fields

        
        /// <summary>
        /// Gets the <see cref="IWorkbookFont"/> or null.
        /// </summary>
        public IWorkbookFont Font
        {
            get
            {
                CreateFont(Workbook);
                return _font;
            }
        }

        /// <summary>
        /// Same lazy pattern as the legend's default font: cached once built, built from this
        /// entry's workbook or wb, and left null with no workbook so a later call can retry.
        /// </summary>
        internal override WorkbookFontProxy CreateFont(Workbook wb)
        {
            if (_font != null)
                return _font;

            var workbook = this.Workbook ?? wb;
            if (workbook == null)
                return null;

            _font = GetWorkbookFont(workbook, true);
            return _font;
        }

        /// <summary>
        /// Merges the entry's own font, possibly null, with the legend's resolved default; with no
        /// legend the second element is null.
        /// </summary>
        internal IWorkbookFont FontResolved
        {
            get
            {
                var legend = this.Legend;
                var legendFont = legend == null ? null : legend.DefaultFontResolved;
                var fonts = new IWorkbookFont[] { _font, legendFont };
                return Utilities.MergeWorkbookFont(fonts, this.Workbook);
            }
        }

        internal WorkbookColorInfo FontColorResolved
        {
            get
            {
                // Dark1 is passed to ResolveFontColor along with the merged font as the theme
                // colour type to fall back on.
                return Utilities.ResolveFontColor(FontResolved, WorkbookThemeColorType.Dark1);
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="ChartFillBase"/> of the font.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When setting this property the value should not have been assigned to any other object that is already owned.
        /// </p>
        /// </remarks>
        public ChartFillBase FontFill
        {
            get
            {
                return _fontFill;
            }
            set
            {
                if (value != _fontFill)
                {
                    if (value != null)
                    {
                        VerifyOwner(value.Owner, Owner);
                        value.Initialize(this);
                    }

                    if (_fontFill != null)
                        _fontFill.Initialize(null);

                    this.SetProperty(this, FontFillID, ref _fontFill, value);
                }
            }
        }

        /// <summary>
        /// Priority is the entry's own fill, then the legend's default font fill, then the chart's
        /// shared Dark1 solid fill, or a new Dark1 solid fill when there is no chart.
        /// </summary>
        internal ChartFillBase FontFillResolved
        {
            get
            {
                var fill = this.FontFill;

                if (fill != null)
                    return fill;

                var legend = this.Legend;
                if (legend != null && legend.DefaultFontFill != null)
                    return legend.DefaultFontFill;

                if (fill == null)
                {
                    var chart = this.Chart;
                    if (chart == null)
                        return new ChartSolidFill(new WorkbookColorInfo(WorkbookThemeColorType.Dark1));
                    else
                        return chart.SolidFill_Dark1;
                }

                return fill;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating if the entry is deleted and should not show in the <see cref="Legend"/>.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (value != _isDeleted)
                {
                    this.SetProperty(this, IsDeletedID, ref _isDeleted, value);
                }
            }
        }

        internal Legend Legend
        {
            get
            {
                // Walks two owner steps, entry to LegendEntries to Legend, and yields null when
                // either step has another type.
                LegendEntries coll = this.Owner as LegendEntries;
                if (coll == null)
                    return null;

                return coll.Owner as Legend;
            }
        }

        /// <summary>
        /// Deletes the legend entry.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never)]
        [Browsable(false)]
        public void Delete()
        {
            // Deleting only sets the flag; the entry stays in the collection, so the entries after
            // it keep their series indices.
            this.IsDeleted = true;
        }

        /// <summary>
        /// Maps the entry to the series at the same position in the chart's series collection.
        /// index stays -1 without a chart or a LegendEntries owner; for a position past the last
        /// series null is returned while index keeps that position, for example 2 for the third
        /// entry of a two-series chart.
        /// </summary>
        internal Series GetSeries(out int index)
        {
            index = -1;

            var owner = this.Owner as LegendEntries;
            var chart = this.Chart;

            if (chart == null || owner == null)
                return null;

            var seriesList = chart.SeriesCollection;

            index = owner.IndexOf(this);
            if (index < 0 || index >= seriesList.Count)
                return null;

            return seriesList[index];
        }

        /// <summary>
        /// True when the entry carries anything beyond defaults: a font with settings of its own, a
        /// font fill, or the deleted flag.
        /// </summary>
        internal bool ShouldSerialize()
        {
            var font = _font;
            if (font == null && _font != null)
                return true;

            if (font != null && font.ShouldSerialize())
                return true;

            if (_fontFill != null)
                return true;

            if (_isDeleted)
                return true;


            return false;
        }

        #region GetChangeInfo
        internal override ChangeInfo GetChangeInfo(int index)
        {
            return _ChangeInfos[index];
        }
        #endregion //GetChangeInfo

        #region ChangeInfo

        /// <summary>
        /// Built once by the static initializer and shared by every LegendEntry; its two slots
        /// match FontFillID and IsDeletedID.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<LegendEntry, TValue> getter, Action<LegendEntry, TValue> setter, Action<LegendEntry, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<LegendEntry, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] arr = new ChangeInfo[NextID];

            // The setter lambdas go through the public properties, so applying a recorded change
            // repeats their equality test and ownership handling.
            arr[FontFillID] = CreateChangeInfo(nameof(FontFill), ExcelChangeAction.ChangingOtherProperty, o => o.FontFill, (o, v) => o.FontFill = v);
            arr[IsDeletedID] = CreateChangeInfo(nameof(IsDeleted), ExcelChangeAction.ChangingOtherProperty, o => o.IsDeleted, (o, v) => o.IsDeleted = v);

            return arr;
        }

        #endregion //ChangeInfo
    }

	#endregion // LegendEntry Class

}
