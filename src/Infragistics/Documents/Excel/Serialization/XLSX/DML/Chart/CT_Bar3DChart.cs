/*
 * Holds the parsed content of a 3D bar chart element and works out which workbook chart type it
 * stands for. While loading, SetProperty routes each child element by its id either into a field
 * of this class or into the shared bar settings kept in Group. Callers then read the chart through
 * its IChart members. GetChartType combines the grouping, bar shape and bar direction into one
 * chart type. GetSeries wraps the series in Group. GetGap, AxisIds and GetVaryColors hand back
 * stored values, and the hole size, slice angle, series lines and overlap queries return null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_Bar3DChart Class

    /// <summary>
    /// Model of a 3D bar chart element; grouping, direction and series live in Group.
    /// </summary>
    internal class CT_Bar3DChart : ISupportSetProperty, IChart3D
    {
        #region Member Variables

        /// <summary>
        /// Gap between neighbouring bar clusters, handed out by GetGap as the width; stays null
        /// until a gap width element is set through SetProperty.
        /// </summary>
        private CT_GapAmount gapWidthField;

        /// <summary>
        /// Gap along the depth axis, handed out by GetGap as the depth; stays null when no such
        /// element was set.
        /// </summary>
        private CT_GapAmount gapDepthField;

        /// <summary>
        /// Bar shape whose Val is read by both GetChartType and IChart.ST_Shape; when this is null,
        /// GetChartType gives the same result as a box shape for every grouping.
        /// </summary>
        private CT_Shape_Chart shapeField;

        /// <summary>
        /// Axis ids of this chart; starts null, and AxisIds returns this same list to callers.
        /// </summary>
        private List<CT_UnsignedInt> axIdField;

        /// <summary>
        /// Extension list; SetProperty assigns a CT_ExtensionList here, which the setter accepts as
        /// a List of CT_Extension.
        /// </summary>
        private List<CT_Extension> extLstField;

        /// <summary>
        /// Created on first read of Group, so the null test on Group in GetChartType is never true.
        /// </summary>
        private EG_BarChartShared _group;

        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Leaves every field null; Group is created on its first read instead of here.
        /// </summary>
        public CT_Bar3DChart()
        {
        }
        #endregion //Constructor

        #region Properties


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

        public CT_Shape_Chart Shape
        {
            get
            {
                return this.shapeField;
            }
            set
            {
                this.shapeField = value;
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
        #endregion //Properties

        /// <summary>
        /// Every read after the first returns the same instance, so values stored through
        /// SetProperty stay visible to GetChartType, GetSeries and GetVaryColors.
        /// </summary>
        public EG_BarChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_BarChartShared();
                return this._group;
            }
        }

        #region ISupportSetProperty
        /// <summary>
        /// Unknown ids go to Group when it claims them and are dropped otherwise.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Each case converts with as, so a value of another type stores null instead of
                // throwing.
                case ElementPropertyIds.GapDepth: this.GapDepth = (value as CT_GapAmount); break;
                case ElementPropertyIds.GapWidth: this.GapWidth = (value as CT_GapAmount); break;
                case ElementPropertyIds.Shape: this.Shape = (value as CT_Shape_Chart); break;
                // AxId is not created here, so this Add needs the list to exist beforehand.
                case ElementPropertyIds.AxId: this.AxId.Add((value as CT_UnsignedInt)); break;
                case ElementPropertyIds.ExtLst: this.ExtLst = (value as CT_ExtensionList); break;
                default:
                    {
                        // HasProperty is checked first, so Group only receives ids it reports as
                        // its own.
                        if (this.Group.HasProperty(propId))
                            this.Group.SetProperty(propId, value);
                        break;
                    }
            }
        }
        #endregion //ISupportSetProperty
        /// <summary>
        /// Gives the runtime class name, for example CT_Bar3DChart, rather than the default object
        /// text.
        /// </summary>
        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
        #region IChart Members

        /// <summary>
        /// Picks the chart type from grouping, bar shape and direction. A missing grouping counts
        /// as standard and a missing direction counts as bar, not column.
        /// </summary>
        Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace,ISeries ser)
        {
            // Example: clustered grouping, cylinder shape and col direction lead to
            // CylinderColClustered in the clustered branch below.
            ST_BarGrouping grouping = (this.Group == null || this.Group.Grouping == null ? ST_BarGrouping.standard : this.Group.Grouping.Val);
            ST_Shape? shape = (this.Shape == null ? null : this.Shape.Val);
            // Reads BarDir through Group, which creates Group if it does not exist yet.
            ST_BarDir? dir = (this.Group.BarDir == null ? null : this.Group.BarDir.Val);
            // Direction unset is treated as horizontal bars.
            bool isColumn = (dir != null && dir == ST_BarDir.col);

            // Each branch picks the bar or column variant with isColumn; a false value, which
            // includes an unset direction, gives the bar variant.
            switch (grouping) {
                case ST_BarGrouping.percentStacked: {
                if (shape != null) {
                    // The cone and coneToMax values map to the same types, as do pyramid and
                    // pyramidToMax.
                    switch (shape.Value) {

                        case ST_Shape.cone:
                        case ST_Shape.coneToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.ConeBarStacked100;
                            return Charts.ChartType.ConeColStacked100;
                        }
                        case ST_Shape.box: {
                            if (isColumn == false)
                                return Charts.ChartType.Bar3DStacked100;
                            return Charts.ChartType.Column3DStacked100;
                        }
                        case ST_Shape.cylinder: {
                            if (isColumn == false)
                                return Charts.ChartType.CylinderBarStacked100;
                            return Charts.ChartType.CylinderColStacked100;
                        }
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.PyramidBarStacked100;
                            return Charts.ChartType.PyramidColStacked100;
                        }
                    }
                }
                else {
                    // With no shape, percent stacked gives the same types as the box case above.
                    if (isColumn == false) {
                        return Charts.ChartType.Bar3DStacked100;
                    }
                    return Charts.ChartType.Column3DStacked100;

                }
                // Reached only for a shape outside the listed cases, which then uses the stacked
                // fallback at the end.
                break;
            }
                // Clustered grouping has its own type for every listed shape in both directions,
                // so only a shape outside these cases reaches the break.
                case ST_BarGrouping.clustered: {
                if (shape != null) {
                    switch (shape.Value) {

                        case ST_Shape.cone:
                        case ST_Shape.coneToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.ConeBarClustered;
                            return Charts.ChartType.ConeColClustered;
                        }
                        case ST_Shape.box: {
                            if (isColumn == false)
                                return Charts.ChartType.Bar3DClustered;
                            return Charts.ChartType.Column3DClustered;
                        }
                        case ST_Shape.cylinder: {
                            if (isColumn == false)
                                return Charts.ChartType.CylinderBarClustered;
                            return Charts.ChartType.CylinderColClustered;

                        }
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.PyramidBarClustered;
                            return Charts.ChartType.PyramidColClustered;
                        }
                    }
                }
                else {
                    // With no shape, clustered gives the same types as the box case.
                    if (isColumn == false) {
                        return Charts.ChartType.Bar3DClustered;
                    }
                    return Charts.ChartType.Column3DClustered;

                }
                break;
            }
                // Standard grouping gives no horizontal type for cone, cylinder or pyramid; those
                // and any unlisted shape break out to the fallback at the end.
                case ST_BarGrouping.standard:
                // Example: shape cone with direction bar skips the ConeCol return, breaks out of
                // the switch, and ends as Bar3DStacked in the fallback.
                if (shape != null) {
                    switch (shape.Value) {

                        case ST_Shape.cone:
                        case ST_Shape.coneToMax:
                            {
                                if (isColumn)
                                    return Charts.ChartType.ConeCol;
                                break;
                            }
                        case ST_Shape.box: {
                            // For box shape, bar direction gives stacked while column direction
                            // gives plain Column3D.
                            if (isColumn == false)
                                return Charts.ChartType.Bar3DStacked;
                            // Column direction with box shape gives Column3D, not a stacked type.
                            return Charts.ChartType.Column3D;
                        }
                        case ST_Shape.cylinder: {
                            if (isColumn == true)
                                return Charts.ChartType.CylinderCol;
                            break;
                        }
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax: {
                            if (isColumn == true)
                                return Charts.ChartType.PyramidCol;
                            break;
                        }
                    }
                }
                else {
                    // With no shape, standard grouping gives the same Bar3DStacked or Column3D
                    // pair as box.
                    if (isColumn == false) {
                        return Charts.ChartType.Bar3DStacked;
                    }
                    return Charts.ChartType.Column3D;

                }
                break;
                // Stacked grouping has its own bar and column type for every listed shape, like
                // the clustered branch.
                case ST_BarGrouping.stacked: {
                if (shape != null) {
                    switch (shape.Value) {

                        case ST_Shape.cone:
                        case ST_Shape.coneToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.ConeBarStacked;
                            return Charts.ChartType.ConeColStacked;
                        }
                        case ST_Shape.box: {
                            if (isColumn == false)
                                return Charts.ChartType.Bar3DStacked;
                            return Charts.ChartType.Column3DStacked;
                        }
                        case ST_Shape.cylinder: {
                            if (isColumn == false)
                                return Charts.ChartType.CylinderBarStacked;
                            return Charts.ChartType.CylinderColStacked;
                        }
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax: {
                            if (isColumn == false)
                                return Charts.ChartType.PyramidBarStacked;
                            return Charts.ChartType.PyramidColStacked;
                        }
                    }
                }
                else {
                    // With no shape, stacked gives the same types as box.
                    if (isColumn == false) {
                        return Charts.ChartType.Bar3DStacked;
                    }
                    return Charts.ChartType.Column3DStacked;

                }
                break;
            }
            }

            // Fallback for every path that breaks out of the switch: direction decides between
            // stacked bar and stacked column.
            if (isColumn == false)
                return Charts.ChartType.Bar3DStacked;

            // Reached with column direction after a break, for example standard grouping with a
            // shape outside the listed cases.
            return Charts.ChartType.Column3DStacked;
        }

        /// <summary>
        /// Reported as Bar for every grouping, shape and direction.
        /// </summary>
        Charts.SeriesType IChart.SeriesType
        {
            get { return Charts.SeriesType.Bar; }
        }

        /// <summary>
        /// Applies the same null-or-Val rule for the shape that GetChartType uses.
        /// </summary>
        ST_Shape? IChart.ST_Shape
        {
            get { return (this.Shape == null ? null : this.Shape.Val); }
        }

        List<ISeries> IChart.GetSeries()
        {
            // Converts the bar series held in Group to the ISeries list through DMLChartUtils.
            return DMLChartUtils.ToISeriesList<CT_BarSer>(this.Group.Ser);
        }

        /// <summary>
        /// Both depth and width are reported; either may be null when its element was absent.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            // Both out values are plain field reads, so the caller gets the same objects this
            // chart holds.
            depth = this.GapDepth;
            width = this.GapWidth;
        }

        /// <summary>
        /// This chart gives no hole size; the first slice angle, series lines and overlap below are
        /// also null.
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
            // An unset VaryColors in Group yields null, so callers can tell a missing setting from
            // false.
            if (this.Group.VaryColors == null)
                return null;

            return this.Group.VaryColors;
        }

        /// <summary>
        /// Returns the list itself, not a copy, so callers that change it change this chart.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }

        #endregion //IChart Members
    }
    #endregion //CT_Bar3DChart Class
}
