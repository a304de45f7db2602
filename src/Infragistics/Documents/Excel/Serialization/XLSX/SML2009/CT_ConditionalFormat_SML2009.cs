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
	///Conditional Format Element
	///</summary>
	///<remarks>
	///<para>The entity CT_ConditionalFormat_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_ConditionalFormat complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_ConditionalFormat_SML2009
    {
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const ST_Type DefaultType = ST_Type.none;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const ST_Scope DefaultScope = ST_Scope.selection;

        /// <summary>
        /// pivotAreas and extLst are child elements, so Read and Write here do not touch them.
        /// </summary>
        private CT_PivotAreas pivotAreasField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// scope and type are nullable so an absent attribute is kept apart from DefaultScope and
        /// DefaultType.
        /// </summary>
        private ST_Scope? scopeField;
        private ST_Type? typeField;
        private uint? priorityField;
        private string idField;

        /// <summary>
        /// Gets or sets the value of PivotAreas.
        /// </summary>
        public CT_PivotAreas PivotAreas
        {
            get
            {
                return this.pivotAreasField;
            }
            set
            {
                this.pivotAreasField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of ExtLst.
        /// </summary>
        public CT_ExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Scope.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the scope attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public ST_Scope? Scope
        {
            get
            {
                return this.scopeField;
            }
            set
            {
                this.scopeField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Type.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the type attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public ST_Type? Type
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
        /// Gets or sets the value of Priority.
        /// </summary>
        public uint? Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of Id.
        /// </summary>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out ST_Scope? scope, out ST_Type? type, out uint? priority, out string id)
        {
            // All outputs start as null; DefaultScope and DefaultType are not substituted for
            // missing attributes.
            scope = null;
            type = null;
            priority = null;
            id = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "scope":
                        {
                            // An unrecognized scope string becomes selection, which is then stored
                            // as an explicit value and is written back on save.
                            scope = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Scope>(attrib.Value, ST_Scope.selection);
                            break;
                        }
                    case "type":
                        {
                            // An unrecognized type string becomes none and is likewise written
                            // back explicitly.
                            type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Type>(attrib.Value, ST_Type.none);
                            break;
                        }
                    case "priority":
                        {
                            // A non-numeric, negative or overflowing priority makes uint.Parse
                            // throw.
                            priority = uint.Parse(attrib.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "id":
                        {
                            id = attrib.Value;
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
        /// <param name="priority">The value of the priority attribute.</param>
        /// <param name="scope">The value of the scope attribute.</param>
        /// <param name="type">The value of the type attribute.</param>
        /// <param name="id">The value of the id attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? priority, ST_Scope? scope, ST_Type? type, string id)
        {
            // The caller writes child elements and closes this element.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // Each attribute is written only when it has a value, so absent attributes stay absent
            // after a round trip.
            if ((priority != null))
            {
                attributeName = "priority";
				stringValue = priority.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((scope != null))
            {
                attributeName = "scope";
                stringValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Scope>(scope.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((type != null))
            {
                attributeName = "type";
                stringValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Type>(type.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            // Only null suppresses id; an empty id is written.
            if ((id == null) == false)
            {
                attributeName = "id";
                stringValue = id;
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
