using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// This class is a member of the schema Root element
    /// </summary>
    internal class CT_ChartSpace : ISupportSetProperty
    {
        #region Member Variables

        CT_Boolean _date1904;
        CT_TextLanguageID _lang;
        CT_Boolean _roundedCorners;
        CT_Style _style;
        CT_ColorMapping _clrMapOvr;
        CT_PivotSource _pivotSource;
        CT_Protection _protection;
        CT_Chart _chart;
        CT_ShapeProperties_DML _spPr;
        CT_TextBody_DML _txPr;
        CT_ExternalData _externalData;
        CT_PrintSettings _printSettings;
        CT_RelId _userShapes;
        List<CT_Extension> _extLst;

        #endregion // Member Variables
        #region Public Properties

        /// <summary>
        /// Gets or sets the Date1904 element.
        /// </summary>
        /// <value>The value assigned to the Date1904 element.</value>
        /// <remarks>
        /// Specifies that the date system used for this chart shall be the 1904 date system.
        /// </remarks>
        public CT_Boolean Date1904
        {
            get
            {
                return this._date1904;
            }
            set
            {
                this._date1904 = value;
            }
        }

        /// <summary>
        /// Gets or sets the Lang element.
        /// </summary>
        /// <value>The value assigned to the Lang element.</value>
        /// <remarks>
        /// Specifies the primary editing Language of this chart space.
        /// </remarks>
        public CT_TextLanguageID Lang
        {
            get
            {
                return this._lang;
            }
            set
            {
                this._lang = value;
            }
        }

        /// <summary>
        /// Gets or sets the RoundedCorners element.
        /// </summary>
        /// <value>The value assigned to the RoundedCorners element.</value>
        /// <remarks>
        /// Specifies if a consuming application shall round the corners of the entire chart space.
        /// </remarks>
        public CT_Boolean RoundedCorners
        {
            get
            {
                return this._roundedCorners;
            }
            set
            {
                this._roundedCorners = value;
            }
        }

        /// <summary>
        /// Gets or sets the Style element.
        /// </summary>
        /// <value>The value assigned to the Style element.</value>
        /// <remarks>
        /// Specifies the current set of style properties for this chart space.
        /// </remarks>
        public CT_Style Style
        {
            get
            {
                return this._style;
            }
            set
            {
                this._style = value;
            }
        }

        /// <summary>
        /// Gets or sets the ClrMapOvr element.
        /// </summary>
        /// <value>The value assigned to the ClrMapOvr element.</value>
        /// <remarks>
        /// Specifies an override of the color mapping for this chart space. When this element is omitted, the color mapping is determined by the element in the document.
        /// </remarks>
        public CT_ColorMapping ClrMapOvr
        {
            get
            {
                return this._clrMapOvr;
            }
            set
            {
                this._clrMapOvr = value;
            }
        }

        /// <summary>
        /// Gets or sets the PivotSource element.
        /// </summary>
        /// <value>The value assigned to the PivotSource element.</value>
        /// <remarks>
        /// Specifies the Pivot Source of this chart element.
        /// </remarks>
        public CT_PivotSource PivotSource
        {
            get
            {
                return this._pivotSource;
            }
            set
            {
                this._pivotSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the Protection element.
        /// </summary>
        /// <value>The value assigned to the Protection element.</value>
        /// <remarks>
        /// Specifies the protection status of this chart space.
        /// </remarks>
        public CT_Protection Protection
        {
            get
            {
                return this._protection;
            }
            set
            {
                this._protection = value;
            }
        }

        /// <summary>
        /// Gets or sets the Chart element.
        /// </summary>
        /// <value>The value assigned to the Chart element.</value>
        /// <remarks>
        /// Contains the definition of a single chart within this chart space. Exactly one chart shall exist within a chart space part.
        /// </remarks>
        public CT_Chart Chart
        {
            get
            {
                return this._chart;
            }
            set
            {
                this._chart = value;
            }
        }

        /// <summary>
        /// Gets or sets the SpPr element.
        /// </summary>
        /// <value>The value assigned to the SpPr element.</value>
        /// <remarks>
        /// Specifies the visual shape properties that shall be applied to the chart space drawing canvas. If this element is omitted, then the parent application shall display the chart according to its default style.
        /// </remarks>
        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this._spPr;
            }
            set
            {
                this._spPr = value;
            }
        }

        /// <summary>
        /// Gets or sets the TxPr element.
        /// </summary>
        /// <value>The value assigned to the TxPr element.</value>
        /// <remarks>
        /// Specifies text properties that shall be applied all the text within this chart space unless overridden by other properties.
        /// </remarks>
        public CT_TextBody_DML TxPr
        {
            get
            {
                return this._txPr;
            }
            set
            {
                this._txPr = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExternalData element.
        /// </summary>
        /// <value>The value assigned to the ExternalData element.</value>
        /// <remarks>
        /// Specifies the relationship for any external data associated with this chart. A consuming application can use this element to maintain a connection to an external data source.
        /// </remarks>
        public CT_ExternalData ExternalData
        {
            get
            {
                return this._externalData;
            }
            set
            {
                this._externalData = value;
            }
        }

        /// <summary>
        /// Gets or sets the PrintSettings element.
        /// </summary>
        /// <value>The value assigned to the PrintSettings element.</value>
        /// <remarks>
        /// Specifies print settings for printing the current chart.
        /// </remarks>
        public CT_PrintSettings PrintSettings
        {
            get
            {
                return this._printSettings;
            }
            set
            {
                this._printSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the UserShapes element.
        /// </summary>
        /// <value>The value assigned to the UserShapes element.</value>
        /// <remarks>
        /// Specifies the relationship to the custom view of the chart.
        /// </remarks>
        public CT_RelId UserShapes
        {
            get
            {
                return this._userShapes;
            }
            set
            {
                this._userShapes = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExtLst element.
        /// </summary>
        /// <value>The value assigned to the ExtLst element.</value>
        /// <remarks>
        /// Specifies future extension.
        /// </remarks>
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this._extLst;
            }
            set
            {
                this._extLst = value;
            }
        }
        #endregion // Public Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Each id replaces the stored value, so if an element is repeated, the last one read wins.
        /// For the single-object properties, a value of the wrong type is stored as null through
        /// the as cast. An id that is not listed is ignored without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Chart:
                    this.Chart = value as CT_Chart;
                    break;
                case ElementPropertyIds.ClrMapOvr:
                    this.ClrMapOvr = value as CT_ColorMapping;
                    break;
                case ElementPropertyIds.Date1904:
                    this.Date1904 = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ExternalData:
                    this.ExternalData = value as CT_ExternalData;
                    break;
                case ElementPropertyIds.ExtLst:
                    // The extension list arrives as a CT_ExtensionList and is turned into a
                    // List<CT_Extension> by an explicit cast, after which this property holds the
                    // result. If the value is not a CT_ExtensionList, the as operator yields null
                    // first.
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;
                case ElementPropertyIds.Lang:
                    this.Lang = value as CT_TextLanguageID;
                    break;
                case ElementPropertyIds.PivotSource:
                    this.PivotSource = value as CT_PivotSource;
                    break;
                case ElementPropertyIds.PrintSettings:
                    this.PrintSettings = value as CT_PrintSettings;
                    break;
                case ElementPropertyIds.Protection:
                    this.Protection = value as CT_Protection;
                    break;
                case ElementPropertyIds.RoundedCorners:
                    this.RoundedCorners = value as CT_Boolean;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.Style:
                    this.Style = value as CT_Style;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.UserShapes:
                    this.UserShapes = value as CT_RelId;
                    break;
            }
        }

        #endregion ISupportSetProperty Members

        /// <summary>
        /// Returns a string that describes the element
        /// </summary>
        /// <returns>A string containing the element name</returns>
        public override string ToString()
        {
            Type thisObjType = this.GetType();
            if (thisObjType == null)
                return base.ToString();

            return thisObjType.Name;
	    }

        /// <summary>
        /// Gets or sets the chart properties.
        /// </summary>
        public Excel2007ChartData Excel2007ChartData { get; set; }

    }
}
