using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// (Parent Label Layout) Represents the layout of the entire pie chart.
    /// </summary>
    internal class CT_ParentLabelLayout
    {
        #region Private Members

        /// <summary>
        /// the Value
        /// </summary>
        private ST_ParentLabelLayout valField;

        #endregion // Private Members	
        
        #region Public Properties

        public ST_ParentLabelLayout Val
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
        #endregion //Public Properties

        #region Read/Write

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ParentLabelLayout val)
        {
            // none is both the result when val is absent and the fallback for an unrecognised
            // value, so the two cases cannot be told apart after reading.
            val = ST_ParentLabelLayout.none;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // val="[enum]ST_ParentLabelLayout"		
                    case "val":
                        val = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ParentLabelLayout>(attributeValue.Value, ST_ParentLabelLayout.none);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,ST_ParentLabelLayout val
            )
        {
            // val is always written, including when it is none; the element is left open for the
            // caller to close.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            attributeName = "val";
            attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ParentLabelLayout>(val);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);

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
