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
    [System.Xml.Serialization.XmlRootAttribute("effectRef", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_EffectReference {
        
        private string refField;
        
        /// <remarks/>
        public CT_EffectReference() {
        }
        
        /// <remarks/>
        public string Ref
        { 
            get { return this.refField; }
            set { this.refField = value; }
        }

        #region globalxmlconstruct methods
        internal static void  Read(XmlPartManagerBase partManager , out  string @ref)
        {
            @ref = null;
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name)
                        {
                        case "ref":
                            @ref  = att.Value;
                        break;
                        }
                    }
                }


        internal static void  Write(XmlPartManagerBase partManager, string elementName, string @ref)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name = null;
                if (@ref != null )
                {
                 name=  "ref";
                 value = @ref;
                   partManager.XmlWriteManager.WriteAttribute(name,value );
                   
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
