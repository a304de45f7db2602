/*
 * Holds the parsed contents of a bar chart element from a chart part and exposes them through
 * IChart, so chart-building code can treat it like any other plot type. A reader fills it by
 * calling SetProperty with element ids. The bar-specific children (gap width, overlap, series
 * lines, axis ids, extensions) land in this class's fields, and any other id that the shared group
 * object recognizes is forwarded to that group. GetChartType then combines the group's grouping
 * and bar direction to pick a ChartType, and defers to a stock chart in the same plot area when
 * one exists. Series are reached through the group's Ser list.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_BarChart
    internal class CT_BarChart : ISupportSetProperty, IChart
    {
        /// <summary>
        /// Null until the reader supplies a gap width element; GetGap hands this out as the width
        /// and reports no depth.
        /// </summary>
        private CT_GapAmount gapWidthField;

        private CT_Overlap overlapField;

        /// <summary>
        /// Series-line elements in document order; SetProperty appends to this list and GetSerLines
        /// reports only the first entry.
        /// </summary>
        private System.Collections.Generic.List<CT_ChartLines> serLinesField;

        /// <summary>
        /// Axis ids appended by SetProperty in the order they are read, and returned as the same
        /// list through IChart.AxisIds.
        /// </summary>
        private System.Collections.Generic.List<CT_UnsignedInt> axIdField = null;

        private System.Collections.Generic.List<CT_Extension> extLstField = null;

        /// <summary>
        /// Created on first access through Group, so callers that read shared properties or series
        /// never receive null.
        /// </summary>
        private EG_BarChartShared _group = null;

        #region GapWidth
        public CT_GapAmount GapWidth
        {
            get { return this.gapWidthField; }
            set { this.gapWidthField = value; }
        }
        #endregion // GapWidth
		
        #region Overlap
        public CT_Overlap Overlap
        {
            get { return this.overlapField; }
            set { this.overlapField = value; }
        }
        #endregion // Overlap
		
        #region SerLines
        public System.Collections.Generic.List<CT_ChartLines> SerLines
        {
            get { return this.serLinesField; }
            set { this.serLinesField = value; }
        }
        #endregion // SerLines
		
        #region AxId
        public System.Collections.Generic.List<CT_UnsignedInt> AxId
        {
            get { return axIdField; }
            set { axIdField = value; }
        }
        #endregion // AxId
		
        #region ExtLst
        public System.Collections.Generic.List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }
        #endregion // ExtLst

        #region Group
        /// <summary>
        /// Used simply to group the child elements
        /// together.
        /// </summary>
        public EG_BarChartShared Group
        {
            get
            {
                if (null == this._group)
                    this._group = new EG_BarChartShared();
                return this._group;
            }
        }
        #endregion // Group

        #region ISupportSetProperty Members

        /// <summary>
        /// Routes one parsed child element to its storage by id. List-valued ids append, so
        /// repeated elements accumulate, while single-valued ids overwrite the previous value. The
        /// 'as' casts store null when the value has another type. Ids not listed here go to the
        /// group only when it reports owning them; any other id is dropped without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GapWidth:	
                    this.GapWidth = value as CT_GapAmount;	
                    break;
                case ElementPropertyIds.Overlap:	
                    this.Overlap = value as CT_Overlap;	
                    break;
                case ElementPropertyIds.SerLines:	
                    this.SerLines.Add(value as CT_ChartLines);	
                    break;
                case ElementPropertyIds.AxId:
                    this.AxId.Add(value as CT_UnsignedInt);	
                    break;
                case ElementPropertyIds.ExtLst:	
                    this.ExtLst = value as CT_ExtensionList;	
                    break;
                default:
                    // Reading Group here creates the shared object even when the id turns out not
                    // to belong to it.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);    
                    }
                    break;
            }
        }
        #endregion // ISupportSetProperty Members

        #region ToString
        public override string ToString()
        {
            return this.GetType()?.Name ?? base.ToString();
        }
        #endregion // ToString
        #region IChart Members

        /// <summary>
        /// A stock chart in the same plot area takes precedence, and its own GetChartType decides.
        /// Otherwise grouping and direction decide. For example, percentStacked with barDir col
        /// gives ColumnStacked100, and the same grouping with barDir bar or no barDir gives
        /// BarStacked100.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            var stock = chartSpace?.Chart?.PlotArea?.StockChart;
            if (stock != null)
                return ((IChart)stock).GetChartType(chartSpace, ser);

            // Get our bar direction and chart type
            CT_BarGrouping barGrouping = this.Group?.Grouping;
            // A missing grouping element is treated as standard.
            ST_BarGrouping barGroupingValue = barGrouping != null ? barGrouping.Val : ST_BarGrouping.standard;
            var dir = this.Group.BarDir?.Val;
            // Only an explicit col direction yields column types; a missing barDir element counts
            // the same as bar.
            bool directionIsColumn = dir != null && dir.Value == ST_BarDir.col;

            ChartType chartType;
            switch (barGroupingValue)
            {
                case ST_BarGrouping.standard:
                    chartType = ChartType.BarStacked;
                    break;
                case ST_BarGrouping.stacked:
                    chartType = directionIsColumn ? ChartType.ColumnStacked : ChartType.BarStacked;
                    break;
                case ST_BarGrouping.percentStacked:
                    chartType = directionIsColumn ? ChartType.ColumnStacked100 : ChartType.BarStacked100;
                    break;
                case ST_BarGrouping.clustered:
                    chartType = directionIsColumn ? ChartType.ColumnClustered : ChartType.BarClustered;
                    break;
                default:
                    chartType = ChartType.BarStacked;
                    break;
            }
            return chartType;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Bar; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get
            {
                ST_Shape? noValue = null;
                return noValue;
            }
        }

        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList<CT_BarSer>(this.Group.Ser);
        }

        int? IChart.GetHoleSize()
        {
            int? noValue = null;
            return noValue;
        }

        int? IChart.GetFirstSliceAngle()
        {
            int? noValue = null;
            return noValue;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            // Null when the list is null or empty; otherwise only the first series-lines element
            // is reported.
            return this.SerLines?.Count > 0 ? this.SerLines[0] : null;
        }

        int? IChart.GetOverlap()
        {
            // Widens the sbyte overlap to int, so -50 is returned as -50; null when no overlap
            // element was read.
            return this.Overlap != null ? this.Overlap.Val : null;
        }

        bool? IChart.GetVaryColors()
        {
            return this.Group.VaryColors != null ? (bool?)this.Group.VaryColors : null;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = this.GapWidth;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes this chart's axis
        /// ids.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds => this.AxId;
    }

    #endregion // IChart Members
}
