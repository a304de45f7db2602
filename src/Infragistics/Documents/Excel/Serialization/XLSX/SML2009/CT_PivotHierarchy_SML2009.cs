using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///A holder for an OLAP dimension hierarchy inside a pivot cache.
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotHierarchy_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotHierarchy complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotHierarchy_SML2009
    {
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultIgnore = false;

        private bool? ignoreField;

        /// <summary>
        /// Gets or sets the value of Ignore.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the ignore attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public bool? Ignore
        {
            get
            {
                return this.ignoreField;
            }
            set
            {
                this.ignoreField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out bool? ignore)
        {
            // Null records that ignore was absent; DefaultIgnore is only a declared default and is
            // not applied while reading.
            ignore = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "ignore":
                        {
                            // The value is parsed with ST_OnOff, so accepted spellings follow that
                            // helper rather than bool.Parse.
                            ignore = ST_OnOff.ParseBool(attrib.Value);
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
        /// <param name="ignore">The value of the ignore attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? ignore = default(bool?))
        {
            // The caller must close this element after writing any children.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // Omitting a null ignore keeps absent and explicit false distinct on output.
            if ((ignore != null))
            {
                attributeName = "ignore";
                stringValue = ST_OnOff.ToString(ignore.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
