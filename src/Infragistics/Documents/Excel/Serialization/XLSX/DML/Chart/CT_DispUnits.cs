using System;
using System.Xml;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using ST_Boolean = System.Boolean;
using ST_AxId = System.UInt32;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("dispUnits", Namespace="http://purl.oclc.org/ooxml/drawingml/chart", IsNullable=false)]
	internal class CT_DispUnits : ISupportSetProperty {
        
        private object itemField;
        
        private CT_DispUnitsLbl dispUnitsLblField;
        
        private List<CT_Extension> extLstField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("builtInUnit", typeof(CT_BuiltInUnit), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("custUnit", typeof(CT_Double), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        public CT_Double CustUnit {
            get;
            set;
        }
        public CT_BuiltInUnit BuiltInUnit {
            get;
            set;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dispUnitsLbl", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_DispUnitsLbl DispUnitsLbl {
            get {
                return this.dispUnitsLblField;
            }
            set {
                this.dispUnitsLblField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public List<CT_Extension> ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }

            return base.ToString();
        }
        #region ISupportSetProperty interface members
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                #region CT_BuiltInUnit
                case ElementPropertyIds.BuiltInUnit:
                    this.BuiltInUnit = value as CT_BuiltInUnit;
                    break;
                #endregion
                #region CT_Double

                case ElementPropertyIds.CustUnit:
                    this.CustUnit = value as CT_Double;
                    break;
                #endregion // CT_Double 
                #region CT_DispUnitsLbl
                case ElementPropertyIds.DispUnitsLbl:
                    this.DispUnitsLbl = value as CT_DispUnitsLbl;
                    return;
                #endregion // CT_DispUnitsLbl
                #region CT_ExtensionList
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    return;
                #endregion // CT_ExtensionList
            }
        }
        #endregion // ISupportSetProperty interface members
    }

}
