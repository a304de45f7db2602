/*
 * Models one series of a surface chart and exposes it through ISeries. Category data (Cat), values
 * (Val) and extensions are held directly. Elements common to all series types, including the
 * index, live in a lazily created EG_SerShared that SetProperty forwards to. ParentChart must be
 * set from outside before GetSeriesChartType is used on a combo chart, since that path calls back
 * into it. Members for features a surface series lacks return null or false.
 */
using System;
using System.Collections.Generic;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_SurfaceSer
    /// </summary>
    internal class CT_SurfaceSer : ISupportSetProperty, ISeries
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_SurfaceSer()
        {
        }
        #endregion Constructors

        #region Public Properties

        #region Cat

        /// <summary>
        /// Category source, which may carry any of the five CT_AxDataSource variants;
        /// ISeries.CT_AxDataSource returns it unchanged.
        /// </summary>
        private CT_AxDataSource catField;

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

        #endregion


        #region Val

        /// <summary>
        /// Numeric values of the series, handed out as ISeries.CT_NumDataSource.
        /// </summary>
        private CT_NumDataSource valField;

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


        #region Group

        /// <summary>
        /// Built on first read of Group, so SharedProps, Index and IsExplicitlyNoFill always get an
        /// object, even for a series that had no shared elements.
        /// </summary>
        private EG_SerShared _group = null;

        public EG_SerShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_SerShared();

                return this._group;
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
            // Cat, Val and ExtLst are replaced with as-casts, so a mistyped value stores null.
            // Other ids go to the shared group only if it reports HasProperty, and the rest are
            // dropped.
            switch (propId)
            {
                case ElementPropertyIds.Cat:
                    this.Cat = value as CT_AxDataSource;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                case ElementPropertyIds.Val:
                    this.Val = value as CT_NumDataSource;
                    break;
                default:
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

        #region ISeries Members
        /// <summary>
        /// Set from outside. ISeries.Chart returns it, and GetSeriesChartType calls into it for
        /// combo charts.
        /// </summary>
        internal IChart ParentChart
        {
            get;
            set;
        }
        IChart ISeries.Chart
        {
            get { return this.ParentChart; }
        }

        Infragistics.Documents.Excel.Charts.SeriesType ISeries.SeriesType
        {
            get { return Infragistics.Documents.Excel.Charts.SeriesType.Surface; }
        }

        EG_SerShared ISeries.SharedProps
        {
            get { return this.Group; }
        }

        /// <summary>
        /// Bubble sizes, error bars, markers, picture options, explosion, smoothing, trendlines,
        /// labels and data points do not apply to surface series, so these members report null.
        /// </summary>
        Infragistics.Documents.Excel.Charts.SeriesValues ISeries.GetBubbleSizes(Infragistics.Documents.Excel.Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars
        {
            get { return null; }
        }

        bool ISeries.InvertIfNegativeValue
        {
            get { return false; }
        }

        CT_NumDataSource ISeries.CT_NumDataSource
        {
            get { return this.Val; }
        }

        CT_AxDataSource ISeries.CT_AxDataSource
        {
            get { return this.Cat; }
        }

        CT_Marker_Chart ISeries.CT_Marker
        {
            get { return null; }
        }

        CT_PictureOptions ISeries.CT_PictureOptions
        {
            get { return null; }
        }

        CT_UnsignedInt ISeries.GetExplosion()
        {
            return null;
        }

        CT_Boolean ISeries.GetSmooth()
        {
            return null;
        }

        int ISeries.Index
        {
            // Reads the idx value from the shared group and casts it to int. It needs the idx
            // element to have been read, since Group.Idx is dereferenced directly.
            get { return (int)this.Group.Idx.Val; }
        }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return null;
        }

        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            // The out parameter is set to null as well, since no data label range extension is
            // kept for surface series.
            dataLabelsRangeExtension = null;
            return null;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return null;
        }

        bool ISeries.IsExplicitlyNoFill
        {
            // Decided by DMLChartUtils from the shared series properties.
            get { return DMLChartUtils.IsExplicitlyNoFill(Group); }
        }

        bool ISeries.IsBubble3D
        {
            get { return false; }
        }

        /// <summary>
        /// There are three cases. Inside a combo chart, the type comes from the parent chart, asked
        /// with no chart space. For parent types that WorksheetChart flags as special, the type is
        /// derived from seriesType. Otherwise the series inherits the parent type; for example, a
        /// Surface parent that is not flagged special returns Surface.
        /// </summary>
        Infragistics.Documents.Excel.Charts.ChartType ISeries.GetSeriesChartType(Infragistics.Documents.Excel.Charts.ChartType parentChartType, Infragistics.Documents.Excel.Charts.SeriesType seriesType)
        {
            // With a CT_Surface3DChart parent, this yields Surface or SurfaceWireframe from that
            // chart's wireframe flag.
            if (parentChartType == Infragistics.Documents.Excel.Charts.ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);

            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);

            return parentChartType;
        }

        #endregion
    }
}
