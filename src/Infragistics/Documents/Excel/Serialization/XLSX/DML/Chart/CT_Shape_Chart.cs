/*
 * Represents a bar chart's shape element as an ST_Shape value. Static helpers read the val
 * attribute from the current XML element and write an element that carries it. Enum values are
 * converted to and from attribute text through the namespace-definition helpers rather than
 * through the enum's own names.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_Shape
    internal class CT_Shape_Chart 
    {
        /// <summary>
        /// The constructor does not set this field, so it holds the enum's default value until Val
        /// is assigned.
        /// </summary>
        private ST_Shape valField;
        internal const ST_Shape DefaultVal = ST_Shape.box;

        public CT_Shape_Chart()
        {
        }

        #region Public properties

        public ST_Shape Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion // Public properties
		
        #region Read
        internal static void Read(XmlPartManagerBase partManager, out ST_Shape val)
        {
            val = ST_Shape.cone;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attr.AttributeName;
                string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":	
                        // Passes cone as the fallback argument to the parse helper along with the
                        // attribute text.
                        val = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Shape>(attr.Value, ST_Shape.cone);	
                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_Shape val)
        {
            // Starts the element under the c prefix. The element is not ended within this method.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            
            string strVal = null;
            string attrName = null;

            attrName = "val";
            // Uses the shared helper rather than ToString, so the written text follows that
            // helper's mapping for ST_Shape.
            strVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Shape>(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, strVal);
        }
        #endregion // Write
        #region ToString
        public override string ToString()
        {
            return this.GetType()?.Name ?? base.ToString();
        }
        #endregion // ToString

    }
}
