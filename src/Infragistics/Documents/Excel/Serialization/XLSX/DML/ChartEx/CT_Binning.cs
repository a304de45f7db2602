using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// (Binning Methods) Represents the parameters that configure the binning of the underlying data that goes into the analysis series.
    /// </summary>
    internal class CT_Binning : ISupportSetProperty
    {
        #region Private Members

        /// <summary>
        /// (Bin Count) Represents the bin count that is to be used when calculating the bins to be used for the parent data point analysis series of a histogram parent data point analysis series. [Note: If omitted, the application should use the algorithm to compute the number of bins to be provided. end note]
        /// (Bin Size) Represents the bin size that is to be used to calculate the bins to be used for the parent data point analysis series of a histogram parent data point analysis series
        /// </summary>
        private object itemField;

        /// <summary>
        /// (Interval Closed Side) Represents the boundary side, either left or right, at which the endpoints of histogram bins are closed. [Example: If the intervalClosed value is equal to left, then the left endpoint of each histogram bin is closed. end example] The possible values for this attribute are defined by the ST_IntervalClosedSide simple type (§21.2.2.606). If this attribute is omitted, then it shall be assumed to have a value of left.
        /// </summary>
        private System.Nullable<ST_IntervalClosedSide> intervalClosedField;

        /// <summary>
        /// (Underflow Bin Size) Represents the cutoff value used to create an underflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an underflow histogram bin.
        /// </summary>
        private ST_DoubleOrAutomatic underflowField;

        /// <summary>
        /// (Overflow Bin Size) Represents the cutoff value used to create an overflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an overflow histogram bin.
        /// </summary>
        private ST_DoubleOrAutomatic overflowField;
        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// (Bin Size) Represents the bin size that is to be used to calculate the bins to be used for the parent data point analysis series of a histogram parent data point analysis series
        /// </summary>
        public CT_Double BinSize
        {
            get;
            set;
        }

        /// <summary>
        /// (Bin Count) Represents the bin count that is to be used when calculating the bins to be used for the parent data point analysis series of a histogram parent data point analysis series. [Note: If omitted, the application should use the algorithm to compute the number of bins to be provided. end note]
        /// </summary>
        public CT_UnsignedInt BinCount
        {
            get;
            set;
        }

        /// <summary>
        /// (Interval Closed Side) Represents the boundary side, either left or right, at which the endpoints of histogram bins are closed. [Example: If the intervalClosed value is equal to left, then the left endpoint of each histogram bin is closed. end example] The possible values for this attribute are defined by the ST_IntervalClosedSide simple type (§21.2.2.606). If this attribute is omitted, then it shall be assumed to have a value of left.
        /// </summary>
        public System.Nullable<ST_IntervalClosedSide> IntervalClosed
        {
            get
            {
                return this.intervalClosedField;
            }
            set
            {
                this.intervalClosedField = value;
            }
        }

        /// <summary>
        /// (Underflow Bin Size) Represents the cutoff value used to create an underflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an underflow histogram bin.
        /// </summary>
        public ST_DoubleOrAutomatic Underflow
        {
            get
            {
                return this.underflowField;
            }
            set
            {
                this.underflowField = value;
            }
        }

        /// <summary>
        /// (Overflow Bin Size) Represents the cutoff value used to create an overflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an overflow histogram bin.
        /// </summary>
        public ST_DoubleOrAutomatic Overflow
        {
            get
            {
                return this.overflowField;
            }
            set
            {
                this.overflowField = value;
            }
        }
        #endregion //Public Properties

        #region Read/Write
        /// <summary>
        /// Creates an instance of this element and initializes it based on the attributes
        /// of the XML element the current reader is positioned on.
        /// </summary>
        internal static CT_Binning Read(XmlPartManagerBase partManager)
        {
            // The static Read fills these out-parameters; the initial nulls only satisfy definite
            // assignment.
            System.Nullable<ST_IntervalClosedSide> intervalClosed = null;
            ST_DoubleOrAutomatic underflow = null;
            ST_DoubleOrAutomatic overflow = null;

            // Only the attributes are read here; BinSize and BinCount are child elements that
            // arrive later through SetProperty, so they stay null after this call.
            Read(partManager, out intervalClosed, out underflow, out overflow);

            
            // Each attribute that was absent stays null, which Write treats as "omit the
            // attribute", so a read-then-write round trip does not add any attribute.
            CT_Binning value = new CT_Binning();
            value.IntervalClosed = intervalClosed;
            value.Overflow = overflow;
            value.Underflow = underflow;
            

            return value;
        }

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out System.Nullable<ST_IntervalClosedSide> intervalClosed, out ST_DoubleOrAutomatic underflow, out ST_DoubleOrAutomatic overflow)
        {
            // Out-parameters start as null so that a missing attribute reads as "not specified"
            // rather than as a default value.
            intervalClosed = null;
            underflow = null;
            overflow = null;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                // Names are matched after strict qualification against the document manager, so a
                // prefixed or aliased attribute name still hits these cases.
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // (Interval Closed Side) Represents the boundary side, either left or right, at which the endpoints of histogram bins are closed. [Example: If the intervalClosed value is equal to left, then the left endpoint of each histogram bin is closed. end example] The possible values for this attribute are defined by the ST_IntervalClosedSide simple type (§21.2.2.606). If this attribute is omitted, then it shall be assumed to have a value of left.
                    case "intervalClosed":
                        // An unrecognised value falls back to l rather than throwing, which
                        // matches the left default used when the attribute is omitted.
                        intervalClosed = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_IntervalClosedSide>(attributeValue.Value, ST_IntervalClosedSide.l);
                        break;
                    // (Underflow Bin Size) Represents the cutoff value used to create an underflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an underflow histogram bin.
                    case "underflow":
                        // Parsing of the double-or-automatic text is left to ST_DoubleOrAutomatic;
                        // any failure on malformed input comes from that call.
                        underflow = ST_DoubleOrAutomatic.Parse(attributeValue.Value);
                        break;
                    // (Overflow Bin Size) Represents the cutoff value used to create an overflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an overflow histogram bin.
                    case "overflow":
                        overflow = ST_DoubleOrAutomatic.Parse(attributeValue.Value);
                        break;
                }
            }
        }
		
		/// <summary>
		/// Reads the val attribute of the bin count child element; binCount stays null when val is
		/// absent.
		/// </summary>
		internal static void ReadBinCount(XmlPartManagerBase partManager, out System.Nullable<uint> binCount)
        {
			// When several val attributes appear, the last one parsed wins.
			binCount = null;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // val="{uint}"		
                    case "val":
						// (Bin Count) Represents the bin count that is to be used when calculating the bins to be used for the parent data point analysis series of a histogram parent data point analysis series. [Note: If omitted, the application should use the algorithm to compute the number of bins to be provided. end note]
						binCount = uint.Parse(attributeValue.Value, global::System.Globalization.CultureInfo.InvariantCulture);
                        // uint.Parse with the invariant culture throws on a negative, fractional
                        // or out-of-range value such as "-1" or "4294967296" instead of clamping
                        // it.
                        break;
                }
            }
		}
		
		/// <summary>
		/// Reads the val attribute of the bin size child element; binSize stays null when val is
		/// absent.
		/// </summary>
		internal static void ReadBinSize(XmlPartManagerBase partManager, out System.Nullable<double> binSize)
        {
			binSize = null;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // val="{xsd:double}"		
                    case "val":
						// (Bin Size) Represents the bin size that is to be used to calculate the bins to be used for the parent data point analysis series of a histogram parent data point analysis series
						binSize = double.Parse(attributeValue.Value, global::System.Globalization.CultureInfo.InvariantCulture);
                        // Invariant culture keeps "0.5" as one half on machines whose locale uses
                        // a comma as the decimal separator.
                        break;
                }
            }
		}

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,ST_IntervalClosedSide? intervalClosed = null
            ,ST_DoubleOrAutomatic overflow = null
            ,ST_DoubleOrAutomatic underflow = null
            )
        {
            // This opens the element in the cx prefix and leaves it open; the caller writes any
            // children and closes the element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            // (Interval Closed Side) Represents the boundary side, either left or right, at which the endpoints of histogram bins are closed. [Example: If the intervalClosed value is equal to left, then the left endpoint of each histogram bin is closed. end example] The possible values for this attribute are defined by the ST_IntervalClosedSide simple type (§21.2.2.606). If this attribute is omitted, then it shall be assumed to have a value of left.
            if (intervalClosed.HasValue)
            {
                attributeName = "intervalClosed";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_IntervalClosedSide>(intervalClosed.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Overflow Bin Size) Represents the cutoff value used to create an overflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an overflow histogram bin.
            if (overflow != null)
            {
                attributeName = "overflow";
                attributeStringValue = overflow.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

            // (Underflow Bin Size) Represents the cutoff value used to create an underflow histogram bin. [Note: The possible values for this attribute are defined by the ST_DoubleOrAutomatic simple type (§21.2.2.606). end note] If this attribute is omitted, then the parent application shall determine the cutoff value used to create an underflow histogram bin.
            if (underflow != null)
            {
                attributeName = "underflow";
                attributeStringValue = underflow.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

        }
        #endregion

        #region ISupportSetProperty Members

        /// <summary>
        /// Only BinSize and BinCount arrive through this path; every other property id is ignored
        /// without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BinSize:
                    // The value must be a boxed double: the unbox to double throws
                    // InvalidCastException for a boxed float or int before the conversion to
                    // CT_Double runs.
                    this.BinSize = (CT_Double)(double)value;
                    break;
                case ElementPropertyIds.BinCount:
                    // The value must be a boxed uint; a boxed int of the same number throws
                    // InvalidCastException on unboxing.
                    this.BinCount = (CT_UnsignedInt)(uint)value;
                    break;
                default:
                    break;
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
            // GetType never returns null, so this always returns the type name.
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Override Methods
        
    }
}
