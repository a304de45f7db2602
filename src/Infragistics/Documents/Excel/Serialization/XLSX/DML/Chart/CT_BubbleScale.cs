using System;
using System.Xml;
using System.Globalization;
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
    [System.Xml.Serialization.XmlRootAttribute("bubbleScale", Namespace="http://purl.oclc.org/ooxml/drawingml/chart", IsNullable=false)]
	internal class CT_BubbleScale
	{
		 internal const uint DefaultVal = 100;
        private uint valField;
        #region Static Methods

        /// <summary>
        /// Parse method that sets member properties of the specified object. 
        /// </summary>
        /// <param name="partManager">XmlPartManagerExcel2007 instance</param>
        /// <param name="val">bubble scale value</param>
        internal static void Read(XmlPartManagerBase partManager, out uint val)
        {
            // Set default value.
            //
            val = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attr.AttributeName;
                string propertyName = name.GetStrictQualifiedName(partManager.DocumentManager);
                switch (propertyName)
                {
                    case "val":
                        // Set Value property.
                        //
                        val = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Write method that outputs XML.
        /// </summary>
        /// <param name="partManager">XmlPartManagerExcel2007 instance</param>
        /// <param name="elementName">output element name</param>
        /// <param name="val">bubble scale value</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint val)
        {
            // Write the start element.
            //
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string prefix = null;
            string name = null;
            name = "val";
            prefix = val.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Write the attribute.
            //
            partManager.XmlWriteManager.WriteAttribute(name, prefix);
        }
        #endregion // Static Methods
        #region Public Properties
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        #endregion // Public Properties
        #region Public Overrides
        public override string ToString()
        {
            Type type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }

            return base.ToString();
        }
        #endregion // Public Overrides
	}

}
