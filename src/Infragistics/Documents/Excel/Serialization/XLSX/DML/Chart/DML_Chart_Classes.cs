/*
 * Holds the object model for several DrawingML chart elements (radar and stock charts, line
 * series, up/down bars, 3D line charts and the grouping element), built up while a chart part is
 * read. The reader fills each object by calling SetProperty with an element id and a parsed child:
 * children that can repeat are appended to a list, and the rest replace the current value. Ids a
 * class does not handle itself are passed on to a lazily created shared-properties group when that
 * group reports it knows them, and are otherwise ignored. The explicit IChart and ISeries members
 * then expose the filled model to chart loading: which ChartType a chart or series maps to, its
 * series, gaps, vary-colors flag and axis ids. Charts without a given feature return null or false
 * from the matching member instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using System.Xml.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_RadarChart - Radar Chart
    /// <summary>
    /// Model of a radar chart element; it has no shared group, so series, axis ids and options are
    /// stored directly on the instance.
    /// </summary>
    internal class CT_RadarChart : ISupportSetProperty, IChart
    {
        private CT_RadarStyle radarStyleField;

        private CT_Boolean varyColorsField;

        /// <summary>
        /// Holds the radar series in the order the reader supplied them; IChart.GetSeries wraps
        /// this list.
        /// </summary>
        private List<CT_RadarSer> serField;
        
        private CT_DLbls dLblsField;

        /// <summary>
        /// Axis ids referenced by this chart, appended one per element read; exposed unchanged
        /// through IChart.AxisIds.
        /// </summary>
        private List<CT_UnsignedInt> axIdField;
        
        /// <summary>
        /// Assigned a CT_ExtensionList by SetProperty; CT_ExtensionList is assignable to this
        /// List&lt;CT_Extension&gt; property.
        /// </summary>
        private List<CT_Extension> extLstField;

        public CT_RadarChart()
        {
        }

        public CT_RadarStyle RadarStyle
        {
            get
            {
                return this.radarStyleField;
            }
            set
            {
                this.radarStyleField = value;
            }
        }
        
        public CT_Boolean VaryColors
        {
            get
            {
                return this.varyColorsField;
            }
            set
            {
                this.varyColorsField = value;
            }
        }

        public List<CT_RadarSer> Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        
        public CT_DLbls DLbls
        {
            get
            {
                return this.dLblsField;
            }
            set
            {
                this.dLblsField = value;
            }
        }

        public List<CT_UnsignedInt> AxId
        {
            get
            {
                return this.axIdField;
            }
            set
            {
                this.axIdField = value;
            }
        }

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }


        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids not listed here fall through the switch, so that child is dropped without error.
            switch (propId)
            {
                // AxId and Ser append to their lists, so each repeated element adds one entry; the
                // other cases overwrite any earlier value.
                case ElementPropertyIds.AxId: { this.AxId.Add(value as CT_UnsignedInt); break; }
                case ElementPropertyIds.DLbls: { this.DLbls = value as CT_DLbls; break; }
                case ElementPropertyIds.ExtLst: { this.ExtLst = value as CT_ExtensionList; break; }
                case ElementPropertyIds.RadarStyle: { this.RadarStyle = value as CT_RadarStyle; break; }
                case ElementPropertyIds.Ser: { this.Ser.Add(value as CT_RadarSer); break; }
                case ElementPropertyIds.VaryColors: { this.VaryColors = value as CT_Boolean; break; }                
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            // Returns the runtime class name, such as CT_RadarChart, for display while debugging.
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        /// <summary>
        /// Chooses the chart type from the chart-level radar style, then lets the series' marker
        /// setting switch between the plain and marker variants.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // A missing radarStyle element is treated as the standard style.
            ST_RadarStyle s = this.RadarStyle == null ? ST_RadarStyle.standard : this.RadarStyle.Val;

            ChartType result = ChartType.Radar;

            // The marker and filled styles map to their own types; every other style keeps the
            // Radar value set above.
            switch (s)
            {
                default:
                    {
                        break;
                    }
                case ST_RadarStyle.marker:
                    {
                        result = ChartType.RadarMarkers;

                        break;
                    }
                case ST_RadarStyle.filled:
                    {
                        result = ChartType.RadarFilled;
                        break;
                    }
            }

            // The series override only applies when a series is passed in, and it never changes
            // RadarFilled.
            if (ser != null)
            {
                bool? hasMarker = null;
                // Both a missing marker element and a marker with no symbol leave hasMarker null,
                // and then the style-based result stands.
                CT_MarkerStyle markerStyle = ser.CT_Marker == null ? null : ser.CT_Marker.Symbol;
                if (markerStyle != null)
                    hasMarker = markerStyle.Val != ST_MarkerStyle.none;
                // For example, with a standard style (Radar) and a series whose symbol is anything
                // other than none, the result becomes RadarMarkers; with a marker style and symbol
                // none it drops back to Radar.
                if (hasMarker != null)
                    switch (result)
                    {
                        case ChartType.Radar:
                            {
                                if (hasMarker == true)
                                    result = ChartType.RadarMarkers;
                                break;
                            }
                        case ChartType.RadarMarkers:
                            {
                                if (hasMarker == false)
                                    result = ChartType.Radar;
                                break;
                            }
                    }
            }

            return result;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Radar; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        /// <summary>
        /// Converts the typed series list into ISeries entries so callers can handle every chart
        /// kind the same way.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Ser);
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            return null;
        }

        int? IChart.GetOverlap()
        {
            return null;
        }

        /// <summary>
        /// Returns null when varyColors is absent; otherwise CT_Boolean is converted to bool? by
        /// its own conversion.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            if (this.VaryColors == null) return null;
            return this.VaryColors;
        }

        /// <summary>
        /// Radar charts carry no gap settings, so both outputs are always null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }
        
        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }
    }
    #endregion //CT_RadarChart

    #region CT_StockChart
    /// <summary>
    /// Model of a stock chart element; its series are line series, and a volume bar chart, if
    /// present, lives beside it in the plot area.
    /// </summary>
    internal class CT_StockChart : ISupportSetProperty, IChart
    {
        private List<CT_LineSer> serField;

        private CT_DLbls dLblsField;

        private CT_ChartLines dropLinesField;

        private CT_ChartLines hiLowLinesField;

        private CT_UpDownBars upDownBarsField;

        private List<CT_UnsignedInt> axIdField;

        private List<CT_Extension> extLstField;

        public CT_StockChart()
        {
        }

        public List<CT_LineSer> Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }

        public CT_DLbls DLbls
        {
            get
            {
                return this.dLblsField;
            }
            set
            {
                this.dLblsField = value;
            }
        }

        /// <summary>
        /// Drop lines and high-low lines are both stored as CT_ChartLines and are told apart only
        /// by the id that set them.
        /// </summary>
        public CT_ChartLines DropLines
        {
            get
            {
                return this.dropLinesField;
            }
            set
            {
                this.dropLinesField = value;
            }
        }

        public CT_ChartLines HiLowLines
        {
            get
            {
                return this.hiLowLinesField;
            }
            set
            {
                this.hiLowLinesField = value;
            }
        }

        /// <summary>
        /// Up/down bar settings between the first and last series, or null when the element was not
        /// read.
        /// </summary>
        public CT_UpDownBars UpDownBars
        {
            get
            {
                return this.upDownBarsField;
            }
            set
            {
                this.upDownBarsField = value;
            }
        }

        public List<CT_UnsignedInt> AxId
        {
            get
            {
                return this.axIdField;
            }
            set
            {
                this.axIdField = value;
            }
        }

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Like the radar chart, list-valued ids append while the others replace; ids not
            // listed here are ignored.
            switch (propId)
            {
                case ElementPropertyIds.AxId: { this.AxId.Add(value as CT_UnsignedInt); break; }
                case ElementPropertyIds.DLbls: { this.DLbls = value as CT_DLbls; break; }
                case ElementPropertyIds.DropLines: { this.DropLines = value as CT_ChartLines; break; }
                case ElementPropertyIds.ExtLst: { this.ExtLst = value as CT_ExtensionList; break; }
                case ElementPropertyIds.HiLowLines: { this.HiLowLines = value as CT_ChartLines; break; }
                case ElementPropertyIds.Ser: { this.Ser.Add(value as CT_LineSer); break; }
                case ElementPropertyIds.UpDownBars: { this.UpDownBars = value as CT_UpDownBars; break; }
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }


        /// <summary>
        /// Derives the stock subtype from how many series take part: the line series here, plus one
        /// when a bar chart in the same plot area has at least one series, which counts as the
        /// volume series.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // Ser must be non-null here, because Count is read before any check.
            var seriesCount = this.Ser.Count;
            // With a null chartSpace the bar chart is never looked up, so only the HLC and OHLC
            // variants can be returned.
            CT_BarChart barChart = chartSpace == null ? null : chartSpace.Chart.PlotArea.BarChart;
            if (barChart != null)
            {
                // Only the first bar series is checked, and it adds at most one to the count,
                // however many bar series there are.
                CT_BarSer barSer = barChart.Group.Ser.Count <= 0 ? null : barChart.Group.Ser[0];
                if (barSer != null)
                    seriesCount++;
                // When a bar chart is present, 3 line series plus 1 volume series gives 4 and
                // StockVHLC; any other count, such as 4 + 1 = 5, gives StockVOHLC. This includes a
                // bar chart with no series, which leaves the count unchanged.
                if(seriesCount == 4)
                    return ChartType.StockVHLC;
                return ChartType.StockVOHLC;
            }
            // Without a bar chart, exactly 3 series means high-low-close; any other count,
            // including 4, is treated as open-high-low-close.
            if (seriesCount == 3)
                return ChartType.StockHLC;
            return ChartType.StockOHLC;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Line; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Ser);
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            return null;
        }

        int? IChart.GetOverlap()
        {
            return null;
        }

        bool? IChart.GetVaryColors()
        {
            return null;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }
    }
    #endregion //CT_StockChart

    #region CT_LineSer
    /// <summary>
    /// Model of a line series, used both by line-style charts and as the series type of stock
    /// charts; fields shared by all series kinds go through Group.
    /// </summary>
    internal class CT_LineSer : ISupportSetProperty, ISeries
    {
        private CT_Marker_Chart markerField;

        private List<CT_DPt> dPtField;

        private CT_DLbls dLblsField;

        private List<CT_Trendline> trendlineField;

        private CT_ErrBars errBarsField;

        private CT_AxDataSource catField;

        private CT_NumDataSource valField;

        private CT_Boolean smoothField;

        private List<CT_Extension> extLstField;

        /// <summary>
        /// Created on first access to Group, so reading Group never returns null.
        /// </summary>
        private EG_SerShared _group;

        public CT_LineSer()
        {
        }

        public CT_Marker_Chart Marker
        {
            get
            {
                return this.markerField;
            }
            set
            {
                this.markerField = value;
            }
        }

        public List<CT_DPt> DPt
        {
            get
            {
                return this.dPtField;
            }
            set
            {
                this.dPtField = value;
            }
        }

        public CT_DLbls DLbls
        {
            get
            {
                return this.dLblsField;
            }
            set
            {
                this.dLblsField = value;
            }
        }

        public List<CT_Trendline> Trendline
        {
            get
            {
                return this.trendlineField;
            }
            set
            {
                this.trendlineField = value;
            }
        }

        public CT_ErrBars ErrBars
        {
            get
            {
                return this.errBarsField;
            }
            set
            {
                this.errBarsField = value;
            }
        }

        public CT_AxDataSource Cat
        {
            get
            {
                return this.catField;
            }
            set
            {
                this.catField = value;
            }
        }

        public CT_NumDataSource Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }

        public CT_Boolean Smooth
        {
            get
            {
                return this.smoothField;
            }
            set
            {
                this.smoothField = value;
            }
        }

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Has no setter: callers fill the shared fields through SetProperty's default branch or by
        /// reaching into the returned instance.
        /// </summary>
        public EG_SerShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_SerShared();
                return this._group;
            }
        }

        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids handled here take precedence; anything else is offered to the shared group.
            switch (propId)
            {
                case ElementPropertyIds.Cat: { this.Cat = value as CT_AxDataSource; break; }
                case ElementPropertyIds.DLbls: { this.DLbls = value as CT_DLbls; break; }
                case ElementPropertyIds.DPt: { this.DPt.Add(value as CT_DPt); break; }
                case ElementPropertyIds.ErrBars: { this.ErrBars = value as CT_ErrBars; break; }
                case ElementPropertyIds.ExtLst: { this.ExtLst = value as CT_ExtensionList; break; }
                case ElementPropertyIds.Marker: { this.Marker = value as CT_Marker_Chart; break; }
                case ElementPropertyIds.Smooth: { this.Smooth = value as CT_Boolean; break; }
                case ElementPropertyIds.Trendline: { this.Trendline.Add(value as CT_Trendline); break; }
                case ElementPropertyIds.Val: { this.Val = value as CT_NumDataSource; break; }
                // Ids that neither this class nor the shared group claims are ignored. HasProperty
                // is checked first so the group only receives ids it declares.
                default:
                    {
                        if (this.Group.HasProperty(propId))
                        {
                            this.Group.SetProperty(propId, value);
                            return;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        /// <summary>
        /// Chart that owns this series; it is set from outside and is needed by GetSeriesChartType
        /// for combo charts.
        /// </summary>
        internal IChart ParentChart { get; set; }

        IChart ISeries.Chart
        {
            get
            {
                return this.ParentChart;
            }
        }

        SeriesType ISeries.SeriesType
        {
            get { return SeriesType.Line; }
        }

        EG_SerShared ISeries.SharedProps
        {
            get
            {
                return this.Group;
            }
        }

        /// <summary>
        /// Line series have no bubble sizes, so this always returns null.
        /// </summary>
        SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars
        {
            // Both branches of the conditional yield ErrBars, so this returns the stored error
            // bars or null.
            get { return this.ErrBars == null ? null : this.ErrBars; }
        }

        bool ISeries.InvertIfNegativeValue
        {
            get { return false; }
        }

        CT_NumDataSource ISeries.CT_NumDataSource
        {
            get { return this.Val; }
        }

        CT_AxDataSource ISeries.CT_AxDataSource
        {
            get { return this.Cat; }
        }

        CT_Marker_Chart ISeries.CT_Marker
        {
            get { return this.Marker; }
        }

        CT_PictureOptions ISeries.CT_PictureOptions
        {
            get { return null; }
        }

        CT_UnsignedInt ISeries.GetExplosion()
        {
            return null;
        }

        CT_Boolean ISeries.GetSmooth()
        {
            return this.Smooth;
        }

        /// <summary>
        /// Casts the shared idx value to int; this needs Group.Idx to be set, otherwise it throws a
        /// null reference exception.
        /// </summary>
        int ISeries.Index
        {
            get { return (int)this.Group.Idx.Val; }
        }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return this.Trendline;
        }

        /// <summary>
        /// The data-labels range extension is looked up in this series' extension list, which
        /// SetProperty stores as a CT_ExtensionList, and it is returned through the out parameter
        /// next to the plain labels.
        /// </summary>
        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            // The cast to CT_ExtensionList only succeeds when ExtLst holds that type or null,
            // which is what SetProperty assigns.
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill
        {
            get { return DMLChartUtils.IsExplicitlyNoFill(this.Group); }
        }

        bool ISeries.IsBubble3D
        {
            // no 3D bubble in line series
            get { return false; }
        }

        /// <summary>
        /// Works out the chart type that applies to this one series, given the type chosen for the
        /// whole chart.
        /// </summary>
        ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
        {
            // In a combo chart the parent is asked again for this specific series. No chartSpace
            // is passed, so a stock parent answers with HLC or OHLC only.
            if (parentChartType == ChartType.Combo)
            {
                return ParentChart.GetChartType(null, this);
            }

            // Stock series keep the stock subtype of the chart instead of becoming plain line
            // types.
            if (WorksheetChart.IsStockChart(parentChartType))
            {
                return parentChartType;
            }

            // For parent types that allow per-series types, the series kind passed in decides the
            // result.
            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
            {
                return WorksheetChart.ToChartType(seriesType);
            }

            // Any other parent type applies to this series unchanged.
            return parentChartType;
        }
    }
    #endregion //CT_LineSer

    #region CT_UpDownBars
    /// <summary>
    /// Model of the up/down bars element of a stock chart: a gap width and separate formatting for
    /// rising and falling bars.
    /// </summary>
    internal class CT_UpDownBars : ISupportSetProperty
    {
        /// <summary>
        /// Gap between the bars, read from the gapWidth element; it stays null when that element is
        /// absent.
        /// </summary>
        private CT_GapAmount gapWidthField;

        private CT_UpDownBar upBarsField;

        private CT_UpDownBar downBarsField;

        private List<CT_Extension> extLstField;

        public CT_UpDownBars()
        {
        }

        public CT_GapAmount GapWidth
        {
            get
            {
                return this.gapWidthField;
            }
            set
            {
                this.gapWidthField = value;
            }
        }

        public CT_UpDownBar UpBars
        {
            get
            {
                return this.upBarsField;
            }
            set
            {
                this.upBarsField = value;
            }
        }

        public CT_UpDownBar DownBars
        {
            get
            {
                return this.downBarsField;
            }
            set
            {
                this.downBarsField = value;
            }
        }

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DownBars: { this.DownBars = value as CT_UpDownBar; break; }
                case ElementPropertyIds.ExtLst: { this.ExtLst = value as CT_ExtensionList; break; }
                case ElementPropertyIds.GapWidth: { this.GapWidth = value as CT_GapAmount; break; }
                case ElementPropertyIds.UpBars: { this.UpBars = value as CT_UpDownBar; break; }                
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }
    }
    #endregion //CT_UpDownBars

    #region CT_UpDownBar
    /// <summary>
    /// Formatting for one direction of up/down bar; only its shape properties are kept, and any
    /// other id is ignored.
    /// </summary>
    internal class CT_UpDownBar : ISupportSetProperty
    {
        private CT_ShapeProperties_DML spPrField;

        public CT_UpDownBar()
        {
        }

        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }

        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.SpPr: { this.SpPr = value as CT_ShapeProperties_DML; break; }
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }
    }
    #endregion //CT_UpDownBar

    #region CT_Line3DChart - 3D Line Chart
    /// <summary>
    /// Model of a 3D line chart; besides its own gap depth, axis ids and extensions, everything
    /// else, including the series and vary-colors, lives in the shared line-chart group.
    /// </summary>
    internal class CT_Line3DChart : ISupportSetProperty, IChart, IChart3D
    {
        private CT_GapAmount gapDepthField;

        private List<CT_UnsignedInt> axIdField;

        private List<CT_Extension> extLstField;
        
        /// <summary>
        /// Created lazily by Group, so the series list and shared flags are always reachable
        /// through it.
        /// </summary>
        private EG_LineChartShared _group;

        public CT_Line3DChart()
        {
        }

        public CT_GapAmount GapDepth
        {
            get
            {
                return this.gapDepthField;
            }
            set
            {
                this.gapDepthField = value;
            }
        }

        public List<CT_UnsignedInt> AxId
        {
            get
            {
                return this.axIdField;
            }
            set
            {
                this.axIdField = value;
            }
        }

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Read-only: the default branch of SetProperty is how the reader fills it.
        /// </summary>
        public EG_LineChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_LineChartShared();
                return this._group;
            }
        }

        /// <summary>
        /// Sets the specified property to the specified value.
        /// </summary>
        /// <param name="propId">Identifier for the property.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // GapDepth, AxId and ExtLst are handled directly; series, vary-colors and the other
            // shared ids reach the group through the default branch.
            switch (propId)
            {
                case ElementPropertyIds.AxId: { this.AxId.Add(value as CT_UnsignedInt); break; }
                case ElementPropertyIds.ExtLst: { this.ExtLst = value as CT_ExtensionList; break; }
                case ElementPropertyIds.GapDepth: { this.GapDepth = value as CT_GapAmount; break; }
                default:
                    {
                        if (this.Group.HasProperty(propId))
                        {
                            this.Group.SetProperty(propId, value);
                            return;
                        }
                        break;
                    }                
            }
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            return ChartType.Line3D;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Line; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        /// <summary>
        /// Series are taken from the shared group, not from a field of this class as in the radar
        /// and stock charts.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
        }

        /// <summary>
        /// Only a gap depth applies to 3D lines; the width output is always null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = this.GapDepth;
            width = null;
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            return null;
        }

        int? IChart.GetOverlap()
        {
            return null;
        }

        /// <summary>
        /// Same null-or-convert rule as the radar chart, but read from the shared group.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            if (this.Group.VaryColors == null) return null;
            return this.Group.VaryColors;
        }

        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }
    }
    #endregion //CT_Line3DChart - 3D Line Chart

    #region CT_Grouping
    /// <summary>
    /// Holds a grouping value; reading and writing go through the static Read and Write methods,
    /// which work on the raw ST_Grouping value and not on an instance.
    /// </summary>
    internal class CT_Grouping
    {
        /// <summary>
        /// Grouping value to assume for this element by default, used by code outside these
        /// methods.
        /// </summary>
        internal const ST_Grouping DefaultVal = ST_Grouping.standard;

        private ST_Grouping valField;

        public CT_Grouping()
        {
        }

        public ST_Grouping Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }

        /// <summary>
        /// Scans the current element's attributes and sets val from the one whose strict qualified
        /// name is "val".
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_Grouping val)
        {
            // This value is what the caller gets when no val attribute is present; Read does not
            // use DefaultVal.
            val = ST_Grouping.percentStacked;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attr.AttributeName;
                // Names are resolved to their strict form through the document manager before
                // matching, so attributes are matched against "val" in that form.
                String t = name.GetStrictQualifiedName(partManager.DocumentManager);
                switch (t)
                {
                    // A val text that does not parse as ST_Grouping falls back to percentStacked
                    // through the fallback argument.
                    case "val": { val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Grouping>(attr.Value, ST_Grouping.percentStacked); break; }
                }
            }
        }

        /// <summary>
        /// Opens the element under the given name with the "c" prefix and writes val as its only
        /// attribute.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, ST_Grouping val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            String attrValue = null;
            String attrName = null;

            attrName = "val";
            // Turns the enum into its attribute text, the reverse of the parse in Read.
            attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Grouping>(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }

        /// <summary>
        /// Gets a string representation for the current instance.
        /// </summary>
        /// <returns>Returns a string representation for the current instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }
    }
    #endregion //CT_Grouping
}
