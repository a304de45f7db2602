using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// (Series Layout Properties) Specifies the layout of a series within the sunburst, treemap, and pie charts. In addition, the aggregation, binning, geography, statistics, and subtotals settings for a given series are located here.
    /// </summary>
    internal class CT_SeriesLayoutProperties : ISupportSetProperty
    {
        #region Private Members

        private CT_ParentLabelLayout parentLabelLayoutField;

        private CT_RegionLabelLayout regionLabelLayoutField;

        private CT_SeriesElementVisibilities visibilityField;

        private CT_Geography geographyField;

        private CT_Statistics statisticsField;

        #endregion //Private Members

        #region Constructors

        public CT_SeriesLayoutProperties()
		{
            // ExtLst starts as an empty list because SetProperty appends to it; a null list would
            // throw on the first extension.
            this.ExtLst = new List<CT_Extension>();
		}
				
		#endregion //Constructors

        #region Public Properties

        /// <summary>
        /// (Parent Label Layout) Specifies the layout of the parent labels which may be displayed as part of a pie chart.
        /// </summary>
        public CT_ParentLabelLayout ParentLabelLayout
        {
            get
            {
                return this.parentLabelLayoutField;
            }
            set
            {
                this.parentLabelLayoutField = value;
            }
        }

        /// <summary>
        /// (Region Label Layout) Specifies the layout of the separate slices within a pie chart.
        /// </summary>
        public CT_RegionLabelLayout RegionLabelLayout
        {
            get
            {
                return this.regionLabelLayoutField;
            }
            set
            {
                this.regionLabelLayoutField = value;
            }
        }

        /// <summary>
        /// (Series Element Visibilities) Specifies the visibility of various visual elements of a series. These visibility settings are particularly useful for representing different visual elements of a box and whiskers series.
        /// </summary>
        public CT_SeriesElementVisibilities Visibility
        {
            get
            {
                return this.visibilityField;
            }
            set
            {
                this.visibilityField = value;
            }
        }

        /// <summary>
        /// (Aggregation Methods) Specifies whether a series uses unique values (the default for the series) or whether the repeating values should be added together. This is the only aggregation method that Microsoft® Excel® 2016 uses for series.
        /// </summary>
        public CT_Aggregation Aggregation { get; set; }

        /// <summary>
        /// (Binning Methods) Specifies the parameters that configure the binning of the underlying data that goes into the analysis series.
        /// </summary>
        public CT_Binning Binning { get; set; }

        /// <summary>
        /// (Geography) Specifies the geography data for maps, which Microsoft® Excel® 2016 uses to break a series into sub-regions.
        /// </summary>
        public CT_Geography Geography
        {
            get
            {
                return this.geographyField;
            }
            set
            {
                this.geographyField = value;
            }
        }

        /// <summary>
        /// (Statistics) Specifies the calculation used to aggregate a series.
        /// </summary>
        public CT_Statistics Statistics
        {
            get
            {
                return this.statisticsField;
            }
            set
            {
                this.statisticsField = value;
            }
        }

        /// <summary>
        /// (Subtotals) Specifies the sets of data points that are already being displayed elsewhere on the chart. This information is used to prevent double counting of data points when aggregating data into Parent Data Points as well as parent information for sunburst and treemap charts.
        /// </summary>
        public CT_Subtotals Subtotals { get; set; }
        
        /// <summary>
        /// Describes future extensions of Open XML.
        /// </summary>
        public List<CT_Extension> ExtLst { get; set; }

        #endregion //Public Properties	

        #region ISupportSetProperty Members

        /// <summary>
        /// Routes each child element read from the file to its property; ids not listed here are
        /// ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // parent label layout
                case ElementPropertyIds.ParentLabelLayout:
                    // The as cast stores null when the value has another type, silently clearing
                    // the property.
                    this.ParentLabelLayout = value as CT_ParentLabelLayout;
                    break;
                // region label layout
                case ElementPropertyIds.RegionLabelLayout:
                    this.RegionLabelLayout = value as CT_RegionLabelLayout;
                    break;
                // Specifies the visibility of various visual elements of a series
                case ElementPropertyIds.Visibility:
                    this.Visibility = value as CT_SeriesElementVisibilities;
                    break;
                // data point aggregation method
                case ElementPropertyIds.Aggregation:
                    this.Aggregation = value as CT_Aggregation;
                    break;
                // data point binning
                case ElementPropertyIds.Binning:
                    this.Binning = value as CT_Binning;
                    break;
                // geography properties
                case ElementPropertyIds.Geography:
                    this.Geography = value as CT_Geography;
                    break;
                // statistics
                case ElementPropertyIds.Statistics:
                    this.Statistics = value as CT_Statistics;
                    break;
                // subtotals
                case ElementPropertyIds.Subtotals:
                    // This is a direct cast, so a value of the wrong type throws
                    // InvalidCastException here instead of storing null as the cases above do.
                    this.Subtotals = (CT_Subtotals)value;
                    break;
                // extension list
                case ElementPropertyIds.ExtLst:
                    // Extensions accumulate in document order; a value of the wrong type adds a
                    // null entry.
                    this.ExtLst.Add(value as CT_Extension);
                    break;
                default:
                    break;
            }
        }

        #endregion //ISupportSetProperty Members

        #region Base Class Overrides

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Class Overrides
    }
}
