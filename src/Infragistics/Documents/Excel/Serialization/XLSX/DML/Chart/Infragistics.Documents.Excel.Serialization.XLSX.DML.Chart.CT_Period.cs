/*
 * Holds one byte value and moves it to and from an element's "val" attribute. The static Read and
 * Write pass it through parameters and work on the part manager's reader and writer.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_Period {
        internal const byte DefaultVal = 2;

        private byte valField;

        public CT_Period() {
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
        /// The result stays 0 when there is no "val" attribute, even though DefaultVal is 2.
        /// byte.Parse throws for non-integer text or for values above 255, such as "256", instead
        /// of using a fallback.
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
        /// The invariant string of the byte, for example "2" for 2, becomes the only attribute. The
        /// "c"-prefixed element stays open after this call.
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
