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
    [System.Xml.Serialization.XmlRootAttribute("biLevel", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_BiLevelEffect {
        
        private int threshField;
        
        /// <remarks/>
        public CT_BiLevelEffect() {
        }
        
        /// <remarks/>
        public int Thresh
        { 
            get { return this.threshField; }
            set { this.threshField = value; }
        }

        #region globalxmlconstruct methods
        internal static void  Read(XmlPartManagerBase partManager , out  int thresh)
        {
            thresh = default(int);
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name)
                        {
                        case "thresh":
                            thresh  = int.Parse(att.Value , System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        }
                    }
                }


        internal static void Write(XmlPartManagerBase partManager, string elementName, int thresh)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name = null;
                                                                        
              name=  "thresh";
               value = thresh.ToString(System.Globalization.CultureInfo.InvariantCulture);
                   partManager.XmlWriteManager.WriteAttribute(name,value );
                   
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
