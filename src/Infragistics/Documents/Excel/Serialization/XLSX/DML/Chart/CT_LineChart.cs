/*
 * Holds the parsed content of a line chart element and maps it to a ChartType through IChart.
 * SetProperty stores axis ids, extensions, high-low lines, up/down bars, the chart marker and
 * smoothing here, and forwards other ids to the lazily created EG_LineChartShared group, which
 * owns grouping, series and vary colors. GetChartType combines the grouping with a marker decision
 * to pick one of six line types. When a series is passed in, that series' own marker symbol
 * decides the marker part, and MarkerAsBoolean overrides the chart-level marker element when it is
 * set.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal class CT_LineChart : ISupportSetProperty, IChart
    {
        #region Private members

        private CT_ChartLines hiLowLinesField;
        private CT_UpDownBars upDownBarsField;
        /// <summary>
        /// Only the Symbol of this marker is read by GetChartType; a marker element without a
        /// symbol counts as having no markers.
        /// </summary>
        private CT_Marker_Chart markerField;
        private CT_Boolean smoothField;
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;

        private EG_LineChartShared _group;

        #endregion //Private members

        #region Construction

        public CT_LineChart()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public CT_ChartLines HiLowLines
        {
            get { return hiLowLinesField; }
            set { hiLowLinesField = value; }
        }		
        
        
        public CT_UpDownBars UpDownBars
        {
            get { return upDownBarsField; }
            set { upDownBarsField = value; }
        }		
        
        
        public CT_Marker_Chart Marker
        {
            get { return markerField; }
            set { markerField = value; }
        }		
        
        
        public CT_Boolean Smooth
        {
            get { return smoothField; }
            set { smoothField = value; }
        }		
        
        
        public List<CT_UnsignedInt> AxId
        {
            get { return axIdField; }
            set { axIdField = value; }
        }		
        
        
        public List<CT_Extension> ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }
        #endregion //Properties (public)

        #region Child Elements Properties

        public EG_LineChartShared Group
        {
            get { if (this._group == null) { this._group = new EG_LineChartShared(); } return this._group; }
        }
        #endregion // Child Elements Properties

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    // Axis ids accumulate one per call in arrival order, duplicates included; the
                    // other elements below are single-valued and a repeat overwrites the earlier
                    // one.
                    this.AxId.Add(value as CT_UnsignedInt);
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;

                case ElementPropertyIds.HiLowLines:
                    this.HiLowLines = value as CT_ChartLines;
                    break;

                case ElementPropertyIds.Marker:
                    this.Marker = value as CT_Marker_Chart;
                    break;

                case ElementPropertyIds.Smooth:
                    this.Smooth = value as CT_Boolean;
                    break;

                case ElementPropertyIds.UpDownBars:
                    this.UpDownBars = value as CT_UpDownBars;
                    break;

                default:

                    // Ids not handled here go to the shared group when it claims them and are
                    // otherwise ignored.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        return;
                    }
                    break;
            }
        }

        #endregion // ISupportSetProperty Members

        #region Override Methods

        public override string ToString()
        {
            Type thisType = this.GetType();
            // Returns the runtime type name, for example "CT_LineChart".
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods

        #region IChart Members

        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // A missing grouping element leaves this null, which selects Line or LineMarkers
            // below.
            ST_Grouping? group = this.Group != null ? this.Group.Grouping != null ? this.Group.Grouping.Val : null : null;


            CT_Marker_Chart chartMarker = this.Marker;
            ST_MarkerStyle markerStyle = chartMarker != null && chartMarker.Symbol != null ? chartMarker.Symbol.Val : ST_MarkerStyle.none;

            // Without a series, MarkerAsBoolean wins when it is set. Otherwise markers exist only
            // if the chart marker has a symbol other than none.
            bool hasMarkers = this.MarkerAsBoolean != null ? this.MarkerAsBoolean.Value : chartMarker != null && markerStyle != ST_MarkerStyle.none;
            // With a series, the two checks below reduce to one rule: the result is false only
            // when the series' marker symbol is explicitly none, and true otherwise, whatever the
            // chart-level value was. Example: chart marker none and a series with no marker
            // element give true, so LineMarkers.
            if (ser != null)
            {
                CT_Marker_Chart serMarker = ser.CT_Marker;
                CT_MarkerStyle symbol = serMarker != null ? serMarker.Symbol : null;
                bool isSymbolNone = symbol != null && symbol.Val == ST_MarkerStyle.none;
                bool hasSerSymbol = symbol == null || symbol.Val != ST_MarkerStyle.none;

                if (isSymbolNone)
                    hasMarkers = false;

                if (!hasMarkers && hasSerSymbol)
                    hasMarkers = true;

            }
            if (group == null)
            {
                return hasMarkers
                    ? ChartType.LineMarkers
                    : ChartType.Line;

            }
            // Example: stacked with no markers gives LineStacked, and percentStacked with markers
            // gives LineMarkersStacked100. Standard or any other grouping takes the default
            // branch, like a missing grouping.
            switch ((ST_Grouping)group)
            {
                case ST_Grouping.percentStacked:
                    return hasMarkers
                        ? ChartType.LineMarkersStacked100
                        : ChartType.LineStacked100;

                case ST_Grouping.stacked:
                    return hasMarkers
                        ? ChartType.LineMarkersStacked
                        : ChartType.LineStacked;

                default:

                    return hasMarkers
                        ? ChartType.LineMarkers
                        : ChartType.Line;
            }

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
            // The shared group's series are wrapped as ISeries through DMLChartUtils, typed as
            // CT_LineSer.
            return DMLChartUtils.ToISeriesList<CT_LineSer>(this.Group.Ser);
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
        /// Nullable override for the marker decision, assigned from outside this class; null means
        /// GetChartType falls back to the Marker element.
        /// </summary>
        public bool? MarkerAsBoolean { get; set; }

        bool? IChart.GetVaryColors()
        {
            // Null when the group has no vary-colors value; otherwise the value is cast to bool?.
            return this.Group.VaryColors == null ? null : (bool?)this.Group.VaryColors;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            // This chart holds no gap values, so both outputs are null.
            depth = null;
            width = null;
        }

        List<CT_UnsignedInt> IChart.AxisIds
        {
            get
            {
                return this.AxId;
            }
        }
        #endregion // IChart Members
    }
}
