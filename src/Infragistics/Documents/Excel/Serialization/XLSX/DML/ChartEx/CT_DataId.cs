using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Wraps the zero-based val index; Read defaults it to 0 when val is absent.
    /// </summary>
    internal class CT_DataId
    {
        #region Private Members

        /// <summary>
        /// (Zero based data set index) Represents the zero-based index of the target data series within the plot area. [Note: The legacy chart element equivalent is a c:dPt element. end note]
        /// </summary>
        private uint valField;

        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// (Zero based data set index) Represents the zero-based index of the target data series within the plot area. [Note: The legacy chart element equivalent is a c:dPt element. end note]
        /// </summary>
        public uint Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }
        #endregion //Public Properties

        #region Read/Write

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint val)
        {
            // An absent val leaves 0, which is indistinguishable from an explicit val="0".
            val = 0u;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // val="{uint}"		
                    case "val":
						// (Zero based data set index) Represents the zero-based index of the target data series within the plot area. [Note: The legacy chart element equivalent is a c:dPt element. end note]
						val = uint.Parse(attributeValue.Value, global::System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,uint val
            )
        {
            // val is always written, including 0, so the output always carries the index.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            attributeName = "val";
            attributeStringValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);

        }
        #endregion

        #region Base Override Methods

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Override Methods
    }
}
