/*
 * Holds the parsed contents of a flat surface chart element and reports them through IChart. The
 * reader calls SetProperty once per child element. Axis ids are appended to AxId, an extension
 * list replaces ExtLst, and any other id is passed to the shared surface group, which is created
 * on demand. The IChart members then read from that state: the chart type from the group's
 * wireframe flag, the series from the group's series list, and the axis ids from AxId. Settings
 * this chart type lacks are returned as null.
 */
using System;
using System.Collections.Generic;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_SurfaceChart
    /// </summary>
    internal class CT_SurfaceChart : ISupportSetProperty, IChart
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_SurfaceChart()
        {
        }
        #endregion Constructors

        #region Public Properties

        #region Group

        /// <summary>
        /// Created on the first read of Group, so Group never returns null. Even GetChartType or
        /// GetSeries on a chart with no group children creates an empty group.
        /// </summary>
        private EG_SurfaceChartShared _group = null;

        public EG_SurfaceChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_SurfaceChartShared();

                return this._group;
            }
        }

        #endregion

        #region AxId

        /// <summary>
        /// Starts out null and is never created in this class, so whoever builds the object must
        /// assign a list before the first axis id is read.
        /// </summary>
        private List<CT_UnsignedInt> axIdField;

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

        #endregion


        #region ExtLst

        private List<CT_Extension> extLstField;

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

        #endregion



        #endregion Public Properties
        #region ISupportSetProperty Members

        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="propId">The prop id.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    {
                        List<CT_UnsignedInt> list = AxId;
                        CT_UnsignedInt item = value as CT_UnsignedInt;
                        // Ids are appended in the order they are read. If AxId was never assigned,
                        // this Add throws NullReferenceException. A value that is not a
                        // CT_UnsignedInt appends null.
                        list.Add(item);
                    }
                    break;
                case ElementPropertyIds.ExtLst:
                    // The cast targets CT_ExtensionList, so a value of any other type stores null
                    // in ExtLst.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default:
                    // As with the 3D surface, ids the group does not know are discarded without
                    // error.
                    if (Group.HasProperty(propId))
                    {
                        Group.SetProperty(propId, value);
                    }
                    break;
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type me = this.GetType();
            if (me == null) return base.ToString();
            return me.Name;
        }

        #endregion

        #region IChart Members

        /// <summary>
        /// A missing Wireframe element means a filled surface, not a wireframe.
        /// </summary>
        Infragistics.Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            CT_Boolean wireframeBoolean = this.Group.Wireframe;
            bool isWireframe = wireframeBoolean == null ? false : wireframeBoolean.ValResolved;

            // This flat class maps the wireframe flag to the top-view types, while the 3D surface
            // class maps the same flag to Surface and SurfaceWireframe.
            return isWireframe ?
                Infragistics.Documents.Excel.Charts.ChartType.SurfaceTopViewWireframe :
                Infragistics.Documents.Excel.Charts.ChartType.SurfaceTopView;
        }

        Infragistics.Documents.Excel.Charts.SeriesType IChart.SeriesType
        {
            get
            {
                return Infragistics.Documents.Excel.Charts.SeriesType.Surface;
            }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        List<ISeries> IChart.GetSeries()
        {
            // Series are stored in the shared group rather than on this class, so reading them
            // goes through the lazily created Group.
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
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
            // Null means vary colors is reported as not specified, because a surface chart has no
            // such element here.
            return null;
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            // Surface charts carry no gap depth or width, so both outputs are set to null.
            depth = width = null;
        }

        List<CT_UnsignedInt> IChart.AxisIds
        {
            // Returns the stored list itself, not a copy, so it is null if AxId was never
            // assigned.
            get { return this.AxId; }
        }
        #endregion
    }
}
