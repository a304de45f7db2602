using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// (Data Label Hidden) Represents the hidden visual properties for a specific data label within the specified Resolved Series View.
    /// </summary>
    internal class CT_DataLabelHidden
    {
        #region Private Members

        /// <summary>
        /// (Zero based data point index) Represents the zero-based index of the target data point within the series. [Note: The legacy chart element equivalent is c:dLbl. end note]
        /// </summary>
        private uint idxField;

        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// (Zero based data point index) Represents the zero-based index of the target data point within the series. [Note: The legacy chart element equivalent is c:dLbl. end note]
        /// </summary>
        public uint Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }
        #endregion //Public Properties

        #region Read/Write

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint idx)
        {
            // An absent idx leaves 0, so a hidden label without idx targets the first data point.
            idx = 0u;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // idx="{uint}"		
                    case "idx":
						// (Zero based data point index) Represents the zero-based index of the target data point within the series. [Note: The legacy chart element equivalent is c:dLbl. end note]
						idx = uint.Parse(attributeValue.Value, global::System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,uint idx
            )
        {
            // idx is always written, formatted with the invariant culture so the digits contain no
            // group separators.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            attributeName = "idx";
            attributeStringValue = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
