using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies the percent position at which to place the color.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Specifies the percent position at which to place the color.
    /// </para>
    /// </remarks>
    internal class CT_PercentageColorPosition
    {
        #region Private Members

        private double valField;

        #endregion //Private Members

        #region Public Methods

        #region Read

        /// <summary>
        /// Reads the percent position. If val is absent, it stays 0. The value is stored as it
        /// appears in the file, with no scaling.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,
            out double val
            )
        
        {
            val = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "val":

                        // Parsed with the invariant culture. Text that is not a number throws.
                        val = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

                        break;
                }
            } 
        }

        #endregion Read

        #region Write
        /// <summary>
        /// The R format keeps the value exact on a round trip, for example 50 is written as "50".
        /// The element is left open for the caller.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager,
            string elementName,
            
            double val
            )
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 

            string value = null;
            string name = null;


            name = "val";
            value = val.ToString("R", System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(name, value);
        }

        #endregion //Write

        #region ToString

        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
                return type.Name;

            return base.ToString();
        }

        #endregion //ToString

        #endregion //Public Methods

        #region Properties      

        #region Val

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This attribute specifies the percent position at which to place a color. Unlike the number position, this value specifies that the color should be interpolated based on the given percentage of the overall range.  
        /// </para>
        /// </remarks>
        public double Val  
        {
            get { return this.valField; }

            set { this.valField = value; }
        }

        #endregion //Val    
            
        #endregion //Properties
    }
}
