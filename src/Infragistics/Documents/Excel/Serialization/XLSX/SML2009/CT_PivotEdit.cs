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
	///Edit Item
	///</summary>
	///<remarks>
	///<para>The entity CT_PivotEdit represents the {http://schemas.microsoft.com/office/spreadsheetml/2009/9/main}CT_PivotEdit complex type.</para>
	///<para>It remarks an element from http://schemas.microsoft.com/office/spreadsheetml/2009/9/main namespace.</para>
	///</remarks>
    internal class CT_PivotEdit
    {
        /// <summary>
        /// The element carries only children, so the static Read and Write below do not handle
        /// them.
        /// </summary>
        private CT_PivotUserEdit userEditField;
        private List<string> tupleItemsField;
        private CT_PivotArea pivotAreaField;
        private CT_ExtensionList extLstField;

        /// <summary>
        /// Gets or sets the value of UserEdit.
        /// </summary>
        public CT_PivotUserEdit UserEdit
        {
            get
            {
                return this.userEditField;
            }
            set
            {
                this.userEditField = value;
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
        /// Gets or sets the value of PivotArea.
        /// </summary>
        public CT_PivotArea PivotArea
        {
            get
            {
                return this.pivotAreaField;
            }
            set
            {
                this.pivotAreaField = value;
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
        /// Reads the values for attributes of this element from the XML file.
        /// </summary>		
        /// <remarks>
        /// The element has no attributes, so this always throws.
        /// </remarks>
        internal static void Read(XmlPartManagerBase partManager)
        {
            // Callers must not route this element through the attribute reader; doing so always
            // throws.
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        /// <summary>
        /// Writes the element to the xml file
        /// </summary>
        /// <param name="partManager">The XML part manager.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <remarks>
        /// The element has no attributes, so this always throws.
        /// </remarks>
        internal static void Write(XmlPartManagerBase partManager, string elementName)
        {
            // Writing must be done through the child elements; calling this always throws before
            // any start element is written.
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
    }
}
