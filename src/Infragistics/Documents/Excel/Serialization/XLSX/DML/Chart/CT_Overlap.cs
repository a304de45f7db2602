/*
 * Represents a bar chart's overlap element as a signed byte. Static helpers read the val attribute
 * from the current XML element and write an element that carries it. CT_BarChart stores an
 * instance and widens Val to int for GetOverlap.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_Overlap
    internal class CT_Overlap 
    {
        private sbyte valField;
        internal const sbyte DefaultVal = 0;

        public CT_Overlap()
        {
            this.valField = 0;
        }

        #region Public properties

        public sbyte Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion // Public properties
		
        #region Read
        internal static void Read(XmlPartManagerBase partManager, out sbyte val)
        {
            // A missing val attribute leaves 0, the same value as DefaultVal.
            val = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attr.AttributeName;
                string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":	
                        // Parsed with the invariant culture into the sbyte range -128 to 127; for
                        // example "-50" gives -50, while "200" makes sbyte.Parse throw.
                        val = sbyte.Parse(attr.Value, CultureInfo.InvariantCulture);	
                        break;
                }
            }
        }
        #endregion // Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, sbyte val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            
            string strVal = null;
            string attrName = null;

            attrName = "val";
            // A negative value is written with a leading minus, so -50 becomes "-50", which Read
            // parses back to the same number.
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
