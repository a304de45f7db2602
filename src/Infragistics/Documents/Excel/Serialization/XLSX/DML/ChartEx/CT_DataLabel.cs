using System;
using System.Linq;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Represents a single data label for a specific data point
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element specifies the formatting and properties for a specific data label. 
    /// </para>
    /// </remarks>
    internal class CT_DataLabel : ChartExDataLabelBase, ISupportSetProperty
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_DataLabel"/> class
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Default values derived from schema
        /// </para>
        /// </remarks>
        public CT_DataLabel()
        {
        }

        #endregion //Constructor

        #region Properties

        #region Idx

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This specifies the data point to which a data label applies.
        /// </para>
        /// <para class="body">
        /// The required property <see cref="Idx"/> specifies the zero-based index according to the indices of the data points that have been formatted in the parent choiceXSeries element.
        /// </para>
        /// </remarks>
        public uint Idx { get; set; } 
        #endregion //Idx

        #endregion //Properties

        #region Methods

        #region Read

        /// <summary>
        /// Copies the attributes of the current data label element into out values. An attribute
        /// that is absent keeps its default: idx stays 0 and pos stays null, so the caller can tell
        /// that no position was given.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, 
            out uint idx,
            
            out ST_DataLabelPos? pos
            )
        {
            idx = 0;

            pos =  default(ST_DataLabelPos?);

            foreach(AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attribute names are matched on their strict qualified form. Any attribute not
                // named here is skipped without error.
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "idx":
                        
        // Parsed with the invariant culture so the value reads the same on every machine locale. A
        // value that is negative or not a number throws here and is not caught.
        idx = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
        
                        break;
                    case "pos":
                        
        // A pos value that is not a member of the enumeration comes back as bestFit, so one bad
        // value does not stop the read.
        pos = (ST_DataLabelPos?)XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataLabelPos>( attribute.Value, ST_DataLabelPos.bestFit );
        
                        break;
                    }
                }                        
        }

        #endregion //Read

        #region Write
        /// <summary>
        /// Opens the element in the cx prefix and writes only its attributes. The element is not
        /// closed here, so the caller writes any children and then closes it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager,
            string elementName,
            
            ST_DataLabelPos? pos,
            uint idx
            )
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 

            string value = null;
            string name = null;

            // pos is written only when it has a value, which keeps an absent position absent on a
            // round trip.
            if ( pos != null )
            {
                name = "pos";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString((ST_DataLabelPos)pos);

                partManager.XmlWriteManager.WriteAttribute(name, value);
            }


            // idx is always written because the data label must name the data point it applies to.
            name = "idx";
            value = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(name, value);
        }

        #endregion //Write

        #region ToString

        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
                return type.Name;

            return base.ToString();
        }

        #endregion //ToString

        #endregion //Methods

        #region ISupportSetProperty Members

        /// <summary>
        /// Copies one parsed child element onto this label. A value of the wrong type becomes null
        /// through the as cast instead of throwing, and any property id not listed is ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Visibility:
                    this.Visibility = value as CT_DataLabelVisibilities;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumberFormat;
                    break;
                case ElementPropertyIds.Separator:
                    this.Separator = value as string;
                    break;
                case ElementPropertyIds.ExtLst:
                    // The extension list takes every extension element in the order it is read; it
                    // is never replaced.
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
            
        }

        #endregion
    }
}
