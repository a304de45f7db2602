using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Part of the CT_CacheFields Structure.
	///</summary>
	///<remarks>
	///<para>The entity CT_CacheField_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_CacheField complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_CacheField_SML2009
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
            // Null means the ignore attribute was absent, which differs from an explicit false;
            // DefaultIgnore is not applied here.
            ignore = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "ignore":
                        {
                            // ST_OnOff parsing decides which on/off spellings are accepted; a
                            // later duplicate attribute would overwrite an earlier one.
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
            // Only the start element and its attributes are written; closing the element is left
            // to the caller.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // A null ignore writes no attribute, so absence survives a load and save unchanged.
            if ((ignore != null))
            {
                attributeName = "ignore";
                stringValue = ST_OnOff.ToString(ignore.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
