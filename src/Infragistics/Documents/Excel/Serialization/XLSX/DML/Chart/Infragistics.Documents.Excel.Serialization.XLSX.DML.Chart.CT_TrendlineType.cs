/*
 * Holds one trendline type and moves it to and from an element's "val" attribute. Read starts from
 * DefaultVal and also falls back to it. Write turns the enum into attribute text with the shared
 * helper and puts it on a "c"-prefixed element. An instance only stores Val; the static methods
 * pass the enum through parameters.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_TrendlineType {
        internal const ST_TrendlineType DefaultVal = ST_TrendlineType.linear;

        private ST_TrendlineType valField;

        public CT_TrendlineType() {
        }

        public ST_TrendlineType Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// Starts from DefaultVal and passes DefaultVal as the parse fallback, so a missing or unrecognised "val"
        /// yields DefaultVal (linear).
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_TrendlineType val) {
            val = DefaultVal;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                // Each attribute name is resolved to its strict qualified name through the
                // document manager before the comparison. So the match is made on the resolved
                // name, not on the raw prefix text.
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "val":
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TrendlineType>((attr).Value
                                                                                              , DefaultVal);
                    break;								
                }
            }
        }

        /// <summary>
        /// The enum is turned into attribute text by GetEnumAttributeString. The start tag uses the
        /// "c" prefix, and the element is left open after the single "val" attribute.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TrendlineType val) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            localName = "val";
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TrendlineType>(val);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        /// <summary>
        /// Returns the runtime type name, "CT_TrendlineType" for this class, because GetType on an
        /// instance is never null.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }

}
