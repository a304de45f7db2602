using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Defines an OLE link.
	///</summary>
	///<remarks>
	///<para>The entity CT_OleItem_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_OleItem complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_OleItem_SML2009 : CT_OleItem
    {
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultPreferPic = false;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultAdvise = false;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultIcon = false;

        private CT_DdeValues valuesField;

        /// <summary>
        /// Gets or sets the value of Values.
        /// </summary>
        public CT_DdeValues Values
        {
            get
            {
                return this.valuesField;
            }
            set
            {
                this.valuesField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out string name, out bool? icon, out bool? advise, out bool? preferPic)
        {
            // Every out value starts as null so that absent attributes stay distinguishable from
            // explicit ones; the Default constants are not applied here.
            name = null;
            icon = null;
            advise = null;
            preferPic = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "name":
                        {
                            // The name is kept verbatim; an empty string is stored as empty, not
                            // null.
                            name = attrib.Value;
                            break;
                        }
                    case "icon":
                        {
                            icon = ST_OnOff.ParseBool(attrib.Value);
                            break;
                        }
                    case "advise":
                        {
                            advise = ST_OnOff.ParseBool(attrib.Value);
                            break;
                        }
                    case "preferPic":
                        {
                            preferPic = ST_OnOff.ParseBool(attrib.Value);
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
        /// <param name="advise">The value of the advise attribute.</param>
        /// <param name="icon">The value of the icon attribute.</param>
        /// <param name="preferPic">The value of the preferPic attribute.</param>
        /// <param name="name">The value of the name attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? advise, bool? icon, bool? preferPic, string name)
        {
            // Attributes follow the parameter order advise, icon, preferPic, name, which differs
            // from the order in Read; both must stay in sync by name, not position.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            if ((advise != null))
            {
                attributeName = "advise";
                stringValue = ST_OnOff.ToString(advise.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((icon != null))
            {
                attributeName = "icon";
                stringValue = ST_OnOff.ToString(icon.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((preferPic != null))
            {
                attributeName = "preferPic";
                stringValue = ST_OnOff.ToString(preferPic.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            // Only a null name is skipped, so an empty name is still written as an empty
            // attribute.
            if ((name != null))
            {
                attributeName = "name";
                stringValue = name;
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
