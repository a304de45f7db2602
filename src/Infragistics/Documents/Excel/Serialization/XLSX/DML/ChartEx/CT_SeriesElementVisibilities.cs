using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// (Series Element Visibilities) Specifies the visibility of various visual elements of a series. These visibility settings are particularly useful for representing different visual elements of a box and whiskers series.
    /// </summary>
    internal class CT_SeriesElementVisibilities
    {
        #region Private Members

        /// <summary>
        /// (Connector Lines Visibility Flag) Represents whether or not connector lines between chart elements are shown in the chart. If this element is omitted, then connector lines between chart elements should be shown. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        private System.Nullable<bool> connectorLinesField;

        /// <summary>
        /// (Mean Line Visibility Flag) Represents whether or not a mean line is shown in a box and whisker series. If this element is omitted, then no mean line is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        private System.Nullable<bool> meanLineField;

        /// <summary>
        /// (Mean Marker Visibility Flag) Represents whether or not a mean marker is shown in a box and whisker series. If this element is omitted, then no mean marker is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        private System.Nullable<bool> meanMarkerField;

        /// <summary>
        /// (Non-Outliers Visibility Flag) Represents whether or not non-outliers are shown in a box and whisker series. If this element is omitted, then non-outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        private System.Nullable<bool> nonoutliersField;

        /// <summary>
        /// (Outliers Visibility Flag) Represents whether or not outliers are shown in a box and whisker series. If this element is omitted, then outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        private System.Nullable<bool> outliersField;

        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// (Connector Lines Visibility Flag) Represents whether or not connector lines between chart elements are shown in the chart. If this element is omitted, then connector lines between chart elements should be shown. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        public System.Nullable<bool> ConnectorLines
        {
            get
            {
                return this.connectorLinesField;
            }
            set
            {
                this.connectorLinesField = value;
            }
        }

        /// <summary>
        /// (Mean Line Visibility Flag) Represents whether or not a mean line is shown in a box and whisker series. If this element is omitted, then no mean line is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        public System.Nullable<bool> MeanLine
        {
            get
            {
                return this.meanLineField;
            }
            set
            {
                this.meanLineField = value;
            }
        }

        /// <summary>
        /// (Mean Marker Visibility Flag) Represents whether or not a mean marker is shown in a box and whisker series. If this element is omitted, then no mean marker is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        public System.Nullable<bool> MeanMarker
        {
            get
            {
                return this.meanMarkerField;
            }
            set
            {
                this.meanMarkerField = value;
            }
        }

        /// <summary>
        /// (Non-Outliers Visibility Flag) Represents whether or not non-outliers are shown in a box and whisker series. If this element is omitted, then non-outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        public System.Nullable<bool> Nonoutliers
        {
            get
            {
                return this.nonoutliersField;
            }
            set
            {
                this.nonoutliersField = value;
            }
        }

        /// <summary>
        /// (Outliers Visibility Flag) Represents whether or not outliers are shown in a box and whisker series. If this element is omitted, then outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
        /// </summary>
        public System.Nullable<bool> Outliers
        {
            get
            {
                return this.outliersField;
            }
            set
            {
                this.outliersField = value;
            }
        }

        #endregion //Public Properties

        #region Read/Write
        /// <summary>
        /// Creates an instance of this element and initializes it based on the attributes
        /// of the XML element the current reader is positioned on.
        /// </summary>
        internal static CT_SeriesElementVisibilities Read(XmlPartManagerBase partManager)
        {
            // Each flag stays null when its attribute is absent, so an omitted flag keeps the
            // format's default rather than becoming false.
            System.Nullable<bool> connectorLines = null;
            System.Nullable<bool> meanLine = null;
            System.Nullable<bool> meanMarker = null;
            System.Nullable<bool> nonoutliers = null;
            System.Nullable<bool> outliers = null;

            Read(partManager, out connectorLines, out meanLine, out meanMarker, out nonoutliers, out outliers);

            
            CT_SeriesElementVisibilities value = new CT_SeriesElementVisibilities();
            value.ConnectorLines = connectorLines;
            value.MeanLine = meanLine;
            value.MeanMarker = meanMarker;
            value.Nonoutliers = nonoutliers;
            value.Outliers = outliers;
            

            return value;
        }

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out System.Nullable<bool> connectorLines, out System.Nullable<bool> meanLine, out System.Nullable<bool> meanMarker, out System.Nullable<bool> nonoutliers, out System.Nullable<bool> outliers)
        {
            connectorLines = null;
            meanLine = null;
            meanMarker = null;
            nonoutliers = null;
            outliers = null;
            
            // An attribute name outside the five cases is ignored, so unknown attributes are
            // dropped on a round trip.
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // (Connector Lines Visibility Flag) Represents whether or not connector lines between chart elements are shown in the chart. If this element is omitted, then connector lines between chart elements should be shown. The possible values for this element are defined by the W3C XML Schema boolean datatype.
                    case "connectorLines":
                        // ST_OnOff.ParseBool decides which textual forms count as true or false.
                        connectorLines = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    // (Mean Line Visibility Flag) Represents whether or not a mean line is shown in a box and whisker series. If this element is omitted, then no mean line is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
                    case "meanLine":
                        meanLine = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    // (Mean Marker Visibility Flag) Represents whether or not a mean marker is shown in a box and whisker series. If this element is omitted, then no mean marker is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
                    case "meanMarker":
                        meanMarker = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    // (Non-Outliers Visibility Flag) Represents whether or not non-outliers are shown in a box and whisker series. If this element is omitted, then non-outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
                    case "nonoutliers":
                        nonoutliers = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    // (Outliers Visibility Flag) Represents whether or not outliers are shown in a box and whisker series. If this element is omitted, then outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
                    case "outliers":
                        outliers = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,System.Nullable<bool> connectorLines = null
            ,System.Nullable<bool> meanLine = null
            ,System.Nullable<bool> meanMarker = null
            ,System.Nullable<bool> nonoutliers = null
            ,System.Nullable<bool> outliers = null
            )
        {
            // The element is opened in the cx prefix and left open for the caller to add children
            // and close.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            // (Connector Lines Visibility Flag) Represents whether or not connector lines between chart elements are shown in the chart. If this element is omitted, then connector lines between chart elements should be shown. The possible values for this element are defined by the W3C XML Schema boolean datatype.
            if (connectorLines.HasValue)
            {
                attributeName = "connectorLines";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(connectorLines.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Mean Line Visibility Flag) Represents whether or not a mean line is shown in a box and whisker series. If this element is omitted, then no mean line is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
            if (meanLine.HasValue)
            {
                attributeName = "meanLine";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(meanLine.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Mean Marker Visibility Flag) Represents whether or not a mean marker is shown in a box and whisker series. If this element is omitted, then no mean marker is shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
            if (meanMarker.HasValue)
            {
                attributeName = "meanMarker";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(meanMarker.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Non-Outliers Visibility Flag) Represents whether or not non-outliers are shown in a box and whisker series. If this element is omitted, then non-outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
            if (nonoutliers.HasValue)
            {
                attributeName = "nonoutliers";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(nonoutliers.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Outliers Visibility Flag) Represents whether or not outliers are shown in a box and whisker series. If this element is omitted, then outliers are shown in a box and whisker series. The possible values for this element are defined by the W3C XML Schema boolean datatype.
            if (outliers.HasValue)
            {
                attributeName = "outliers";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(outliers.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

        }
        #endregion

        #region Base Override Methods

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Override Methods
    }
}
