/*
 * Holds a parsed pie-of-pie or bar-of-pie chart and presents it to the chart loader through
 * IChart. While reading, ISupportSetProperty.SetProperty takes a parsed child element with a
 * property id and stores it in the matching field. Ids it does not handle go to the shared
 * pie-chart group, but only when that group reports having the property. The IChart members then
 * read those fields and the group to give the chart type, the series list, the series lines and
 * the gap width, and they return null for settings this class does not keep.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_OfPieChart Class

    internal class CT_OfPieChart : ISupportSetProperty, IChart
    {
        #region Member Variables

        private CT_OfPieType ofPieTypeField;

        private CT_GapAmount gapWidthField;

        private CT_SplitType splitTypeField;

        private CT_Double splitPosField;

        /// <summary>
        /// Filled by SetProperty from the second-pie points of each custom-split element it
        /// receives, so points from several such elements end up in one list.
        /// </summary>
        private List<CT_UnsignedInt> custSplitField;

        private CT_SecondPieSize secondPieSizeField;

        private List<CT_ChartLines> serLinesField;

        private List<CT_Extension> extLstField;

        private EG_PieChartShared _group;

        #endregion //Member Variables

        #region Constructor
        public CT_OfPieChart()
        {
        }
        #endregion //Constructor

        #region Properties
        public CT_OfPieType OfPieType
        {
            get
            {
                return this.ofPieTypeField;
            }
            set
            {
                this.ofPieTypeField = value;
            }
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

        public CT_SplitType SplitType
        {
            get
            {
                return this.splitTypeField;
            }
            set
            {
                this.splitTypeField = value;
            }
        }

        public CT_Double SplitPos
        {
            get
            {
                return this.splitPosField;
            }
            set
            {
                this.splitPosField = value;
            }
        }


        public List<CT_UnsignedInt> CustSplit
        {
            get
            {
                return this.custSplitField;
            }
            set
            {
                this.custSplitField = value;
            }
        }

        public CT_SecondPieSize SecondPieSize
        {
            get
            {
                return this.secondPieSizeField;
            }
            set
            {
                this.secondPieSizeField = value;
            }
        }


        public List<CT_ChartLines> SerLines
        {
            get
            {
                return this.serLinesField;
            }
            set
            {
                this.serLinesField = value;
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
        /// Created on first access, so this getter never returns null. SetProperty's default branch
        /// writes into it, and GetSeries and GetVaryColors read from it.
        /// </summary>
        public EG_PieChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_PieChartShared();
                return this._group;
            }
        }

        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
        #region ISupportSetProperty
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Each "as" cast yields null when the value has another type, so a value of the
                // wrong type sets the field to null instead of throwing.
                case ElementPropertyIds.OfPieType: this.OfPieType = (value as CT_OfPieType); break;
                case ElementPropertyIds.GapWidth: this.GapWidth = (value as CT_GapAmount); break;
                case ElementPropertyIds.CustSplit:
                    CT_CustSplit custSlash = (value as CT_CustSplit);
                    // The list is created with the first custom-split element and appended to
                    // after that, so it stays null when no such element was read.
                    if (this.CustSplit == null)
                        this.CustSplit = new List<CT_UnsignedInt>();

                    foreach (CT_UnsignedInt cur in custSlash.SecondPiePt)
                        this.CustSplit.Add(cur);

                    break;
                case ElementPropertyIds.SecondPieSize: this.SecondPieSize = (value as CT_SecondPieSize); break;
                case ElementPropertyIds.SerLines: this.SerLines.Add((value as CT_ChartLines)); break;
                case ElementPropertyIds.ExtLst: this.ExtLst = (value as CT_ExtensionList); break;
                case ElementPropertyIds.SplitPos: this.SplitPos = (value as CT_Double); break;
                case ElementPropertyIds.SplitType: this.SplitType = (value as CT_SplitType); break;
                default:
                    {
                        // An id that is handled neither here nor by the group is ignored without
                        // error.
                        if (this.Group.HasProperty(propId))
                            this.Group.SetProperty(propId, value);

                        break;
                    }
            }
        }
        #endregion //ISupportSetProperty

        #region IChart Members

        Charts.ChartType IChart.GetChartType( CT_ChartSpace chartSpace,ISeries ser)
        {            
            // Both parameters are unused, and the result depends only on OfPieType. A missing
            // of-pie type element is treated as pie, so bar gives BarOfPie, while pie, a missing
            // element or any other value gives PieOfPie.
            switch( (this.OfPieType == null ? ST_OfPieType.pie : this.OfPieType.Val))
            {
                case ST_OfPieType.bar:
                {
                    return Charts.ChartType.BarOfPie;
                }
                case ST_OfPieType.pie:
                default:
                {
                    return Charts.ChartType.PieOfPie;
                }
            }

            
        }

        Charts.SeriesType IChart.SeriesType
        {
            get { return Charts.SeriesType.Pie; }
        }

        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        List<ISeries> IChart.GetSeries()
        {
            // Each CT_PieSer in the group's series list is converted to ISeries by DMLChartUtils.
            return DMLChartUtils.ToISeriesList<CT_PieSer>( this.Group.Ser );
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        /// <summary>
        /// Only the first series-lines element is returned; any later ones stay in SerLines but are
        /// not exposed through IChart.
        /// </summary>
        CT_ChartLines IChart.GetSerLines()
        {
            if (this.SerLines != null && this.SerLines.Count > 0)
                return this.SerLines[0];

            return null;
        }

        int? IChart.GetOverlap()
        {
            return null;
        }

        /// <summary>
        /// Returns null when the group has no vary-colors setting, and that setting's value
        /// otherwise.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            if (this.Group.VaryColors == null)
                return null;

            return this.Group.VaryColors;
        }


        /// <summary>
        /// Only a gap width is kept here, so depth is always null. Width is whatever SetProperty
        /// stored, which is null when no gap-width element was read.
        /// </summary>
        void IChart.GetGap( out CT_GapAmount depth, out CT_GapAmount width )
        {
            depth = null;
            width = this.GapWidth;
        }

        /// <summary>
        /// No axis ids are kept, so this is always null.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return null; }
        }
        #endregion //IChart Members
    }
    #endregion //CT_OfPieChart Class
}
