using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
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
    [System.Xml.Serialization.XmlRootAttribute("colorChangeEffect", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_ColorChangeEffect : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_Color_DML clrFromField;
        
        private CT_Color_DML clrToField;
        
        private System.Nullable<bool> useAField;
        
        internal const bool DefaultUseA = true;
        
        /// <remarks/>
        public CT_ColorChangeEffect() {
        }
        
        /// <remarks/>
        public CT_Color_DML ClrFrom
        {
            get { return this.clrFromField; }
            set { this.clrFromField = value; }
        }

        /// <remarks/>
        public CT_Color_DML ClrTo
        {
            get { return this.clrToField; }
            set { this.clrToField = value; }
        }

        /// <remarks/>
        public bool? UseA
        {
            get { return this.useAField; }
            set { this.useAField = value; }
        }

        #region globalxmlconstruct methods
        internal static void  Read(XmlPartManagerBase partManager ,out  bool? useA)
        {
            useA = null;
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name)
                        {
                        case "useA":
                            useA  = ST_OnOff.ParseBool (att.Value );
                        break;
                        }
                    }
                }


        internal static void  Write(XmlPartManagerBase partManager, string elementName, bool? useA = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name = null;
                if (useA != null )
                {
                 name=  "useA";
                 value = ST_OnOff.ToString(useA.Value);
                   partManager.XmlWriteManager.WriteAttribute(name,value );
                   
                }
                                                                        
        }
        #endregion
        
        
        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            
            switch (propId)
            {
                case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrFrom ):
                    this.ClrFrom = value as CT_Color_DML;
                    break;
                case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrTo ):
                    this.ClrTo = value as CT_Color_DML;
                    break;
            }
        }
        #endregion ISupportSetProperty Members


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
