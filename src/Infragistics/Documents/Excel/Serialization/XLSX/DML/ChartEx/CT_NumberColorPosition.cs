using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies the number at which to place a color
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Specifies the number at which to place a color
    /// </para>
    /// </remarks>
    internal class CT_NumberColorPosition
    {
        #region Private Members

        private double valField;

        #endregion //Private Members

        #region Public Methods

        #region Read

        /// <summary>
        /// Reads the number where the color sits. If val is absent, it stays 0.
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

                        // Parsed with the invariant culture, so a decimal point is always a period
                        // whatever the machine locale. Text that is not a number throws.
                        val = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

                        break;
                }
            } 
        }

        #endregion Read

        #region Write
        /// <summary>
        /// The value is written with the R format so that reading it back gives the same double.
        /// For example, 0.1 is written as "0.1" and no digits are lost. The element is left open.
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
            // The invariant culture keeps the text readable by Read on any locale.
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
        /// This attribute specifies the specific number at which to place a color based on the values present within the parent color gradient formatting information. This same numerical scheme shall be used for each color within the color gradient formatting.
        /// If no midpoint color is specified, this color shall be chosen at a position between the minimum and maximum color anchors.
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
