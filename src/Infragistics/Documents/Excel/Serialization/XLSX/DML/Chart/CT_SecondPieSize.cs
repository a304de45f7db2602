using System;
using System.Globalization;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_SecondPieSize
    /// </summary>
    internal class CT_SecondPieSize
    {
        /// <summary>
        /// DefaultVal is declared here, but Read returns 0 rather than 75 when no val attribute is
        /// present. Callers must not treat 0 as "absent → 75" unless they handle that themselves.
        /// </summary>
        internal const ushort DefaultVal = 75;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_SecondPieSize()
        {
        }
        #endregion Constructors
        #region Public Properties

        #region Val

        private ushort valField;

        public ushort Val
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

        #endregion



        #endregion Public Properties
        #region Public Static Methods

        /// <summary>
        /// Reads the specified part manager.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="val">The val.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase
    partManager, out ushort val)
        {
            // 0 is returned when the element has no val attribute.
            val = 0;

            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qName = attrValue.AttributeName;
                // find the element property id
                string _propertyName = qName.GetStrictQualifiedName(partManager.DocumentManager);

                // Attributes are matched by strict qualified name, so a val in an unexpected
                // namespace is skipped.
                switch (_propertyName)
                {
                    // ushort.Parse throws FormatException on text that is not a number, and
                    // OverflowException outside 0 to 65535, for example "70000". InvariantCulture
                    // keeps the parsing the same on every locale.
                    case "val":

                        // convert the string attribute value to an unsigned short
                        val = ushort.Parse(attrValue.Value, CultureInfo.InvariantCulture);

                        break;
                }
            }

        }


        /// <summary>
        /// Writes the specified part manager.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="val">The val.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase
    partManager, string elementName, ushort val)
        {
            // write the opening tag
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            // Write opens the element but never closes it. The caller must write the end element
            // after this method returns.
            string attrName = null;
            string attrValue = null;

            // create the val attribute
            attrName = "val";
            // InvariantCulture writes the digits without locale grouping, so for example 75 is
            // written as "75".
            attrValue = val.ToString(CultureInfo.InvariantCulture);
            // write the attribute
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

        }
        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type me = this.GetType();
            if (me == null) return base.ToString();
            return me.Name;
        }

        #endregion
    }
}
