/*
 * Holds a parsed 3D pie chart element and exposes it through IChart and IChart3D. Its only own
 * child is the extension list. Every other recognized id goes to a lazily created pie-shared group
 * that owns the series and the vary-colors setting. GetChartType picks Pie3D or Pie3DExploded from
 * the first series' explosion. The angle, hole size, overlap, gap, series-line and axis-id members
 * all report null.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_Pie3DChart
    internal class CT_Pie3DChart : ISupportSetProperty, IChart, IChart3D
    {
        private System.Collections.Generic.List<CT_Extension> extLstField = null;

        /// <summary>
        /// Shared pie-family children, including the series list; created on first access through
        /// Group.
        /// </summary>
        private EG_PieChartShared _group = null;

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
        /// Only the extension list is stored on this class. Any other id reaches the group only if
        /// the group claims it, so unrecognized ids are dropped.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ExtLst:	
                    this.ExtLst = value as CT_ExtensionList;	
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
        /// Neither argument is used. An explosion value of, say, 10 on the first series gives
        /// Pie3DExploded. An explosion only on later series, a value of 0, or no series at all
        /// gives Pie3D.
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
                return ChartType.Pie3DExploded;
            return ChartType.Pie3D;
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
            // Wraps the group's pie series as ISeries through DMLChartUtils.
            return DMLChartUtils.ToISeriesList<CT_PieSer>(this.Group.Ser);
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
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

        List<CT_UnsignedInt> IChart.AxisIds => null;
    }

    #endregion // IChart Members
}
