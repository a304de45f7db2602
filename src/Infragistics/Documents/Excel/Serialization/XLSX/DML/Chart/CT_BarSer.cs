/*
 * Holds one bar series parsed from a chart part and presents it to chart-building code through
 * ISeries. Like the chart classes, it is filled by SetProperty calls keyed by element id, and ids
 * it does not own are forwarded to a lazily created shared series group. Most ISeries members
 * return the stored element directly. Members that bar series do not use, such as markers,
 * explosion, smoothing and bubble sizes, return null or false. ParentChart has to be set by the
 * code that attaches the series to its chart, because the Chart property and combo-chart type
 * resolution both go through it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_BarSer
    internal class CT_BarSer : ISupportSetProperty, ISeries
    {
        // no need to worry about the default - the CT_Boolean handles
        // the defaults
        // invertIfNegative 
        private CT_Boolean invertIfNegativeField;

        private CT_PictureOptions pictureOptionsField;

        /// <summary>
        /// Per-data-point overrides, appended one element at a time by SetProperty and returned
        /// unchanged by GetDataPoints.
        /// </summary>
        private System.Collections.Generic.List<CT_DPt> dPtField;

        private CT_DLbls dLblsField;

        /// <summary>
        /// Trendlines appended by SetProperty in document order and returned unchanged by
        /// GetTrendlines.
        /// </summary>
        private System.Collections.Generic.List<CT_Trendline> trendlineField;

        private CT_ErrBars errBarsField;
        // cat 
        private CT_AxDataSource catField;
        // val
        private CT_NumDataSource valField;

        private CT_Shape_Chart shapeField;

        private System.Collections.Generic.List<CT_Extension> extLstField = null;

        /// <summary>
        /// Shared series properties, including the idx read by Index; created on first read of
        /// Group.
        /// </summary>
        private EG_SerShared _group = null;

        public CT_BarSer()
        {
        }

        #region Public properties

        public CT_Boolean InvertIfNegative
        {
            get { return this.invertIfNegativeField; }
            set { this.invertIfNegativeField = value; }
        }

        public CT_PictureOptions PictureOptions
        {
            get { return this.pictureOptionsField; }
            set { this.pictureOptionsField = value; }
        }

        public System.Collections.Generic.List<CT_DPt> DPt
        {
            get { return this.dPtField; }
            set { this.dPtField = value; }
        }

        public CT_DLbls DLbls
        {
            get { return this.dLblsField; }
            set { this.dLblsField = value; }
        }

        public System.Collections.Generic.List<CT_Trendline> Trendline
        {
            get { return this.trendlineField; }
            set { this.trendlineField = value; }
        }

        public CT_ErrBars ErrBars
        {
            get { return this.errBarsField; }
            set { this.errBarsField = value; }
        }

        public CT_AxDataSource Cat
        {
            get { return this.catField; }
            set { this.catField = value; }
        }

        public CT_NumDataSource Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }

        public CT_Shape_Chart Shape
        {
            get { return this.shapeField; }
            set { this.shapeField = value; }
        }

        public System.Collections.Generic.List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

        /// <summary>
        /// The conditional assignment creates the group only once, so every later access returns
        /// the same instance.
        /// </summary>
        public EG_SerShared Group => _group == null ? _group = new EG_SerShared() : _group;

        #endregion // Public properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Follows the same routing as the chart classes. List ids append and single ids overwrite.
        /// A value of the wrong type becomes null through the 'as' cast. Any remaining id reaches
        /// the shared group only if the group claims it.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.InvertIfNegative:	
                    this.InvertIfNegative = value as CT_Boolean;	
                    break;
                case ElementPropertyIds.PictureOptions:	
                    this.PictureOptions = value as CT_PictureOptions;	
                    break;
                case ElementPropertyIds.DPt:	
                    this.DPt.Add(value as CT_DPt);	
                    break;
                case ElementPropertyIds.DLbls:	
                    this.DLbls = value as CT_DLbls;	
                    break;
                case ElementPropertyIds.Trendline:	
                    this.Trendline.Add(value as CT_Trendline);	
                    break;
                case ElementPropertyIds.ErrBars:	
                    this.ErrBars = value as CT_ErrBars;	
                    break;
                case ElementPropertyIds.Cat:	
                    this.Cat = value as CT_AxDataSource;	
                    break;
                case ElementPropertyIds.Val:	
                    this.Val = value as CT_NumDataSource;	
                    break;
                case ElementPropertyIds.Shape:	
                    this.Shape = value as CT_Shape_Chart;	
                    break;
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
        /// <summary>
        /// Set by the code that owns the series; Chart returns whatever is stored here, null
        /// included.
        /// </summary>
        internal IChart ParentChart { get; set; }

        #region ISeries members

        IChart ISeries.Chart
        {
            get { return this.ParentChart; }
        }

        SeriesType ISeries.SeriesType
        {
            get { return SeriesType.Bar; }
        }

        EG_SerShared ISeries.SharedProps
        {
            get { return this.Group; }
        }

        SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars =>
            this.ErrBars == null
                ? null
                : this.ErrBars;
        
        /// <summary>
        /// A missing invertIfNegative element counts as false; when the element is present, its
        /// ValResolved decides.
        /// </summary>
        bool ISeries.InvertIfNegativeValue =>
            this.InvertIfNegative == null
                ? false
                : this.InvertIfNegative.ValResolved;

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
            get { return this.PictureOptions; }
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
            // Casts the shared idx value to int; this reads Idx.Val directly, so the group must
            // hold an idx element before Index is read.
            get { return (int)(this.Group.Idx.Val); }
        }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return this.Trendline;
        }

        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            // The out parameter is filled from the extension list whether or not a data labels
            // element was read, so callers get any data-labels-range extension independently of
            // the returned DLbls.
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill
        {
            // Decided by DMLChartUtils from the shared group properties.
            get { return DMLChartUtils.IsExplicitlyNoFill(this.Group); }
        }

        bool ISeries.IsBubble3D
        {
            get { return false; }
        }

        /// <summary>
        /// There are three cases. In a combo chart, the series asks its parent chart for a type and
        /// passes no chart space, so the parent's stock-chart check finds nothing and grouping and
        /// direction decide. For parent types that WorksheetChart flags as special, the given
        /// series type maps straight to a chart type. Otherwise the series inherits the parent's
        /// type.
        /// </summary>
        ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
        {
            if (parentChartType == ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);
            else if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);
            else
                return parentChartType;
        }

        #endregion // ISeries members
    }
}
