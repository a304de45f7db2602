using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Conditional Formats List
	///</summary>
	///<remarks>
	///<para>The entity CT_ConditionalFormats_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_ConditionalFormats complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_ConditionalFormats_SML2009
    {
        /// <summary>
        /// The child list is filled elsewhere; count is stored separately and is not checked
        /// against the list length.
        /// </summary>
        private List<CT_ConditionalFormat> conditionalFormatField;
        private uint? countField;

        /// <summary>
        /// Gets or sets the value of ConditionalFormat.
        /// </summary>
        public List<CT_ConditionalFormat> ConditionalFormat
        {
            get
            {
                return this.conditionalFormatField;
            }
            set
            {
                this.conditionalFormatField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Count.
        /// </summary>
        public uint? Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out uint? count)
        {
            // count stays null when the attribute is missing.
            count = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "count":
                        {
                            // uint.Parse throws on a malformed count rather than leaving it null.
                            count = uint.Parse(attrib.Value, CultureInfo.InvariantCulture);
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
        /// <param name="count">The value of the count attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? count = default(uint?))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // A null count omits the attribute; nothing here derives it from
            // ConditionalFormat.Count.
            if ((count != null))
            {
                attributeName = "count";
				stringValue = count.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
