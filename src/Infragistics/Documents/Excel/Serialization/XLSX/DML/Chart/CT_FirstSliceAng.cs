/*
 * Represents a pie-family chart's first slice angle element as an unsigned 16-bit value. Static
 * helpers read the val attribute from the current XML element and write an element that carries
 * it. CT_DoughnutChart stores an instance and widens Val to int for GetFirstSliceAngle.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_FirstSliceAng
    internal class CT_FirstSliceAng 
    {
        private ushort valField;
        internal const ushort DefaultVal = 0;

        public CT_FirstSliceAng()
        {
            this.valField = 0;
        }

        #region Public properties

        public ushort Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion // Public properties
		
        #region Read
        internal static void Read(XmlPartManagerBase partManager, out ushort val)
        {
            // An element without a val attribute yields 0, which equals DefaultVal.
            val = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attr.AttributeName;
                string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":	
                        // Parsed with the invariant culture; text that is not a whole number from
                        // 0 to 65535 makes ushort.Parse throw.
                        val = ushort.Parse(attr.Value, CultureInfo.InvariantCulture);	
                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
        {
            // Starts the element under the c prefix and adds val. The element is not ended within
            // this method.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            
            string strVal = null;
            string attrName = null;

            attrName = "val";
            // Always written, even at the default, so 0 is written as "0".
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
