using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	///<summary>
	///Pivot Cache Definition
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotCacheDefinition_SML2009 represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotCacheDefinition complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotCacheDefinition_SML2009
    {
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultSupportAddCalcMems = false;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultSupportSubqueryCalcMem = false;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultSupportSubqueryNonVisual = false;
        ///<remarks>
        ///<para>It remarks an attribute from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        internal const bool DefaultSlicerData = false;

        /// <summary>
        /// Each nullable field uses null to mean the attribute was absent, kept apart from the
        /// Default constants so absent values are not written back.
        /// </summary>
        private bool? slicerDataField;
        private uint? pivotCacheIdField;
        private bool? supportSubqueryNonVisualField;
        private bool? supportSubqueryCalcMemField;
        private bool? supportAddCalcMemsField;

        /// <summary>
        /// Gets or sets the value of SlicerData.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the slicerData attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public bool? SlicerData
        {
            get
            {
                return this.slicerDataField;
            }
            set
            {
                this.slicerDataField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of PivotCacheId.
        /// </summary>
        public uint? PivotCacheId
        {
            get
            {
                return this.pivotCacheIdField;
            }
            set
            {
                this.pivotCacheIdField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of SupportSubqueryNonVisual.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the supportSubqueryNonVisual attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public bool? SupportSubqueryNonVisual
        {
            get
            {
                return this.supportSubqueryNonVisualField;
            }
            set
            {
                this.supportSubqueryNonVisualField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of SupportSubqueryCalcMem.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the supportSubqueryCalcMem attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public bool? SupportSubqueryCalcMem
        {
            get
            {
                return this.supportSubqueryCalcMemField;
            }
            set
            {
                this.supportSubqueryCalcMemField = value;
            }
        }
        /// <summary>
        /// Gets or sets the value of SupportAddCalcMems.
        /// </summary>
		///<remarks>
        ///<para>The value of this property corresponds to the value of the supportAddCalcMems attribute.</para>
        ///<para>It remarks an attribute with valid value from http://www.w3.org/2001/XMLSchema namespace.</para>
        ///</remarks>
        public bool? SupportAddCalcMems
        {
            get
            {
                return this.supportAddCalcMemsField;
            }
            set
            {
                this.supportAddCalcMemsField = value;
            }
        }
        /// <summary>
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// Expects the part manager to be positioned on the start element of this element.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager, out bool? slicerData, out uint? pivotCacheId, out bool? supportSubqueryNonVisual, out bool? supportSubqueryCalcMem, out bool? supportAddCalcMems)
        {
            // All outputs start as null; the Default constants are never substituted while
            // reading.
            slicerData = null;
            pivotCacheId = null;
            supportSubqueryNonVisual = null;
            supportSubqueryCalcMem = null;
            supportAddCalcMems = null;
            foreach (AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribStrictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attribStrictName)
                {
                    case "slicerData":
                        {
                            slicerData = ST_OnOff.ParseBool(attrib.Value);
                            break;
                        }
                    case "pivotCacheId":
                        {
                            // uint.Parse with the invariant culture throws for negative, empty or
                            // too-large ids, so a bad pivotCacheId aborts the read.
                            pivotCacheId = uint.Parse(attrib.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "supportSubqueryNonVisual":
                        {
                            supportSubqueryNonVisual = ST_OnOff.ParseBool(attrib.Value);
                            break;
                        }
                    case "supportSubqueryCalcMem":
                        {
                            supportSubqueryCalcMem = ST_OnOff.ParseBool(attrib.Value);
                            break;
                        }
                    case "supportAddCalcMems":
                        {
                            supportAddCalcMems = ST_OnOff.ParseBool(attrib.Value);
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
        /// <param name="pivotCacheId">The value of the pivotCacheId attribute.</param>
        /// <param name="slicerData">The value of the slicerData attribute.</param>
        /// <param name="supportAddCalcMems">The value of the supportAddCalcMems attribute.</param>
        /// <param name="supportSubqueryCalcMem">The value of the supportSubqueryCalcMem attribute.</param>
        /// <param name="supportSubqueryNonVisual">The value of the supportSubqueryNonVisual attribute.</param>
        /// <remarks>
        /// Writes the start element and the attributes for this element to the xml file.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? pivotCacheId = default(uint?), bool? slicerData = default(bool?), bool? supportAddCalcMems = default(bool?), bool? supportSubqueryCalcMem = default(bool?), bool? supportSubqueryNonVisual = default(bool?))
        {
            // Only the start element is written; the caller closes it.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            String stringValue = null;
            String attributeName = null;
            // Write order is pivotCacheId, slicerData, supportAddCalcMems, supportSubqueryCalcMem,
            // supportSubqueryNonVisual, unlike the parameter order of Read.
            if ((pivotCacheId != null))
            {
                attributeName = "pivotCacheId";
				// Invariant formatting keeps the digits culture-independent, e.g. 1234 stays
				// "1234" with no group separator.
				stringValue = pivotCacheId.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((slicerData != null))
            {
                attributeName = "slicerData";
                stringValue = ST_OnOff.ToString(slicerData.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((supportAddCalcMems != null))
            {
                attributeName = "supportAddCalcMems";
                stringValue = ST_OnOff.ToString(supportAddCalcMems.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((supportSubqueryCalcMem != null))
            {
                attributeName = "supportSubqueryCalcMem";
                stringValue = ST_OnOff.ToString(supportSubqueryCalcMem.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
            if ((supportSubqueryNonVisual != null))
            {
                attributeName = "supportSubqueryNonVisual";
                stringValue = ST_OnOff.ToString(supportSubqueryNonVisual.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, stringValue);
            }
        }
    }
}
