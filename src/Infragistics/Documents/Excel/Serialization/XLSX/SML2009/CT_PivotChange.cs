using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Change for Excel Pivot Tables.
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotChange represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotChange complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotChange
    {
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const ST_AllocationMethod DefaultAllocationMethod = ST_AllocationMethod.equalAllocation;

        private CT_PivotEditValue editValueField;
        private List<string> tupleItemsField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// allocationMethod is not nullable, so a missing attribute cannot be told apart from an
        /// explicit equalAllocation.
        /// </summary>
        private ST_AllocationMethod allocationMethodField;
        private string weightExpressionField;

        /// <summary>
        /// Gets or sets the value of EditValue.
        /// </summary>
        public CT_PivotEditValue EditValue
        {
            get
            {
                return this.editValueField;
            }
            set
            {
                this.editValueField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of TupleItems.
        /// </summary>
        public List<string> TupleItems
        {
            get
            {
                return this.tupleItemsField;
            }
            set
            {
                this.tupleItemsField = value;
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
        /// Gets or sets the value of AllocationMethod.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the allocationMethod attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public ST_AllocationMethod AllocationMethod
        {
            get
            {
                return this.allocationMethodField;
            }
            set
            {
                this.allocationMethodField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of WeightExpression.
        /// </summary>
        public string WeightExpression
        {
            get
            {
                return this.weightExpressionField;
            }
            set
            {
                this.weightExpressionField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// Applies the default value for the allocationMethod attribute when it is not specified in the element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out ST_AllocationMethod allocationMethod, out string weightExpression)
        {
            // Starting at equalAllocation applies DefaultAllocationMethod when the attribute is
            // missing.
            allocationMethod = ST_AllocationMethod.equalAllocation;
            weightExpression = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "allocationMethod":
                        {
                            // An unrecognized value also falls back to equalAllocation instead of
                            // throwing.
                            allocationMethod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AllocationMethod>(attrib.Value, ST_AllocationMethod.equalAllocation);
                            break;
                        }
                    case "weightExpression":
                        {
                            weightExpression = attrib.Value;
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
        /// <param name="weightExpression">The value of the weightExpression attribute.</param>
        /// <param name="allocationMethod">The value of the allocationMethod attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string weightExpression, ST_AllocationMethod allocationMethod)
        {
            // The caller closes this element after writing children.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            if ((weightExpression == null) == false)
            {
                attributeName = "weightExpression";
                stringValue = weightExpression;
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            // allocationMethod is always written, so a file that omitted it gains an explicit
            // equalAllocation on save.
            attributeName = "allocationMethod";
            stringValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AllocationMethod>(allocationMethod);
            partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
        }
    }
}
