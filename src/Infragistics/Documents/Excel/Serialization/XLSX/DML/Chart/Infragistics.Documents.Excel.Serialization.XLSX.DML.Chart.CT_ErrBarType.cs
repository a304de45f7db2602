/*
 * Holds one error-bar type value and moves it to and from the "val" attribute of an element. The
 * static Read scans the current element's attributes through the part manager's reader and returns
 * the parsed value through an out parameter. The static Write opens a "c"-prefixed element through
 * the part manager's writer and puts the value back as "val". An instance only stores Val; Read
 * and Write pass the enum through parameters rather than touching an instance.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_ErrBarType {
        internal const ST_ErrBarType DefaultVal = ST_ErrBarType.both;

        private ST_ErrBarType valField;

        public CT_ErrBarType() {
        }

        public ST_ErrBarType Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// Starts at DefaultVal (both), so an element with no "val" attribute yields both, and the
        /// same value is passed as the parse fallback. Each name is compared by its strict
        /// qualified name, and a later "val" would overwrite an earlier one.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ErrBarType val) {
            val = CT_ErrBarType.DefaultVal;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "val":
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ErrBarType>((attr).Value
                                                                                           , CT_ErrBarType.DefaultVal);
                    break;								
                }
            }
        }

        /// <summary>
        /// Writes the start tag and only the "val" attribute, then returns without ending the
        /// element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_ErrBarType val) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            localName = "val";
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ErrBarType>(val);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        /// <summary>
        /// GetType never returns null on an instance, so this returns the runtime type name, such
        /// as "CT_ErrBarType".
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }

}
