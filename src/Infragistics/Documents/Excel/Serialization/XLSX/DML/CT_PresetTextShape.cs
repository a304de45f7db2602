using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
    [System.Xml.Serialization.XmlRootAttribute("prstTxWarp", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal partial class CT_PresetTextShape : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private List<CT_GeomGuide> avLstField;
        
        private ST_TextShapeType prstField;
        
        /// <remarks/>
        public CT_PresetTextShape() {
        }
        
        /// <remarks/>
        public List<CT_GeomGuide> AvLst
        {
            get { return this.avLstField; }
            set { this.avLstField = value; }
        }

        /// <remarks/>
        public ST_TextShapeType Prst
        {
            get { return this.prstField; }
            set { this.prstField = value; }
        }


        #region globalxmlconstruct methods
        internal static void Read(XmlPartManagerBase partManager, out ST_TextShapeType prst)
        {
            prst = ST_TextShapeType.textNoShape;
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName;
                string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (name)
                {
                    case "prst":
                        prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextShapeType>(att.Value, ST_TextShapeType.textNoShape);
                        break;
                }
            }
        }


        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TextShapeType prst)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value = null; string name = null;

            name = "prst";
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString(prst);
            partManager.XmlWriteManager.WriteAttribute(name, value);

        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns the string value of this instance.
        /// </summary>
        /// <returns>The string value of this instance.</returns>
        /// <remarks>The returned value of this method has no special meaning and should not be relied upon as having a specific format across different versions.</remarks>
        public override string ToString()
        {
            Type type = this.GetType();

            return (type == null ? base.ToString() : type.Name);
        }
        #endregion ToString
    }
}
