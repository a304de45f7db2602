/*
 * Models the area chart element of a chart part. Parsed child values arrive one at a time through
 * SetProperty, keyed by ElementPropertyIds. Axis ids and the extension list stay on this object,
 * and any other id is handed to the lazily built shared group, which holds the grouping, series
 * and vary-colors values. The IChart members then read those values back to report chart type,
 * series and axis ids, and return null for settings area charts do not have.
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
    /// <summary>
    /// Holds a 2-D area chart element. It has no gap settings of its own, so both gaps are reported
    /// as null.
    /// </summary>
    internal class CT_AreaChart : ISupportSetProperty, IChart
    {
        #region Private members

        /// <summary>
        /// Null until a list is assigned through AxId. IChart.AxisIds hands out this same list, so
        /// additions made through either path are seen by both.
        /// </summary>
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;

        /// <summary>
        /// Backing field for Group, null until the getter first runs.
        /// </summary>
        private EG_AreaChartShared _group;

        #endregion //Private members

        #region Construction

        public CT_AreaChart()
        {
        }
        #endregion //Construction

        #region Properties (public)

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

        /// <summary>
        /// Lazily created, so this getter never returns null.
        /// </summary>
        public EG_AreaChartShared Group
        {
            get { if (this._group == null) { this._group = new EG_AreaChartShared(); } return this._group; }
        }
        #endregion // Child Elements Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Axis ids are appended and need a list assigned beforehand. Unknown ids not claimed by
        /// Group are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    // Because of the as cast, a value of any other type is added as a null entry
                    // instead of throwing.
                    this.AxId.Add(value as CT_UnsignedInt);
                    break;
                    
                    
                case ElementPropertyIds.ExtLst:
                    // Assignment replaces any extension list set earlier, so only the last one is
                    // kept.
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;

                default:

                    // Reading Group here builds an empty group even when the id turns out to be
                    // unknown and is dropped.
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

        /// <summary>
        /// Returns the runtime type's name, such as CT_AreaChart.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods

        #region IChart Members

        /// <summary>
        /// Maps grouping to the area variants. A missing grouping element, or standard grouping,
        /// yields plain Area.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            ST_Grouping? group = this.Group != null ? this.Group.Grouping != null ? this.Group.Grouping.Val : null : null;

            if (group == null)
                return ChartType.Area;

            // For example, a stacked grouping returns AreaStacked and percentStacked returns
            // AreaStacked100.
            switch ((ST_Grouping)group)
            {
                case ST_Grouping.percentStacked:
                    return ChartType.AreaStacked100;

                case ST_Grouping.stacked:
                    return ChartType.AreaStacked;
            }

            // Reached for standard grouping and for any grouping value not handled above.
            return ChartType.Area;
        }

        SeriesType IChart.SeriesType
        {
            get { return SeriesType.Area; }
        }

        /// <summary>
        /// Area charts have no shape setting, so none is reported.
        /// </summary>
        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        List<ISeries> IChart.GetSeries()
        {
            // The shared group's CT_AreaSer entries are converted by DMLChartUtils into the
            // ISeries list.
            return DMLChartUtils.ToISeriesList<CT_AreaSer>(this.Group.Ser);
        }

        /// <summary>
        /// This and the next three members return null because area charts carry no hole size,
        /// first slice angle, series lines or overlap.
        /// </summary>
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
            // Null when the group holds no vary-colors value, otherwise that value as a bool?.
            return this.Group.VaryColors == null ? null : (bool?)this.Group.VaryColors;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        /// <summary>
        /// Returns the AxId list itself, or null if none was ever assigned.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }
        #endregion // IChart Members
    }
}
