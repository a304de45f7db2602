using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Defines a single Excel table.
	///</summary>
	///<remarks>
	///<para>The entity CT_Table_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_Table complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_Table_SML2009
    {
        private string altTextField;
        private string altTextSummaryField;

        /// <summary>
        /// Gets or sets the value of AltText.
        /// </summary>
        public string AltText
        {
            get
            {
                return this.altTextField;
            }
            set
            {
                this.altTextField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of AltTextSummary.
        /// </summary>
        public string AltTextSummary
        {
            get
            {
                return this.altTextSummaryField;
            }
            set
            {
                this.altTextSummaryField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out string altText, out string altTextSummary)
        {
            // Both strings stay null when absent, letting Write skip them on a round trip.
            altText = null;
            altTextSummary = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "altText":
                        {
                            altText = attrib.Value;
                            break;
                        }
                    case "altTextSummary":
                        {
                            altTextSummary = attrib.Value;
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Writes the element to the xml file
        /// </summary>
        /// <param name="partManager">The XML part manager.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <param name="altText">The value of the altText attribute.</param>
        /// <param name="altTextSummary">The value of the altTextSummary attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string altText = default(string), string altTextSummary = default(string))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // An empty string still counts as present and is written out.
            if (((altText == null)
                == false))
            {
                attributeName = "altText";
                stringValue = altText;
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if (((altTextSummary == null)
                == false))
            {
                attributeName = "altTextSummary";
                stringValue = altTextSummary;
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
