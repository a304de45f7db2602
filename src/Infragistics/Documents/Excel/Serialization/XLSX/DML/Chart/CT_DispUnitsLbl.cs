using System;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("dispUnitsLbl", Namespace="http://purl.oclc.org/ooxml/drawingml/chart", IsNullable=false)]
	internal class CT_DispUnitsLbl : ISupportSetProperty
	{
		
        private CT_Layout layoutField;
        
        private CT_Tx txField;
        
        private CT_ShapeProperties_DML spPrField;
        
        private CT_TextBody_DML txPrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("layout", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Layout Layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tx", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Tx Tx {
            get {
                return this.txField;
            }
            set {
                this.txField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("spPr", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_ShapeProperties_DML SpPr {
            get {
                return this.spPrField;
            }
            set {
                this.spPrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("txPr", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_TextBody_DML TxPr {
            get {
                return this.txPrField;
            }
            set {
                this.txPrField = value;
            }
        }
        #region ISupportSetProperty interface members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                #region CT_Layout
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    return;
                #endregion // CT_Layout
                #region CT_ShapeProperties_DML
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    return;
                #endregion // CT_ShapeProperties_DML
                #region CT_Tx
                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    return;
                #endregion // CT_Tx
                #region CT_TextBody_DML
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    return;
                #endregion // CT_TextBody_DML
            }
        }
        #endregion // ISupportSetProperty interface members
        public override string ToString()
        {
            Type type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }

            return base.ToString();
        }
    }

}
