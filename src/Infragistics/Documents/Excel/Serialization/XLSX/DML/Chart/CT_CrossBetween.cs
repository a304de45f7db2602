using System;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using ST_Boolean = System.Boolean;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("crossBetween", Namespace="http://purl.oclc.org/ooxml/drawingml/chart", IsNullable=false)]
	internal class CT_CrossBetween
	{
		
        private ST_CrossBetween valField;

        /// <summary>
        /// Parse method that sets member properties of the specified object. 
        /// </summary>
        /// <param name="partManager">XmlPartManagerExcel2007 instance</param>
        /// <param name="val">cross between value</param>
        internal static void Read(XmlPartManagerBase partManager, out ST_CrossBetween val)
        {
            // Set default value.
            //
            val = ST_CrossBetween.between;
			
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attr.AttributeName;
                string propertyName = name.GetStrictQualifiedName(partManager.DocumentManager);
                switch (propertyName)
                {
                    case "val":
                        // Set Value property.
                        //
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CrossBetween>(attr.Value, ST_CrossBetween.between);
                        break;
                }
            }
        }

        /// <summary>
        /// Write method that outputs XML.
        /// </summary>
        /// <param name="partManager">XmlPartManagerExcel2007 instance</param>
        /// <param name="elementName">output element name</param>
        /// <param name="val">cross between value</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_CrossBetween val)
        {
            // Write the start element.
            //
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string prefix = null;
            string name = null;
			name = "val";
			prefix = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);

            // Write the attribute.
            //
            partManager.XmlWriteManager.WriteAttribute(name, prefix);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_CrossBetween Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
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
	}

}
