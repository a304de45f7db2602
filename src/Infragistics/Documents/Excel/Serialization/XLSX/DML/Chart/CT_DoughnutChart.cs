/*
 * Holds a parsed doughnut chart element and exposes it through IChart. SetProperty stores the
 * first slice angle, hole size and extensions directly, and forwards other recognized ids to a
 * lazily created pie-shared group that owns the series and the vary-colors setting. GetChartType
 * looks only at the first series' explosion value to choose between the plain and exploded
 * doughnut types. Overlap, gap, series lines and axis ids return null for this chart.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_DoughnutChart
    internal class CT_DoughnutChart : ISupportSetProperty, IChart
    {
        private CT_FirstSliceAng firstSliceAngField;

        private CT_HoleSize holeSizeField;

        private System.Collections.Generic.List<CT_Extension> extLstField;

        /// <summary>
        /// Shared pie-family children, including the series list that GetSeries and GetChartType
        /// read; created on first access through Group.
        /// </summary>
        private EG_PieChartShared _group = null;

        #region FirstSliceAng
        public CT_FirstSliceAng FirstSliceAng
        {
            get { return this.firstSliceAngField; }
            set { this.firstSliceAngField = value; }
        }
        #endregion // FirstSliceAng
		
        #region HoleSize
        public CT_HoleSize HoleSize
        {
            get { return this.holeSizeField; }
            set { this.holeSizeField = value; }
        }
        #endregion // HoleSize
		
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
        public EG_PieChartShared Group
        {
            get
            {
                if (null == this._group)
                    this._group = new EG_PieChartShared();
                return this._group;
            }
        }
        #endregion // Group

        #region ISupportSetProperty Members

        /// <summary>
        /// Each id here is single-valued and overwrites the previous value. A value of another type
        /// becomes null through the 'as' cast, and ids that the group does not own are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ExtLst:	
                    this.ExtLst = value as CT_ExtensionList;	
                    break;
                case ElementPropertyIds.FirstSliceAng:	
                    this.FirstSliceAng = value as CT_FirstSliceAng;	
                    break;
                case ElementPropertyIds.HoleSize:	
                    this.HoleSize = value as CT_HoleSize;	
                    break;
                default:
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
        /// Neither argument is used. Only the first series counts. If it has an explosion element
        /// with a nonzero value, for example 25, the result is DoughnutExploded. No series, no
        /// explosion element on the first series, or a value of 0 gives Doughnut.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            bool exploded = false;
            CT_PieSer ser0 = this.Group.Ser.Count > 0 ? this.Group.Ser[0] : null;
            CT_UnsignedInt explosion = ser0?.Explosion;
            if (explosion != null && explosion.Val != 0)
            {
                exploded = true;
            }
            if (exploded)
                return ChartType.DoughnutExploded;
            return ChartType.Doughnut;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Pie; }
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
            return DMLChartUtils.ToISeriesList<CT_PieSer>(this.Group.Ser);
        }

        int? IChart.GetHoleSize()
        {
            // Widens the byte hole size to int; null when no hole size element was read, so no
            // default is filled in here.
            return this.HoleSize != null ? this.HoleSize.Val : null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            // Widens the ushort angle to int; null when no first slice angle element was read.
            return this.FirstSliceAng != null ? this.FirstSliceAng.Val : null;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            return null;
        }

        int? IChart.GetOverlap()
        {
            int? noValue = null;
            return noValue;
        }

        bool? IChart.GetVaryColors()
        {
            // Null when the group holds no vary-colors element.
            return this.Group.VaryColors != null ? (bool?)this.Group.VaryColors : null;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        /// <summary>
        /// Doughnut charts report no axis ids, unlike bar charts, which return their stored list.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds => null;
    }

    #endregion // IChart Members
}
