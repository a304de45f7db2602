/*
 * Holds one parsed pie-chart series and presents it to the chart loader through ISeries.
 * SetProperty takes a parsed child element with a property id and stores it in the matching field,
 * handing any other id to the shared series group when the group reports having it. The ISeries
 * members then expose the values, categories, explosion, data labels, data points and fill state
 * from those fields and the group, and return null or false for the rest. ParentChart must be set
 * before GetSeriesChartType is called with a combo parent type, because that branch calls it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_PieSer Class
    internal class CT_PieSer : ISupportSetProperty, ISeries
    {
        #region Member Variables

        private CT_UnsignedInt explosionField;

        private List<CT_DPt> dPtField;

        private CT_DLbls dLblsField;

        private CT_AxDataSource catField;

        private CT_NumDataSource valField;

        private List<CT_Extension> extLstField;

        private EG_SerShared _group;

        #endregion //Member Variables

        #region Constructor
        public CT_PieSer()
        {

        }
        #endregion //Constructor

        #region Properties
        public CT_UnsignedInt Explosion
        {
            get
            {
                return this.explosionField;
            }
            set
            {
                this.explosionField = value;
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
        /// Created on first access, so this getter never returns null. It backs SetProperty's
        /// default branch and the SharedProps, Index and IsExplicitlyNoFill members.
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

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // The "as" casts store null when the value has another type.
                case ElementPropertyIds.Explosion: this.Explosion = (value as CT_UnsignedInt); break;

                case ElementPropertyIds.DPt:
                    this.DPt.Add((value as CT_DPt));
                    break;
                case ElementPropertyIds.DLbls: this.DLbls = (value as CT_DLbls); break;
                case ElementPropertyIds.Cat: this.Cat = (value as CT_AxDataSource); break;
                case ElementPropertyIds.Val: this.Val = (value as CT_NumDataSource); break;
                case ElementPropertyIds.ExtLst: this.ExtLst = (value as CT_ExtensionList); break;
                default:
                    {
                        // An id that neither this class nor the group handles is dropped without
                        // error.
                        if (this.Group.HasProperty(propId))
                            this.Group.SetProperty(propId, value);
                        break;
                    }
            }
        }

        #endregion

        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }

        #region ISeries Members

        /// <summary>
        /// Not set anywhere in this class. ISeries.Chart returns it unchanged, and
        /// GetSeriesChartType calls into it for combo charts.
        /// </summary>
        internal IChart ParentChart { get; set; }
        IChart ISeries.Chart
        {
            get { return this.ParentChart; }
        }

        Charts.SeriesType ISeries.SeriesType
        {
            get { return Charts.SeriesType.Pie; }
        }


        EG_SerShared ISeries.SharedProps
        {
            get { return this.Group; }
        }

        /// <summary>
        /// This member and the error-bar, marker, picture-option, smoothing and trendline members
        /// return null without reading any field. InvertIfNegativeValue and IsBubble3D likewise
        /// always return false.
        /// </summary>
        Charts.SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars { get { return null; } }

        bool ISeries.InvertIfNegativeValue { get { return false; } }

        CT_NumDataSource ISeries.CT_NumDataSource { get { return this.Val; } }

        CT_AxDataSource ISeries.CT_AxDataSource { get { return this.Cat; } }

        CT_Marker_Chart ISeries.CT_Marker { get { return null; } }

        CT_PictureOptions ISeries.CT_PictureOptions { get { return null; } }

        CT_UnsignedInt ISeries.GetExplosion()
        {
            return this.Explosion;
        }

        CT_Boolean ISeries.GetSmooth()
        {
            return null;
        }

        /// <summary>
        /// Reads the series idx from the group, so an idx must have been read into Group.Idx before
        /// Index is used.
        /// </summary>
        int ISeries.Index
        {
            get
            {
                return (int)this.Group.Idx.Val;
            }
        }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return null;
        }

        /// <summary>
        /// The data-labels-range extension is looked up in ExtLst, cast to CT_ExtensionList (the
        /// type SetProperty stores there), and passed back through the out parameter alongside
        /// DLbls.
        /// </summary>
        CT_DLbls ISeries.GetDLbls( out CT_Extension_DataLabelsRange dataLabelsRangeExtension )
        {
		    dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension( (CT_ExtensionList)this.ExtLst );
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill
        {
            get
            {
                return DMLChartUtils.IsExplicitlyNoFill(this.Group);
            }
        }

        bool ISeries.IsBubble3D { get { return false; } }

        /// <summary>
        /// For a combo chart, ParentChart is asked for this series' type, so a CT_OfPieChart parent
        /// with a bar of-pie type gives BarOfPie. A parent type that WorksheetChart treats as
        /// special maps the given series type instead, and any other parent type is returned
        /// unchanged.
        /// </summary>
        Charts.ChartType ISeries.GetSeriesChartType(Charts.ChartType parentChartType, Charts.SeriesType seriesType)
        {
            if (parentChartType == Charts.ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);
            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);

            return parentChartType;

        }
        #endregion
    }
    #endregion //CT_PieSer Class
}
