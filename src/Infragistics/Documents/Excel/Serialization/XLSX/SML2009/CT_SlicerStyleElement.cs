using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Specifies the style settings for a slicer.
	///</summary>
	///<remarks>
	///<para>The entity CT_SlicerStyleElement represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_SlicerStyleElement complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_SlicerStyleElement
    {
        private ST_SlicerStyleType typeField;
        private uint? dxfIdField;

        /// <summary>
        /// Gets or sets the value of Type.
        /// </summary>
        public ST_SlicerStyleType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of DxfId.
        /// </summary>
        public uint? DxfId
        {
            get
            {
                return this.dxfIdField;
            }
            set
            {
                this.dxfIdField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out ST_SlicerStyleType type, out uint? dxfId)
        {
            // A missing type attribute leaves the element at unselectedItemWithData, so Read never
            // reports an absent type; this matches the fallback used when parsing fails.
            type = ST_SlicerStyleType.unselectedItemWithData;
            // dxfId stays null when the attribute is absent, which lets Write omit it on a round
            // trip.
            dxfId = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attribute names are compared by their strict qualified name, so prefixed or
                // foreign attributes fall through the switch and are ignored.
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "type":
                        {
                            // An unrecognized enum string falls back to unselectedItemWithData
                            // instead of throwing.
                            type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerStyleType>(attrib.Value, ST_SlicerStyleType.unselectedItemWithData);
                            break;
                        }
                    case "dxfId":
                        {
                            // uint.Parse throws on a negative, empty or out-of-range value such as
                            // "4294967296", so a malformed dxfId aborts the read.
                            dxfId = uint.Parse(attrib.Value, CultureInfo.InvariantCulture);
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
        /// <param name="dxfId">The value of the dxfId attribute.</param>
        /// <param name="type">The value of the type attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? dxfId, ST_SlicerStyleType type)
        {
            // Only the start element is written here; the caller owns writing any children and
            // closing the element.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // dxfId is optional and is written only when it has a value.
            if ((dxfId != null))
            {
                attributeName = "dxfId";
				stringValue = dxfId.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            // type is always written, even when it equals the read default, because the parameter
            // is not nullable.
            attributeName = "type";
            stringValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SlicerStyleType>(type);
            partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
        }
    }
}
