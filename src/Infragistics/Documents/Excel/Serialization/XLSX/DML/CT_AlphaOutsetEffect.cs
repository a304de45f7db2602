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
    [System.Xml.Serialization.XmlRootAttribute("alphaOutset", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_AlphaOutsetEffect {
        
        private System.Nullable<long> radField;

        internal const long DefaultRad = 0L;
        
        /// <remarks/>
        public CT_AlphaOutsetEffect() {
        }
        
        /// <remarks/>
        public long? Rad
        { 
            get { return this.radField; }
            set { this.radField = value; }
        }

        #region globalxmlconstruct methods
        internal static void  Read(XmlPartManagerBase partManager ,out  long? rad)
        {
            rad = null;
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name)
                        {
                        case "rad":
                            rad  = long.Parse(att.Value , System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        }
                    }
                }


        internal static void  Write(XmlPartManagerBase partManager, string elementName, long? rad = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name = null;
                if (rad != null )
                {
                 name=  "rad";
                 value = rad.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
