/*
 * Represents a chart perspective element that holds a single byte, and reads or writes it as the
 * val attribute of an XML element through a part manager. Read and Write are static and work on a
 * plain byte rather than on an instance, so callers move the value into or out of Val themselves.
 */
using System;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal class CT_Perspective
    {
        #region Constants

        /// <summary>
        /// A constant default of 30. Read does not apply it, so an element without a val attribute
        /// yields 0.
        /// </summary>
        internal const byte DefaultVal = 30;

        #endregion // Constants

        #region Private members

        private byte valField;
        #endregion //Private members

        #region Construction

        public CT_Perspective()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public byte Val
        {
            get { return valField; }
            set { valField = value; }
        }
        #endregion //Properties (public)

        #region Methods

        #region Internal

        #region Read

        internal static void Read(XmlPartManagerBase partManager, out byte val)
        {
            val = 0;
            // Scans every attribute of the current element; if val appears more than once, the
            // last one wins. byte.Parse with the invariant culture throws on text that is not a
            // whole number from 0 to 255.
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                
                if (attributeName == "val")
                    val = byte.Parse(attrValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion // Read

        #region Write

        internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
        {
            // Writes the element with the c prefix and writes val with the invariant culture, so
            // 30 is written as "30".
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attributeValue = null;
            string attributeName = null;
            attributeName = "val";
            attributeValue = val.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        #endregion // Write        
        #endregion // Internal

        #endregion // Methods

        #region Override Methods

        public override string ToString()
        {
            Type thisType = this.GetType();
            // Returns the runtime type name, for example "CT_Perspective".
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods
    }
}
