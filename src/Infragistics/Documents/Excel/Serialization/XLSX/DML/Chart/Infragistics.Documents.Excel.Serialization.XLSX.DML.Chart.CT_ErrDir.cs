/*
 * Holds one error-bar direction and reads or writes it as the "val" attribute of an element. The
 * static Read and Write work on the part manager's current reader and writer, while instances only
 * carry Val. Unlike the other enum holders here, it declares no DefaultVal constant and uses x
 * directly as its default.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_ErrDir {
        private ST_ErrDir valField;

        public ST_ErrDir Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// With no "val" attribute the result is x, and x is also the fallback passed to the
        /// parser. Names are matched by their strict qualified name, so only an attribute that
        /// resolves to "val" counts.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ErrDir val) {
            val = ST_ErrDir.x;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "val":
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ErrDir>((attr).Value, ST_ErrDir.x);
                    break;								
                }
            }
        }

        /// <summary>
        /// Opens the element with the "c" prefix and writes the enum text as "val", leaving the
        /// element open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_ErrDir val) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            localName = "val";
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ErrDir>(val);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }

}
