/*
 * Maps a chart's bar-grouping element to and from its val attribute as an ST_BarGrouping, with
 * clustered as the default. Static Read parses the current element's attributes, and static Write
 * opens the element in the "c" namespace with the value as text. Both methods take or return the
 * value directly, so the Val property of an instance plays no part in either.
 */
using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_BarGrouping Class

    internal class CT_BarGrouping
    {
        #region Member Variables

        internal const ST_BarGrouping DefaultVal = ST_BarGrouping.clustered;

        private ST_BarGrouping valField;

        #endregion // Member Variables

        #region Constructor
        public CT_BarGrouping()
        {

        }
        #endregion // Constructor

        #region Properties

        public ST_BarGrouping Val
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

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Read starts from DefaultVal, so an element with no val
        /// attribute reads as DefaultVal.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_BarGrouping val)
        {
            val = DefaultVal;
            foreach (AttributeValue curValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo curQualifiedName = curValue.AttributeName;
                // The attribute name is resolved through the document manager before matching, and
                // only an attribute whose strict name is exactly "val" is used; any other
                // attribute is skipped.
                string qualifiedName = curQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (qualifiedName)
                {
                    case "val":
                        // Text that does not parse as a grouping also gives DefaultVal.
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BarGrouping>(curValue.Value, DefaultVal);
                        break;

                }
            }
        }

        /// <summary>
        /// Write emits the start element and its val attribute only; the element is not ended here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BarGrouping val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attributeValue = null;

            string propertyName = null;

            propertyName = "val";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BarGrouping>(val);
            partManager.XmlWriteManager.WriteAttribute(propertyName, attributeValue);

        }
        #endregion // Methods

        /// <summary>
        /// GetType never returns null for an instance, so this always returns "CT_BarGrouping".
        /// </summary>
        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
    }
    #endregion // CT_BarGrouping Class
}
