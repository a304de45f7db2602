using System;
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
    [System.Xml.Serialization.XmlRootAttribute("blendEffect", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_BlendEffect : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_EffectContainer contField;
        
        private ST_BlendMode blendField;
        
        /// <remarks/>
        public CT_BlendEffect() {
        }
        
        /// <remarks/>
        public CT_EffectContainer Cont
        {
            get { return this.contField; }
            set { this.contField = value; }
        }

        /// <remarks/>
        public ST_BlendMode Blend
        {
            get { return this.blendField; }
            set { this.blendField = value; }
        }


        #region globalxmlconstruct methods
        internal static void  Read(XmlPartManagerBase partManager ,out  ST_BlendMode blend)
        {
            blend = ST_BlendMode.over;
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name)
                        {
                        case "blend":
                            blend  = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlendMode>(att.Value , ST_BlendMode.over);
                        break;
                        }
                    }
                }


        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BlendMode blend)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name = null;
                                                                        
              name=  "blend";
               value = XmlNamespaceDefinitionBase.GetEnumAttributeString(blend );
                   partManager.XmlWriteManager.WriteAttribute(name,value );
                   
        }
        #endregion
        
        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cont:
                    this.Cont = value as CT_EffectContainer;
                    break;
            }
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
