/*
 * Holds one byte value and moves it to and from an element's "val" attribute. The static Read and
 * Write work on the part manager's reader and writer, and an instance only stores Val.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_Order {
        internal const byte DefaultVal = 2;

        private byte valField;

        public CT_Order() {
        }

        public byte Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <summary>
        /// Starts at 0, not at DefaultVal (2), so an element with no "val" yields 0. byte.Parse
        /// with the invariant culture throws on text that is not an integer from 0 to 255, such as
        /// "300".
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out byte val) {
            val = 0;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "val":
                    val = byte.Parse((attr).Value, CultureInfo.InvariantCulture);
                    break;								
                }
            }
        }

        /// <summary>
        /// Writes the byte in invariant digits, for example 2 as "2", on an element opened with the
        /// "c" prefix. The element is not ended here.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, byte val) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            localName = "val";
            value = val.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }

}
