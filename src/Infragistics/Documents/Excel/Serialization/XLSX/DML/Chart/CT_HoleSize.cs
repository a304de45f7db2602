/*
 * Represents a doughnut chart's hole size element as a byte. Static helpers read the val attribute
 * of the current XML element and write an element that carries it. CT_DoughnutChart keeps an
 * instance and widens Val to int for GetHoleSize.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_HoleSize
    internal class CT_HoleSize 
    {
        private byte valField;
        /// <summary>
        /// Default of 10, while the constructor starts from 0.
        /// </summary>
        internal const byte DefaultVal = 10;

        public CT_HoleSize()
        {
            this.valField = 0;
        }

        #region Public properties

        public byte Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion // Public properties
		
        #region Read
        /// <summary>
        /// Reads val with invariant culture; an absent attribute gives DefaultVal, and values above 255 or
        /// negative throw.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out byte val)
        {
            val = DefaultVal;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attr.AttributeName;
                // Only an attribute whose strict qualified name is exactly val is used; any other
                // attribute is skipped.
                string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":	
                        // A value such as "50" gives 50. Parsing uses the invariant culture, so
                        // culture-specific digit or sign formats do not change the result.
                        val = byte.Parse(attr.Value, CultureInfo.InvariantCulture);	
                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
        {
            // Starts the element under the c prefix. The element is not ended within this method.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            
            string strVal = null;
            string attrName = null;

            attrName = "val";
            // The val attribute is written even when it equals DefaultVal; for example, 10 is
            // written as "10".
            strVal = val.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, strVal);
        }
        #endregion // Write
        #region ToString
        public override string ToString()
        {
            return this.GetType()?.Name ?? base.ToString();
        }
        #endregion // ToString

    }
}
