/*
 * Represents one numeric point: its index, an optional format code and its value text V. The
 * static Read pulls idx and formatCode from the current element's attributes, and Write puts them
 * on a new "c"-prefixed element. V is handled by neither of them and is set only through
 * SetProperty. V stays a string; CT_NumData.GetValues turns it into a number later.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_NumVal : ISupportSetProperty {
        private string vField;

        private uint idxField;
        
        private string formatCodeField;

        public string V {
            get {
                return this.vField;
            }
            set {
                this.vField = value;
            }
        }

        public uint Idx {
            get {
                return this.idxField;
            }
            set {
                this.idxField = value;
            }
        }

        public string FormatCode {
            get {
                return this.formatCodeField;
            }
            set {
                this.formatCodeField = value;
            }
        }
        
        /// <summary>
        /// A missing idx gives 0 and a missing formatCode gives null. uint.Parse with the invariant
        /// culture throws on text that is not a non-negative integer or that exceeds the uint
        /// range, such as "-1" or "4294967296". So a bad idx stops the read instead of falling
        /// back.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint idx, out string formatCode) {
            idx = 0;
            formatCode = null;
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo attrName = attr.AttributeName;
                string strictQualifiedName = (attrName).GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictQualifiedName) {
                case "idx":
                    idx = uint.Parse((attr).Value, CultureInfo.InvariantCulture);
                    break;
                case "formatCode":
                    formatCode = (attr).Value;
                    break;								
                }
            }
        }

        /// <summary>
        /// formatCode is written first and only when it is not null, while idx is always written.
        /// For example, a null formatCode with idx 3 yields only idx="3". The element is left open
        /// afterwards.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, 
                                   string formatCode, uint idx) {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string localName = null;
            if (formatCode != null)
            {
                localName = "formatCode";
                value = formatCode;
                partManager.XmlWriteManager.WriteAttribute(localName, value);
            }
            localName = "idx";
            value = idx.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, value);
        }
        
        /// <summary>
        /// Only the V id is handled, and other ids are ignored. A value that is not a string stores
        /// null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.V:
                    this.V = value as string;
                    break;
            }
        }
         
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }
}
