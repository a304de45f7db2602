/*
 * Maps a chart's bar-direction element to and from its val attribute. Read scans the current
 * element's attributes for one named "val" and parses it into an ST_BarDir, while Write opens the
 * element in the "c" namespace and writes the value back as text. Both methods are static and pass
 * the value directly, so neither one reads or sets the Val property of an instance.
 */
using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_BarDir Class

    internal class CT_BarDir
    {
        #region Member Variables

        internal const ST_BarDir DefaultVal = ST_BarDir.col;

        private ST_BarDir valField;

        #endregion // Member Variables

        #region Constructor
        public CT_BarDir()
        {

        }
        #endregion // Constructor

        #region Properties

        public ST_BarDir Val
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
        /// Read starts from bar and also falls back to bar for text that does not parse, so an
        /// element with no val attribute reads as bar; attributes with any other name are skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_BarDir val)
        {
            val = ST_BarDir.bar;
            foreach (AttributeValue curValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo curQualifiedName = curValue.AttributeName;
                string qualifiedName = curQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (qualifiedName)
                {
                    case "val":
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BarDir>(curValue.Value, ST_BarDir.bar);
                        break;

                }
            }
        }

        /// <summary>
        /// Write emits only the start element and its val attribute; the element is not ended here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BarDir val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attributeValue = null;

            string propertyName = null;

            propertyName = "val";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BarDir>(val);
            partManager.XmlWriteManager.WriteAttribute(propertyName, attributeValue);

        }
        #endregion // Methods

        /// <summary>
        /// GetType never returns null for an instance, so this always returns the class name,
        /// "CT_BarDir".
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
    #endregion // CT_BarDir Class
}
