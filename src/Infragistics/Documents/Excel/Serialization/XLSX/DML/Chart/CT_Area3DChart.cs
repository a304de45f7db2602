/*
 * Holds the parsed content of a 3D area chart element and exposes it to the charting layer through
 * IChart. A reader pushes each child element into SetProperty. Axis ids, the extension list and
 * the gap depth are kept here, and every other id is forwarded to the lazily created
 * EG_AreaChartShared group, which owns the series, grouping and vary-colors settings. GetChartType
 * later maps that grouping to one of three Area3D chart types, and GetSeries wraps the group's
 * series as ISeries for the caller.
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
    internal class CT_Area3DChart : ISupportSetProperty, IChart, IChart3D
    {
        #region Private members

        /// <summary>
        /// Gap depth is the only gap value this chart keeps; GetGap reports it as the depth and
        /// always leaves the width null.
        /// </summary>
        private CT_GapAmount gapDepthField;
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;

        /// <summary>
        /// Created on first access by Group, so code that reads Group always gets an instance.
        /// </summary>
        private EG_AreaChartShared _group;

        #endregion //Private members

        #region Construction

        public CT_Area3DChart()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public CT_GapAmount GapDepth
        {
            get { return gapDepthField; }
            set { gapDepthField = value; }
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

        public EG_AreaChartShared Group
        {
            get { if (this._group == null) { this._group = new EG_AreaChartShared(); } return this._group; }
        }
        #endregion // Child Elements Properties

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    // Axis ids can repeat, so each call appends one id rather than replacing the
                    // list; duplicates are kept in arrival order.
                    this.AxId.Add(value as CT_UnsignedInt);
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;

                case ElementPropertyIds.GapDepth:
                    this.GapDepth = value as CT_GapAmount;
                    break;

                // Ids this class does not hold go to the shared group when it claims them; any
                // other id is dropped without error.
                default:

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
            // Returns the runtime type name, for example "CT_Area3DChart".
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods

        #region IChart Members

        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // Reads the grouping from the shared group; with no grouping element the value is null
            // and the chart is plain Area3D. The chart space and series arguments are not used.
            ST_Grouping? group = this.Group != null ? this.Group.Grouping != null ? this.Group.Grouping.Val : null : null;

            if (group == null)
                return ChartType.Area3D;

            // Example: stacked gives Area3DStacked and percentStacked gives Area3DStacked100,
            // while standard or any other value leaves the switch and returns Area3D.
            switch ((ST_Grouping)group)
            {
                case ST_Grouping.percentStacked:
                    return ChartType.Area3DStacked100;

                case ST_Grouping.stacked:
                    return ChartType.Area3DStacked;
            }

            return ChartType.Area3D;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Area; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        List<ISeries> IChart.GetSeries()
        {
            // The shared group's series are wrapped as ISeries through DMLChartUtils, typed as
            // CT_AreaSer.
            return DMLChartUtils.ToISeriesList<CT_AreaSer>(this.Group.Ser);
        }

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

        bool? IChart.GetVaryColors()
        {
            return this.Group.VaryColors == null ? null : (bool?)this.Group.VaryColors;
        }

        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }
        #endregion // IChart Members
    }
}
