/*
 * Stores a chart height percentage and moves it between the object model and the val attribute of
 * an XML element. The static Read takes the value from the part manager's current element, and the
 * static Write starts an element, passing "c" with its name, and adds val. Both pass a bare ushort
 * and leave the instance's Val untouched.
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
    /// <summary>
    /// Height as a percentage, held as ushort.
    /// </summary>
    internal class CT_HPercent
    {
        #region Constants

        /// <summary>
        /// Default assumed when the element is absent. Read gives 0 instead when the attribute is
        /// missing.
        /// </summary>
        internal const ushort DefaultVal = 100;

        #endregion // Constants

        #region Private members

        /// <summary>
        /// Defaults to 0 in a new instance, which differs from DefaultVal.
        /// </summary>
        private ushort valField;
        #endregion //Private members

        #region Construction

        public CT_HPercent()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public ushort Val
        {
            get { return valField; }
            set { valField = value; }
        }
        #endregion //Properties (public)

        #region Methods

        #region Internal

        #region Read

        /// <summary>
        /// Missing val yields 0, not DefaultVal. Parsing throws on negative, non-numeric or values
        /// over 65535.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ushort val)
        {
            // Assigned first so the out parameter has a value when no attribute is found.
            val = 0;
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // The qualified name is resolved through the document manager before comparison,
                // so a name that resolves to anything other than val is skipped.
                string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                
                // Later matches overwrite earlier ones.
                if (attributeName == "val")
                    val = ushort.Parse(attrValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion // Read

        #region Write

        internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
        {
            // Element stays open after writing val. The caller must close it.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attributeValue = null;
            string attributeName = null;
            attributeName = "val";
            // Formatting with the invariant culture keeps the text culture-independent, e.g. 80 is
            // written as "80" and Read parses it back to 80.
            attributeValue = val.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        #endregion // Write        
        #endregion // Internal

        #endregion // Methods

        #region Override Methods

        /// <summary>
        /// Gives the runtime type name, for example CT_HPercent.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods
    }
}
