using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies the data label visibility properties for a single series.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element specifies a set of boolean properties which, when true, specify that the various data labels are shown for all data points within this series or within an overall chart.
    /// </para>
    /// </remarks>
    internal class CT_DataLabelVisibilities
    {
        #region Private Members

        private bool? seriesNameField;

        private bool? categoryNameField;

        private bool? valueField;

        #endregion //Private Members

        #region Public Methods

        #region Read

        /// <summary>
        /// Reads the three show flags. A flag that is absent stays null, which is different from an
        /// explicit false, so Write can leave that attribute out again.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,
            out bool? seriesName,
            out bool? categoryName,
            out bool? value
            )
        {
            seriesName = default(bool?);
            categoryName = default(bool?);
            value = default(bool?);

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "seriesName":

                        // ST_OnOff converts the on/off text of the attribute into a bool.
                        seriesName = ST_OnOff.ParseBool(attribute.Value);

                        break;
                    case "categoryName":

                        categoryName = ST_OnOff.ParseBool(attribute.Value);

                        break;
                    case "value":

                        value = ST_OnOff.ParseBool(attribute.Value);

                        break;
                }
            }
        }

        #endregion Read

        #region Write
        /// <summary>
        /// Opens the element in the cx prefix and writes only the flags that have a value. The
        /// element is left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager,
            string elementName,
            
            bool? categoryName = null,
            bool? seriesName = null,
            bool? value = null
            )
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 

            string attValue = null;
            string name = null;

            // The attributes are written in the order categoryName, seriesName, value, which is
            // not the order of the parameters or of Read. The order of Write is the one that
            // reaches the file.
            if ( categoryName != null )
            {
                name = "categoryName";
                attValue = ST_OnOff.ToString((bool)categoryName);

                partManager.XmlWriteManager.WriteAttribute(name, attValue);
            }

            if ( seriesName != null )
            {
                name = "seriesName";
                attValue = ST_OnOff.ToString((bool)seriesName);

                partManager.XmlWriteManager.WriteAttribute(name, attValue);
            }

            if ( value != null )
            {
                name = "value";
                attValue = ST_OnOff.ToString((bool)value);

                partManager.XmlWriteManager.WriteAttribute(name, attValue);
            }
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

        #region SeriesName

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This attribute specifies whether to show the series name in the data label for each series on the broader set of data label properties. The overriding set of data labels are the series data labels on the corresponding series.
        /// </para>
        /// </remarks>
        public bool? SeriesName  
        {
            // null means the attribute was absent. It is not the same as false, and this
            // difference must be kept for a round trip.
            get { return this.seriesNameField; }

            set { this.seriesNameField = value; }
        }

        #endregion //SeriesName    
            

        #region CategoryName

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This attribute specifies whether to show the category name in the data label for each series on the broader set of data label properties. The overriding set of data labels are the series data labels on the corresponding series.
        /// </para>
        /// </remarks>
        public bool? CategoryName  
        {
            get { return this.categoryNameField; }

            set { this.categoryNameField = value; }
        }

        #endregion //CategoryName    
            

        #region Value

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This attribute specifies whether to show the value in the data label for each series on the broader set of data label properties. The overriding set of data labels are the series data labels on the corresponding series.
        /// </para>
        /// </remarks>
        public bool? Value  
        {
            get { return this.valueField; }

            set { this.valueField = value; }
        }

        #endregion //Value    
            
        #endregion //Properties
    }
}
