/*
 * Holds the parsed content of one area-chart series and presents it to the charting layer as an
 * ISeries. Child elements arrive through SetProperty and are stored on this object, and any id it
 * does not handle goes to the lazily created EG_SerShared group, which carries the series index
 * and shared formatting. ParentChart is assigned from outside and must be set before
 * GetSeriesChartType is called for a combo chart, because that path calls back into the parent.
 * The marker, bubble, explosion, smoothing and invert-if-negative members return null or false,
 * because this series holds none of them.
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
    internal class CT_AreaSer : ISupportSetProperty, ISeries
    {
        #region Private members

        private CT_PictureOptions pictureOptionsField;
        private List<CT_DPt> dPtField;
        private CT_DLbls dLblsField;
        private List<CT_Trendline> trendlineField;
        private List<CT_ErrBars> errBarsField;
        private CT_AxDataSource catField;
        private CT_NumDataSource valField;
        private List<CT_Extension> extLstField;

        /// <summary>
        /// Created on first access through Group; it supplies the index read by ISeries.Index and
        /// the shared properties used for the no-fill check.
        /// </summary>
        private EG_SerShared _group;

        #endregion //Private members

        #region Construction

        public CT_AreaSer()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public CT_PictureOptions PictureOptions
        {
            get { return pictureOptionsField; }
            set { pictureOptionsField = value; }
        }		
        
        
        public List<CT_DPt> DPt
        {
            get { return dPtField; }
            set { dPtField = value; }
        }		
        
        
        public CT_DLbls DLbls
        {
            get { return dLblsField; }
            set { dLblsField = value; }
        }		
        
        
        public List<CT_Trendline> Trendline
        {
            get { return trendlineField; }
            set { trendlineField = value; }
        }		
        
        
        public List<CT_ErrBars> ErrBars
        {
            get { return errBarsField; }
            set { errBarsField = value; }
        }		
        
        
        public CT_AxDataSource Cat
        {
            get { return catField; }
            set { catField = value; }
        }		
        
        
        public CT_NumDataSource Val
        {
            get { return valField; }
            set { valField = value; }
        }		
        
        
        public List<CT_Extension> ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }
        #endregion //Properties (public)

        #region Child Elements Properties

        public EG_SerShared Group
        {
            get { if (this._group == null) { this._group = new EG_SerShared(); } return this._group; }
        }
        #endregion // Child Elements Properties

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.PictureOptions:
                    this.PictureOptions = value as CT_PictureOptions;
                    break;
                    
                    
                case ElementPropertyIds.DPt:
                    // Data points, trendlines and error bars may repeat, so each call appends one
                    // entry. Single-valued elements such as DLbls, Cat or Val are overwritten, so
                    // a second one replaces the first.
                    this.DPt.Add(value as CT_DPt);
                    break;
                    
                    
                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;
                    
                    
                case ElementPropertyIds.Trendline:
                    this.Trendline.Add(value as CT_Trendline);
                    break;
                    
                    
                case ElementPropertyIds.ErrBars:
                    this.ErrBars.Add(value as CT_ErrBars);
                    break;
                    
                    
                case ElementPropertyIds.Cat:
                    this.Cat = value as CT_AxDataSource;
                    break;
                    
                    
                case ElementPropertyIds.Val:
                    this.Val = value as CT_NumDataSource;
                    break;
                    
                    
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;

                // Unknown ids go to the shared series group when it claims them and are otherwise
                // ignored. In every branch, a value of the wrong type is stored or appended as
                // null because of the as casts.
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
            // Returns the runtime type name, for example "CT_AreaSer".
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods

        #region ISeries Members

        /// <summary>
        /// Assigned from outside this class. It is read by ISeries.Chart and by GetSeriesChartType
        /// when the parent type is Combo.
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

        SeriesType ISeries.SeriesType
        {
            get { return SeriesType.Area; }
        }

        EG_SerShared ISeries.SharedProps
        {
            get { return this.Group; }
        }

        /// <summary>
        /// Area series carry no bubble sizes, so this is always null.
        /// </summary>
        SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars
        {
            get
            {
                // Only the first error-bar set is exposed; an absent or empty list gives null
                // rather than an exception.
                if (this.ErrBars == null || this.ErrBars.Count == 0)
                    return null;

                return this.ErrBars[0];
            }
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
            // The index comes from the shared group's idx element, cast to int. Group itself is
            // created on demand, but its Idx element must be present.
            get { return (int)this.Group.Idx.Val; }
        }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return this.Trendline;
        }

        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            // The data-label range extension is looked up in this series' extension list and
            // handed back through the out parameter, so callers get it together with the labels.
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill
        {
            // DMLChartUtils decides from the shared group's properties whether the series is
            // explicitly set to no fill.
            get { return DMLChartUtils.IsExplicitlyNoFill(this.Group); }
        }

        bool ISeries.IsBubble3D
        {
            get { return false; }
        }

        ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
        {
            // A combo chart mixes types, so the parent is asked again with this series. For
            // example, a CT_Area3DChart parent with stacked grouping answers Area3DStacked.
            // Parents whose type WorksheetChart treats as special get a type mapped from the
            // series type instead; otherwise the series takes the parent's type unchanged.
            if (parentChartType == ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);
            else if(WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);
            return parentChartType;
        }

        #endregion // ISeries Members
    }
}
