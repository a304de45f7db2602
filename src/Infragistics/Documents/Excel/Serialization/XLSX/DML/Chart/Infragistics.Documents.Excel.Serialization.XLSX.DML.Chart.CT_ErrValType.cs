/*
 * Holds one error-value type and moves it to and from an element's "val" attribute. The static
 * Read and Write use the part manager's reader and writer and pass the enum through parameters,
 * while an instance stores it in Val. DefaultVal is declared as fixedVal, but Read does not use
 * it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_ErrValType {
        internal const ST_ErrValType DefaultVal = ST_ErrValType.fixedVal;

        private ST_ErrValType valField;

        public CT_ErrValType() {
        }

        public ST_ErrValType Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// The starting value and the parse fallback are both cust, not DefaultVal (fixedVal). So a
        /// missing or unparsed "val" yields cust, while the constant reports fixedVal.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ErrValType val) {
            val = ST_ErrValType.cust;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "val":
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ErrValType>((attr).Value
                                                                                           , ST_ErrValType.cust);
                    break;								
                }
            }
        }

        /// <summary>
        /// The enum text comes from GetEnumAttributeString and is written as the only attribute.
        /// The "c"-prefixed element is not ended here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_ErrValType val) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            localName = "val";
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ErrValType>(val);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }

}
